/*
 * These tests play each kind of plot element on a real level and check its effects on resources,
 * counters, agents and saved profile data. Play.open sets up the level through
 * LevelTests.openLevel, with large resource stocks and one plot per factory delegate; an optional
 * configure step may replace tasks or resources and set Levels.extra, which receives the
 * LevelManager for last adjustments. The tests then drive the game through Game.click and
 * Game.clickButton and advance time with Host.RunUntil, RunSeconds and RunFrames. Play.job and
 * Play.allHome wait for a job to end and for workers to return, because many amounts change only
 * when carried goods reach home.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Plays element jobs on a level of plenty whose task never completes.</summary>
public static class Play
{
	/// <summary>
	/// Hard difficulty with no extra configuration, for tests that only need their plots.
	/// </summary>
	public static Plot[] open(params Func<GameObject, JobPrefab>[] plotElements)
	{
		return open(OBLEVIOProfileFieldDifficulty.hard, null, plotElements);
	}

	public static Plot[] open(OBLEVIOProfileFieldDifficulty difficulty, Action configure, params Func<GameObject, JobPrefab>[] plotElements)
	{
		// The setup delegate runs the defaults first and configure last, so configure can override
		// any of them, for example by replacing Levels.tasks or zeroing a resource.
		LevelTests.openLevel(difficulty, delegate()
		{
			Levels.resources[ResourceType.money] = 100000;
			Levels.resources[ResourceType.supplies] = 5000;
			Levels.resources[ResourceType.seeds] = 5000;
			Levels.resources[ResourceType.worker] = 3;
			// Tests that need a task to finish, and with it the level, replace this list in
			// configure.
			Levels.tasks = new Task[] { Levels.task("tent", "99") };
			// Several tests expect "levelProgress" to read 40 once the level's tasks are done,
			// which matches this level number.
			Levels.levelNumber = 40;
			// Plots are built from the factories in the order given, and tests index the returned
			// array in that same order.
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
		// The cast throws if the plot holds a different element type from the one the test asks
		// for.
		return (T)plot.getJobPrefabScript();
	}

	/// <summary>Selects the plot, presses the select-pane buttons in turn, and waits for the job to end.</summary>
	public static void job(Plot plot, params string[] buttons)
	{
		// Clicking the plot opens its select pane. Buttons are then pressed in order, for example
		// a category button and then the item inside it.
		Game.click(plot.gameObject);
		foreach(string button in buttons)
		{
			Game.clickButton(button);
		}
		// The job must have started before the wait; the wait is capped at 3000, and hitting the
		// cap fails the assert.
		Assert.True(plot.getIsJobActive());
		Assert.True(Host.RunUntil(delegate() { return !plot.getIsJobActive(); }, 3000));
	}

	public static void allHome()
	{
		Assert.True(Host.RunUntil(delegate()
		{
			// All workers must be at home and idle. Carried resources are only counted on arrival,
			// so tests call this before reading such amounts.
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
	/// <summary>
	/// The tent returns supplies when demolished.
	/// </summary>
	static JobPrefab tent(GameObject plot)
	{
		houseJobs house = Levels.element<houseJobs>(plot, PlotElementType.tent, "openHouseBtns");
		house.demoResourceReturnType = ResourceType.supplies;
		return house;
	}

	/// <summary>
	/// A broken cabin earns nothing and opens the repair pane until repaired.
	/// </summary>
	static JobPrefab brokenCabin(GameObject plot)
	{
		houseJobs cabin = Levels.element<houseJobs>(plot, PlotElementType.cabin, "openHouseBtns");
		cabin.isBroken = true;
		return cabin;
	}

	[Fact]
	public void tentUpgradesRaiseIncomeAndAGardenAddsEco()
	{
		// Eco is switched on through Levels.extra so the garden's eco gain is counted.
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.extra = delegate(LevelManager level) { level.isEcoActive = true; }; }, tent)[0];
		houseJobs house = Play.element<houseJobs>(plot);

		Play.job(plot, "upgradeUIBtn");
		Assert.Equal(1, house.structureLevel);
		// The first upgrade takes income from the tent's 100 (see the parking test) to 125. After
		// all three upgrades it is 250.
		Assert.Equal(125, Play.amount(ResourceType.income));
		Play.job(plot, "upgradeUIBtn");
		Play.job(plot, "upgradeUIBtn");
		Assert.Equal(250, Play.amount(ResourceType.income));
		Game.click(plot.gameObject);
		// After the third upgrade the upgrade button shows done, so no further level is offered.
		Assert.Equal(UILevelBtnActivity.done, Levels.select.upgradeUIBtn.getActivityState());

		Play.job(plot, "gardenUIBtn");
		Assert.True(house.hasGarden);
		Assert.Equal(10, Play.amount(ResourceType.eco));
		// The three upgrades cost 30, 45 and 60 supplies; the garden costs 100 seeds and adds 10
		// eco.
		Assert.Equal(5000 - 30 - 45 - 60, Play.amount(ResourceType.supplies));
		Assert.Equal(4900, Play.amount(ResourceType.seeds));
	}

	[Fact]
	public void demolishingAHouseCarriesHalfItsCostHomeAndEmptiesThePlot()
	{
		Plot plot = Play.open(tent)[0];
		Play.job(plot, "upgradeUIBtn");
		// Waiting for the workers after the upgrade keeps supplies still in transit out of the
		// baseline read next.
		Play.allHome();
		int supplies = Play.amount(ResourceType.supplies);

		Play.job(plot, "demoUIBtn");
		Play.allHome();

		Assert.Equal(PlotElementType.empty, plot.getJobPrefabScript().elementType);
		// The gain has two parts, 38 and 15. 15 is half the 30-supply first upgrade seen in the
		// garden test.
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
		// Once repaired, the cabin's income of 400 starts to count.
		Assert.Equal(400, Play.amount(ResourceType.income));
	}
}

public class BuildingTests
{
	/// <summary>
	/// Wraps Levels.element in a factory delegate that Play.open can use to build a finished
	/// element of type T.
	/// </summary>
	public static Func<GameObject, JobPrefab> built<T>(PlotElementType type, string uiFunction) where T : JobPrefab
	{
		return delegate(GameObject plot) { return Levels.element<T>(plot, type, uiFunction); };
	}

	[Fact]
	public void factoryIsBuiltOnAnEmptyPlotAndItsSuppliesAreCarriedHome()
	{
		// The factory prefab is registered so the building menu can place it on the empty plot.
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.elementPrefabs.Add(Levels.element<factoryJobs>(null, PlotElementType.factory, "openFactoryBtns")); }, Levels.emptyPlot)[0];

		Play.job(plot, "buildingsUIBtn", "factoryUIBtn");
		// Building the factory costs 1000 money.
		Assert.Equal(99000, Play.amount(ResourceType.money));
		Assert.True(plot.getJobPrefabScript().baseElementDone);
		Play.allHome();

		Play.job(plot, "supplies2UIBtn");
		Play.allHome();

		// The supplies job brings 100 home and adds the same 100 to the supplies trophy progress.
		Assert.Equal(5100, Play.amount(ResourceType.supplies));
		Assert.Equal(100, Global.profileManager.getDataInt("suppliesTrophyProgress", 0)[0]);
	}

	[Fact]
	public void greenhouseGrowsSeedsThatAreCarriedHome()
	{
		Plot plot = Play.open(built<greenhouseJobs>(PlotElementType.greenhouse, "openGreenhouseBtns"))[0];

		Play.job(plot, "seeds1UIBtn");
		Play.allHome();

		// The expected gain is read from the element's first seeds1PerLevel entry rather than
		// fixed here.
		int seeds = Play.element<greenhouseJobs>(plot).seeds1PerLevel[0];
		Assert.Equal(5000 + seeds, Play.amount(ResourceType.seeds));
		Assert.Equal(seeds, Global.profileManager.getDataInt("seedsTrophyProgress", 0)[0]);
	}

	[Fact]
	public void officeHiresAWorker()
	{
		Plot plot = Play.open(built<officeJobs>(PlotElementType.office, "openOfficeBtns"))[0];

		Play.job(plot, "hireWorkerUIBtn");

		// Hiring takes the level from 3 workers to 4 and costs 1000 money; the office's counter
		// reads "4/4".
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
			// The parking starts unbought (baseElementDone false), and one vehicle effect is
			// supplied for its down direction.
			parking.baseElementDone = false;
			parking.direction = AgentMoveDirection.down;
			parking.vehiclesDown = new OBLEVIOEffect[] { parking.baseSprite0.gameObject.AddComponent(typeof(OBLEVIOEffect)) as OBLEVIOEffect };
			return parking;
		});
		// An unbought parking adds nothing: 100 is the tent alone.
		Assert.Equal(100, Play.amount(ResourceType.income));

		Game.click(plots[1].gameObject);
		Game.clickButton("parkingUIBtn");

		Assert.True(Play.element<parkingJobs>(plots[1]).isOwned);
		// Buying costs 3000 money and raises income by a quarter, from 100 to 125.
		Assert.Equal(97000, Play.amount(ResourceType.money));
		Assert.Equal(125, Play.amount(ResourceType.income));
		Game.click(plots[1].gameObject);
		// A bought parking can no longer be selected.
		Assert.False(plots[1].getIsSelected());
	}

	[Fact]
	public void hotDogStandHostsAnEventThatDoublesItsIncomeWhileItRuns()
	{
		Plot[] plots = Play.open(built<houseJobs>(PlotElementType.tent, "openHouseBtns"), built<eventBuildingJobs>(PlotElementType.hotDog, "openHotDogBtns"));
		// The tent and the stand give 100 each. During the event income reaches 300, so the
		// stand's part doubles. The wait is capped at 500.
		Assert.Equal(200, Play.amount(ResourceType.income));
		Game.click(plots[1].gameObject);
		Game.clickButton("hostHotDogUIBtn");
		Assert.True(Host.RunUntil(delegate() { return Play.amount(ResourceType.income) == 300; }, 500));

		Assert.True(Host.RunUntil(delegate() { return !plots[1].getIsJobActive(); }, 3000));

		// When the event ends it is counted and income falls back to 200.
		Assert.Equal(1, Global.levelManager.eventsHostedCount);
		Assert.Equal(200, Play.amount(ResourceType.income));
	}

	[Fact]
	public void eventStillRunningWhenTheLevelEndsGivesBackItsDoubleIncome()
	{
		// With a task of two tents, building a tent on the empty third plot completes the level
		// while the event is still running.
		Plot[] plots = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.tasks = new Task[] { Levels.task("tent", "2") }; },
			built<houseJobs>(PlotElementType.tent, "openHouseBtns"), built<eventBuildingJobs>(PlotElementType.hotDog, "openHotDogBtns"), Levels.emptyPlot);
		Game.click(plots[1].gameObject);
		Game.clickButton("hostHotDogUIBtn");
		Assert.True(Host.RunUntil(delegate() { return Play.amount(ResourceType.income) == 300; }, 500));

		Play.job(plots[2], "housingUIBtn", "tentUIBtn");
		// The stand's job stops soon after the level ends, well within the full event length
		// waited for in the previous test.
		Assert.True(Host.RunUntil(delegate() { return !plots[1].getIsJobActive(); }, 500));

		Assert.Equal(0, Global.levelManager.eventsHostedCount);
		// The unfinished event is not counted. 400 is the 300 seen during the event plus the new
		// tent's 100.
		Assert.Equal(400, Play.amount(ResourceType.income));
	}
}

public class NatureTests
{
	/// <summary>
	/// Fades the sprite's "color" from opaque white along one direction (-1) over 0.5 seconds. The
	/// private fields are set through Boot.set.
	/// </summary>
	static OBLEVIOFadeEffect fade(Component sprite)
	{
		OBLEVIOFadeEffect effect = Scenes.add<OBLEVIOFadeEffect>(sprite.gameObject);
		Boot.set(effect, "fadeDirections", new int[] { -1 });
		Boot.set(effect, "fadeTimePerDirection", 0.5f);
		Boot.set(effect, "colorName", "color");
		Boot.set(effect, "startColor", new Color(1f, 1f, 1f, 1f));
		return effect;
	}

	/// <summary>
	/// The bear gets a short idle range, fading scare sprites, and an idle animation that reuses
	/// the scare cycle. Its plot locks nav bit 2, which the tests pair with navLayer(2).
	/// </summary>
	static JobPrefab bear(GameObject plot)
	{
		animalJobs animal = Levels.element<animalJobs>(plot, PlotElementType.bear, "openAnimalBtns");
		animal.idleIncrementRange = new Vector2(1f, 2f);
		foreach(OBLEVIOAnimatedSprite sprite in new OBLEVIOAnimatedSprite[] { animal.animScareLStart, animal.animScareLCycle })
		{
			fade(sprite);
		}
		animal.animIdleL = new OBLEVIOAnimatedSprite[] { animal.animScareLCycle };
		plot.GetComponent<Plot>().navBitValuesLocked = new int[] { 2 };
		return animal;
	}

	[Fact]
	public void flowerOnAMiniPlotAddsEco()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			// The flower prefab is registered so it can be planted on the mini plot; eco is
			// switched on so its gain counts.
			Levels.elementPrefabs.Add(Levels.element<ecoEnhancementJobs>(null, PlotElementType.flower, "openEcoEnhanceBtns"));
			Levels.extra = delegate(LevelManager level) { level.isEcoActive = true; };
		}, delegate(GameObject p) { return Levels.element<plotEmptyJobs>(p, PlotElementType.emptyMini, "OnPlotMiniEmpty"); })[0];

		Play.job(plot, "flowerUIBtn");

		Assert.Equal(PlotElementType.flower, plot.getJobPrefabScript().elementType);
		Assert.Equal(10, Play.amount(ResourceType.eco));
		// The flower costs 50 seeds and gives 10 eco.
		Assert.Equal(4950, Play.amount(ResourceType.seeds));
	}

	[Fact]
	public void leeTreeIsCutDownForItsSeeds()
	{
		Plot plot = Play.open(delegate(GameObject p)
		{
			leeTreeJobs tree = Levels.element<leeTreeJobs>(p, PlotElementType.leeTree1, "openLEETree1Btns");
			tree.demoResourceReturnType = ResourceType.seeds;
			tree.demoResourceReturnAmount = 40;
			return tree;
		})[0];
		// The tree is counted when the level starts, and the demolition count below rises to match
		// it.
		Assert.Equal(1, Global.levelManager.treesStartCount);

		Play.job(plot, "demoUIBtn");
		Play.allHome();

		Assert.Equal(1, Global.levelManager.treesDemoCount);
		// Felling returns the 40 seeds set on the tree.
		Assert.Equal(5040, Play.amount(ResourceType.seeds));
		Assert.Equal(PlotElementType.empty, plot.getJobPrefabScript().elementType);
	}

	[Fact]
	public void scaredBearLeavesAndItsPlotOpensTheWayBehindIt()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			// A single-animal task replaces the tent task, so scaring the bear completes the
			// level.
			Levels.tasks = new Task[] { Levels.task("animals", "1") };
			Levels.extra = delegate(LevelManager level)
			{
				level.isEcoActive = true;
				TerrainTests.navLayer(2)(level);
			};
		}, bear)[0];

		Play.job(plot, "scareUIBtn");

		animalJobs animal = Play.element<animalJobs>(plot);
		Assert.True(animal.isRemoved);
		Assert.Equal(1, Global.levelManager.animalsScaredCount);
		Assert.Equal(5, Play.amount(ResourceType.eco));
		// The rising text shows the same +5 eco gain.
		Assert.Equal("+5", animal.ecoRisingText.GetComponentsInChildren<TextMesh>()[0].text);
		Assert.Equal(2, Global.levelManager.levelHomeAgent.walkableMask);
		// Freeing nav bit 2 gives both the home and the worker a walkable mask of 2.
		Assert.Equal(2, Global.levelManager.getAgentsOfType(ResourceType.worker)[0].navAgent.walkableMask);
		// One second is enough for the level end to record progress and for the 0.5-second fade to
		// reach zero alpha.
		Host.RunSeconds(1f);
		Assert.Equal(40, Global.profileManager.getDataInt("levelProgress", 0)[0]);
		Assert.Equal(0f, animal.animScareLCycle.renderer.material.color.a);
	}

	[Fact]
	public void waterBubbleShowsEveryImageOfItsAnimation()
	{
		WaterBubble bubble = null;
		Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			Levels.extra = delegate(LevelManager level)
			{
				GameObject go = Scenes.obj(null, "WaterBubble", Vector3.zero);
				bubble = Scenes.add<WaterBubble>(go);
				Levels.fill(bubble, go, 2);
				// A fixed time range of 1 second and 20 frames per second make the bubble appear
				// at regular times within the 100 frames run below.
				bubble.timeRange = new Vector2(1f, 1f);
				Boot.set(bubble.bubbleAnim, "frameRate", 20);
			};
		}, Levels.emptyPlot);
		System.Collections.Generic.HashSet<Texture> shown = new System.Collections.Generic.HashSet<Texture>();

		// Textures are recorded only while the renderer is enabled; every animation frame must be
		// seen at least once.
		for(int i = 0; i < 100; i++)
		{
			Host.RunFrame();
			if(bubble.bubbleAnim.renderer.enabled)
			{
				shown.Add(bubble.bubbleAnim.renderer.material.GetTexture("_MainTex"));
			}
		}

		Assert.Equal(bubble.bubbleAnim.getFrameCount(), shown.Count);
	}

	[Fact]
	public void shotBearCostsEcoAndStillOpensTheWay()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			Levels.extra = delegate(LevelManager level)
			{
				level.isEcoActive = true;
				TerrainTests.navLayer(2)(level);
			};
		}, bear)[0];

		Play.job(plot, "shootUIBtn");

		Assert.True(Play.element<animalJobs>(plot).isRemoved);
		Assert.Equal(1, Global.levelManager.animalsShotCount);
		Assert.Equal(0, Global.levelManager.animalsScaredCount);
		// Shooting costs 5 eco instead of gaining it and is counted as shot, not scared. The way
		// is still opened.
		Assert.Equal(-5, Play.amount(ResourceType.eco));
		Assert.Equal(2, Global.levelManager.levelHomeAgent.walkableMask);
	}

	[Fact]
	public void huntersLodgeHiresAHunter()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			// Hunters start at 0. Their agent info is appended after the existing entry 0, which
			// the other tests' workers use.
			Levels.resources[ResourceType.hunter] = 0;
			Levels.extra = delegate(LevelManager level)
			{
				AgentCreateInfo hunters = new AgentCreateInfo();
				hunters.agentType = ResourceType.hunter;
				hunters.agentHomeTransform = level.levelHomeAgent.transform;
				hunters.agentPrefab = Levels.agentPrefab<Hunter>(ResourceType.hunter);
				level.initialAgentsInfo = new AgentCreateInfo[] { level.initialAgentsInfo[0], hunters };
			};
		}, delegate(GameObject p) { return Levels.element<huntersLodgeJobs>(p, PlotElementType.huntersLodge, "openHuntersLodgeBtns"); })[0];

		Play.job(plot, "hireHunterUIBtn");

		Hunter hunter = (Hunter)Global.levelManager.getAgentsOfType(ResourceType.hunter)[0];
		// The hired hunter is tied to the lodge that hired it, and the lodge's counter reads
		// "1/1".
		Assert.Same(plot.getJobPrefabScript(), hunter.controllingLodge);
		Assert.Equal(1, Play.amount(ResourceType.hunter));
		Assert.Equal("1/1", Play.element<huntersLodgeJobs>(plot).hunterCountText.getText());
	}
}

public class TerrainTests
{
	/// <summary>
	/// Returns a Levels.extra action that gives the level a single nav field, for workers only,
	/// with the given bit.
	/// </summary>
	public static Action<LevelManager> navLayer(int bit)
	{
		return delegate(LevelManager level)
		{
			NavBitField field = new NavBitField();
			field.bitVal = bit;
			field.agentTypes = new ResourceType[] { ResourceType.worker };
			level.navBitFields = new NavBitField[] { field };
		};
	}

	[Fact]
	public void bridgeIsBuiltForItsSuppliesAndOpensItsLayer()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.extra = navLayer(4); }, delegate(GameObject p)
		{
			bridgeJobs bridge = Levels.element<bridgeJobs>(p, PlotElementType.bridgeH, "openBridgeBtns");
			bridge.baseElementDone = false;
			// The supplies drop by 200, the value set in this plot's additional job data. The plot
			// locks nav bit 4, matching navLayer(4).
			p.GetComponent<Plot>().additionalJobData = "200";
			p.GetComponent<Plot>().navBitValuesLocked = new int[] { 4 };
			return bridge;
		})[0];

		Play.job(plot, "bridgeUIBtn");

		Assert.True(plot.getJobPrefabScript().baseElementDone);
		Assert.Equal(4800, Play.amount(ResourceType.supplies));
		// Building the bridge opens layer 4 to the home agent, and the finished bridge can no
		// longer be selected.
		Assert.Equal(4, Global.levelManager.levelHomeAgent.walkableMask);
		Game.click(plot.gameObject);
		Assert.False(plot.getIsSelected());
	}

	[Fact]
	public void debrisIsClearedAndItsSalvageCarriedHome()
	{
		// The debris task asks for two, so clearing one leaves 1 remaining and the level stays
		// open.
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.tasks = new Task[] { Levels.task("debris", "2") }; }, delegate(GameObject p)
		{
			debrisJobs debris = Levels.element<debrisJobs>(p, PlotElementType.debris, "openDebrisBtns");
			debris.demoResourceReturnType = ResourceType.supplies;
			debris.demoResourceReturnAmount = 30;
			return debris;
		})[0];

		Play.job(plot, "clearUIBtn");
		Play.allHome();

		Assert.True(Play.element<debrisJobs>(plot).isCleared);
		// The 30 supplies set on the debris arrive once the workers are home.
		Assert.Equal(5030, Play.amount(ResourceType.supplies));
		Assert.Equal(1, ((TaskManager)UnityEngine.Object.FindObjectOfType(typeof(TaskManager))).levelTasks[0].remainCount);
	}

	[Fact]
	public void treasureDigPaysItsMoneyOrFindsItsMapForTheLevelEnd()
	{
		Plot[] plots = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.tasks = new Task[] { Levels.task("treasure", "2") }; },
			delegate(GameObject p)
			{
				treasureJobs chest = Levels.element<treasureJobs>(p, PlotElementType.treasure, "openTreasureBtns");
				chest.treasureType = TreasureType.money;
				chest.treasureAmount = 750;
				return chest;
			},
			delegate(GameObject p)
			{
				treasureJobs chest = Levels.element<treasureJobs>(p, PlotElementType.treasure, "openTreasureBtns");
				chest.treasureType = TreasureType.mapPiece;
				chest.mapIndex = 2;
				return chest;
			});

		Play.job(plots[0], "digUIBtn");
		// The money chest pays 750 at once; the map chest marks map index 2 as found.
		Assert.Equal(100750, Play.amount(ResourceType.money));
		Play.job(plots[1], "digUIBtn");
		// Two digs complete the two-treasure task. The second of wait lets level progress be
		// recorded.
		Host.RunSeconds(1f);

		Assert.True(Global.profileManager.getDataBool("mapsFound", 0)[2]);
		Assert.Equal(2, Global.levelManager.treasuresDugCount);
		Assert.Equal(40, Global.profileManager.getDataInt("levelProgress", 0)[0]);
	}

	[Fact]
	public void caveEntranceIsClearedTripByTripAndEachWorkerLeavesWithItsOwnLoad()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.tasks = new Task[] { Levels.task("caveEntrance", "1") }; }, delegate(GameObject p)
		{
			debrisProgressiveJobs dam = Levels.element<debrisProgressiveJobs>(p, PlotElementType.caveEntrance, "openCaveEntrancePane");
			// The two job points sit at different offsets from the plot.
			dam.jobTransforms[0].jobPoints[0].jobTransform.localPosition = new Vector3(-4f, 4f, 0f);
			dam.jobTransforms[0].jobPoints[1].jobTransform.localPosition = new Vector3(3f, -5f, 0f);
			dam.resourceReturnType = ResourceType.supplies;
			// A total of 4 at 2 per trip needs two trips, with up to three workers.
			dam.resourceReturnTotal = 4;
			dam.returnAmountPerTrip = 2;
			dam.tripClearTime = 2f;
			dam.maxAgents = 3;
			dam.spriteFrames = new GameObject[] { dam.progressBarBg, dam.iconBlocked };
			return dam;
		})[0];
		Game.click(plot.gameObject);
		UILevelBtn addWorker = Levels.select.caveEntrancePane.uiBtns[0];
		Game.click(addWorker.gameObject);
		Game.click(addWorker.gameObject);
		// The array is copied so later checks compare against the agents first sent.
		OBLEVIOAgent[] sent = (OBLEVIOAgent[])plot.getDelegatedAgents().Clone();
		Assert.Equal(2, sent.Length);

		Assert.True(Host.RunUntil(delegate() { return plot.getDelegatedAgents().Length == 1; }, 1000));

		// The first worker sent stays on the job, while the other has left carrying its own 2
		// supplies.
		Assert.Same(sent[0], plot.getDelegatedAgents()[0]);
		Assert.Equal(2, sent[1].resourceCarryAmount);
		Assert.True(Host.RunUntil(delegate() { return Play.element<debrisProgressiveJobs>(plot).isDone; }, 1000));
		// 5002 is read as soon as the job is done, without waiting for all workers to be home.
		Assert.Equal(5002, Play.amount(ResourceType.supplies));
		Host.RunSeconds(1f);
		Assert.Equal(40, Global.profileManager.getDataInt("levelProgress", 0)[0]);
	}

	[Fact]
	public void workersTakingTheLastRubbleInOneLongFrameTakeOnlyWhatIsLeft()
	{
		Plot plot = Play.open(delegate(GameObject p)
		{
			debrisProgressiveJobs dam = Levels.element<debrisProgressiveJobs>(p, PlotElementType.caveEntrance, "openCaveEntrancePane");
			dam.resourceReturnType = ResourceType.supplies;
			// A single 3-supply trip is all there is, yet two workers are sent.
			dam.resourceReturnTotal = 3;
			dam.returnAmountPerTrip = 3;
			dam.tripClearTime = 3f;
			dam.maxAgents = 3;
			dam.spriteFrames = new GameObject[] { dam.progressBarBg, dam.iconBlocked, dam.clearDoneEffect.gameObject };
			return dam;
		})[0];
		Game.click(plot.gameObject);
		UILevelBtn addWorker = Levels.select.caveEntrancePane.uiBtns[0];
		Game.click(addWorker.gameObject);
		Game.click(addWorker.gameObject);
		// Both workers must be at the plot before the long frames start.
		Assert.True(Host.RunUntil(delegate() { return plot.getAgentsAtPlot() != null && plot.getAgentsAtPlot().Length == 2; }, 1000));

		// Two 1-second frames let both workers reach the end of a trip in the same frame; the step
		// is then restored to 0.02.
		Host.step = 1f;
		Host.RunFrames(2);
		Host.step = 0.02f;

		Assert.True(Play.element<debrisProgressiveJobs>(plot).isDone);
		Play.allHome();
		// Only the 3 supplies that existed arrive, and no errors are logged along the way.
		Assert.Equal(5003, Play.amount(ResourceType.supplies));
		Assert.Empty(Host.errors);
	}
}

public class MineAndShamanTests
{
	static mineJobs mine(GameObject plot, bool broken)
	{
		// A broken mine opens its repair buttons and a working one opens its mining buttons; each
		// allows two workers and drops money bags.
		mineJobs mine = Levels.element<mineJobs>(plot, PlotElementType.mineDown, broken ? "openMineRepairBtn" : "openMiningBtns");
		mine.isBroken = broken;
		mine.maxAgents = 2;
		mine.moneyBagPrefab = Levels.moneyBagPrefab();
		return mine;
	}

	[Fact]
	public void brokenMineIsRepairedForTheMineTask()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.tasks = new Task[] { Levels.task("mineRepair", "1") }; }, delegate(GameObject p) { return mine(p, true); })[0];
		Assert.Equal(UISelectPaneType.none, Levels.select.getPaneType());
		Game.click(plot.gameObject);
		Assert.Equal(UISelectPaneType.repair, Levels.select.getPaneType());
		Game.clickButton("repairUIBtn");
		// The 250-supply repair cost is taken as soon as the button is pressed, before any work is
		// done.
		Assert.Equal(4750, Play.amount(ResourceType.supplies));

		Assert.True(Host.RunUntil(delegate() { return !Play.element<mineJobs>(plot).isBroken; }, 2000));
		Host.RunSeconds(1f);

		// After repair the mine switches to its mining buttons. The one-task level then completes.
		Assert.Equal("openMiningBtns", plot.getJobPrefabScript().uiFunction);
		Assert.Equal(40, Global.profileManager.getDataInt("levelProgress", 0)[0]);
	}

	[Fact]
	public void minersDropMoneyBagsUntilTheyAreTakenOff()
	{
		Plot plot = Play.open(delegate(GameObject p) { return mine(p, false); })[0];
		Game.click(plot.gameObject);
		Game.clickButton("miningAddWorkerUIBtn");
		Assert.Single(plot.getDelegatedAgents());
		Assert.True(Host.RunUntil(delegate() { return Play.amount(ResourceType.income) > 0; }, 1000));
		// One miner gives 500 income and the same 500 in mine trophy progress. Collecting a
		// dropped bag adds 500 money.
		Assert.Equal(500, Play.amount(ResourceType.income));

		Assert.True(Host.RunUntil(delegate() { return Global.profileManager.getDataInt("mineTrophyProgress", 0)[0] == 500; }, 1000));
		moneyBag bag = (moneyBag)UnityEngine.Object.FindObjectOfType(typeof(moneyBag));
		Host.RunSeconds(1f);
		Game.click(bag.inputCtrl.gameObject);
		Assert.Equal(100500, Play.amount(ResourceType.money));

		Game.click(plot.gameObject);
		Game.clickButton("miningRemoveWorkerUIBtn");
		Assert.Empty(plot.getDelegatedAgents());
		// Taking the miner off empties the plot and stops its income.
		Assert.Equal(0, Play.amount(ResourceType.income));
	}

	/// <summary>
	/// The boost's input lives on a collider child whose receiver calls back to the root object,
	/// and Boot.set stores it in the boost's inputCtrl field.
	/// </summary>
	public static Boost boostPrefab()
	{
		GameObject go = Host.CreatePrefab("Boost");
		Boost boost = Scenes.add<Boost>(go);
		GameObject input = Boot.child(go, "BoostInput", Vector3.zero);
		Scenes.add<Collider>(input);
		OBLEVIOInputReceiver receiver = Scenes.add<OBLEVIOInputReceiver>(input);
		receiver.callOnObj = go;
		Boot.set(boost, "inputCtrl", receiver);
		Levels.fill(boost, go, 2);
		return boost;
	}

	[Fact]
	public void brokenShamanIsRepairedCooksABoostAndCollectingItSpeedsUpWork()
	{
		// The tent task is added after shamanRepair so the level stays open once the repair task
		// completes.
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.tasks = new Task[] { Levels.task("shamanRepair", "1"), Levels.task("tent", "99") }; }, delegate(GameObject p)
		{
			shamanJobs shaman = Levels.element<shamanJobs>(p, PlotElementType.shaman, "openShamanRepairBtn");
			shaman.isBroken = true;
			shaman.boostType = BoostType.agentWorkSpeed;
			shaman.boostPrefab = boostPrefab();
			shaman.boostLocalPos = new Vector3(0f, -1f, -1f);
			return shaman;
		})[0];
		shamanJobs hut = Play.element<shamanJobs>(plot);

		Play.job(plot, "repairUIBtn");
		Assert.False(hut.isBroken);
		// After repair the hut produces a boost on its plot; the repair task is already complete.
		Assert.True(Host.RunUntil(delegate() { return hut.boostObjOnPlot; }, 1000));
		Assert.True(((TaskManager)UnityEngine.Object.FindObjectOfType(typeof(TaskManager))).levelTasks[0].isComplete);
		Boost boost = (Boost)UnityEngine.Object.FindObjectOfType(typeof(Boost));
		Game.click(boost.GetComponentsInChildren<OBLEVIOInputReceiver>()[0].gameObject);

		Assert.False(hut.boostObjOnPlot);
		Assert.True(Global.levelManager.boostManager.agentWorkBoostActive);
		Assert.Equal(1, Global.profileManager.getDataInt("potionsTrophyProgress", 0)[0]);
		// Collecting the boost starts the work-speed boost and counts one potion, and the hut's
		// job is running again.
		Assert.True(plot.getIsJobActive());
		Host.RunSeconds(16f);
		// Sixteen seconds later the work-speed boost has ended.
		Assert.False(Global.levelManager.boostManager.agentWorkBoostActive);
	}

	[Fact]
	public void capturedShamanIsFreedForTheShamanTask()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.tasks = new Task[] { Levels.task("shamanFree", "1") }; },
			delegate(GameObject p) { return Levels.element<shamanCapturedJobs>(p, PlotElementType.shamanCaptured, "openShamanCapturedBtns"); })[0];

		Play.job(plot, "shamanFreeUIBtn");
		Host.RunSeconds(1f);

		// Freeing the captive marks it done, and the one-task level then completes.
		Assert.True(Play.element<shamanCapturedJobs>(plot).isDone);
		Assert.Equal(40, Global.profileManager.getDataInt("levelProgress", 0)[0]);
	}
}

public class TraderTests
{
	[Fact]
	public void repairedTraderPreparesATradeAndAWorkerBringsItsGoodsHome()
	{
		// The repair task and a trade task of two are set, so the trade below does not end the
		// level.
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.tasks = new Task[] { Levels.task("traderRepair", "1"), Levels.task("trade", "2") }; }, delegate(GameObject p)
		{
			traderJobs trader = Levels.element<traderJobs>(p, PlotElementType.trader, "openTraderRepairBtn");
			trader.isBroken = true;
			trader.tradeForResourceType = ResourceType.supplies;
			trader.tradeForAmount = 100;
			trader.tradeToResourceType = ResourceType.money;
			trader.tradeToAmount = 300;
			return trader;
		})[0];
		traderJobs post = Play.element<traderJobs>(plot);

		Play.job(plot, "repairUIBtn");
		// A trade is ready as soon as the repair ends.
		Assert.True(post.tradeReady);
		Host.RunSeconds(0.6f);
		Assert.True(((TaskManager)UnityEngine.Object.FindObjectOfType(typeof(TaskManager))).levelTasks[0].isComplete);
		Game.click(plot.gameObject);
		Game.click(Levels.select.traderTradePane.tradeUIBtn.gameObject);
		// 4650 is 5000 less 250, the drop also seen for the broken mine's repair, and 100 for the
		// trade.
		Assert.Equal(4650, Play.amount(ResourceType.supplies));
		Assert.True(Host.RunUntil(delegate() { return Global.levelManager.tradesMadeCount == 1; }, 1000));
		Play.allHome();

		// The 300 money arrives only when the worker brings the goods home. The trade is then used
		// up, while the plot's job is active again.
		Assert.Equal(100300, Play.amount(ResourceType.money));
		Assert.False(post.tradeReady);
		Assert.True(plot.getIsJobActive());
	}
}

public class SpecialElementTests
{
	/// <summary>
	/// Builds a drop prefab of coconut drinks, wired like boostPrefab, with a clickable collider
	/// child whose receiver calls back to the root.
	/// </summary>
	static resourceDrop drinkDropPrefab()
	{
		GameObject go = Host.CreatePrefab("DrinkDrop");
		resourceDrop drop = Scenes.add<resourceDrop>(go);
		Boot.set(drop, "resourceType", ResourceType.coconutDrink);
		GameObject input = Boot.child(go, "DropInput", Vector3.zero);
		Scenes.add<Collider>(input);
		drop.inputCtrl = Scenes.add<OBLEVIOInputReceiver>(input);
		drop.inputCtrl.callOnObj = go;
		Levels.fill(drop, go, 2);
		return drop;
	}

	/// <summary>
	/// Remaining count of the level task at the given index.
	/// </summary>
	static int task(int index)
	{
		return ((TaskManager)UnityEngine.Object.FindObjectOfType(typeof(TaskManager))).levelTasks[index].remainCount;
	}

	[Fact]
	public void magicFlowerIsRevivedThenInvigoratedAndItsSubFlowersGrowEco()
	{
		Plot[] plots = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			Levels.extra = delegate(LevelManager level)
			{
				// The main flower is linked to its sub-flower here, once both plots exist, by
				// looking up the single instance of each type.
				level.isEcoActive = true;
				((magicFlowerMainJobs)UnityEngine.Object.FindObjectOfType(typeof(magicFlowerMainJobs))).subFlowers = new magicFlowerOneJobs[] { (magicFlowerOneJobs)UnityEngine.Object.FindObjectOfType(typeof(magicFlowerOneJobs)) };
			};
		}, delegate(GameObject p) { return Levels.element<magicFlowerMainJobs>(p, PlotElementType.magicFlowerMain, "openMagicFlowerReviveBtn"); },
			delegate(GameObject p) { return Levels.element<magicFlowerOneJobs>(p, PlotElementType.magicFlowerOne, "deselectAllPlots"); });
		magicFlowerMainJobs flower = Play.element<magicFlowerMainJobs>(plots[0]);

		Play.job(plots[0], "repairUIBtn");
		Assert.True(flower.baseElementDone);
		// Reviving costs 2000 seeds (5000 to 3000) and switches the flower to its invigorate
		// buttons and pane.
		Assert.Equal(3000, Play.amount(ResourceType.seeds));
		Assert.Equal("openMagicFlowerInvigorateBtns", flower.uiFunction);
		Assert.Equal(UISelectPaneType.magicFlowerMain, Levels.select.getPaneType());

		Play.job(plots[0], "upgradeUIBtn");

		Assert.Equal(1, flower.invigorateIncrement);
		// Invigorating once costs 400 seeds and gives 50 eco.
		Assert.Equal(2600, Play.amount(ResourceType.seeds));
		Assert.Equal(50, Play.amount(ResourceType.eco));
	}

	[Fact]
	public void coconutHutIsBuiltAndItsDrinksAreCollectedFromTheDrop()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			// Drinks start at 0. A task of 10 drinks, with the tent task after it, keeps the level
			// open after the drink task completes.
			Levels.resources[ResourceType.coconutDrink] = 0;
			Levels.tasks = new Task[] { Levels.task("coconutDrink", "10"), Levels.task("tent", "99") };
		}, delegate(GameObject p)
		{
			coconutHutJobs hut = Levels.element<coconutHutJobs>(p, PlotElementType.coconutHut, "openCoconutHutBtns");
			hut.baseElementDone = false;
			hut.dropPrefab = drinkDropPrefab();
			hut.dropLocalPos = new Vector3(1f, 0f, -1f);
			return hut;
		})[0];

		Play.job(plot, "coconutHutUIBtn");
		Assert.True(plot.getJobPrefabScript().baseElementDone);
		Play.job(plot, "drink1UIBtn");
		resourceDrop drop = (resourceDrop)UnityEngine.Object.FindObjectOfType(typeof(resourceDrop));
		// Drinks are not counted until the drop is clicked. Clicking adds 10, which completes the
		// drink task.
		Assert.Equal(0, Play.amount(ResourceType.coconutDrink));
		Game.click(drop.inputCtrl.gameObject);

		Assert.Equal(10, Play.amount(ResourceType.coconutDrink));
		// Building the hut and making the drinks cost 500 money in total.
		Assert.Equal(99500, Play.amount(ResourceType.money));
		Host.RunSeconds(0.6f);
		Assert.Equal(0, task(0));
	}

	[Fact]
	public void geyserIsCappedIntervalByIntervalForItsSupplies()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.tasks = new Task[] { Levels.task("geyser", "1") }; }, delegate(GameObject p)
		{
			geyserJobs geyser = Levels.element<geyserJobs>(p, PlotElementType.geyser, "openGeyserBtns");
			geyser.jobCost = 40;
			geyser.maxAgents = 2;
			geyser.costType = ResourceType.supplies;
			geyser.intervalCostPerAgent = 10;
			// The job costs 40 supplies in intervals of 10 per worker, with two workers sent by
			// the two clicks below.
			geyser.spriteFrames = new GameObject[] { geyser.progressBarBg, geyser.iconBlocked, geyser.notAffordableIcon, geyser.spraySprite, geyser.progressBar.gameObject };
			return geyser;
		})[0];
		Game.click(plot.gameObject);
		Game.click(Levels.select.geyserPane.uiBtns[0].gameObject);
		Game.click(Levels.select.geyserPane.uiBtns[0].gameObject);

		Assert.True(Host.RunUntil(delegate() { return Play.element<geyserJobs>(plot).isDone; }, 1500));
		Host.RunSeconds(0.6f);

		// Exactly the 40-supply job cost is spent.
		Assert.Equal(4960, Play.amount(ResourceType.supplies));
		Assert.Equal(40, Global.profileManager.getDataInt("levelProgress", 0)[0]);
	}

	[Fact]
	public void waterPumpConstructionFadesInThenItsWorkersPumpTheLakeDry()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			// Four workers, so construction and pumping can both be staffed.
			Levels.resources[ResourceType.worker] = 4;
			Levels.tasks = new Task[] { Levels.task("lakeDrain", "1") };
		}, delegate(GameObject p)
		{
			waterPumpJobs pump = Levels.element<waterPumpJobs>(p, PlotElementType.waterPump, "openWaterPumpPane");
			pump.baseElementDone = false;
			pump.jobCost = 20;
			pump.maxAgents = 2;
			pump.costType = ResourceType.money;
			pump.intervalCostPerAgent = 10;
			AgentJobSideTransform side = pump.jobTransforms[0];
			// The job point list is stretched to five entries alternating the two existing points.
			side.jobPoints = new AgentJobTransformPoint[] { side.jobPoints[0], side.jobPoints[1], side.jobPoints[0], side.jobPoints[1], side.jobPoints[0] };
			return pump;
		})[0];
		waterPumpJobs pumpJob = Play.element<waterPumpJobs>(plot);
		Game.click(plot.gameObject);
		Game.clickButton("waterPumpUIBtn");
		Assert.True(Host.RunUntil(delegate() { return plot.getJobProgress() > 50f; }, 1500));
		float alpha = pumpJob.baseSprite1.renderer.material.color.a;
		// Past 50% of construction the pump sprite is partly faded in, its alpha strictly between
		// 0.4 and 1.
		Assert.True(alpha > 0.4f && alpha < 1f);
		Assert.True(Host.RunUntil(delegate() { return pumpJob.baseElementDone; }, 1500));

		Game.click(Levels.select.waterPumpPane.uiBtns[0].gameObject);
		Assert.True(Host.RunUntil(delegate() { return pumpJob.isDone; }, 1500));
		Host.RunSeconds(0.6f);

		// Only the 20-money job cost is spent across construction and pumping.
		Assert.Equal(99980, Play.amount(ResourceType.money));
		Assert.Equal(40, Global.profileManager.getDataInt("levelProgress", 0)[0]);
	}

	[Fact]
	public void pumpkinGrowsForItsEco()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			Levels.tasks = new Task[] { Levels.task("pumpkin", "1") };
			Levels.extra = delegate(LevelManager level) { level.isEcoActive = true; };
		}, delegate(GameObject p)
		{
			pumpkinJobs pumpkin = Levels.element<pumpkinJobs>(p, PlotElementType.pumpkin, "openPumpkinBtns");
			pumpkin.baseElementDone = false;
			return pumpkin;
		})[0];

		Play.job(plot, "pumpkinUIBtn");

		// Growing the pumpkin costs 800 seeds and gives 200 eco. A grown pumpkin opens no pane
		// when clicked.
		Assert.Equal(200, Play.amount(ResourceType.eco));
		Assert.Equal(4200, Play.amount(ResourceType.seeds));
		Game.click(plot.gameObject);
		Assert.Equal(UISelectPaneType.none, Levels.select.getPaneType());
		Host.RunSeconds(0.6f);
		Assert.Equal(40, Global.profileManager.getDataInt("levelProgress", 0)[0]);
	}

	[Fact]
	public void wellIsBuiltIntervalByIntervalForTheWellTask()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate() { Levels.tasks = new Task[] { Levels.task("well", "1") }; }, delegate(GameObject p)
		{
			wellJobs well = Levels.element<wellJobs>(p, PlotElementType.well, "openWellBtns");
			well.jobCost = 20;
			// One worker pays 10 supplies per interval toward a 20-supply cost.
			well.maxAgents = 1;
			well.costType = ResourceType.supplies;
			well.intervalCostPerAgent = 10;
			well.spriteFrames = new GameObject[] { well.progressBarBg, well.iconBlocked, well.notAffordableIcon };
			return well;
		})[0];
		Game.click(plot.gameObject);
		Game.click(Levels.select.wellPane.uiBtns[0].gameObject);

		Assert.True(Host.RunUntil(delegate() { return Play.element<wellJobs>(plot).isDone; }, 1500));
		Host.RunSeconds(0.6f);

		// Exactly the 20-supply job cost is spent.
		Assert.Equal(4980, Play.amount(ResourceType.supplies));
		Assert.Equal(40, Global.profileManager.getDataInt("levelProgress", 0)[0]);
	}

	[Fact]
	public void weightedTileIsLoadedToItsExactWeightAndRaisesTheStoneWallAndBridge()
	{
		Plot plot = Play.open(OBLEVIOProfileFieldDifficulty.hard, delegate()
		{
			Levels.tasks = new Task[] { Levels.task("stoneWall", "1"), Levels.task("tent", "99") };
			Levels.extra = delegate(LevelManager level)
			{
				// Layer 8 is set up for workers. The stone bridge locks bit 8 and is reached
				// through the chain set up below.
				TerrainTests.navLayer(8)(level);
				GameObject wallObj = Scenes.obj(null, "StoneWall", Vector3.zero);
				StoneWall wall = Scenes.add<StoneWall>(wallObj);
				Levels.fill(wall, wallObj, 2);
				GameObject bridgeObj = Scenes.obj(null, "StoneBridge", Vector3.zero);
				StoneBridge bridge = Scenes.add<StoneBridge>(bridgeObj);
				Levels.fill(bridge, bridgeObj, 2);
				bridge.navBitValueLocked = 8;
				// The chain is tile, then wall, then bridge: the tile's total-done effect calls
				// the wall, and the wall's done effect calls the bridge.
				wall.doneEffect.callbackOnObjWhenDone = bridgeObj;
				((weightedTileJobs)UnityEngine.Object.FindObjectOfType(typeof(weightedTileJobs))).totalDoneEffect.callbackOnObjWhenDone = wallObj;
				level.GetComponent<TaskManager>().level40StoneWall = wall;
			};
		}, delegate(GameObject p)
		{
			// The tile must hold exactly 50 of its resource.
			weightedTileJobs tile = Levels.element<weightedTileJobs>(p, PlotElementType.weightedTile, "openWeightedTilePane");
			tile.requiredResourceCount = 50;
			tile.weightSprites = new GameObject[] { tile.tileSprite, tile.groundFrontSprite, tile.groundBackSprite, tile.iconBlocked };
			tile.maxWeightPos = new Vector3(0f, -2f, 0f);
			return tile;
		})[0];
		weightedTileJobs tileJob = Play.element<weightedTileJobs>(plot);
		Game.click(plot.gameObject);
		Game.clickButton("weightedTileRemoveBtn");
		// The tile starts empty, so the remove option is inactive; back returns to the main tile
		// pane.
		Assert.Equal(UILevelBtnActivity.inactive, Levels.select.weightedTileRemove1Btn.getActivityState());
		Game.clickButton("backUIBtn");

		Play.job(plot, "weightedTileAddBtn", "weightedTileAdd3Btn");
		// Adding with the third add button puts 100 on the tile for 100 seeds, which is over the
		// 50 needed, so it is not done.
		Assert.Equal(100, tileJob.currentResourceCount);
		Assert.Equal(4900, Play.amount(ResourceType.seeds));
		Assert.False(tileJob.isDone);

		Play.job(plot, "weightedTileRemoveBtn", "weightedTileRemove2Btn");
		Play.allHome();

		Assert.True(tileJob.isDone);
		// The second remove button takes off 50, leaving exactly 50. Once the workers are home the
		// 50 seeds are back in stock.
		Assert.Equal(4950, Play.amount(ResourceType.seeds));
		Host.RunSeconds(0.6f);
		// The finished chain opens layer 8 to the home agent and completes the stone-wall task.
		Assert.Equal(8, Global.levelManager.levelHomeAgent.walkableMask);
		Assert.Equal(0, task(0));
	}
}
