using System;
using UnityEngine;
using Xunit;

/// <summary>Plays element jobs on a level of plenty whose task never completes.</summary>
public static class Play
{
	public static Plot[] open(params Func<GameObject, JobPrefab>[] plotElements)
	{
		return open(OBLEVIOProfileFieldDifficulty.hard, null, plotElements);
	}

	public static Plot[] open(OBLEVIOProfileFieldDifficulty difficulty, Action configure, params Func<GameObject, JobPrefab>[] plotElements)
	{
		LevelTests.openLevel(difficulty, delegate()
		{
			Levels.resources[ResourceType.money] = 100000;
			Levels.resources[ResourceType.supplies] = 5000;
			Levels.resources[ResourceType.seeds] = 5000;
			Levels.resources[ResourceType.worker] = 3;
			Levels.tasks = new Task[] { Levels.task("tent", "99") };
			Levels.levelNumber = 40;
			Levels.plots = new System.Collections.Generic.List<Func<GameObject, JobPrefab>>(plotElements);
			if(configure != null)
			{
				configure();
			}
		});
		return Levels.levelPlots.ToArray();
	}

	public static T element<T>(Plot plot) where T : JobPrefab
	{
		return (T)plot.getJobPrefabScript();
	}

	/// <summary>Selects the plot, presses the select-pane buttons in turn, and waits for the job to end.</summary>
	public static void job(Plot plot, params string[] buttons)
	{
		Game.click(plot.gameObject);
		foreach(string button in buttons)
		{
			Game.clickButton(button);
		}
		Assert.True(plot.getIsJobActive());
		Assert.True(Host.RunUntil(delegate() { return !plot.getIsJobActive(); }, 3000));
	}

	public static void allHome()
	{
		Assert.True(Host.RunUntil(delegate()
		{
			return Array.TrueForAll(Global.levelManager.getAgentsOfType(ResourceType.worker), delegate(OBLEVIOAgent agent) { return agent.isAtHome && !agent.getBusyState(); });
		}, 3000));
	}

	public static int amount(ResourceType type)
	{
		return Global.levelManager.getResourceAmount(type);
	}
}

public class HousingTests
{
	static JobPrefab tent(GameObject plot)
	{
		houseJobs house = Levels.element<houseJobs>(plot, PlotElementType.tent, "openHouseBtns");
		house.demoResourceReturnType = ResourceType.supplies;
		return house;
	}

	static JobPrefab brokenCabin(GameObject plot)
	{
		houseJobs cabin = Levels.element<houseJobs>(plot, PlotElementType.cabin, "openHouseBtns");
		cabin.isBroken = true;
		return cabin;
	}

	[Fact]
	public void tentUpgradesRaiseIncomeAndAGardenAddsEco()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.extra = delegate(LevelManager level) { level.isEcoActive = true; }; }, tent)[0];
		houseJobs house = Play.element<houseJobs>(plot);

		Play.job(plot, "upgradeUIBtn");
		Assert.Equal(1, house.structureLevel);
		Assert.Equal(125, Play.amount(ResourceType.income));
		Play.job(plot, "upgradeUIBtn");
		Play.job(plot, "upgradeUIBtn");
		Assert.Equal(250, Play.amount(ResourceType.income));
		Game.click(plot.gameObject);
		Assert.Equal(UILevelBtnActivity.done, Levels.select.upgradeUIBtn.getActivityState());

		Play.job(plot, "gardenUIBtn");
		Assert.True(house.hasGarden);
		Assert.Equal(10, Play.amount(ResourceType.eco));
		Assert.Equal(5000 - 30 - 45 - 60, Play.amount(ResourceType.supplies));
		Assert.Equal(4900, Play.amount(ResourceType.seeds));
	}

	[Fact]
	public void demolishingAHouseCarriesHalfItsCostHomeAndEmptiesThePlot()
	{
		Plot plot = Play.open(tent)[0];
		Play.job(plot, "upgradeUIBtn");
		Play.allHome();
		int supplies = Play.amount(ResourceType.supplies);

		Play.job(plot, "demoUIBtn");
		Play.allHome();

		Assert.Equal(PlotElementType.empty, plot.getJobPrefabScript().elementType);
		Assert.Equal(supplies + 38 + 15, Play.amount(ResourceType.supplies));
		Assert.Equal(0, Play.amount(ResourceType.income));
	}

	[Fact]
	public void brokenHouseEarnsNothingUntilRepaired()
	{
		Plot plot = Play.open(brokenCabin)[0];
		Assert.Equal(0, Play.amount(ResourceType.income));
		Game.click(plot.gameObject);
		Assert.Equal(UISelectPaneType.repair, Levels.select.getPaneType());

		Play.job(plot, "repairUIBtn");

		Assert.False(Play.element<houseJobs>(plot).isBroken);
		Assert.Equal(400, Play.amount(ResourceType.income));
	}
}

