using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: boots the game on the engine stand-in and runs frames until it asks for the splash
/// scene. The persistent folder is under the user's home unless an argument names one.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
		string persistentPath = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".oblevio");
		Host.Reset();
		Boot.create(dataPath, persistentPath);
		bool reachedSplash = Host.RunUntil(delegate() { return Host.levelsLoaded.Contains("splash"); }, 100);
		Console.WriteLine("data: " + dataPath);
		Console.WriteLine("saves: " + Global.OBLEVIOPersistentDataPath);
		Console.WriteLine("language: " + Global.gameLanguage + ", music volume " + Global.gameSettings.getMusicVolume() + ", fullscreen " + Screen.fullScreen);
		Console.WriteLine("profiles: " + Global.profileManager.getProfileCount());
		Console.WriteLine("levels loaded: " + string.Join(", ", Host.levelsLoaded));
		Console.WriteLine(reachedSplash ? "boot reached \"splash\"" : "boot did not reach \"splash\"");
		return reachedSplash ? 0 : 1;
	}
}
