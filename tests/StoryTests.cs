using System.IO;
using UnityEngine;
using Xunit;

public class CutsceneTests
{
	[Fact]
	public void lakeCutsceneWaitsForTheChoiceSavesItAndGoesToTheMap()
	{
		string saves = MapTests.openMap();
		Global.mainCtrl.openCutsceneLevel("cutscene004SE");
		Game.runUntilLoaded("cutscene004SE");
		OBLEVIOCutscene cutscene = (OBLEVIOCutscene)Object.FindObjectOfType(typeof(OBLEVIOCutscene));
		Assert.Equal(-7.149486f, Scenes.objects["SkipGroup"].transform.position.y, 3);

		Game.click(cutscene.gameObject);
		Assert.Equal(1, cutscene.getActivePanelIndex());
		Assert.Equal(-20f, Scenes.objects["SkipGroup"].transform.position.y);
		Game.click(cutscene.gameObject);
		Assert.Equal(1, cutscene.getActivePanelIndex());

		Game.clickButton("OnBtnDrain");
		Assert.Equal(2, cutscene.getActivePanelIndex());
		Assert.Contains("lakeDecision\tstring\tdrain", File.ReadAllLines(Path.Combine(saves, "profile0.txt")));
		Game.click(cutscene.gameObject);

		Assert.Equal("levelMap", Host.levelsLoaded[Host.levelsLoaded.Count - 1]);
	}

	[Fact]
	public void skipEndsTheCutsceneAndTheTrophyRoomComesFirst()
	{
		MapTests.openMap(delegate(OBLEVIOProfileManager profiles, int profile) { profiles.setDataBool(profile, "trophiesAchieved", 0, true); });
		Global.mainCtrl.openCutsceneLevel("cutscene004SE");
		Game.runUntilLoaded("cutscene004SE");

		Game.clickButton("OnBtnSkip");

		Assert.Equal("trophyRoom", Host.levelsLoaded[Host.levelsLoaded.Count - 1]);
		Assert.True(Global.trophyManager.openLevelMapOnClose);
		Assert.Equal("none", Global.profileManager.getDataString("lakeDecision", 0)[0]);
	}

	[Fact]
	public void endingCutsceneRunsOnTimeAndSetsTheEndTutorial()
	{
		MapTests.openMap();
		Global.mainCtrl.openCutsceneLevel("cutscene007");
		Game.runUntilLoaded("cutscene007");
		OBLEVIOCutscene cutscene = (OBLEVIOCutscene)Object.FindObjectOfType(typeof(OBLEVIOCutscene));
		Game.click(cutscene.gameObject);
		Assert.Equal(0, cutscene.getActivePanelIndex());

		Host.RunSeconds(1.5f);
		Assert.Equal(0, cutscene.getActivePanelIndex());
		Host.RunSeconds(0.6f);
		Game.runUntilLoaded("levelMap");

		Assert.Equal(new Vector3(0f, 0f, -9f), MapScenes.map.endTutManager.panels[0].transform.position);
	}
}

public class TutorialTests
{
	/// <summary>Opens level01 with a tutorial that the level scene holds, built by make.</summary>
	public static TutorialManager openWithTutorial(System.Func<LevelManager, TutorialManager> make, OBLEVIOProfileFieldDifficulty difficulty = OBLEVIOProfileFieldDifficulty.hard, System.Action configure = null)
	{
		TutorialManager tutorial = null;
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
		return Levels.element<houseJobs>(plot, PlotElementType.tent, "openHouseBtns");
	}

	[Fact]
	public void levelTutorialStartsWhenTheLevelIsReadyAndAdvancesOnClicks()
	{
		TutorialManager tutorial = openWithTutorial(delegate(LevelManager level) { return Tutorials.make("Tut", TutorialStart.levelReady, TutorialAdvance.click, TutorialAdvance.click); });
		TutorialPanel first = tutorial.panels[0];
		TutorialPanel second = tutorial.panels[1];
		Assert.Equal(first.activePos, first.transform.position);
		Game.click(tutorial.gameObject);
		Assert.True(first);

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
				custom.moneyBagPlots = new Plot[] { Levels.levelPlots[0] };
				Levels.fill(custom, panel.gameObject, 1);
			}
			made.panels[0].customStartFunction = "OnPanel1Activated";
			made.panels[1].customStartFunction = "OnPanel2Activated";
			made.panels[1].customCheckFunction = "checkMoneyBagsRemoved";
			return made;
		}, OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.plots[0] = tentPlot; });
		Plot plot = Levels.levelPlots[0];
		Host.RunSeconds(0.8f);
		Assert.True(plot.getMoneyBagExist());
		Assert.False(plot.getActiveMoneyBag().inputCtrl.getInputActiveState());

		Game.click(tutorial.gameObject);
		Assert.False(Levels.select.plotsSelectable);
		Host.RunSeconds(1f);
		Assert.True(tutorial.panels[1]);
		Game.click(plot.getActiveMoneyBag().inputCtrl.gameObject);

		Assert.False(tutorial.panels[1]);
		Assert.True(Levels.select.plotsSelectable);
		Assert.Equal(1100, LevelTests.amount(ResourceType.money));
	}
}