public class BuildingTests
{
	static Func<GameObject, JobPrefab> built<T>(PlotElementType type, string uiFunction) where T : JobPrefab
	{
		return delegate(GameObject plot) { return Levels.element<T>(plot, type, uiFunction); };
	}

	[Fact]
	public void factoryIsBuiltOnAnEmptyPlotAndItsSuppliesAreCarriedHome()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.elementPrefabs.Add(Levels.element<factoryJobs>(null, PlotElementType.factory, "openFactoryBtns")); }, Levels.emptyPlot)[0];

		Play.job(plot, "buildingsUIBtn", "factoryUIBtn");
		Assert.Equal(99000, Play.amount(ResourceType.money));
		Assert.True(plot.getJobPrefabScript().baseElementDone);
		Play.allHome();

		Play.job(plot, "supplies2UIBtn");
		Play.allHome();

		Assert.Equal(5100, Play.amount(ResourceType.supplies));
		Assert.Equal(100, Global.profileManager.getDataInt("suppliesTrophyProgress", 0)[0]);
	}

	[Fact]
	public void greenhouseGrowsSeedsThatAreCarriedHome()
	{
		Plot plot = Play.open(built<greenhouseJobs>(PlotElementType.greenhouse, "openGreenhouseBtns"))[0];

		Play.job(plot, "seeds1UIBtn");
		Play.allHome();

		int seeds = Play.element<greenhouseJobs>(plot).seeds1PerLevel[0];
		Assert.Equal(5000 + seeds, Play.amount(ResourceType.seeds));
		Assert.Equal(seeds, Global.profileManager.getDataInt("seedsTrophyProgress", 0)[0]);
	}

	[Fact]
	public void officeHiresAWorker()
	{
		Plot plot = Play.open(built<officeJobs>(PlotElementType.office, "openOfficeBtns"))[0];

		Play.job(plot, "hireWorkerUIBtn");

		Assert.Equal(4, Global.levelManager.getAgentsOfType(ResourceType.worker).Length);
		Assert.Equal(4, Play.amount(ResourceType.worker));
		Assert.Equal(99000, Play.amount(ResourceType.money));
		Assert.Equal("4/4", Play.element<officeJobs>(plot).workerCountText.getText());
	}

	[Fact]
	public void boughtParkingRaisesIncomeByAQuarter()
	{
		Plot[] plots = Play.open(built<houseJobs>(PlotElementType.tent, "openHouseBtns"), delegate(GameObject plot)
		{
			parkingJobs parking = Levels.element<parkingJobs>(plot, PlotElementType.parking, "openParkingBtns");
			parking.baseElementDone = false;
			parking.direction = AgentMoveDirection.down;
			parking.vehiclesDown = new OBLEVIOEffect[] { parking.baseSprite0.gameObject.AddComponent(typeof(OBLEVIOEffect)) as OBLEVIOEffect };
			return parking;
		});
		Assert.Equal(100, Play.amount(ResourceType.income));

		Game.click(plots[1].gameObject);
		Game.clickButton("parkingUIBtn");

		Assert.True(Play.element<parkingJobs>(plots[1]).isOwned);
		Assert.Equal(97000, Play.amount(ResourceType.money));
		Assert.Equal(125, Play.amount(ResourceType.income));
		Game.click(plots[1].gameObject);
		Assert.False(plots[1].getIsSelected());
	}

	[Fact]
	public void hotDogStandHostsAnEventThatDoublesItsIncomeWhileItRuns()
	{
		Plot[] plots = Play.open(built<houseJobs>(PlotElementType.tent, "openHouseBtns"), built<eventBuildingJobs>(PlotElementType.hotDog, "openHotDogBtns"));
		Assert.Equal(200, Play.amount(ResourceType.income));
		Game.click(plots[1].gameObject);
		Game.clickButton("hostHotDogUIBtn");
		Assert.True(Host.RunUntil(delegate() { return Play.amount(ResourceType.income) == 300; }, 500));

		Assert.True(Host.RunUntil(delegate() { return !plots[1].getIsJobActive(); }, 3000));

		Assert.Equal(1, Global.levelManager.eventsHostedCount);
		Assert.Equal(200, Play.amount(ResourceType.income));
	}
}
