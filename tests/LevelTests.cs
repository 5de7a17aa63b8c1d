/*
 * Drives whole levels through the UI, and every test here starts from openLevel. It boots the
 * game, lets a test change the Levels scene data, saves a profile of the given difficulty and
 * loads level01. The tests then click plots and select-pane buttons and run the host clock. They
 * check resources, workers, job state, saved profile lines, medal targets, the end dialog and what
 * each menu button loads. Numbers follow the default level set by Levels.reset: 1000 money, 200
 * supplies, two workers and one tent task.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>Boots with a saved profile of the difficulty and opens level01.</summary>
	public static string openLevel(OBLEVIOProfileFieldDifficulty difficulty = OBLEVIOProfileFieldDifficulty.hard, System.Action configure = null)
	{
		// The saves folder from boot is returned so a test can read the profile files written
		// there.
		string saves = Game.boot();
		// configure runs after boot and before level01 is built, so the Levels fields it changes
		// are what the level scene is made from.
		if(configure != null)
		{
			configure();
		}
		int profile = Global.profileManager.createNewProfile("Sam", difficulty);
		Global.profileManager.setActiveProfile(profile);
		// The profile is saved before the level opens, so its file is on disk when the test reads
		// it later.
		Global.profileManager.saveActiveProfile();
		Global.mainCtrl.openRegularLevel("level01");
		Game.runUntilLoaded("level01");
		return saves;
	}

	public static int amount(ResourceType type)
	{
		return Global.levelManager.getResourceAmount(type);
	}

	[Fact]
	public void tentOnAnEmptyPlotIsPaidBuiltByAWorkerAndCompletesTheLevel()
	{
		string saves = openLevel();
		Assert.Contains("+levelUI", Host.levelsLoaded);
		Assert.Equal(2, Global.levelManager.getAgentsOfType(ResourceType.worker).Length);

		Game.click(Levels.levelPlots[0].gameObject);
		Game.clickButton("housingUIBtn");
		Game.clickButton("tentUIBtn");

		// A tent costs 75 here: 200 supplies less 75 leaves 125, and the job takes one of the two
		// workers.
		Assert.Equal(125, amount(ResourceType.supplies));
		Assert.Equal(1, Global.levelManager.getResourceAvailableAmount(ResourceType.worker));
		Assert.Equal(PlotElementType.tent, Levels.levelPlots[0].getJobPrefabScript().elementType);
		Assert.True(Host.RunUntil(delegate() { return Levels.levelPlots[0].getJobPrefabScript().baseElementDone; }, 1500));
		// The finished tent adds 100 income, which the money bag test pays out at day's end.
		Assert.Equal(100, amount(ResourceType.income));

		Host.RunSeconds(1f);
		// The single tent task is met, so progress becomes 1 and the next active level is 2. A
		// time record of 3 is stored here, where the hard-mode end test stores 2 after slipping to
		// silver.
		int[] progress = Global.profileManager.getDataInt("levelProgress", 0);
		Assert.Equal(1, progress[0]);
		Assert.Contains("levelProgress\tint\t1", File.ReadAllLines(Path.Combine(saves, "profile0.txt")));
		Assert.Contains("activeLevel\tint\t2", File.ReadAllLines(Path.Combine(saves, "profile0.txt")));
		Assert.Equal(3, Global.profileManager.getDataInt("levelsTimeData", 0)[0]);
		// The done dialog only shows after a further wait, so seven more seconds are run before
		// checking it.
		Host.RunSeconds(7f);
		Assert.True(Game.isOpen("LevelDoneDialog"));
		Assert.Empty(Host.errors);

		Game.clickButton("OnBtnDoneOk");
		Assert.Contains("trophyRoom", Host.levelsLoaded);
		Assert.True(Global.trophyManager.openLevelMapOnClose);
	}
}

public class LevelRuleTests
{
	static Plot plot(int index)
	{
		return Levels.levelPlots[index];
	}

	public static void buildTent(int plotIndex)
	{
		Game.click(plot(plotIndex).gameObject);
		Game.clickButton("housingUIBtn");
		Game.clickButton("tentUIBtn");
	}

	[Fact]
	public void jobIsRefusedWhenItCannotBePaidOrNoWorkerIsFree()
	{
		// One worker and 100 supplies, with a second empty plot: the first tent leaves 25, which
		// cannot pay the 75 of another.
		LevelTests.openLevel(OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			Levels.resources[ResourceType.supplies] = 100;
			Levels.resources[ResourceType.worker] = 1;
			Levels.plots.Add(Levels.emptyPlot);
		});

		buildTent(0);
		Assert.Equal(25, LevelTests.amount(ResourceType.supplies));
		buildTent(1);
		Assert.Equal(PlotElementType.empty, plot(1).getJobPrefabScript().elementType);
		Assert.False(plot(1).getIsJobActive());

		// Supplies are now ample, but the only worker is still on plot 0. Clicking the tent button
		// again for plot 1 is refused and nothing is charged.
		Global.levelManager.setResourceAmount(ResourceType.supplies, 200);
		Game.clickButton("tentUIBtn");
		Assert.Equal(200, LevelTests.amount(ResourceType.supplies));
		Assert.False(plot(1).getIsJobActive());
	}

	[Fact]
	public void cancellingABuildRefundsItAndEmptiesThePlot()
	{
		LevelTests.openLevel();
		buildTent(0);
		Host.RunSeconds(1f);

		Game.clickButton("cancelUIBtn");
		Host.RunFrames(2);

		// The full 75 comes back, bringing supplies to 200, and the freed worker returns to make
		// two available again.
		Assert.Equal(200, LevelTests.amount(ResourceType.supplies));
		Assert.Equal(PlotElementType.empty, plot(0).getJobPrefabScript().elementType);
		Assert.True(Host.RunUntil(delegate() { return Global.levelManager.getResourceAvailableAmount(ResourceType.worker) == 2; }, 500));
	}

	[Fact]
	public void daysEndDropAMoneyBagThatPaysWhenClicked()
	{
		// A count of 2 keeps the level open after one tent, so days keep passing and the day's end
		// can drop a bag.
		LevelTests.openLevel(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.tasks[0] = Levels.task("tent", "2"); });
		buildTent(0);
		Assert.Equal("-75", plot(0).suppliesRiseEffect.GetComponentsInChildren<TextMesh>()[0].text);
		Host.RunUntil(delegate() { return plot(0).getJobPrefabScript().baseElementDone; }, 1500);
		UITimeManager time = Global.levelManager.uiManager.uiTimeManager;
		int day = time.getCurrentDay();
		Assert.False(plot(0).getMoneyBagExist());

		Host.RunUntil(delegate() { return time.getCurrentDay() == day + 1; }, 1000);
		Assert.Empty(Host.errors);
		Assert.Equal(day + 1, time.getCurrentDay());
		Assert.True(plot(0).getMoneyBagExist());
		Game.click(plot(0).getActiveMoneyBag().inputCtrl.gameObject);

		// 1000 starting money plus 100 income from the tent; the HUD shows it with a thousands
		// separator.
		Assert.Equal(1100, LevelTests.amount(ResourceType.money));
		Assert.False(plot(0).getMoneyBagExist());
		Assert.Equal("1,100", Game.text("moneyText"));
		Assert.Equal("Income 100", Game.text("IncomeText"));
	}
}

public class LevelEndTests
{
	static void buildTent(int plotIndex)
	{
		LevelRuleTests.buildTent(plotIndex);
		Host.RunUntil(delegate() { return Levels.levelPlots[plotIndex].getJobPrefabScript().baseElementDone; }, 1500);
	}

	/// <summary>
	/// Each tent adds 100 income, so the 200 income task needs both plots built before the level
	/// ends.
	/// </summary>
	static void incomeTaskOnTwoPlots()
	{
		Levels.tasks[0] = Levels.task("income", "200");
		Levels.plots.Add(Levels.emptyPlot);
	}

	static void runToDay(int day)
	{
		UITimeManager time = Global.levelManager.uiManager.uiTimeManager;
		Assert.True(Host.RunUntil(delegate() { return time.getCurrentDay() >= day; }, 5000));
	}

	[Fact]
	public void onHardEachDayPastTheTargetCostsAMedal()
	{
		// Hard targets are 3, 5 and 7 days. Reaching day 4 before the second tent passes gold, so
		// the target drops to silver and the stored time record is 2.
		LevelTests.openLevel(OBLEVIOProfileFieldDifficulty.hard, incomeTaskOnTwoPlots);
		buildTent(0);
		runToDay(4);
		Assert.Equal(timeMedalType.silver, Global.levelManager.uiManager.uiTimeManager.getTargetMedalType());

		buildTent(1);
		Host.RunSeconds(1f);

		Assert.Equal(2, Global.profileManager.getDataInt("levelsTimeData", 0)[0]);
		Assert.True(Global.levelManager.uiManager.uiTimeManager.isLevelDone);
	}

	[Fact]
	public void onEasyTargetsGrowAndTheGoldMedalStays()
	{
		// On easy, targets built as 3 and 7 read back as 4 and 10, and the target text is hidden.
		// Finishing after day 6 still stores a record of 3.
		LevelTests.openLevel(OBLEVIOProfileFieldDifficulty.easy, incomeTaskOnTwoPlots);
		Assert.Equal(4, Global.levelManager.targetDaysGold);
		Assert.Equal(10, Global.levelManager.targetDaysBronze);
		Assert.False(Global.levelManager.uiManager.uiTimeManager.targetText.renderer.enabled);
		buildTent(0);
		runToDay(6);

		buildTent(1);
		Host.RunSeconds(1f);

		Assert.Equal(3, Global.profileManager.getDataInt("levelsTimeData", 0)[0]);
		Assert.Equal(1, Global.profileManager.getDataInt("levelProgress", 0)[0]);
	}

	[Fact]
	public void finishingLevelFourAtItsProgressOpensItsCutscene()
	{
		// With level number 4, the done dialog's OK loads cutscene002 and the active level moves
		// to 5.
		LevelTests.openLevel(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.levelNumber = 4; });
		buildTent(0);
		Host.RunSeconds(7f);

		Game.clickButton("OnBtnDoneOk");

		Assert.Contains("cutscene002", Host.levelsLoaded);
		Assert.Equal(5, Global.profileManager.getDataInt("activeLevel", 0)[0]);
	}
}

public class LevelMenuTests
{
	[Fact]
	public void levelMenuPausesTheLevelAndResumeGoesOn()
	{
		LevelTests.openLevel();
		Game.click(Levels.levelPlots[0].gameObject);
		Game.clickButton("housingUIBtn");
		Game.clickButton("tentUIBtn");
		Host.RunSeconds(4f);
		Plot plot = Levels.levelPlots[0];
		UITimeManager time = Global.levelManager.uiManager.uiTimeManager;

		Game.clickButton("OnBtnLevelMenu");
		Assert.Contains("+levelMenu", Host.levelsLoaded);
		Assert.True(time.isPaused);
		// Progress is sampled while paused and must not change over two seconds; after resume it
		// must grow.
		float progress = plot.getJobProgress();
		Host.RunSeconds(2f);
		Assert.Equal(progress, plot.getJobProgress());
		Game.clickButton("OnBtnOptions");
		Assert.True(Game.isOpen("OptionsDialog"));
		Game.clickButton("OnCloseBtn");

		Game.clickButton("OnBtnResume");
		Assert.Null(GameObject.FindGameObjectWithTag("LevelMenuDialog"));
		Assert.False(time.isPaused);
		Host.RunSeconds(1f);
		Assert.True(plot.getJobProgress() > progress);
	}

	[Fact]
	public void restartMapAndMenuAskFirstThenGo()
	{
		LevelTests.openLevel();
		Game.clickButton("OnBtnLevelMenu");
		Game.clickButton("OnBtnLevelMap");
		Assert.True(Game.isOpen("ConfirmMapDialog"));
		Game.clickButton("OnBtnMapNo");
		// Answering no moves the confirm dialog down to y -50, out of view, and leaves it in the
		// scene.
		Assert.Equal(-50f, Scenes.objects["ConfirmMapDialog"].transform.position.y);
		Game.clickButton("OnBtnRestart");
		Game.clickButton("OnBtnRestartYes");
		Game.runUntilLoaded("level01");
		// Restart reloads level01, so it appears twice in the load list.
		Assert.Equal(2, Host.levelsLoaded.FindAll(delegate(string level) { return level == "level01"; }).Count);

		Game.clickButton("OnBtnLevelMenu");
		Game.clickButton("OnBtnMainMenu");
		Game.clickButton("OnBtnMenuYes");
		Assert.Contains("mainMenu", Host.levelsLoaded);
	}

	[Fact]
	public void suspendDuringAStartedLevelOpensTheMenuAndOnlyTheNextResumePauses()
	{
		LevelTests.openLevel();
		// Before any job is ordered, a suspend does not open the level menu.
		Host.SendApplicationMessage("OnApplicationPause", true);
		Host.RunFrame();
		Assert.DoesNotContain("+levelMenu", Host.levelsLoaded);
		Game.click(Levels.levelPlots[0].gameObject);
		Game.clickButton("housingUIBtn");
		Game.clickButton("tentUIBtn");

		Host.SendApplicationMessage("OnApplicationPause", true);
		Host.RunFrame();
		Assert.Contains("+levelMenu", Host.levelsLoaded);
		// After a tent is ordered, a suspend loads the menu, but the clock keeps running until the
		// resume message pauses it.
		Assert.False(Global.levelManager.uiManager.uiTimeManager.isPaused);
		Host.SendApplicationMessage("OnApplicationPause", false);
		Assert.True(Global.levelManager.uiManager.uiTimeManager.isPaused);

		Game.clickButton("OnBtnLevelMap");
		Game.clickButton("OnBtnMapYes");
		Game.runUntilLoaded("levelMap");
		Host.SendApplicationMessage("OnApplicationPause", true);
		Host.SendApplicationMessage("OnApplicationPause", false);
		// On the level map, a suspend followed by a resume leaves the ambient sound playing.
		Assert.True(MapScenes.map.ambientSFX.getIsPlaying());
	}
}
