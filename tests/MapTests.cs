/*
 * Drives the level map, the map puzzles and the challenges through input, and checks both the
 * screen state and the saved profile file. openMap is the shared entry. It boots, makes an easy
 * profile named Sam, clears its initial-tutorial flag, lets the test edit the data, saves, and
 * then loads the map. Tests reach the map's objects through the static fields of MapScenes.
 * PuzzleTests and ChallengeTests build on openMap, so every scene here is reached from a saved
 * profile.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MapTests
{
	/// <summary>Boots with a saved profile (past its first tutorial, then as edit leaves it) and opens the map.</summary>
	public static string openMap(System.Action<OBLEVIOProfileManager, int> edit = null)
	{
		string saves = Game.boot();
		OBLEVIOProfileManager profiles = Global.profileManager;
		int profile = profiles.createNewProfile("Sam", OBLEVIOProfileFieldDifficulty.easy);
		profiles.setActiveProfile(profile);
		// Set before edit runs, so a test may turn the initial tutorial back on.
		profiles.setDataBool(profile, "runInitialTut", 0, false);
		if(edit != null)
		{
			edit(profiles, profile);
		}
		// Saves after edit, so the profile file also holds the test's values.
		profiles.saveActiveProfile();
		Global.mainCtrl.openLevelMap();
		Game.runUntilLoaded("levelMap");
		// Returns the save folder, so tests can read profile0.txt from it.
		return saves;
	}

	static int frame(LevelMapLvlBtn btn)
	{
		return btn.btnSprite.getFrame();
	}

	[Fact]
	public void mapShowsLocksAndMedalsFromTheProfileAndPlayOpensTheChosenLevel()
	{
		openMap(delegate(OBLEVIOProfileManager profiles, int profile)
		{
			// Progress 5 and active level 6; time data 3 for level 1 and 1 for level 2.
			profiles.setDataInt(profile, "levelProgress", 0, 5);
			profiles.setDataInt(profile, "activeLevel", 0, 6);
			profiles.setDataInt(profile, "levelsTimeData", 0, 3);
			profiles.setDataInt(profile, "levelsTimeData", 1, 1);
		});
		LevelMapLvlBtn[] btns = MapScenes.levelBtns;

		// Frames for levels 1 to 7: time data 3 gives 4 and time data 1 gives 2; levels 3 to 6,
		// with no time data, give 1; locked level 7 gives 0 and has its click area off.
		Assert.Equal(new int[] { 4, 2, 1, 1, 1, 1, 0 }, System.Array.ConvertAll(btns[0..7], frame));
		Assert.False(btns[6].inputCollider.gameObject.activeSelf);
		Assert.True(btns[4].mapPieceIcon.renderer.enabled);
		Assert.Equal("Progress 5/40", Game.text("ProgressText"));
		Assert.Equal("Sam - Easy", Game.text("MapProfileText"));
		Assert.Equal("level06", MapScenes.map.getActiveLevelName());

		// Clicking level 3 makes it active; Play then loads it together with "+levelUI".
		Game.click(btns[2].gameObject);
		Assert.Equal(3, MapScenes.map.getActiveLevelNumber());
		Game.clickButton("OnBtnPlay");

		Assert.Contains("level03", Host.levelsLoaded);
		Assert.Contains("+levelUI", Host.levelsLoaded);
	}

	[Theory]
	[InlineData("none", "drain")]
	[InlineData("clean", "clean")]
	[InlineData("drain", "drain")]
	public void lakeLevelsShowOnlyTheRouteOfTheDecision(string decision, string shownRoute)
	{
		// Worked cases: "none" shows the drain buttons at index 18 to 21, and "clean" shows the
		// repeat at index 40 to 43.
		openMap(delegate(OBLEVIOProfileManager profiles, int profile) { profiles.setDataString(profile, "lakeDecision", 0, decision); });

		foreach(LevelMapLvlBtn btn in MapScenes.levelBtns)
		{
			if(btn.levelNumber >= 19 && btn.levelNumber <= 22)
			{
				// Each button for levels 19 to 22 is active exactly when its route matches the one
				// shown.
				Assert.Equal(btn.lakeDecision == shownRoute, btn.gameObject.activeSelf);
			}
		}
	}

	[Fact]
	public void solvedMapsShowTheirSecretLevelAndOneRevealPlaysPerVisit()
	{
		string saves = openMap(delegate(OBLEVIOProfileManager profiles, int profile)
		{
			// Maps 2 and 3 are solved, and both have a reveal pending.
			profiles.setDataBool(profile, "puzzlesComplete", new bool[] { false, true, true, false });
			profiles.setDataBool(profile, "secretLevelsReveal", new bool[] { false, true, true, false });
		});

		Assert.Equal(new bool[] { false, true, true, false }, System.Array.ConvertAll(MapScenes.secretBtns, delegate(LevelMapLvlBtn btn) { return btn.gameObject.activeSelf; }));
		// The first visit clears only the reveal at index 1; the Secret1 tutorial panel comes to
		// (0, 0, -9) while the Secret2 panel stays at y 40.
		Assert.Contains("secretLevelsReveal\tbool\tFalse False True False", File.ReadAllLines(Path.Combine(saves, "profile0.txt")));
		Assert.Equal(new Vector3(0f, 40f, -9f), MapScenes.map.secretLvl2TutManager.panels[0].transform.position);
		Assert.Equal(new Vector3(0f, 0f, -9f), MapScenes.map.secretLvl1TutManager.panels[0].transform.position);

		// A second visit clears index 2, so one reveal is used per visit.
		Global.mainCtrl.openLevelMap();
		Game.runUntilLoaded("levelMap");
		Assert.Contains("secretLevelsReveal\tbool\tFalse False False False", File.ReadAllLines(Path.Combine(saves, "profile0.txt")));
	}

	[Fact]
	public void draggingTheMapScrollsItWithinItsBounds()
	{
		openMap();
		Transform mapTransform = MapScenes.map.transform;
		Vector3 start = mapTransform.position;

		// The press happens at x 0, and the map follows the pointer only from its next position:
		// moving from (-1, 0) to (-4, 1) shifts the map by -3 and +1.
		Game.pointAt(new Vector3(0f, 0f, 0f));
		Input.SetButton("Input1", true);
		Host.RunFrame();
		Game.pointAt(new Vector3(-1f, 0f, 0f));
		Host.RunFrame();
		Game.pointAt(new Vector3(-4f, 1f, 0f));
		Host.RunFrame();
		Assert.Equal(start.x - 3f, mapTransform.position.x, 3);
		Assert.Equal(start.y + 1f, mapTransform.position.y, 3);
		// From (7, -4), a further move of (-8, -10) would reach (-1, -14). y stops at the scroll
		// minimum of -5 and x stays at -1, also after 60 more frames.
		Game.pointAt(new Vector3(-12f, -9f, 0f));
		Host.RunFrame();
		Input.SetButton("Input1", false);
		Host.RunFrames(60);

		// The map starts at the top of the scroll range in x and at its bottom in y.
		Assert.Equal(new Vector3(10f, -5f, 0f), start);
		Assert.Equal(-1f, mapTransform.position.x, 3);
		Assert.Equal(-5f, mapTransform.position.y, 3);
	}

	[Fact]
	public void mapsDialogOpensAFoundMapsPuzzleAndHidesASolvedOne()
	{
		openMap(delegate(OBLEVIOProfileManager profiles, int profile)
		{
			// Maps 1 and 2 are found, and map 2 is already solved.
			profiles.setDataBool(profile, "mapsFound", new bool[] { true, true, false, false });
			profiles.setDataBool(profile, "puzzlesComplete", new bool[] { false, true, false, false });
		});
		MapsDialog dialog = (MapsDialog)Object.FindObjectOfType(typeof(MapsDialog));

		// Map 1 is unlocked and map 3 still locked; solved map 2 has its holder test false while
		// its check box shows.
		Assert.False(dialog.map1LockIcon.activeSelf);
		Assert.True(dialog.map3LockIcon.activeSelf);
		Assert.False(Scenes.objects["Map2Holder"]);
		Assert.True(dialog.map2CheckBox.renderer.enabled);
		Game.clickButton("OnBtnMaps");
		Assert.True(Game.isOpen("MapsDialog"));
		// Solving map 1 loads the hot springs puzzle, which is built with index 0.
		Game.clickButton("OnSolveMap1Btn");

		Assert.Contains("puzzleHotSprings", Host.levelsLoaded);
	}

	[Fact]
	public void initialAndEndTutorialsStartWhenTheirFlagsSay()
	{
		// With the initial tutorial on, loading the map saves runIntroCutscene as False and turns
		// off the scroll collider.
		string saves = openMap(delegate(OBLEVIOProfileManager profiles, int profile) { profiles.setDataBool(profile, "runInitialTut", 0, true); });
		Assert.Contains("runIntroCutscene\tbool\tFalse", File.ReadAllLines(Path.Combine(saves, "profile0.txt")));
		Assert.False(MapScenes.map.scrollInput.getCollider().enabled);
		Host.RunSeconds(1f);
		// Clicking through the tutorial after it has shown for a second saves runInitialTut as
		// False.
		Game.click(MapScenes.map.initialTutManager.gameObject);
		Assert.Contains("runInitialTut\tbool\tFalse", File.ReadAllLines(Path.Combine(saves, "profile0.txt")));

		// After a new boot with runEndTut set, the flag is cleared in memory as soon as the map
		// loads, and the first panel is placed at z -9.
		openMap(delegate(OBLEVIOProfileManager profiles, int profile) { profiles.setDataBool(profile, "runEndTut", 0, true); });
		Assert.Equal(new Vector3(0f, 0f, -9f), MapScenes.map.endTutManager.panels[0].transform.position);
		Assert.False(Global.profileManager.getDataBool("runEndTut", 0)[0]);
		Host.RunSeconds(1f);
		Game.click(MapScenes.map.endTutManager.gameObject);
		Assert.True(MapScenes.map.endTutManager.tutorialSkipped);
	}

	[Fact]
	public void mapsTutorialLetsOnlyTheMapsButtonThroughAndEndsWhenTheMapsAreOpen()
	{
		openMap();
		TutorialManager tutorial = MapScenes.map.mapsTutManager;
		// RequireReceiver makes Unity report an error if no component on the map handles the
		// message.
		MapScenes.map.SendMessage("runMapsTutorial", Global.profileManager.getActiveProfileIndex(), SendMessageOptions.RequireReceiver);
		// The tutorial sits at z 18 while it runs and at 42 once it ends.
		Assert.Equal(18f, tutorial.transform.position.z);
		Host.RunSeconds(1f);
		// While the panel is up, a click on Play is ignored: the panel stays and level01 is never
		// loaded.
		Game.click(MapScenes.map.playBtnInput.gameObject);
		Assert.True(tutorial.panels[0]);

		// Opening the maps satisfies the panel's check, and a second later the panel is gone.
		Game.click(MapScenes.map.mapsBtnInput.gameObject);
		Host.RunSeconds(1f);

		Assert.False(tutorial.panels[0]);
		Assert.Equal(42f, tutorial.transform.position.z);
		Assert.DoesNotContain("level01", Host.levelsLoaded);
	}
}

public class PuzzleTests
{
	static string openFirstMapsPuzzle()
	{
		// Only map 1 is found, so its solve button is the one to use.
		string saves = MapTests.openMap(delegate(OBLEVIOProfileManager profiles, int profile) { profiles.setDataBool(profile, "mapsFound", 0, true); });
		Game.clickButton("OnBtnMaps");
		Game.clickButton("OnSolveMap1Btn");
		Game.runUntilLoaded("puzzleHotSprings");
		return saves;
	}

	[Fact]
	public void draggingPiecesTogetherSolvesThePuzzleAndOkSavesIt()
	{
		string saves = openFirstMapsPuzzle();
		PuzzleManager manager = (PuzzleManager)Object.FindObjectOfType(typeof(PuzzleManager));

		// Piece 0 moves from (-4, 0) to (2.2, 0.3). Piece 1 at (4, 0) is then off its place by
		// (0.2, -0.3), about 0.36, which is inside 0.5. So piece 1 snaps to (4.2, 0.3) and becomes
		// a child of piece 0.
		Game.drag(manager.puzzlePieces[0].gameObject, new Vector3(2.2f, 0.3f, 0f));

		Assert.Same(manager.puzzlePieces[0].transform, manager.puzzlePieces[1].transform.parent);
		Assert.True(new Vector3(4.2f, 0.3f, 0f) == manager.puzzlePieces[1].transform.position);
		Host.RunSeconds(2f);
		Game.click(manager.doneSpeech.gameObject);
		Assert.True(Game.isOpen("PuzzleDoneDialog"));
		Game.clickButton("OnBtnOk");

		// Solving map 0 saves both its complete flag and its pending reveal, then goes back to the
		// map.
		Assert.Contains("puzzlesComplete\tbool\tTrue False False False", File.ReadAllLines(Path.Combine(saves, "profile0.txt")));
		Assert.Contains("secretLevelsReveal\tbool\tTrue False False False", File.ReadAllLines(Path.Combine(saves, "profile0.txt")));
		Assert.Equal("levelMap", Host.levelsLoaded[Host.levelsLoaded.Count - 1]);
	}

	[Fact]
	public void aPieceDraggedPastTheFieldEdgeStopsThereAndIsBackAtItsDepth()
	{
		openFirstMapsPuzzle();
		PuzzlePiece piece = ((PuzzleManager)Object.FindObjectOfType(typeof(PuzzleManager))).puzzlePieces[0];

		Game.drag(piece.gameObject, new Vector3(-13f, 0f, 0f));

		// The field minimum is -12; the piece stops half a unit inside it, at z 0.
		Assert.True(new Vector3(-11.5f, 0f, 0f) == piece.transform.position);
	}

	[Fact]
	public void piecesApartStayApartAndTheLastMapSolvedOpensTheTrophyRoom()
	{
		MenuTests.toMainMenu();
		MenuTests.createProfile("Sam", "OnBtnDifficultyEasy");
		// With maps 0 to 2 complete, the puzzle button opens the fourth map in the template scene.
		Global.profileManager.setDataBool(0, "puzzlesComplete", new bool[] { true, true, true, false });
		Game.clickButton("OnBtnPuzzle");
		Game.runUntilLoaded("puzzle_level_template");
		PuzzleManager manager = (PuzzleManager)Object.FindObjectOfType(typeof(PuzzleManager));

		// At x 1, piece 0 is 3 left of piece 1 instead of 2; off by 1, beyond 0.5, the pieces do
		// not join. Moving piece 1 to x 3 makes the gap exactly 2, and piece 1 joins under piece
		// 0.
		Game.drag(manager.puzzlePieces[0].gameObject, new Vector3(1f, 0f, 0f));
		Assert.Null(manager.puzzlePieces[1].transform.parent);
		Game.drag(manager.puzzlePieces[1].gameObject, new Vector3(3f, 0f, 0f));
		Assert.Same(manager.puzzlePieces[0].transform, manager.puzzlePieces[1].transform.parent);
		Host.RunSeconds(2f);
		Game.click(manager.doneSpeech.gameObject);
		Game.clickButton("OnBtnOk");

		// Completing the last map sets trophy index 8 and opens the trophy room.
		Assert.True(Global.profileManager.getDataBool("trophiesAchieved", 0)[8]);
		Assert.Contains("trophyRoom", Host.levelsLoaded);
	}
}

public class ChallengeTests
{
	static void openChallenges(int progress, int bonusProgress)
	{
		MapTests.openMap(delegate(OBLEVIOProfileManager profiles, int profile)
		{
			profiles.setDataInt(profile, "levelProgress", 0, progress);
			profiles.setDataInt(profile, "bonusLevelProgress", 0, bonusProgress);
			// Bonus time data is 3 for challenge 1 and 2 for challenge 2.
			profiles.setDataInt(profile, "bonusLevelsTimeData", 0, 3);
			profiles.setDataInt(profile, "bonusLevelsTimeData", 1, 2);
		});
		Global.mainCtrl.openChallenges();
		Game.runUntilLoaded("extrasChallenges");
	}

	[Fact]
	public void challengesOpenUpToTheirProgressWithMedalsAndStartTheirLevel()
	{
		// Progress 40 opens the challenges; bonus progress 1 opens only challenges 1 and 2.
		openChallenges(40, 1);
		ChallengesCtrl ctrl = (ChallengesCtrl)Object.FindObjectOfType(typeof(ChallengesCtrl));

		// Time data 3 shows gold and 2 shows silver; locked challenge 3 is drawn at half alpha and
		// ignores clicks.
		Assert.True(ctrl.levelBtns[0].medalGold.enabled);
		Assert.True(ctrl.levelBtns[1].medalSilver.enabled);
		Assert.False(ctrl.levelBtns[1].medalGold.enabled);
		Assert.True(ctrl.levelBtns[1].borderRed.enabled == false);
		Assert.Equal(0.5f, ctrl.levelBtns[2].mainBg.material.GetColor("_Color").a);
		Game.click(ctrl.levelBtns[2].gameObject);
		Assert.DoesNotContain("bonus03", Host.levelsLoaded);

		Game.click(ctrl.levelBtns[1].gameObject);
		Assert.Contains("bonus02", Host.levelsLoaded);
		Assert.Contains("+levelUI", Host.levelsLoaded);
	}

	[Fact]
	public void challengesStayLockedBelowProgressForty()
	{
		openChallenges(39, 5);
		ChallengesCtrl ctrl = (ChallengesCtrl)Object.FindObjectOfType(typeof(ChallengesCtrl));

		// Below progress 40 the locked cover sits at (0, 0, 20), and challenge 1 cannot start.
		Assert.Equal(new Vector3(0f, 0f, 20f), ctrl.lockedObj.transform.position);
		Game.click(ctrl.levelBtns[0].gameObject);
		Assert.DoesNotContain("bonus01", Host.levelsLoaded);
	}
}
