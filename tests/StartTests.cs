/*
 * Checks what boot does. From a fresh save folder it writes the default settings file, serves menu
 * text, starts with no profiles, makes a backup folder, goes fullscreen and loads only splash.
 * With a config whose first line is the cheat key, it makes a +cheats load, and the third line
 * becomes the product ID.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void bootFromFreshFolderReadsSettingsTextAndAsksForSplash()
	{
		string saves = Game.boot();

		Assert.Equal(new string[] { "0.8", "0.8", "True", "False" }, File.ReadAllLines(Path.Combine(saves, "settings.txt")));
		Assert.Equal("Start", Global.gameText.getText("getTextFromID->menuStart"));
		Assert.Equal(0, Global.profileManager.getProfileCount());
		Assert.True(Directory.Exists(Path.Combine(saves, "backup")));
		Assert.True(Screen.fullScreen);
		Assert.Equal(new string[] { "splash" }, Host.levelsLoaded.ToArray());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void cheatKeyOnFirstConfigLineLoadsCheatsAndThirdLineIsProductID()
	{
		string data = Game.newFolder();
		File.Copy(Path.Combine(Game.dataPath, "gameTextEN.txt"), Path.Combine(data, "gameTextEN.txt"));
		File.WriteAllLines(Path.Combine(data, "config.txt"), new string[] { Boot.cheatKey, "EN", "unlockID" });

		Game.boot(null, data);

		Assert.Contains("+cheats", Host.levelsLoaded);
		Assert.Equal("unlockID", Global.fullUnlockProductID);
	}
}
