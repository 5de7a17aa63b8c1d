/*
 * Plays the story cutscenes and level tutorials through the running game and checks how their
 * panels advance. CutsceneTests opens a cutscene from the level map with open, then clicks, waits
 * and checks the active panel index, saved profile data and the last scene loaded. TutorialTests
 * builds tutorials inside a level through openWithTutorial, whose make delegate runs while the
 * level is built. It checks panel positions, whether panel objects still exist, input state and
 * plot selection as clicks, time, selections and resource gains move each tutorial on.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CutsceneTests
{
	[Fact]
	public void lakeCutsceneWaitsForTheChoiceSavesItAndGoesToTheMap()
	{
		string saves = MapTests.openMap();
		OBLEVIOCutscene cutscene = open("cutscene004SE");
		// SkipGroup starts at the height the first panel leaves it. The first click moves it to y
		// -20 as the choice panel becomes active.
		Assert.Equal(-7.149486f, Scenes.objects["SkipGroup"].transform.position.y, 3);

		Game.click(cutscene.gameObject);
		Assert.Equal(1, cutscene.getActivePanelIndex());
		Assert.Equal(-20f, Scenes.objects["SkipGroup"].transform.position.y);
		// Clicking the choice panel does nothing; only a choice button moves the cutscene on.
		Game.click(cutscene.gameObject);
		Assert.Equal(1, cutscene.getActivePanelIndex());

		Game.clickButton("OnBtnDrain");
		Assert.Equal(2, cutscene.getActivePanelIndex());
		// The choice is saved in profile0.txt as a tab-separated line of name, type and value.
		Assert.Contains("lakeDecision\tstring\tdrain", File.ReadAllLines(Path.Combine(saves, "profile0.txt")));
		Game.click(cutscene.gameObject);

		Assert.Equal("levelMap", Host.levelsLoaded[Host.levelsLoaded.Count - 1]);
	}

	[Fact]
	public void skipEndsTheCutsceneAndTheTrophyRoomComesFirst()
	{
		// The delegate marks a trophy achieved before the map opens. The skip then loads
		// trophyRoom with openLevelMapOnClose set, and lakeDecision stays none.
		MapTests.openMap(delegate(OBLEVIOProfileManager profiles, int profile) { profiles.setDataBool(profile, "trophiesAchieved", 0, true); });
		open("cutscene004SE");

		Game.clickButton("OnBtnSkip");

		Assert.Equal("trophyRoom", Host.levelsLoaded[Host.levelsLoaded.Count - 1]);
		Assert.True(Global.trophyManager.openLevelMapOnClose);
		Assert.Equal("none", Global.profileManager.getDataString("lakeDecision", 0)[0]);
	}

	[Fact]
	public void endingCutsceneRunsOnTimeAndSetsTheEndTutorial()
	{
		MapTests.openMap();
		OBLEVIOCutscene cutscene = open("cutscene007");
		// The ending advances only on time, so this click leaves panel 0 active.
		Game.click(cutscene.gameObject);
		Assert.Equal(0, cutscene.getActivePanelIndex());

		// Panels last 2 seconds. At 1.5 s panel 0 is still active; by 2.1 s panel 1 is active, and
		// its endCutscene call leads to the levelMap load.
		Host.RunSeconds(1.5f);
		Assert.Equal(0, cutscene.getActivePanelIndex());
		Host.RunSeconds(0.6f);
		Game.runUntilLoaded("levelMap");

		Assert.Equal(new Vector3(0f, 0f, -9f), MapScenes.map.endTutManager.panels[0].transform.position);
	}

	static OBLEVIOCutscene open(string name)
	{
		Global.mainCtrl.openCutsceneLevel(name);
		Game.runUntilLoaded(name);
		// Returns the first OBLEVIOCutscene that Unity finds in the loaded scene.
		return (OBLEVIOCutscene)Object.FindObjectOfType(typeof(OBLEVIOCutscene));
	}

	[Fact]
	public void introFadesJumpAheadToTheLastPanels()
	{
		MapTests.openMap();
		OBLEVIOCutscene cutscene = open("cutscene001");
		// The first click moves from panel 0 to panel 1, whose preSegmentDone runs.
		Game.click(cutscene.gameObject);
		Assert.Equal(1, cutscene.getActivePanelIndex());

		// 2.1 s later the index has jumped to 8. After 2.1 s more it is 9, through
		// nextSegementStarted on panel 8.
		Host.RunSeconds(2.1f);
		Assert.Equal(8, cutscene.getActivePanelIndex());
		Host.RunSeconds(2.1f);
		Assert.Equal(9, cutscene.getActivePanelIndex());
		// A click on the last of the ten panels ends the cutscene and loads levelMap.
		Game.click(cutscene.gameObject);

		Assert.Equal("levelMap", Host.levelsLoaded[Host.levelsLoaded.Count - 1]);
	}

	[Fact]
	public void timedPanelIgnoresClicksAndTheNextTakesThemOnlyAfterItsFade()
	{
		MapTests.openMap();
		OBLEVIOCutscene cutscene = open("cutscene005");
		// The two clicks stop at panel 1, because panel 1 runs on its one-second timer and ignores
		// the second click.
		Game.click(cutscene.gameObject);
		Game.click(cutscene.gameObject);
		Assert.Equal(1, cutscene.getActivePanelIndex());

		// After 1.1 s panel 2 is active. A click at once, then 1.5 s more, still leave it active.
		// Only a click at 2.1 s ends the cutscene.
		Host.RunSeconds(1.1f);
		Assert.Equal(2, cutscene.getActivePanelIndex());
		Game.click(cutscene.gameObject);
		Host.RunSeconds(1.5f);
		Assert.Equal(2, cutscene.getActivePanelIndex());
		Host.RunSeconds(0.6f);
		Game.click(cutscene.gameObject);

		Assert.Equal("levelMap", Host.levelsLoaded[Host.levelsLoaded.Count - 1]);
	}
}

public class TutorialTests
{
	/// <summary>Opens level01 with a tutorial that the level scene holds, built by make.</summary>
	public static TutorialManager openWithTutorial(System.Func<LevelManager, TutorialManager> make, OBLEVIOProfileFieldDifficulty difficulty = OBLEVIOProfileFieldDifficulty.hard, System.Action configure = null)
	{
		TutorialManager tutorial = null;
		// The delegate given to openLevel sets Levels.extra, which builds the tutorial with make
		// and sets its levelManager during the level build. The caller's configure runs afterwards
		// in the same setup, so it can change plots, tasks or the level number. tutorial stays
		// null until the level is built.
		LevelTests.openLevel(difficulty, delegate()
		{
			Levels.extra = delegate(LevelManager level) { tutorial = make(level); tutorial.levelManager = level; };
			if(configure != null)
			{
				configure();
			}
		});
		return tutorial;
	}

	public static JobPrefab tentPlot(GameObject plot)
	{
		// Plot builder that puts a tent (houseJobs) with openHouseBtns on the given plot. Several
		// tests use it as Levels.plots[0].
		return Levels.element<houseJobs>(plot, PlotElementType.tent, "openHouseBtns");
	}

	[Fact]
	public void levelTutorialStartsWhenTheLevelIsReadyAndAdvancesOnClicks()
	{
		TutorialManager tutorial = openWithTutorial(delegate(LevelManager level) { return Tutorials.make("Tut", TutorialStart.levelReady, TutorialAdvance.click, TutorialAdvance.click); });
		TutorialPanel first = tutorial.panels[0];
		TutorialPanel second = tutorial.panels[1];
		Assert.Equal(first.activePos, first.transform.position);
		// The tutorial starts when the level is ready, so the first panel is already in place, and
		// a click at once leaves it alive.
		Game.click(tutorial.gameObject);
		Assert.True(first);

		// After 0.8 s, a click destroys the first panel and moves in the second. The next click
		// destroys that one, turns off the tutorial collider and starts tutFirstMoveBg.
		Host.RunSeconds(0.8f);
		Game.click(tutorial.gameObject);
		Assert.False(first);
		Assert.Equal(second.activePos, second.transform.position);
		Game.click(tutorial.gameObject);

		Assert.False(second);
		Assert.False(tutorial.inputReceiver.getCollider().enabled);
		Assert.True(Global.levelManager.uiManager.tutFirstMoveBg.getIsPlaying());
	}

	[Fact]
	public void moneyBagTutorialWaitsUntilEveryBagIsCollected()
	{
		TutorialManager tutorial = openWithTutorial(delegate(LevelManager level)
		{
			TutorialManager made = Tutorials.make("Tut1", -0.5f, TutorialStart.levelReady, TutorialAdvance.click, TutorialAdvance.customFunction);
			foreach(TutorialPanel panel in made.panels)
			{
				tut1CustomFunctions custom = Scenes.add<tut1CustomFunctions>(panel.gameObject);
				custom.tutorialManager = made;
				// The bag plot is the level's first plot, which configure turns into a tent.
				custom.moneyBagPlots = new Plot[] { Levels.levelPlots[0] };
				Levels.fill(custom, panel.gameObject, 1);
			}
			made.panels[0].customStartFunction = "OnPanel1Activated";
			made.panels[1].customStartFunction = "OnPanel2Activated";
			made.panels[1].customCheckFunction = "checkMoneyBagsRemoved";
			return made;
		}, OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.plots[0] = tentPlot; });
		Plot plot = Levels.levelPlots[0];
		// After 0.8 s the bag exists, but its input is off while panel 0 shows.
		Host.RunSeconds(0.8f);
		Assert.True(plot.getMoneyBagExist());
		Assert.False(plot.getActiveMoneyBag().inputCtrl.getInputActiveState());

		// The click makes plots unselectable. Panel 1 is still alive a second later, since its
		// advance waits on checkMoneyBagsRemoved. Collecting the bag ends it, makes plots
		// selectable again and brings money to 1100.
		Game.click(tutorial.gameObject);
		Assert.False(Levels.select.plotsSelectable);
		Host.RunSeconds(1f);
		Assert.True(tutorial.panels[1]);
		Game.click(plot.getActiveMoneyBag().inputCtrl.gameObject);

		Assert.False(tutorial.panels[1]);
		Assert.True(Levels.select.plotsSelectable);
		Assert.Equal(1100, LevelTests.amount(ResourceType.money));
	}

	[Fact]
	public void panelsAdvanceOnTimeOnSelectionOnTheirPaneAndOnAGain()
	{
		TutorialManager tutorial = openWithTutorial(delegate(LevelManager level)
		{
			// The panels advance in turn: on time (1 s), on selecting plot 0, on the house pane,
			// and on a money gain.
			TutorialManager made = Tutorials.make("Tut", 1f, TutorialStart.levelReady, TutorialAdvance.time, TutorialAdvance.selection, TutorialAdvance.uiSelect, TutorialAdvance.resourceAdd);
			made.panels[1].selectPlots = new Plot[] { Levels.levelPlots[0] };
			made.panels[2].uiSelectPaneType = UISelectPaneType.house;
			made.panels[3].resourceType = ResourceType.money;
			return made;
		}, OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			Levels.plots[0] = tentPlot;
			Levels.tasks[0] = Levels.task("tent", "2");
		});
		Plot plot = Levels.levelPlots[0];
		Host.RunSeconds(1.1f);
		Assert.False(tutorial.panels[0]);
		Assert.Equal(tutorial.panels[1].activePos, tutorial.panels[1].transform.position);

		Game.click(plot.gameObject);
		// Two frames after the plot click, both panel 1 and the house-pane panel 2 are gone.
		Host.RunFrames(2);
		Assert.False(tutorial.panels[1]);
		Assert.False(tutorial.panels[2]);
		Game.clickButton("upgradeUIBtn");
		// Upgrading the tent leads to a money bag within RunUntil's 3000 limit. Collecting it is
		// the gain that ends panel 3 and turns off the tutorial collider.
		Assert.True(Host.RunUntil(delegate() { return plot.getMoneyBagExist(); }, 3000));
		Assert.True(tutorial.panels[3]);
		Game.click(plot.getActiveMoneyBag().inputCtrl.gameObject);

		Assert.False(tutorial.panels[3]);
		Assert.False(tutorial.inputReceiver.getCollider().enabled);
	}

	[Fact]
	public void treasureAndLateTutorialsSkipThemselvesOnEasy()
	{
		TutorialManager late = null;
		TutorialManager treasure = openWithTutorial(delegate(LevelManager level)
		{
			late = Tutorials.make("Tut6", TutorialStart.levelReady, TutorialAdvance.click);
			late.levelManager = level;
			Scenes.add<tut6CustomFunctions>(late.panels[0].gameObject).tutorialManager = late;
			late.panels[0].customStartFunction = "OnPanel3Active";
			TutorialManager made = Tutorials.make("Tut4", TutorialStart.levelReady, TutorialAdvance.click, TutorialAdvance.click);
			tut4CustomFunctions custom = Scenes.add<tut4CustomFunctions>(made.gameObject);
			custom.tutorialManager = made;
			custom.levelManager = level;
			Levels.fill(custom, made.gameObject, 1);
			custom.treasureArrow.renderer.enabled = false;
			made.onStartCustomFunction = "OnTutorialStart";
			return made;
		}, OBLEVIOProfileFieldDifficulty.easy);
		// On easy, both tutorials skip themselves within two frames. Their panels are destroyed,
		// input is off a second later, and plots can be selected again.
		Host.RunFrames(2);

		Assert.True(treasure.tutorialSkipped);
		Assert.True(late.tutorialSkipped);
		Assert.False(treasure.panels[1]);
		Assert.False(late.panels[0]);
		Host.RunSeconds(1f);
		Assert.False(treasure.inputReceiver.getInputActiveState());
		Assert.False(late.inputReceiver.getInputActiveState());
		Game.click(Levels.levelPlots[0].gameObject);
		Assert.True(Levels.levelPlots[0].getIsSelected());
	}

	[Fact]
	public void factoryTutorialPointsAtTheFactoryAndLetsOnlyItBeSelected()
	{
		TutorialManager tutorial = openWithTutorial(delegate(LevelManager level)
		{
			TutorialManager made = Tutorials.make("Tut2", 1f, TutorialStart.levelReady, TutorialAdvance.selection);
			TutorialPanel panel = made.panels[0];
			tut2CustomFunctions custom = Scenes.add<tut2CustomFunctions>(panel.gameObject);
			custom.panel8 = panel;
			Levels.fill(custom, panel.gameObject, 1);
			panel.clickDisableObjs = new GameObject[] { Levels.levelPlots[0].gameObject, Levels.levelPlots[1].gameObject };
			panel.customStartFunction = "OnPanel8Activated";
			return made;
		}, OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.plots = new System.Collections.Generic.List<System.Func<GameObject, JobPrefab>> { tentPlot, BuildingTests.built<factoryJobs>(PlotElementType.factory, "openFactoryBtns") }; });
		Plot factory = Levels.levelPlots[1];
		Vector3 arrow = tutorial.panels[0].GetComponent<tut2CustomFunctions>().panel8Arrow.transform.position;
		// Only x and y are compared, at a fixed offset from the factory plot.
		Assert.Equal(factory.transform.position + new Vector3(0.542f, 3.17f, 0f), new Vector3(arrow.x, arrow.y, 0f));

		// Selecting the tent plot leaves panel 0 alive; only selecting the factory plot at index 1
		// ends it.
		Game.click(Levels.levelPlots[0].gameObject);
		Host.RunFrames(2);
		Assert.True(tutorial.panels[0]);
		Game.click(factory.gameObject);
		Host.RunFrames(2);

		Assert.False(tutorial.panels[0]);
	}

	[Fact]
	public void secondFactoryTutorialStartsOnceAFactoryIsBuilt()
	{
		TutorialManager second = openWithTutorial(delegate(LevelManager level)
		{
			TutorialManager first = Tutorials.make("Tut15a", TutorialStart.onCall, TutorialAdvance.click);
			TutorialManager made = Tutorials.make("Tut15b", TutorialStart.onCall, TutorialAdvance.click);
			tut15CustomFunctions custom = Scenes.add<tut15CustomFunctions>(made.panels[0].gameObject);
			custom.tutorial1Manager = first;
			custom.tutorial2Manager = made;
			custom.levelPlots = Levels.levelPlots.ToArray();
			Levels.fill(custom, made.panels[0].gameObject, 1);
			made.panels[0].customStartFunction = "OnPanel1Activated";
			return made;
		}, OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			Levels.levelNumber = 40;
			Levels.elementPrefabs.Add(Levels.element<factoryJobs>(null, PlotElementType.factory, "openFactoryBtns"));
		});
		Plot plot = Levels.levelPlots[0];
		// Both tutorials start onCall. A frame after a factory is built on plot 0, the second
		// tutorial's panel is in place, with its arrow at a fixed offset from that plot.
		Play.job(plot, "buildingsUIBtn", "factoryUIBtn");
		Host.RunFrames(1);

		Assert.Equal(second.panels[0].activePos, second.panels[0].transform.position);
		Vector3 arrow = second.panels[0].GetComponent<tut15CustomFunctions>().panel1Arrow.transform.position;
		Assert.Equal(plot.transform.position + new Vector3(-1.68908f, 1.4314518f, 0f), new Vector3(arrow.x, arrow.y, 0f));
	}

	[Fact]
	public void hotDogTutorialEndsOnceTheStandIsWorkedOn()
	{
		TutorialManager tutorial = openWithTutorial(delegate(LevelManager level)
		{
			TutorialManager made = Tutorials.make("Tut16", 1f, TutorialStart.levelReady, TutorialAdvance.click, TutorialAdvance.click);
			Scenes.add<tut16CustomFunctions>(made.gameObject).tutorialManager = made;
			made.GetComponent<tut16CustomFunctions>().hotDogPlot = Levels.levelPlots[0];
			return made;
		}, OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			Levels.levelNumber = 40;
			Levels.plots[0] = BuildingTests.built<eventBuildingJobs>(PlotElementType.hotDog, "openHotDogBtns");
		});
		// After 0.8 s panel 0 exists. Selecting the plot and pressing hostHotDogUIBtn marks the
		// tutorial skipped and destroys both panels a frame later.
		Host.RunSeconds(0.8f);
		Assert.True(tutorial.panels[0]);

		Game.click(Levels.levelPlots[0].gameObject);
		Game.clickButton("hostHotDogUIBtn");
		Host.RunFrames(1);

		Assert.True(tutorial.tutorialSkipped);
		Assert.False(tutorial.panels[0]);
		Assert.False(tutorial.panels[1]);
	}

	[Fact]
	public void boostTutorialStartsWhenTheShamanHasABoostAndEndsWhenItIsCollected()
	{
		TutorialManager tutorial = openWithTutorial(delegate(LevelManager level)
		{
			TutorialManager made = Tutorials.make("Tut11", -0.5f, TutorialStart.onCall, TutorialAdvance.none, TutorialAdvance.click);
			tut11CustomFunctions custom = Scenes.add<tut11CustomFunctions>(made.gameObject);
			custom.isBoostTutorialPanel = true;
			custom.tutorialManager = made;
			// The shaman is looked up when make runs inside the level build.
			custom.shamanPlot = (shamanJobs)UnityEngine.Object.FindObjectOfType(typeof(shamanJobs));
			return made;
		}, OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			Levels.tasks[0] = Levels.task("tent", "9");
			Levels.levelNumber = 40;
			Levels.resources[ResourceType.supplies] = 5000;
			Levels.plots[0] = delegate(GameObject p)
			{
				shamanJobs shaman = Levels.element<shamanJobs>(p, PlotElementType.shaman, "openShamanRepairBtn");
				shaman.isBroken = true;
				shaman.boostType = BoostType.agentWorkSpeed;
				shaman.boostPrefab = MineAndShamanTests.boostPrefab();
				shaman.boostLocalPos = new Vector3(0f, -1f, -1f);
				return shaman;
			};
		});
		Host.RunSeconds(1f);
		// With an onCall start, panel 0 is not in place a second in. Repairing the shaman brings
		// it in within RunUntil's 3000 limit.
		Assert.False(tutorial.panels[0].transform.position == tutorial.panels[0].activePos);
		Play.job(Levels.levelPlots[0], "repairUIBtn");

		Assert.True(Host.RunUntil(delegate() { return tutorial.panels[0].transform.position == tutorial.panels[0].activePos; }, 3000));
		Host.RunSeconds(1f);
		Boost boost = (Boost)UnityEngine.Object.FindObjectOfType(typeof(Boost));
		// Collecting the boost through its first child input receiver ends panel 0, moves panel 1
		// into place and turns on agentWorkBoostActive.
		Game.click(boost.GetComponentsInChildren<OBLEVIOInputReceiver>()[0].gameObject);
		Host.RunFrames(3);

		Assert.False(tutorial.panels[0]);
		Assert.True(tutorial.panels[1]);
		Assert.Equal(tutorial.panels[1].activePos, tutorial.panels[1].transform.position);
		Assert.True(Global.levelManager.boostManager.agentWorkBoostActive);
	}
}
