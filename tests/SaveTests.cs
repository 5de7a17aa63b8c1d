/*
 * Checks how profiles come back from disk. The cases are a plain reboot, repair of a missing,
 * empty or bad primary file from its backup, and deletion of a profile whose primary and backup
 * are both unusable. A last test copies profiles over from an old save folder. Most tests save two
 * profiles, then edit or delete files, then boot again on the same folder.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
	static string savedTwoProfiles()
	{
		string saves = MenuTests.toMainMenu();
		MenuTests.createProfile("Ann", "OnBtnDifficultyEasy");
		MenuTests.createProfile("Bob", "OnBtnDifficultyHard");
		// Bob, at index 1 and active, gets progress 7. Saving writes it to profile1.txt and, as
		// the repair test shows, to its backup as well.
		Global.profileManager.setDataInt(1, "levelProgress", 0, 7);
		Global.profileManager.saveActiveProfile();
		return saves;
	}

	static void replaceLine(string file, string startsWith, string newLine)
	{
		string[] lines = File.ReadAllLines(file);
		int index = System.Array.FindIndex(lines, delegate(string line) { return line.StartsWith(startsWith); });
		lines[index] = newLine;
		File.WriteAllLines(file, lines);
	}

	[Fact]
	public void nextBootBringsBackProfilesAndTheActiveOne()
	{
		string saves = savedTwoProfiles();

		MenuTests.toMainMenu(saves);

		Assert.Equal(2, Global.profileManager.getProfileCount());
		Assert.Equal("Bob - Hard", Game.text("ProfileNameText"));
		Assert.Equal(7, Global.profileManager.getDataInt("levelProgress", 1)[0]);
		Assert.False(Game.isOpen("NameInputDialog"));
	}

	[Fact]
	public void missingPrimaryIsRestoredFromBackupAndBadFieldFallsBackToIt()
	{
		string saves = savedTwoProfiles();
		File.Delete(Path.Combine(saves, "profile0.txt"));
		// Missing profile0 is restored. The unreadable "seven" is replaced by the backup's 7, both
		// in memory and in the rewritten primary.
		replaceLine(Path.Combine(saves, "profile1.txt"), "levelProgress", "levelProgress\tint\tseven");

		Game.boot(saves);

		Assert.Equal(2, Global.profileManager.getProfileCount());
		Assert.Equal("Ann", File.ReadAllLines(Path.Combine(saves, "profile0.txt"))[0]);
		Assert.Equal(7, Global.profileManager.getDataInt("levelProgress", 1)[0]);
		Assert.Contains("levelProgress\tint\t7", File.ReadAllLines(Path.Combine(saves, "profile1.txt")));
		Assert.False(Global.profileDeleted);
	}

	[Fact]
	public void emptyPrimaryWithNoActiveFileIsRepairedFromItsBackup()
	{
		string saves = savedTwoProfiles();
		File.Delete(Path.Combine(saves, "activeProfile.txt"));
		// With the active file gone and profile0 empty, both are rebuilt and Ann, the first
		// profile, becomes active.
		File.WriteAllText(Path.Combine(saves, "profile0.txt"), string.Empty);

		Game.boot(saves);

		Assert.Equal(2, Global.profileManager.getProfileCount());
		Assert.Equal("Ann", File.ReadAllLines(Path.Combine(saves, "profile0.txt"))[0]);
		Assert.Equal("Ann", File.ReadAllLines(Path.Combine(saves, "activeProfile.txt"))[0]);
		Assert.False(Global.profileDeleted);
	}

	[Fact]
	public void unrepairableActiveLastProfileIsDeletedAndTheFirstBecomesActive()
	{
		string saves = savedTwoProfiles();
		// The primary value is not a bool and the backup declares the field as int, so neither
		// copy can be used. Bob, the active and last profile, is dropped.
		replaceLine(Path.Combine(saves, "profile1.txt"), "runEndTut", "runEndTut\tbool\tmaybe");
		replaceLine(Path.Combine(saves, "backup", "profilebackup1.txt"), "runEndTut", "runEndTut\tint\t1");

		MenuTests.toMainMenu(saves);

		Assert.Equal(1, Global.profileManager.getProfileCount());
		Assert.Equal("Ann", File.ReadAllLines(Path.Combine(saves, "activeProfile.txt"))[0]);
		Assert.Equal("Ann - Easy", Game.text("ProfileNameText"));
		Assert.True(Game.isOpen("ProfileDeletedDialog"));
	}

	[Fact]
	public void unrepairableProfileIsDeletedAndTheMenuSaysSo()
	{
		string saves = savedTwoProfiles();
		// The difficulty line, second in the file, becomes "medium" in both copies, so Ann cannot
		// be restored. Bob moves to profile0 and stays active.
		replaceLine(Path.Combine(saves, "profile0.txt"), "easy", "medium");
		replaceLine(Path.Combine(saves, "backup", "profilebackup0.txt"), "easy", "medium");

		MenuTests.toMainMenu(saves);

		Assert.True(Global.profileDeleted);
		Assert.Equal(1, Global.profileManager.getProfileCount());
		Assert.Equal("Bob", File.ReadAllLines(Path.Combine(saves, "profile0.txt"))[0]);
		Assert.False(File.Exists(Path.Combine(saves, "profile1.txt")));
		Assert.Equal("Bob", File.ReadAllLines(Path.Combine(saves, "activeProfile.txt"))[0]);
		Assert.True(Game.isOpen("ProfileDeletedDialog"));
		Game.clickButton("OnBtnProfileDeletedOk");
		Assert.False(Global.profileDeleted);
	}

	[Fact]
	public void lastUnrepairableProfileLeavesNoneAndTheNameDialogAfterTheNotice()
	{
		string saves = MenuTests.toMainMenu();
		MenuTests.createProfile("Ann", "OnBtnDifficultyEasy");
		// With the only profile unusable, the deleted notice comes first, and the name dialog
		// opens only after its OK.
		replaceLine(Path.Combine(saves, "profile0.txt"), "runEndTut", "runEndTut\tbool\tmaybe");
		replaceLine(Path.Combine(saves, "backup", "profilebackup0.txt"), "runEndTut", "runEndTut\tint\t1");

		MenuTests.toMainMenu(saves);

		Assert.Equal(0, Global.profileManager.getProfileCount());
		Assert.True(Game.isOpen("ProfileDeletedDialog"));
		Assert.False(Game.isOpen("NameInputDialog"));
		Game.clickButton("OnBtnProfileDeletedOk");
		Assert.True(Game.isOpen("NameInputDialog"));
	}

	[Fact]
	public void editionMigrationCopiesEveryOldProfileThatTheNewFolderLacks()
	{
		string made = MenuTests.toMainMenu();
		MenuTests.createProfile("Ann", "OnBtnDifficultyEasy");
		string[] profile = File.ReadAllLines(Path.Combine(made, "profile0.txt"));
		// The new folder under LocalLow holds New0 as profile0; the Roaming folder holds Old0 to
		// Old2.
		string root = Game.newFolder();
		string saves = Path.Combine(root, "LocalLow", "Game");
		string old = Path.Combine(root, "Roaming", "Game");
		Directory.CreateDirectory(saves);
		Directory.CreateDirectory(old);
		string[] names = { "Old0", "Old1", "Old2" };
		for(int i = 0; i < names.Length; i++)
		{
			profile[0] = names[i];
			File.WriteAllLines(Path.Combine(old, "profile" + i + ".txt"), profile);
		}
		profile[0] = "New0";
		File.WriteAllLines(Path.Combine(saves, "profile0.txt"), profile);

		// Boots by hand on the Windows platform with the CE flag set. Boot is given only the new
		// folder.
		Host.Reset();
		Application.platform = RuntimePlatform.WindowsPlayer;
		Boot.create(Game.dataPath, saves);
		Boot.mainCtrl.isCE = true;
		Scenes.register();
		Game.runUntilLoaded("splash");

		// Old0 is skipped because the new folder already has a profile0. Old1 and Old2 are copied,
		// and the old folder is removed.
		Assert.Equal(3, Global.profileManager.getProfileCount());
		Assert.Equal(new string[] { "New0", "Old1", "Old2" }, new string[] { Global.profileManager.getDataName(0), Global.profileManager.getDataName(1), Global.profileManager.getDataName(2) });
		Assert.False(Directory.Exists(old));
	}
}
