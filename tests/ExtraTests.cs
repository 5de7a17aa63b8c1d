/*
 * Drives the extra scenes through the booted host. The trophy tests seed profile data, open the
 * trophy room or a level, and read the trophy arrays and the profile0.txt save lines. The extras
 * tests set level progress and then click through the hub, gallery, guide and beta page. The cheat
 * tests boot with a config that starts with the cheat key and press console buttons. Clicks go
 * through Game.clickButton by function name, and Host.levelsLoaded shows which loads were
 * requested.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TrophyTests
{
	/// <summary>
	/// This reads the trophy flags for profile 0 and is called for each assertion, so every check
	/// reads the data as it stands at that moment.
	/// </summary>
	static bool[] achieved()
	{
		return Global.profileManager.getDataBool("trophiesAchieved", 0);
	}

	[Fact]
	public void trophyRoomRevealsNewTrophiesOnceAndGoesBackWhereItWasOpenedFrom()
	{
		string saves = MapTests.openMap(delegate(OBLEVIOProfileManager profiles, int profile)
		{
			// Trophy 0 is won but not yet revealed, trophy 10 is won and revealed, and the mine
			// count is 99250, which the hover text is expected to show as 750 more.
			profiles.setDataBool(profile, "trophiesAchieved", 0, true);
			profiles.setDataBool(profile, "trophiesAchieved", 10, true);
			profiles.setDataBool(profile, "trophiesRevealed", 10, true);
			profiles.setDataInt(profile, "mineTrophyProgress", 0, 99250);
		});
		// The flag is set only before the first visit: the first Back returns to levelMap, and the
		// second visit, made without the flag, returns to mainMenu.
		Global.trophyManager.openLevelMapOnClose = true;
		Global.mainCtrl.openTrophies();
		Game.runUntilLoaded("trophyRoom");
		TrophyRoomCtrl room = (TrophyRoomCtrl)Object.FindObjectOfType(typeof(TrophyRoomCtrl));

		// At load, only trophy 10, which is already revealed, has its fade renderer on; trophy 0
		// (won but unrevealed) and trophy 5 (unwon) do not.
		Assert.False(room.trophies[0].revealTrophyFade.renderer.enabled);
		Assert.False(room.trophies[5].revealTrophyFade.renderer.enabled);
		Assert.True(room.trophies[10].revealTrophyFade.renderer.enabled);
		Assert.Equal("Trophy won: mine  (750 more)", room.trophies[9].hoverText.getText());
		// After 0.6 seconds trophy 0 plays its reveal and is saved as revealed, so the 18-value
		// line has True at indexes 0 and 10.
		Host.RunSeconds(0.6f);
		Assert.True(room.trophies[0].revealParticle.isPlaying);
		Assert.Contains("trophiesRevealed\tbool\tTrue False False False False False False False False False True False False False False False False False", File.ReadAllLines(Path.Combine(saves, "profile0.txt")));
		Assert.False(Global.trophyManager.checkOpenTrophyRoom());

		Game.clickButton("OnBtnBack");
		// levelsLoaded records the requested loads, so its last entry shows where Back went.
		Assert.Equal("levelMap", Host.levelsLoaded[Host.levelsLoaded.Count - 1]);
		Global.mainCtrl.openTrophies();
		Game.runUntilLoaded("trophyRoom");
		Game.clickButton("OnBtnBack");
		Assert.Equal("mainMenu", Host.levelsLoaded[Host.levelsLoaded.Count - 1]);
	}

	[Fact]
	public void resourceMilestonesInALevelAwardTheirTrophyOnceAndSave()
	{
		string saves = LevelTests.openLevel();
		LevelManager level = Global.levelManager;

		// Four resources are set in one level: only trophies 2, 5 and 10 become won, trophy 4
		// stays unwon, and the eco message is the one on screen after all four are set.
		level.setResourceAmount(ResourceType.money, 500000);
		level.setResourceAmount(ResourceType.income, 40000);
		level.setResourceAmount(ResourceType.eco, 1000);
		level.setResourceAmount(ResourceType.happy, 999);

		Assert.True(achieved()[10]);
		Assert.True(achieved()[5]);
		Assert.True(achieved()[2]);
		Assert.False(achieved()[4]);
		// A saved line holds the field name, the type and then 18 values, separated by tabs.
		Assert.Contains("trophiesAchieved\tbool\tFalse False True False False True False False False False True False False False False False False False", File.ReadAllLines(Path.Combine(saves, "profile0.txt")));
		Assert.Equal("Trophy won: eco", Global.levelManager.uiManager.trophyAchievedText.getText());
	}

	[Fact]
	public void levelEndAwardsProgressMedalTreasureAndSecretTrophies()
	{
		LevelTests.openLevel();
		OBLEVIOProfileManager profiles = Global.profileManager;
		// The time data is 0 for the first entry, 2 for the last and 3 for every entry in between.
		profiles.setDataInt(0, "levelsTimeData", new int[] { 0, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 2 });
		profiles.setDataBool(0, "mapsFound", new bool[] { true, true, false, true });
		// The map found in this level is index 2, the only entry still false in mapsFound.
		Global.levelManager.uiManager.mapFound = true;
		Global.levelManager.uiManager.mapFoundIndex = 2;

		Global.levelManager.completeLevel();

		Assert.True(achieved()[0]);
		Assert.True(achieved()[1]);
		Assert.True(achieved()[14]);
		Assert.False(achieved()[3]);
		Assert.True(achieved()[17]);

		// The second completion is a secret level, number 3, with three of the four secret levels
		// already marked played; trophy 12 is expected to be won and trophy 15 not.
		Global.levelManager.levelType = LevelType.secret;
		profiles.setDataBool(0, "secretLevelsPlayed", new bool[] { true, true, true, false });
		Global.levelManager.levelNumber = 3;
		Global.levelManager.completeLevel();
		Assert.True(achieved()[12]);
		Assert.False(achieved()[15]);
	}
}

public class ExtrasTests
{
	/// <summary>
	/// Starts on the map with the given saved level progress and enters the extras hub; the gallery
	/// tests pass 40 and 39 to show where the gallery unlocks.
	/// </summary>
	static void openExtras(int progress)
	{
		MapTests.openMap(delegate(OBLEVIOProfileManager profiles, int profile) { profiles.setDataInt(profile, "levelProgress", 0, progress); });
		Global.mainCtrl.openExtras();
		Game.runUntilLoaded("extrasMain");
	}

	[Fact]
	public void extrasHubOpensGuideChallengesArtAndMenu()
	{
		openExtras(40);
		Game.clickButton("OnBtnChallenges");
		// This only checks that the challenges load was requested, then the test reopens the
		// extras hub.
		Assert.Equal("extrasChallenges", Host.levelsLoaded[Host.levelsLoaded.Count - 1]);
		Global.mainCtrl.openExtras();
		Game.runUntilLoaded("extrasMain");
		Game.clickButton("OnBtnArt");
		Game.runUntilLoaded("extrasArt");
		ArtGalleryCtrl gallery = (ArtGalleryCtrl)Object.FindObjectOfType(typeof(ArtGalleryCtrl));
		Assert.Equal(gallery.pageActivePos, gallery.artPages[0].transform.position);

		// Previous from page 0 wraps to page 2, and Next twice then goes to 0 and then 1, which
		// leaves page 0 back at the inactive position.
		Game.clickButton("OnBtnPrevious");
		Assert.Equal(gallery.pageActivePos, gallery.artPages[2].transform.position);
		Game.clickButton("OnBtnNext");
		Game.clickButton("OnBtnNext");
		Assert.Equal(gallery.pageActivePos, gallery.artPages[1].transform.position);
		Assert.Equal(gallery.pageInactivePos, gallery.artPages[0].transform.position);

		Game.clickButton("openExtrasMain");
		Game.runUntilLoaded("extrasMain");
		Game.clickButton("OnBtnSG");
		Game.runUntilLoaded("extrasSG");
		Game.clickButton("OnBtnBack");
		Game.runUntilLoaded("extrasMain");
		Game.clickButton("openMainMenu");
		Assert.Equal("mainMenu", Host.levelsLoaded[Host.levelsLoaded.Count - 1]);
	}

	[Fact]
	public void artGalleryStaysLockedBelowProgressForty()
	{
		openExtras(39);
		Game.clickButton("OnBtnArt");
		Game.runUntilLoaded("extrasArt");
		ArtGalleryCtrl gallery = (ArtGalleryCtrl)Object.FindObjectOfType(typeof(ArtGalleryCtrl));

		// At progress 39 the lock cover sits at (0, 0, 20) and page 0 stays parked, whereas at 40
		// page 0 was shown.
		Assert.Equal(new Vector3(0f, 0f, 20f), gallery.lockedObj.transform.position);
		Assert.Equal(gallery.pageInactivePos, gallery.artPages[0].transform.position);
	}

	[Fact]
	public void strategyGuideLocksLevelsPastProgressAndTurnsPages()
	{
		openExtras(3);
		// The guide opens straight at level 4 with progress 3; after 0.2 seconds page index 3 sits
		// at (3.25, 0, -0.5) and reads Level 4.
		Global.mainCtrl.openStrategyGuide(4, false);
		Game.runUntilLoaded("extrasSG");
		Host.RunSeconds(0.2f);
		SGCtrl guide = (SGCtrl)Object.FindObjectOfType(typeof(SGCtrl));
		Assert.Equal(new Vector3(3.25f, 0f, -0.5f), guide.levelPages[3].transform.localPosition);
		Assert.Equal("Level 4", guide.levelPages[3].levelText.getText());

		// Level 5's button is past the saved progress and leaves the active index at 3; level 2's
		// button then switches to index 1 and sends page 3 to y -50, z 0.5.
		Game.click(guide.levelBtns[4].gameObject);
		Assert.Equal(3, guide.activeLevelIndex);
		Game.click(guide.levelBtns[1].gameObject);
		Assert.Equal(1, guide.activeLevelIndex);
		Assert.Equal(new Vector3(3.25f, -50f, 0.5f), guide.levelPages[3].transform.localPosition);
		Game.clickButton("OnArrowDown");
		Assert.Equal(new Vector3(-9.5f, 0f, -0.5f), guide.btnGroups[1].transform.localPosition);
	}

	[Fact]
	public void guideOpenedOverALevelClosesItselfOnBack()
	{
		LevelTests.openLevel();
		// Help from inside level01 brings up the guide; the +levelMenu entry is asserted while the
		// loaded level name stays level01.
		Global.levelManager.uiManager.SendMessage("OnBtnHelp");
		Host.RunFrames(3);
		Assert.Contains("+levelMenu", Host.levelsLoaded);
		SGCtrl guide = (SGCtrl)Object.FindObjectOfType(typeof(SGCtrl));
		Assert.Equal("level01", Application.loadedLevelName);

		Game.clickButton("OnBtnBack");

		// A destroyed Unity object converts to false, so Back removes the guide in place without
		// loading extrasMain.
		Assert.False(guide);
		Assert.Equal("level01", Application.loadedLevelName);
		Assert.DoesNotContain("extrasMain", Host.levelsLoaded);
	}

	[Fact]
	public void betaPagePlaysItsMusicAndQuitsOrReturns()
	{
		MapTests.openMap();
		Global.mainCtrl.openBetaPage();
		Game.runUntilLoaded("betaPromo");
		// The test waits 1.5 seconds before checking that the clip the builder set plays and the
		// main menu music does not.
		Host.RunSeconds(1.5f);

		Assert.True(Global.musicManager.getIsClipPlaying(Boot.promoMusic));
		Assert.False(Global.musicManager.getIsClipPlaying(Boot.mainMenuMusic));
		Game.clickButton("OnBtnMainMenu");
		Assert.Equal("mainMenu", Host.levelsLoaded[Host.levelsLoaded.Count - 1]);
		Global.mainCtrl.openBetaPage();
		Game.runUntilLoaded("betaPromo");
		Game.clickButton("OnBtnQuit");
		Assert.True(Application.quitRequested);
	}
}

public class CheatTests
{
	/// <summary>
	/// Copies only the English text into a new data folder and writes a config whose first line is
	/// Boot.cheatKey, where dataWithLanguage writes cheats off; it returns the save folder from
	/// Game.boot.
	/// </summary>
	static string bootWithCheats()
	{
		string data = Game.newFolder();
		File.Copy(Path.Combine(Game.dataPath, "gameTextEN.txt"), Path.Combine(data, "gameTextEN.txt"));
		File.WriteAllLines(Path.Combine(data, "config.txt"), new string[] { Boot.cheatKey, "EN", string.Empty });
		return Game.boot(null, data);
	}

	[Fact]
	public void cheatsChangeProgressAndMapsThenSaveAndReloadTheMap()
	{
		string saves = bootWithCheats();
		int profile = Global.profileManager.createNewProfile("Sam", OBLEVIOProfileFieldDifficulty.easy);
		Global.profileManager.setActiveProfile(profile);
		Global.profileManager.setDataBool(profile, "runInitialTut", 0, false);
		Global.mainCtrl.openLevelMap();
		Game.runUntilLoaded("levelMap");
		// Counts the levelMap loads so far, so the reload after OnClose can be checked as exactly
		// one more.
		int mapLoads = Host.levelsLoaded.FindAll(delegate(string level) { return level == "levelMap"; }).Count;

		Game.clickButton("OnOpen");
		// A new profile starts at progress 0 (as the next test asserts), so Down and then Up twice
		// shows 2, which means Down does not go below 0.
		Game.clickButton("OnLevelProgressDown");
		Game.clickButton("OnLevelProgressUp");
		Game.clickButton("OnLevelProgressUp");
		Assert.Equal("2", Game.text("CheatsProgressText"));
		Game.clickButton("OnClose");

		// OnClose writes the progress to profile0.txt and loads the map again, after which level
		// button 2 is active and button 3 is not.
		Assert.Contains("levelProgress\tint\t2", File.ReadAllLines(Path.Combine(saves, "profile0.txt")));
		Game.runUntilLoaded("levelMap");
		Assert.Equal(mapLoads + 1, Host.levelsLoaded.FindAll(delegate(string level) { return level == "levelMap"; }).Count);
		Assert.True(MapScenes.levelBtns[2].inputCollider.gameObject.activeSelf);
		Assert.False(MapScenes.levelBtns[3].inputCollider.gameObject.activeSelf);

		Game.clickButton("OnOpen");
		// Each console action that changes map data is followed by a wait for levelMap; the piece
		// arrays are checked before that wait.
		Game.clickButton("OnSolveAllMaps");
		Game.runUntilLoaded("levelMap");
		Assert.True(MapScenes.secretBtns[3].gameObject.activeSelf);
		Game.clickButton("OnOpen");
		Game.clickButton("OnFindAllMapPieces");
		Assert.DoesNotContain(false, Global.profileManager.getDataBool("puzzleROEPiecesUnlocked", 0));
		Assert.DoesNotContain(false, Global.profileManager.getDataBool("puzzleWIPiecesUnlocked", 0));
		Game.runUntilLoaded("levelMap");
		Game.clickButton("OnOpen");
		Game.clickButton("OnBtnPlayCutscene4");
		Assert.Contains("cutscene004SE", Host.levelsLoaded);
	}

	[Fact]
	public void cheatsFillResourcesAndCompleteTheLevelInALevel()
	{
		bootWithCheats();
		Global.profileManager.setActiveProfile(Global.profileManager.createNewProfile("Sam", OBLEVIOProfileFieldDifficulty.hard));
		// Outside a level, MaxMoney and CompleteLevel leave levelProgress at 0.
		Game.clickButton("OnOpen");
		Game.clickButton("OnMaxMoney");
		Game.clickButton("OnCompleteLevel");
		Game.clickButton("OnClose");
		Assert.Equal(0, Global.profileManager.getDataInt("levelProgress", 0)[0]);

		Global.mainCtrl.openRegularLevel("level01");
		Game.runUntilLoaded("level01");
		Game.clickButton("OnOpen");
		Game.clickButton("OnMaxMoney");
		Game.clickButton("OnMaxSupplies");
		Game.clickButton("OnMaxSeeds");
		// On a hard profile in level01, the console sets money to 500000 and supplies and seeds to
		// 90000 each.
		Assert.Equal(500000, LevelTests.amount(ResourceType.money));
		Assert.Equal(90000, LevelTests.amount(ResourceType.supplies));
		Assert.Equal(90000, LevelTests.amount(ResourceType.seeds));
		// Completing from the console raises progress to 1, marks the level done and returns the
		// dialog to y 24.2551, z -9 without a call to OnClose.
		Game.clickButton("OnCompleteLevel");

		Assert.Equal(1, Global.profileManager.getDataInt("levelProgress", 0)[0]);
		Assert.True(Global.levelManager.uiManager.uiTimeManager.isLevelDone);
		Assert.Equal(new Vector3(0f, 24.2551f, -9f), Scenes.objects["CheatsDialog"].transform.position);
	}
}
