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

	/// <summary>Boots on a fresh save folder (or the one given) and runs frames until "splash" is asked for.</summary>
	public static string boot(string persistentPath = null, string data = null)
	{
		persistentPath = persistentPath ?? newFolder();
		Global.levelManager = null;
		Global.profileDeleted = false;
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
