using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Shared host helpers: a fresh save folder, the boot, and clicks through the input manager.</summary>
public static class Game
{
	public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");

	public static string newFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "oblevio-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	/// <summary>
	/// Boots on a fresh save folder (or the one given) and runs frames until "splash" is asked for;
	/// setup changes the engine (desktop size, platform) before the boot objects wake.
	/// </summary>
	public static string boot(string persistentPath = null, string data = null, Action setup = null)
	{
		persistentPath = persistentPath ?? newFolder();
		Global.levelManager = null;
		Global.profileDeleted = false;
		Host.Reset();
		if(setup != null)
		{
			setup();
		}
		Boot.create(data ?? dataPath, persistentPath);
		Scenes.register();
		Assert.True(Host.RunUntil(delegate() { return Host.levelsLoaded.Contains("splash"); }, 50));
		return persistentPath;
	}

	/// <summary>Runs frames until the level is loaded and its loader has sent OnLoadedSceneStart.</summary>
	public static void runUntilLoaded(string levelName)
	{
		Assert.True(Host.RunUntil(delegate() { return Application.loadedLevelName == levelName; }, 2000), "never loaded " + levelName);
		Host.RunFrames(2);
	}

	/// <summary>Presses on the object, moves the mouse to a world position a little each frame, and lets go there.</summary>
	public static void drag(GameObject target, Vector3 toWorldPosition)
	{
		Vector3 from = target.transform.position;
		pointAt(from);
		Input.SetButton("Input1", true);
		Host.RunFrame();
		int steps = (int)(Vector3.Distance(from, toWorldPosition) / 0.2f) + 1;
		for(int i = 1; i <= steps; i++)
		{
			pointAt(from + (toWorldPosition - from) * ((float)i / steps));
			Host.RunFrame();
		}
		Input.SetButton("Input1", false);
		Host.RunFrame();
	}

	/// <summary>A copy of the data folder with config.txt line 2 set to the language and its text file.</summary>
	public static string dataWithLanguage(string language, string[] textLines)
	{
		string data = newFolder();
		File.Copy(Path.Combine(dataPath, "gameTextEN.txt"), Path.Combine(data, "gameTextEN.txt"));
		File.WriteAllLines(Path.Combine(data, "config.txt"), new string[] { "cheats off", language, string.Empty });
		string[] file = new string[textLines.Length + 2];
		file[0] = language + " test text";
		file[1] = textLines.Length.ToString();
		textLines.CopyTo(file, 2);
		File.WriteAllLines(Path.Combine(data, "gameText" + language + ".txt"), file);
		return data;
	}

	public static void clickButton(string function)
	{
		click(Scenes.objects[function]);
	}

	public static string text(string name)
	{
		return Scenes.objects[name].GetComponent<TextMesh>().text;
	}

	public static bool isOpen(string dialogName)
	{
		return Scenes.objects[dialogName].transform.position.y == 0f;
	}

	public static void pointAt(Vector3 worldPosition)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(worldPosition);
	}

	/// <summary>A click as the player makes it: mouse over the object, one frame down, one up.</summary>
	public static void click(GameObject target)
	{
		pointAt(target.transform.position);
		Host.RunFrame();
		Input.SetButton("Input1", true);
		Host.RunFrame();
		Input.SetButton("Input1", false);
		Host.RunFrame();
	}
}
