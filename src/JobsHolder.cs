/*
 * Maps a job name, plus an optional extra string, to a newly built JobInfo. The JobInfo records
 * what the job costs, which agents and animation it needs, its jobTime, which plot element it
 * targets, and which hook names to use at its prepare, start, cancel, complete and progress
 * stages. getJobInfo switches on the name and calls one private builder per job. Every builder
 * starts from createBaseJobInfo, which allocates one-slot arrays and empties all hook names; the
 * builder then fills slot 0 and sets only the hooks it needs. The class keeps no state, so calls
 * may come in any order and each result is a separate object. A few builders read the extra string
 * as a number, an enum name or a "type amount" pair, and those parse steps throw on malformed
 * text.
 */
using UnityEngine;


/// <summary>
/// Has no fields, so every result comes only from the literals in the builders and the arguments
/// passed to getJobInfo. Each call allocates its own JobInfo and arrays, so a caller can change one
/// result without affecting any other.
/// </summary>
public class JobsHolder
{
    /// <summary>
    /// Nothing to initialise, because the class holds no state.
    /// </summary>
    public JobsHolder()
    {

    }
	
	
	/// <summary>
	/// Shortcut for jobs that need no extra data; it forwards string.Empty. The amount-driven
	/// builders turn that into a cost of 0 and traderDoTrade returns a bare base object. The mine
	/// jobs throw when reached through this overload, because Enum.Parse rejects an empty string.
	/// </summary>
	public JobInfo getJobInfo(string jobName)
	{
		return getJobInfo(jobName, string.Empty);
	}
	/// <summary>
	/// Dispatches on the exact job name. additionalData reaches only the builders that take a
	/// parameter and is ignored for every other case. Its meaning depends on the job: an amount for
	/// suppliesCreate, seedsCreate, drinkCreate, the four bridge constructs, parkingBuy and the
	/// weighted tile add/remove; a PlotElementType member name for the four mine jobs; and
	/// "ResourceType amount" for traderDoTrade. Because JobInfo can be returned as null, it is a
	/// reference type, and callers must check for null on unrecognised names.
	/// </summary>
	public JobInfo getJobInfo(string jobName, string additionalData)
	{
		// A C# switch on a string compares ordinally and case-sensitively. "TentConstruct", or a
		// name with a trailing space, matches no case.
		switch(jobName)
		{
			// The full-size plot pair: Place only runs placeElement, and Demo runs prepareForDemo
			// and onDemoDone with zero cost, zero agents and zero jobTime.
			case "plotEmptyPlace": return getPlotEmptyPlaceInfo();
			case "plotEmptyDemo": return getPlotEmptyDemoInfo();
			
			case "plotMiniEmptyPlace": return getPlotMiniEmptyPlaceInfo();
			case "plotMiniEmptyDemo": return getPlotMiniEmptyDemoInfo();

			// officePlace puts the office element down for free. workerHire is the paid job that
			// targets the same office element type.
			case "officePlace": return getOfficePlaceInfo();
			case "workerHire": return getWorkerHireInfo();

			// Each housing type (tent, trailer, cabin, chalet, villa) has the same eight jobs in
			// the same order: construct, three upgrades, garden, demo, broken and repair. The
			// builders behind them share hooks and timings and differ mainly in cost, crew size
			// and elementType.
			case "tentConstruct": return getTentConstructInfo();
			case "tentUpgrade1": return getTentUpgrade1Info();
			case "tentUpgrade2": return getTentUpgrade2Info();
			case "tentUpgrade3": return getTentUpgrade3Info();
			case "tentGarden": return getTentGardenInfo();
			case "tentDemo": return getTentDemoInfo();
			case "tentBroken": return getTentBrokenInfo();
			case "tentRepair": return getTentRepairInfo();
			
			// Trailer block; its numbers follow the tent's pattern at double the supplies cost.
			case "trailerConstruct": return getTrailerConstructInfo();
			case "trailerUpgrade1": return getTrailerUpgrade1Info();
			case "trailerUpgrade2": return getTrailerUpgrade2Info();
			case "trailerUpgrade3": return getTrailerUpgrade3Info();
			case "trailerGarden": return getTrailerGardenInfo();
			case "trailerDemo": return getTrailerDemoInfo();
			case "trailerBroken": return getTrailerBrokenInfo();
			case "trailerRepair": return getTrailerRepairInfo();

			// Cabin block, the first housing type whose construct crew is two workers.
			case "cabinConstruct": return getCabinConstructInfo();
			case "cabinUpgrade1": return getCabinUpgrade1Info();
			case "cabinUpgrade2": return getCabinUpgrade2Info();
			case "cabinUpgrade3": return getCabinUpgrade3Info();
			case "cabinGarden": return getCabinGardenInfo();
			case "cabinDemo": return getCabinDemoInfo();
			case "cabinBroken": return getCabinBrokenInfo();
			case "cabinRepair": return getCabinRepairInfo();

			// Chalet block; chalet costs double the cabin's, with the same crew sizes.
			case "chaletConstruct": return getChaletConstructInfo();
			case "chaletUpgrade1": return getChaletUpgrade1Info();
			case "chaletUpgrade2": return getChaletUpgrade2Info();
			case "chaletUpgrade3": return getChaletUpgrade3Info();
			case "chaletGarden": return getChaletGardenInfo();
			case "chaletDemo": return getChaletDemoInfo();
			case "chaletBroken": return getChaletBrokenInfo();
			case "chaletRepair": return getChaletRepairInfo();

			// Villa block, the most expensive housing type in this class.
			case "villaConstruct": return getVillaConstructInfo();
			case "villaUpgrade1": return getVillaUpgrade1Info();
			case "villaUpgrade2": return getVillaUpgrade2Info();
			case "villaUpgrade3": return getVillaUpgrade3Info();
			case "villaGarden": return getVillaGardenInfo();
			case "villaDemo": return getVillaDemoInfo();
			case "villaBroken": return getVillaBrokenInfo();
			case "villaRepair": return getVillaRepairInfo();
			
			// Factory and greenhouse have construct, three upgrades and demo, but no garden,
			// broken or repair jobs. Each adds one create job whose money cost scales with the
			// amount passed in additionalData.
			case "factoryConstruct": return getFactoryConstructInfo();
			case "factoryUpgrade1": return getFactoryUpgrade1Info();
			case "factoryUpgrade2": return getFactoryUpgrade2Info();
			case "factoryUpgrade3": return getFactoryUpgrade3Info();
			case "factoryDemo": return getFactoryDemoInfo();
			// suppliesCreate is one of the few cases that forwards additionalData; see
			// getSuppliesCreateInfo for how the text becomes a price.
			case "suppliesCreate": return getSuppliesCreateInfo(additionalData);
			
			case "greenhouseConstruct": return getGreenhouseConstructInfo();
			case "greenhouseUpgrade1": return getGreenhouseUpgrade1Info();
			case "greenhouseUpgrade2": return getGreenhouseUpgrade2Info();
			case "greenhouseUpgrade3": return getGreenhouseUpgrade3Info();
			case "greenhouseDemo": return getGreenhouseDemoInfo();
			case "seedsCreate": return getSeedsCreateInfo(additionalData);
			
			// Hosting venues have only construct, demo and host. Construct is paid in supplies,
			// while the host job is paid in money.
			case "hotDogConstruct": return getHotDogConstructInfo();
			case "hotDogDemo": return getHotDogDemoInfo();
			case "hotDogHost": return getHotDogHostInfo();

			case "tennisConstruct": return getTennisConstructInfo();
			case "tennisDemo": return getTennisDemoInfo();
			case "tennisHost": return getTennisHostInfo();
			
			case "playgroundConstruct": return getPlaygroundConstructInfo();
			case "playgroundDemo": return getPlaygroundDemoInfo();
			case "playgroundHost": return getPlaygroundHostInfo();
			
			// leeTree elements are only ever placed and demolished; the class offers no construct
			// job for them.
			case "leeTree1Place": return getLEETree1PlaceInfo();
			case "leeTree1Demo": return getLEETree1DemoInfo();
			
			case "leeTree2Place": return getLEETree2PlaceInfo();
			case "leeTree2Demo": return getLEETree2DemoInfo();

			// Garden elements are built with construct hooks but paid in seeds; each also has a
			// free demolition.
			case "flowerConstruct": return getFlowerConstructInfo();
			case "flowerDemo": return getFlowerDemoInfo();
			
			case "shrubConstruct": return getShrubConstructInfo();
			case "shrubDemo": return getShrubDemoInfo();
			
			case "pondConstruct": return getPondConstructInfo();
			case "pondDemo": return getPondDemoInfo();
			
			case "fruitTreeConstruct": return getFruitTreeConstructInfo();
			case "fruitTreeDemo": return getFruitTreeDemoInfo();
			
			// Debris comes in two sizes, each with a free placement and a worker-driven clear job.
			case "debrisPlace": return getDebrisPlaceInfo();
			case "debrisClear": return getDebrisClearInfo();
			
			case "debrisLargePlace": return getDebrisLargePlaceInfo();
			case "debrisLargeClear": return getDebrisLargeClearInfo();
			
			// Each bridge variant (H, V, SH, SV) splits into a free Place job and a Construct job
			// whose supplies cost is the amount the caller passes in additionalData.
			case "bridgeHPlace": return getBridgeHPlaceInfo();
			case "bridgeHConstruct": return getBridgeHConstructInfo(additionalData);
			
			case "bridgeVPlace": return getBridgeVPlaceInfo();
			case "bridgeVConstruct": return getBridgeVConstructInfo(additionalData);

			case "bridgeSHPlace": return getBridgeSHPlaceInfo();
			case "bridgeSHConstruct": return getBridgeSHConstructInfo(additionalData);

			case "bridgeSVPlace": return getBridgeSVPlaceInfo();
			case "bridgeSVConstruct": return getBridgeSVConstructInfo(additionalData);			
			
			// Treasure, parking and the three animals follow a place-then-act pattern. Each animal
			// offers a slow two-worker scare and a short one-worker shoot.
			case "treasurePlace": return getTreasurePlaceInfo();
			case "treasureDig": return getTreasureDigInfo();
			
			case "parkingPlace": return getParkingPlaceInfo();
			case "parkingBuy": return getParkingBuyInfo(additionalData);
			
			// The bear, ape and elephant builders carry identical numbers and hooks and differ
			// only in elementType.
			case "bearPlace": return getBearPlaceInfo();
			case "bearScare": return getBearScareInfo();
			case "bearShoot": return getBearShootInfo();
			
			case "apePlace": return getApePlaceInfo();
			case "apeScare": return getApeScareInfo();
			case "apeShoot": return getApeShootInfo();
			
			case "elephantPlace": return getElephantPlaceInfo();
			case "elephantScare": return getElephantScareInfo();
			case "elephantShoot": return getElephantShootInfo();
			
			// The mine jobs share builders across mine kinds. additionalData supplies the
			// PlotElementType member name, so one set of cases serves whatever element type the
			// caller names.
			case "minePlace": return getMinePlaceInfo(additionalData);
			case "mineBreak": return getMineBreakInfo(additionalData);
			case "mineRepair": return getMineRepairInfo(additionalData);
			case "mineAddWorker": return getMineAddWorkerInfo(additionalData);
			
			// Shaman jobs: placement, a zero-time break, a paid repair and an agent-free cook job.
			case "shamanPlace": return getShamanPlaceInfo();
			case "shamanBreak": return getShamanBreakInfo();
			case "shamanRepair": return getShamanRepairInfo();
			case "shamanCook": return getShamanCookInfo();
			
			// The captured shaman is a separate element type, shamanCaptured, with its own
			// placement and a two-worker free job.
			case "shamanFreePlace": return getShamanFreePlaceInfo();
			case "shamanFree": return getShamanFreeInfo();

			// Trader jobs: placement, break, repair, an agent-free trade creation, and a trade
			// whose cost comes entirely from additionalData.
			case "traderPlace": return getTraderPlaceInfo();
			case "traderBreak": return getTraderBreakInfo();
			case "traderRepair": return getTraderRepairInfo();
			case "traderCreateTrade": return getTraderCreateTradeInfo();
			case "traderDoTrade": return getTraderDoTradeInfo(additionalData);

			// hunterHire targets huntersLodge and reuses the hire hook names of workerHire.
			case "huntersLodgeConstruct": return getHuntersLodgeConstructInfo();
			case "huntersLodgeDemo": return getHuntersLodgeDemoInfo();
			case "hunterHire": return getHunterHireInfo();
			
			// Two magic flower element types are placed separately, and both revive and invigorate
			// target magicFlowerMain.
			case "magicFlowerMainPlace": return getMagicFlowerMainPlaceInfo();
			case "magicFlowerOnePlace": return getMagicFlowerOnePlaceInfo();
			case "magicFlowerRevive": return getMagicFlowerReviveInfo();
			case "magicFlowerInvigorate": return getMagicFlowerInvigorateInfo();
			
			// The coconut hut is placed for free, then constructed, then used by drinkCreate,
			// whose money cost depends on additionalData.
			case "coconutHutPlace": return getCoconutHutPlaceInfo();
			case "coconutHutConstruct": return getCoconutHutConstructInfo();
			case "drinkCreate": return getDrinkCreateInfo(additionalData);
			
			// Geyser, water pump, dam, pumpkin, weighted tile, cave entrance and well each start
			// with a free placeElement job, followed by one or two jobs that act on the placed
			// element.
			case "geyserPlace": return getGeyserPlaceInfo();
			case "geyserConstruct": return getGeyserConstructInfo();
			
			case "waterPumpPlace": return getWaterPumpPlaceInfo();
			case "waterPumpConstruct": return getWaterPumpConstructInfo();
			case "waterPumpPump": return getWaterPumpPumpInfo();

			case "damPlace": return getDamPlaceInfo();
			case "damClear": return getDamClearInfo();
			
			case "pumpkinPlace": return getPumpkinPlaceInfo();
			case "pumpkinGrow": return getPumpkinGrowInfo();
			
			// Weighted tile add and remove both read a seeds amount from additionalData.
			case "weightedTilePlace": return getWeightedTilePlaceInfo();
			case "weightedTileAdd": return getWeightedTileAddInfo(additionalData);
			case "weightedTileRemove": return getWeightedTileRemoveInfo(additionalData);
			
			case "caveEntrancePlace": return getCaveEntrancePlaceInfo();
			case "caveEntranceClear": return getCaveEntranceClearInfo();
			
			case "wellPlace": return getWellPlaceInfo();
			case "wellConstruct": return getWellConstructInfo();
		}
		// Every listed case returns directly, so only unknown names get here.
		return null;
	}
	/// <summary>
	/// Allocates two groups of parallel arrays: costAmounts and costTypes share costLength, while
	/// agentAmounts, agentTypes and agentAnimFunctions share agentLength. Index i in one array of a
	/// group therefore describes the same cost or agent entry as index i in the others. Every
	/// caller in this class passes (1, 1), so slot 0 is the only entry. New arrays start at 0, the
	/// enum's zero value, or null, which is why each builder assigns every slot-0 element
	/// explicitly. jobTime and elementType are not set here and keep whatever JobInfo's constructor
	/// gives them.
	/// </summary>
	private JobInfo createBaseJobInfo(int costLength, int agentLength)
	{
		JobInfo jobInfo = new JobInfo();
		jobInfo.costAmounts = new int[costLength];
		jobInfo.costTypes = new ResourceType[costLength];
		jobInfo.agentAmounts = new int[agentLength];
		jobInfo.agentTypes = new ResourceType[agentLength];
		jobInfo.agentAnimFunctions = new string[agentLength];
		
		// Sets every hook name to string.Empty rather than leaving it null, and turns home
		// sourcing off. Builders overwrite only the hooks their job uses, so any hook a builder
		// skips stays an empty string.
		jobInfo.getResourceFromHome = false;
		jobInfo.prepareJobFunction = string.Empty;
		jobInfo.onStartJobFunction = string.Empty;
		jobInfo.cancelJobFunction = string.Empty;
		jobInfo.completeJobFunction = string.Empty;
		jobInfo.progressFunction = string.Empty;		
		
		return jobInfo;
	}
	/// <summary>
	/// Template for the placement jobs in this class: cost 0 of type none, zero agents of type
	/// none, no animation name, jobTime 0, and only the prepare hook set to placeElement. Most
	/// other Place builders repeat these values exactly and change only elementType.
	/// </summary>
	private JobInfo getPlotEmptyPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.empty;

		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Demolishing an empty plot costs nothing and uses no worker. Only prepareForDemo and
	/// onDemoDone are named; the explicit empty cancel and progress assignments match
	/// createBaseJobInfo's defaults.
	/// </summary>
	private JobInfo getPlotEmptyDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0f;
		
		jobInfo.elementType = PlotElementType.empty;

		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.cancelJobFunction = string.Empty;
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = string.Empty;
		
		return jobInfo;
	}

	/// <summary>
	/// Same as the full-size plot placement, except that it targets PlotElementType.emptyMini.
	/// </summary>
	private JobInfo getPlotMiniEmptyPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0f;
		
		jobInfo.elementType = PlotElementType.emptyMini;

		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Mirror of getPlotEmptyDemoInfo for emptyMini, with the same zero cost, zero jobTime and
	/// prepareForDemo / onDemoDone pair.
	/// </summary>
	private JobInfo getPlotMiniEmptyDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0f;
		
		jobInfo.elementType = PlotElementType.emptyMini;

		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.cancelJobFunction = string.Empty;
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = string.Empty;
		
		return jobInfo;
	}
	
	/// <summary>
	/// Free, instant placement of the office, which is the element that workerHire later targets.
	/// </summary>
	private JobInfo getOfficePlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		jobInfo.elementType = PlotElementType.office;
			
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Costs 1000 money, uses zero agents of type none, and has jobTime 4.5. No onStart hook is
	/// set, so it stays empty, and progress goes through updateProgBar. getHunterHireInfo repeats
	/// every value here and changes only elementType, to huntersLodge.
	/// </summary>
	private JobInfo getWorkerHireInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 1000;
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 4.5f;
		jobInfo.elementType = PlotElementType.office;
		
		jobInfo.prepareJobFunction = "prepareForHire";
		jobInfo.cancelJobFunction = "onHireCancel";
		jobInfo.completeJobFunction = "onHireDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Base of the tent ladder: 75 supplies and one worker with jobTime 8. Construct jobs use
	/// onConstructProgress as their progress hook, while housing upgrades, gardens, demos and
	/// repairs use updateProgBar. The tent upgrades cost 30, 45 and 60, which are 40%, 60% and 80%
	/// of this construct cost. Trailer, cabin, chalet and villa keep the same three percentages of
	/// their own construct costs.
	/// </summary>
	private JobInfo getTentConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 75;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 8;
		jobInfo.elementType = PlotElementType.tent;
			
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// First upgrade: 30 supplies (40% of 75), one worker, jobTime 5. All three upgrade levels
	/// share prepareForUpgrade, onUpgradeStart and onUpgradeCancel and differ only in the
	/// completion hook (onUpgrade1Done, 2Done or 3Done). The level reached is therefore carried
	/// only by which builder was chosen.
	/// </summary>
	private JobInfo getTentUpgrade1Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 30;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		jobInfo.elementType = PlotElementType.tent;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade1Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 45 supplies (60% of 75) and jobTime 6. Across all housing types, upgrade jobTime rises by
	/// one per level: 5, 6, 7.
	/// </summary>
	private JobInfo getTentUpgrade2Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 45;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 6;
		jobInfo.elementType = PlotElementType.tent;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade2Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Top tent level: 60 supplies (80% of 75), and the crew rises from 1 to 2. In every housing
	/// type the third upgrade needs one more worker than the first two: tent and trailer 1→2, cabin
	/// and chalet 2→3, villa 3→4.
	/// </summary>
	private JobInfo getTentUpgrade3Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 60;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.tent;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade3Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Paid in seeds rather than supplies: 100 seeds, one worker on setSpreadSeedsAnim, jobTime 6.
	/// Garden costs grow with the house (tent 100, trailer 150, cabin 300, chalet 600, villa 900),
	/// while the single worker and jobTime 6 stay fixed.
	/// </summary>
	private JobInfo getTentGardenInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 100;
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setSpreadSeedsAnim";
		jobInfo.jobTime = 6;
		jobInfo.elementType = PlotElementType.tent;
			
		jobInfo.prepareJobFunction = "prepareForGarden";
		jobInfo.onStartJobFunction = "onGardenStart";
		jobInfo.cancelJobFunction = "onGardenCancel";
		jobInfo.completeJobFunction = "onGardenDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Demolition costs nothing (cost type none) but still needs one worker, with jobTime 5. Each
	/// housing demo uses the same crew size as that type's construct job: tent and trailer 1, cabin
	/// and chalet 2, villa 3.
	/// </summary>
	private JobInfo getTentDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.tent;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Not a timed job: zero cost, zero agents, jobTime 0, and setBroken as the only hook. It has
	/// the same shape as the placement jobs, with a different prepare hook.
	/// </summary>
	private JobInfo getTentBrokenInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.tent;
		jobInfo.prepareJobFunction = "setBroken";
		
		return jobInfo;
	}
	/// <summary>
	/// 40 supplies, one worker, jobTime 7. Every housing repair uses a single worker, even for
	/// types that need three or four to build. Repair costs run 40, 60, 100, 200, 400 from tent to
	/// villa.
	/// </summary>
	private JobInfo getTentRepairInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 40;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.tent;
		
		jobInfo.prepareJobFunction = "prepareForRepair";
		jobInfo.onStartJobFunction = "onRepairStart";
		jobInfo.cancelJobFunction = "onRepairCancel";
		jobInfo.completeJobFunction = "onRepairDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// The trailer ladder uses the tent's crew and 8/5/6/7 timings at twice the supplies: 150 to
	/// build, then 60, 90 and 120 for the upgrades.
	/// </summary>
	private JobInfo getTrailerConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 150;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 8;
		jobInfo.elementType = PlotElementType.trailer;
			
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// 60 supplies = 40% of 150. Every other value matches getTentUpgrade1Info except elementType.
	/// </summary>
	private JobInfo getTrailerUpgrade1Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 60;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.trailer;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade1Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 90 supplies = 60% of 150, jobTime 6, still one worker.
	/// </summary>
	private JobInfo getTrailerUpgrade2Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 90;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 6;
		jobInfo.elementType = PlotElementType.trailer;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade2Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 120 supplies = 80% of 150; the second worker arrives at this level, as it does for the tent.
	/// </summary>
	private JobInfo getTrailerUpgrade3Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 120;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.trailer;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade3Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 150 seeds, 50 more than the tent garden, with the same prepareForGarden / onGardenStart /
	/// onGardenCancel / onGardenDone hooks.
	/// </summary>
	private JobInfo getTrailerGardenInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 150;
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setSpreadSeedsAnim";
		jobInfo.jobTime = 6;
		jobInfo.elementType = PlotElementType.trailer;
			
		jobInfo.prepareJobFunction = "prepareForGarden";
		jobInfo.onStartJobFunction = "onGardenStart";
		jobInfo.cancelJobFunction = "onGardenCancel";
		jobInfo.completeJobFunction = "onGardenDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Free demolition with one worker and jobTime 5, the same as the tent demo apart from
	/// elementType.
	/// </summary>
	private JobInfo getTrailerDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.trailer;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Identical to getTentBrokenInfo except for elementType trailer.
	/// </summary>
	private JobInfo getTrailerBrokenInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.trailer;
		jobInfo.prepareJobFunction = "setBroken";
		
		return jobInfo;
	}
	/// <summary>
	/// 60 supplies, one worker, jobTime 7; only the cost differs from the tent repair.
	/// </summary>
	private JobInfo getTrailerRepairInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 60;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.trailer;
		
		jobInfo.prepareJobFunction = "prepareForRepair";
		jobInfo.onStartJobFunction = "onRepairStart";
		jobInfo.cancelJobFunction = "onRepairCancel";
		jobInfo.completeJobFunction = "onRepairDone";
		jobInfo.progressFunction = "updateProgBar";

		return jobInfo;
	}
	/// <summary>
	/// 250 supplies and two workers with jobTime 8; the cabin is the first housing type that builds
	/// with a crew of two.
	/// </summary>
	private JobInfo getCabinConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 250;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 8;
		jobInfo.elementType = PlotElementType.cabin;
			
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// 100 supplies = 40% of 250, two workers, jobTime 5.
	/// </summary>
	private JobInfo getCabinUpgrade1Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 100;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		jobInfo.elementType = PlotElementType.cabin;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade1Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 150 supplies = 60% of 250, two workers, jobTime 6.
	/// </summary>
	private JobInfo getCabinUpgrade2Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 150;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 6;
		jobInfo.elementType = PlotElementType.cabin;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade2Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 200 supplies = 80% of 250; the crew grows from two to three.
	/// </summary>
	private JobInfo getCabinUpgrade3Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 200;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 3;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.cabin;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade3Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 300 seeds, double the trailer garden, still with a single seeding worker and jobTime 6.
	/// </summary>
	private JobInfo getCabinGardenInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 300;
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setSpreadSeedsAnim";
		jobInfo.jobTime = 6;
		jobInfo.elementType = PlotElementType.cabin;
			
		jobInfo.prepareJobFunction = "prepareForGarden";
		jobInfo.onStartJobFunction = "onGardenStart";
		jobInfo.cancelJobFunction = "onGardenCancel";
		jobInfo.completeJobFunction = "onGardenDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Two workers, matching the cabin construct crew, jobTime 5, no cost.
	/// </summary>
	private JobInfo getCabinDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.cabin;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Zero-cost, zero-time setBroken job for the cabin.
	/// </summary>
	private JobInfo getCabinBrokenInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.cabin;
		jobInfo.prepareJobFunction = "setBroken";
		
		return jobInfo;
	}
	/// <summary>
	/// 100 supplies with a single worker, even though the cabin needs two workers to build.
	/// </summary>
	private JobInfo getCabinRepairInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 100;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.cabin;
		
		jobInfo.prepareJobFunction = "prepareForRepair";
		jobInfo.onStartJobFunction = "onRepairStart";
		jobInfo.cancelJobFunction = "onRepairCancel";
		jobInfo.completeJobFunction = "onRepairDone";
		jobInfo.progressFunction = "updateProgBar";

		return jobInfo;
	}
	
	
	
	/// <summary>
	/// 500 supplies, two workers, jobTime 8: double the cabin's cost with the same crew.
	/// </summary>
	private JobInfo getChaletConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 500;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 8;
		jobInfo.elementType = PlotElementType.chalet;
			
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// 200 supplies = 40% of 500.
	/// </summary>
	private JobInfo getChaletUpgrade1Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 200;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		jobInfo.elementType = PlotElementType.chalet;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade1Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 300 supplies = 60% of 500.
	/// </summary>
	private JobInfo getChaletUpgrade2Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 300;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 6;
		jobInfo.elementType = PlotElementType.chalet;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade2Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 400 supplies = 80% of 500, with three workers.
	/// </summary>
	private JobInfo getChaletUpgrade3Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 400;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 3;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;

		jobInfo.elementType = PlotElementType.chalet;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade3Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 600 seeds, double the cabin garden.
	/// </summary>
	private JobInfo getChaletGardenInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 600;
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setSpreadSeedsAnim";
		jobInfo.jobTime = 6;
		jobInfo.elementType = PlotElementType.chalet;
			
		jobInfo.prepareJobFunction = "prepareForGarden";
		jobInfo.onStartJobFunction = "onGardenStart";
		jobInfo.cancelJobFunction = "onGardenCancel";
		jobInfo.completeJobFunction = "onGardenDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Two-worker free demolition, jobTime 5.
	/// </summary>
	private JobInfo getChaletDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.chalet;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Zero-cost, zero-time setBroken job for the chalet.
	/// </summary>
	private JobInfo getChaletBrokenInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.chalet;
		jobInfo.prepareJobFunction = "setBroken";
		
		return jobInfo;
	}
	/// <summary>
	/// 200 supplies, one worker, jobTime 7.
	/// </summary>
	private JobInfo getChaletRepairInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 200;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.chalet;
		
		jobInfo.prepareJobFunction = "prepareForRepair";
		jobInfo.onStartJobFunction = "onRepairStart";
		jobInfo.cancelJobFunction = "onRepairCancel";
		jobInfo.completeJobFunction = "onRepairDone";
		jobInfo.progressFunction = "updateProgBar";

		return jobInfo;
	}
	
	
	/// <summary>
	/// 1000 supplies and three workers with jobTime 8, the largest housing build. Factory construct
	/// also costs 1000, but in money rather than supplies.
	/// </summary>
	private JobInfo getVillaConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 1000;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 3;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 8;
		jobInfo.elementType = PlotElementType.villa;
			
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// 400 supplies = 40% of 1000, three workers.
	/// </summary>
	private JobInfo getVillaUpgrade1Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 400;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 3;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		jobInfo.elementType = PlotElementType.villa;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade1Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 600 supplies = 60% of 1000, three workers.
	/// </summary>
	private JobInfo getVillaUpgrade2Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 600;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 3;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 6;
		jobInfo.elementType = PlotElementType.villa;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade2Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 800 supplies = 80% of 1000 with four workers, the largest crew any housing job here asks
	/// for.
	/// </summary>
	private JobInfo getVillaUpgrade3Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 800;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 4;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.villa;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade3Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 900 seeds, the highest garden cost; still one worker and jobTime 6.
	/// </summary>
	private JobInfo getVillaGardenInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 900;
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setSpreadSeedsAnim";
		jobInfo.jobTime = 6;
		jobInfo.elementType = PlotElementType.villa;
			
		jobInfo.prepareJobFunction = "prepareForGarden";
		jobInfo.onStartJobFunction = "onGardenStart";
		jobInfo.cancelJobFunction = "onGardenCancel";
		jobInfo.completeJobFunction = "onGardenDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Three-worker free demolition, matching the villa construct crew.
	/// </summary>
	private JobInfo getVillaDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 3;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.villa;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Zero-cost, zero-time setBroken job for the villa.
	/// </summary>
	private JobInfo getVillaBrokenInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.villa;
		jobInfo.prepareJobFunction = "setBroken";
		
		return jobInfo;
	}
	/// <summary>
	/// 400 supplies with one worker and jobTime 7.
	/// </summary>
	private JobInfo getVillaRepairInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 400;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.villa;
		
		jobInfo.prepareJobFunction = "prepareForRepair";
		jobInfo.onStartJobFunction = "onRepairStart";
		jobInfo.cancelJobFunction = "onRepairCancel";
		jobInfo.completeJobFunction = "onRepairDone";
		jobInfo.progressFunction = "updateProgBar";

		return jobInfo;
	}
	
	/// <summary>
	/// Paid in money, not supplies: 1000 money, two workers, jobTime 10, longer than any housing
	/// construct. The upgrades then cost 1000, 2000 and 3000, a flat step of 1000 per level rather
	/// than the housing percentages, and the crew stays at two.
	/// </summary>
	private JobInfo getFactoryConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 1000;
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 10;
		jobInfo.elementType = PlotElementType.factory;
			
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// 1000 money, the same as building the factory, two workers, jobTime 5.
	/// </summary>
	private JobInfo getFactoryUpgrade1Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 1000;
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		jobInfo.elementType = PlotElementType.factory;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade1Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 2000 money, two workers, jobTime 6.
	/// </summary>
	private JobInfo getFactoryUpgrade2Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 2000;
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 6;
		jobInfo.elementType = PlotElementType.factory;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade2Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 3000 money. Unlike housing, the third upgrade keeps the crew at two.
	/// </summary>
	private JobInfo getFactoryUpgrade3Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 3000;
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.factory;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade3Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Free but slower than housing demos: two workers with jobTime 7.
	/// </summary>
	private JobInfo getFactoryDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.factory;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// additionalData holds the number of supplies to produce, as decimal text. Only the derived
	/// money cost ends up in the returned JobInfo; the amount text itself is not stored on it.
	/// </summary>
	private JobInfo getSuppliesCreateInfo(string additionalData)
	{
		string supplieAmount = additionalData;
		// Compares only against string.Empty. Empty text becomes "0" and costs 0, while a null
		// passes through to Convert.ToInt16, which returns 0 for a null string.
		if(supplieAmount == string.Empty)
		{
			supplieAmount = "0";
		}
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		// The cost slot receives money, not supplies. The job pays for production; see
		// getSuppliesCreateCost for the rate.
		jobInfo.costAmounts[0] = getSuppliesCreateCost(supplieAmount);
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		// Uses the setIdleAnim name rather than setConstructAnim, with one worker for jobTime 8.
		jobInfo.agentAnimFunctions[0] = "setIdleAnim";
		jobInfo.jobTime = 8;
		jobInfo.elementType = PlotElementType.factory;

		jobInfo.prepareJobFunction = "prepareForSupplies";
		jobInfo.onStartJobFunction = "onSuppliesStart";
		jobInfo.cancelJobFunction = "onSuppliesCancel";
		jobInfo.completeJobFunction = "onSuppliesDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Parses the amount as a 16-bit integer and charges 5 money per unit: "20" gives 100 and "0"
	/// gives 0. Convert.ToInt16 throws FormatException for text such as "abc" or "2.5", and
	/// OverflowException outside -32768..32767. The largest result, 32767 × 5 = 163835, still fits
	/// in int. "-4" parses and yields -20.
	/// </summary>
	private int getSuppliesCreateCost(string suppliesAmount)
	{
		int suppliesInt = System.Convert.ToInt16(suppliesAmount); 
		return suppliesInt * 5;
	}
	/// <summary>
	/// Costs twice the factory's: 2000 money to build, two workers, jobTime 10. Its upgrades cost
	/// 2000, 4000 and 6000, a step of 2000 per level.
	/// </summary>
	private JobInfo getGreenhouseConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 2000;
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 10;
		jobInfo.elementType = PlotElementType.greenhouse;
			
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// 2000 money, two workers, jobTime 5.
	/// </summary>
	private JobInfo getGreenhouseUpgrade1Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 2000;
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		jobInfo.elementType = PlotElementType.greenhouse;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade1Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 4000 money, two workers, jobTime 6.
	/// </summary>
	private JobInfo getGreenhouseUpgrade2Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 4000;
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 6;
		jobInfo.elementType = PlotElementType.greenhouse;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade2Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 6000 money; as with the factory, the crew stays at two.
	/// </summary>
	private JobInfo getGreenhouseUpgrade3Info()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 6000;
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.greenhouse;
			
		jobInfo.prepareJobFunction = "prepareForUpgrade";
		jobInfo.onStartJobFunction = "onUpgradeStart";
		jobInfo.cancelJobFunction = "onUpgradeCancel";
		jobInfo.completeJobFunction = "onUpgrade3Done";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Free two-worker demolition with jobTime 7, the same as the factory demo.
	/// </summary>
	private JobInfo getGreenhouseDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.greenhouse;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Same shape as getSuppliesCreateInfo, but with the seeds hook names and the greenhouse
	/// element. Empty text again becomes "0" before pricing.
	/// </summary>
	private JobInfo getSeedsCreateInfo(string additionalData)
	{
		string seedsAmount = additionalData;
		if(seedsAmount == string.Empty)
		{
			seedsAmount = "0";
		}
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = getSeedsCreateCost(seedsAmount);
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setIdleAnim";
		jobInfo.jobTime = 8;
		jobInfo.elementType = PlotElementType.greenhouse;
		
		jobInfo.prepareJobFunction = "prepareForSeeds";
		jobInfo.onStartJobFunction = "onSeedsStart";
		jobInfo.cancelJobFunction = "onSeedsCancel";
		jobInfo.completeJobFunction = "onSeedsDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Also charges 5 money per unit, so seeds and supplies cost the same per unit: "40" gives 200.
	/// The parsing limits and exceptions match getSuppliesCreateCost.
	/// </summary>
	private int getSeedsCreateCost(string seedsAmount)
	{
		int seedsInt = System.Convert.ToInt16(seedsAmount); 
		return seedsInt * 5;
	}
	
	/// <summary>
	/// 500 supplies, two workers, jobTime 8: the same cost and crew as the chalet.
	/// </summary>
	private JobInfo getHotDogConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 500;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 8;
		jobInfo.elementType = PlotElementType.hotDog;
			
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free two-worker demolition with jobTime 5.
	/// </summary>
	private JobInfo getHotDogDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.hotDog;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Hosting costs 50 money and runs jobTime 30 with one worker on setHostAnim. The three host
	/// jobs share hooks and timing and differ only in price: hot dog 50, tennis 250, playground
	/// 500.
	/// </summary>
	private JobInfo getHotDogHostInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 50;
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setHostAnim";
		jobInfo.jobTime = 30f;
		
		jobInfo.elementType = PlotElementType.hotDog;
		
		jobInfo.prepareJobFunction = "prepareForHost";
		jobInfo.onStartJobFunction = "onHostStart";
		jobInfo.cancelJobFunction = "onHostCancel";
		jobInfo.completeJobFunction = "onHostDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	
	/// <summary>
	/// 1000 supplies and three workers, jobTime 8.
	/// </summary>
	private JobInfo getTennisConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 1000;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 3;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 8;
		jobInfo.elementType = PlotElementType.tennis;
			
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free three-worker demolition, matching the tennis construct crew.
	/// </summary>
	private JobInfo getTennisDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 3;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.tennis;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 250 money per hosting run, jobTime 30, one worker.
	/// </summary>
	private JobInfo getTennisHostInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 250;
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setHostAnim";
		jobInfo.jobTime = 30f;
		
		jobInfo.elementType = PlotElementType.tennis;
	
		jobInfo.prepareJobFunction = "prepareForHost";
		jobInfo.onStartJobFunction = "onHostStart";
		jobInfo.cancelJobFunction = "onHostCancel";
		jobInfo.completeJobFunction = "onHostDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	
	/// <summary>
	/// 2000 supplies and four workers with jobTime 8. This ties with waterPumpConstruct for the
	/// highest supplies cost in the class.
	/// </summary>
	private JobInfo getPlaygroundConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 2000;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 4;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 8;
		
		jobInfo.elementType = PlotElementType.playground;
		
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free four-worker demolition, jobTime 5.
	/// </summary>
	private JobInfo getPlaygroundDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 4;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.playground;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 500 money, the most expensive of the three host jobs.
	/// </summary>
	private JobInfo getPlaygroundHostInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 500;
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setHostAnim";
		jobInfo.jobTime = 30f;
		
		jobInfo.elementType = PlotElementType.playground;
		
		jobInfo.prepareJobFunction = "prepareForHost";
		jobInfo.onStartJobFunction = "onHostStart";
		jobInfo.cancelJobFunction = "onHostCancel";
		jobInfo.completeJobFunction = "onHostDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of leeTree1.
	/// </summary>
	private JobInfo getLEETree1PlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.leeTree1;

		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Free one-worker demolition with jobTime 3.5, shorter than the 5 used for buildings.
	/// </summary>
	private JobInfo getLEETree1DemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 3.5f;
		
		jobInfo.elementType = PlotElementType.leeTree1;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of leeTree2.
	/// </summary>
	private JobInfo getLEETree2PlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.leeTree2;

		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Same values as getLEETree1DemoInfo except for elementType leeTree2.
	/// </summary>
	private JobInfo getLEETree2DemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 3.5f;
		
		jobInfo.elementType = PlotElementType.leeTree2;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Garden elements reuse the construct hooks but pay in seeds and use setSpreadSeedsAnim. Costs
	/// are flower 50, shrub 400, pond 1200 and fruitTree 2000, each with one worker and jobTime 7.
	/// </summary>
	private JobInfo getFlowerConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 50;
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setSpreadSeedsAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.flower;
		
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free one-worker demolition, jobTime 5.
	/// </summary>
	private JobInfo getFlowerDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.flower;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 400 seeds, one worker, jobTime 7.
	/// </summary>
	private JobInfo getShrubConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 400;
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setSpreadSeedsAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.shrub;
		
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free one-worker demolition, jobTime 5.
	/// </summary>
	private JobInfo getShrubDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.shrub;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 1200 seeds; a pond is also paid in seeds and built with the spread-seeds animation.
	/// </summary>
	private JobInfo getPondConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 1200;
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setSpreadSeedsAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.pond;
		
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free one-worker demolition, jobTime 5.
	/// </summary>
	private JobInfo getPondDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.pond;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// 2000 seeds, the most expensive garden element, with the same single worker and jobTime 7.
	/// </summary>
	private JobInfo getFruitTreeConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 2000;
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setSpreadSeedsAnim";
		jobInfo.jobTime = 7;
		
		jobInfo.elementType = PlotElementType.fruitTree;
		
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free one-worker demolition, jobTime 5.
	/// </summary>
	private JobInfo getFruitTreeDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.fruitTree;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of small debris.
	/// </summary>
	private JobInfo getDebrisPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.debris;

		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// One worker on setCleanUpAnim with jobTime 6, and the only clear job here that sets a cancel
	/// hook (onClearCancel). The large debris, dam and cave clears leave cancelJobFunction empty.
	/// </summary>
	private JobInfo getDebrisClearInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setCleanUpAnim";
		jobInfo.jobTime = 6;
		
		jobInfo.elementType = PlotElementType.debris;
		
		jobInfo.prepareJobFunction = "prepareForClear";
		jobInfo.onStartJobFunction = "onClearStart";
		jobInfo.cancelJobFunction = "onClearCancel";
		jobInfo.completeJobFunction = "onClearDone";
		jobInfo.progressFunction = "OnClearProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of large debris.
	/// </summary>
	private JobInfo getDebrisLargePlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.debrisLarge;

		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Takes jobTime 10 instead of 6. No cancel hook is assigned, so cancelJobFunction keeps
	/// createBaseJobInfo's empty string.
	/// </summary>
	private JobInfo getDebrisLargeClearInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setCleanUpAnim";
		jobInfo.jobTime = 10;
		
		jobInfo.elementType = PlotElementType.debrisLarge;
		
		jobInfo.prepareJobFunction = "prepareForClear";
		jobInfo.onStartJobFunction = "onClearStart";
		jobInfo.completeJobFunction = "onClearDone";
		jobInfo.progressFunction = "OnClearProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of a horizontal bridge.
	/// </summary>
	private JobInfo getBridgeHPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.bridgeH;

		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// additionalData is the supplies cost itself, not a quantity to be priced: "35" charges 35
	/// supplies, and empty text becomes 0.
	/// </summary>
	private JobInfo getBridgeHConstructInfo(string additionalData)
	{		
		string supplieAmount = additionalData;
		if(supplieAmount == string.Empty)
		{
			supplieAmount = "0";
		}
		
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		// The Int16 result widens into the int cost slot. Text above 32767 throws
		// OverflowException and non-numeric text throws FormatException.
		jobInfo.costAmounts[0] = System.Convert.ToInt16(supplieAmount);
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setBridgeAnim";
		jobInfo.jobTime = 6;
		
		jobInfo.elementType = PlotElementType.bridgeH;
		
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of a vertical bridge.
	/// </summary>
	private JobInfo getBridgeVPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.bridgeV;

		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Same parsing, one-worker crew, setBridgeAnim and jobTime 6 as the horizontal bridge; only
	/// elementType differs (bridgeV).
	/// </summary>
	private JobInfo getBridgeVConstructInfo(string additionalData)
	{		
		string supplieAmount = additionalData;
		if(supplieAmount == string.Empty)
		{
			supplieAmount = "0";
		}
		
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = System.Convert.ToInt16(supplieAmount);
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setBridgeAnim";
		jobInfo.jobTime = 6;
		
		jobInfo.elementType = PlotElementType.bridgeV;
		
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of bridgeSH.
	/// </summary>
	private JobInfo getBridgeSHPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.bridgeSH;

		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Same amount-as-cost parsing and hooks as the other bridge constructs, targeting bridgeSH.
	/// </summary>
	private JobInfo getBridgeSHConstructInfo(string additionalData)
	{		
		string supplieAmount = additionalData;
		if(supplieAmount == string.Empty)
		{
			supplieAmount = "0";
		}
		
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = System.Convert.ToInt16(supplieAmount);
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setBridgeAnim";
		jobInfo.jobTime = 6;
		
		jobInfo.elementType = PlotElementType.bridgeSH;
		
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of bridgeSV.
	/// </summary>
	private JobInfo getBridgeSVPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.bridgeSV;

		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Same amount-as-cost parsing and hooks as the other bridge constructs, targeting bridgeSV.
	/// </summary>
	private JobInfo getBridgeSVConstructInfo(string additionalData)
	{		
		string supplieAmount = additionalData;
		if(supplieAmount == string.Empty)
		{
			supplieAmount = "0";
		}
		
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = System.Convert.ToInt16(supplieAmount);
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setBridgeAnim";
		jobInfo.jobTime = 6;
		
		jobInfo.elementType = PlotElementType.bridgeSV;
		
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of a treasure element.
	/// </summary>
	private JobInfo getTreasurePlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.treasure;

		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Free one-worker job with setDigAnim and jobTime 6, using its own dig hook set from
	/// prepareForDig through OnDigProgress.
	/// </summary>
	private JobInfo getTreasureDigInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setDigAnim";
		jobInfo.jobTime = 6;
		
		jobInfo.elementType = PlotElementType.treasure;
		
		jobInfo.prepareJobFunction = "prepareForDig";
		jobInfo.onStartJobFunction = "onDigStart";
		jobInfo.cancelJobFunction = "onDigCancel";
		jobInfo.completeJobFunction = "onDigDone";
		jobInfo.progressFunction = "OnDigProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of a parking element.
	/// </summary>
	private JobInfo getParkingPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.parking;
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Immediate purchase: the money price is read straight from additionalData ("500" costs 500),
	/// with zero agents and jobTime 0. Only the prepare hook buyParking is set, so the start,
	/// cancel, complete and progress hooks stay empty. Parsing limits match the bridge constructs.
	/// </summary>
	private JobInfo getParkingBuyInfo(string additionalData)
	{		
		string supplieAmount = additionalData;
		if(supplieAmount == string.Empty)
		{
			supplieAmount = "0";
		}
		
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = System.Convert.ToInt16(supplieAmount);
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.parking;
		
		jobInfo.prepareJobFunction = "buyParking";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of a bear.
	/// </summary>
	private JobInfo getBearPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.bear;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Scaring is free but slow: two workers on setScareAnim for jobTime 12. The ape and elephant
	/// scare builders use the same numbers.
	/// </summary>
	private JobInfo getBearScareInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setScareAnim";
		jobInfo.jobTime = 12f;
		
		jobInfo.elementType = PlotElementType.bear;
		
		jobInfo.prepareJobFunction = "prepareForScare";
		jobInfo.onStartJobFunction = "onScareStart";
		jobInfo.cancelJobFunction = "onScareCancel";
		jobInfo.completeJobFunction = "onScareDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Shooting takes one worker and only jobTime 1.6, and reports progress through onShootProgress
	/// rather than updateProgBar.
	/// </summary>
	private JobInfo getBearShootInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setShootAnim";
		jobInfo.jobTime = 1.6f;
		
		jobInfo.elementType = PlotElementType.bear;
		
		jobInfo.prepareJobFunction = "prepareForShoot";
		jobInfo.onStartJobFunction = "onShootStart";
		jobInfo.cancelJobFunction = "onShootCancel";
		jobInfo.completeJobFunction = "onShootDone";
		jobInfo.progressFunction = "onShootProgress";
		
		return jobInfo;
	}
	

	
	/// <summary>
	/// Free, instant placement of an ape.
	/// </summary>
	private JobInfo getApePlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.ape;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	
	/// <summary>
	/// Same two-worker, jobTime 12 scare as the bear, targeting the ape.
	/// </summary>
	private JobInfo getApeScareInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setScareAnim";
		jobInfo.jobTime = 12;

		jobInfo.elementType = PlotElementType.ape;
		
		jobInfo.prepareJobFunction = "prepareForScare";
		jobInfo.onStartJobFunction = "onScareStart";
		jobInfo.cancelJobFunction = "onScareCancel";
		jobInfo.completeJobFunction = "onScareDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Same one-worker, jobTime 1.6 shoot as the bear, targeting the ape.
	/// </summary>
	private JobInfo getApeShootInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setShootAnim";
		jobInfo.jobTime = 1.6f;
		
		jobInfo.elementType = PlotElementType.ape;
		
		jobInfo.prepareJobFunction = "prepareForShoot";
		jobInfo.onStartJobFunction = "onShootStart";
		jobInfo.cancelJobFunction = "onShootCancel";
		jobInfo.completeJobFunction = "onShootDone";
		jobInfo.progressFunction = "onShootProgress";
		
		return jobInfo;
	}
	
	/// <summary>
	/// Free, instant placement of an elephant.
	/// </summary>
	private JobInfo getElephantPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.elephant;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	
	/// <summary>
	/// Same two-worker, jobTime 12 scare as the bear, targeting the elephant.
	/// </summary>
	private JobInfo getElephantScareInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setScareAnim";
		jobInfo.jobTime = 12;

		jobInfo.elementType = PlotElementType.elephant;
		
		jobInfo.prepareJobFunction = "prepareForScare";
		jobInfo.onStartJobFunction = "onScareStart";
		jobInfo.cancelJobFunction = "onScareCancel";
		jobInfo.completeJobFunction = "onScareDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Same one-worker, jobTime 1.6 shoot as the bear, targeting the elephant.
	/// </summary>
	private JobInfo getElephantShootInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setShootAnim";
		jobInfo.jobTime = 1.6f;
		
		jobInfo.elementType = PlotElementType.elephant;
		
		jobInfo.prepareJobFunction = "prepareForShoot";
		jobInfo.onStartJobFunction = "onShootStart";
		jobInfo.cancelJobFunction = "onShootCancel";
		jobInfo.completeJobFunction = "onShootDone";
		jobInfo.progressFunction = "onShootProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// additionalData must name a PlotElementType member exactly, because this Enum.Parse overload
	/// is case-sensitive. It throws ArgumentException for empty or unknown names and
	/// ArgumentNullException for null. Numeric text such as "3" is also accepted and cast, even if
	/// no member has that value. After the parse, the job is the same free, instant placeElement
	/// job as the other placements.
	/// </summary>
	private JobInfo getMinePlaceInfo(string mineType)
	{
		PlotElementType mineElementType = (PlotElementType)System.Enum.Parse(typeof(PlotElementType), mineType);
		
		
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = mineElementType;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Parses the element type the same way, then returns a zero-cost, zero-time setBroken job for
	/// it, like the housing Broken builders.
	/// </summary>
	private JobInfo getMineBreakInfo(string mineType)
	{
		PlotElementType mineElementType = (PlotElementType)System.Enum.Parse(typeof(PlotElementType), mineType);
		
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = mineElementType;

		jobInfo.prepareJobFunction = "setBroken";
		
		return jobInfo;
	}
	/// <summary>
	/// Picks cost, crew and jobTime from the parsed type. PlotElementType.mineLarge gets 1000
	/// supplies, 4 workers and jobTime 10; every other type gets 250 supplies, 2 workers and
	/// jobTime 7. Only mineLarge is tested, so any name the parse accepts, mine or not, falls into
	/// the 250/2/7 case.
	/// </summary>
	private JobInfo getMineRepairInfo(string mineType)
	{
		PlotElementType mineElementType = (PlotElementType)System.Enum.Parse(typeof(PlotElementType), mineType);

		int largeMineCosts = 250;
		int largeMineWorkers = 2;
		int normalMineCosts = 1000;
		int normalMineWorkers = 4;
		
		// Starts from the values in the large* locals and switches to the normal* locals only when
		// the type is mineLarge. Trace for "mineLarge": cost 1000, workers 4, ctime 10.
		int cost = largeMineCosts;
		int workers = largeMineWorkers;
		float ctime = 7;
		
		if(mineElementType == PlotElementType.mineLarge)
		{
			cost = normalMineCosts;
			workers = normalMineWorkers;
			ctime = 10f;
		}
		
		
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = cost;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = workers;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = ctime;
		
		jobInfo.elementType = mineElementType;
		
		jobInfo.prepareJobFunction = "prepareForRepair";
		jobInfo.onStartJobFunction = "onRepairStart";
		jobInfo.cancelJobFunction = "onRepairCancel";
		jobInfo.completeJobFunction = "onRepairDone";
		// Mine repair reports progress through onRepairProgress, whereas the housing repairs use
		// updateProgBar.
		jobInfo.progressFunction = "onRepairProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// One worker on setIdleAnim with jobTime 10, at no cost. Only prepareForAddWorker and
	/// onMiningAddWorker are set, so cancel, complete and progress stay empty.
	/// </summary>
	private JobInfo getMineAddWorkerInfo(string mineType)
	{
		PlotElementType mineElementType = (PlotElementType)System.Enum.Parse(typeof(PlotElementType), mineType);

		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setIdleAnim";
		jobInfo.jobTime = 10f;
		
		jobInfo.elementType = mineElementType;

		jobInfo.prepareJobFunction = "prepareForAddWorker";
		jobInfo.onStartJobFunction = "onMiningAddWorker";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of the shaman element.
	/// </summary>
	private JobInfo getShamanPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.shaman;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Zero-cost, zero-time setBroken job for the shaman.
	/// </summary>
	private JobInfo getShamanBreakInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.shaman;

		jobInfo.prepareJobFunction = "setBroken";
		
		return jobInfo;
	}
	/// <summary>
	/// 250 supplies, two workers, jobTime 9, with onRepairProgress as the progress hook.
	/// </summary>
	private JobInfo getShamanRepairInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 250;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 9f;
		
		jobInfo.elementType = PlotElementType.shaman;
		
		jobInfo.prepareJobFunction = "prepareForRepair";
		jobInfo.onStartJobFunction = "onRepairStart";
		jobInfo.cancelJobFunction = "onRepairCancel";
		jobInfo.completeJobFunction = "onRepairDone";
		jobInfo.progressFunction = "onRepairProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Agent-free timed job: no cost, no worker, and jobTime 35, the longest in this class. No
	/// prepare or cancel hook is set; only start, progress and complete are named.
	/// </summary>
	private JobInfo getShamanCookInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 35;
		jobInfo.elementType = PlotElementType.shaman;

		jobInfo.onStartJobFunction = "onCookStart";
		jobInfo.progressFunction = "onCookProgress";
		jobInfo.completeJobFunction = "onCookDone";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of the captured-shaman element.
	/// </summary>
	private JobInfo getShamanFreePlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.shamanCaptured;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Free two-worker job with jobTime 10 and its own prepareForFree through onFreeProgress hooks.
	/// </summary>
	private JobInfo getShamanFreeInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 10;
		
		jobInfo.elementType = PlotElementType.shamanCaptured;
		
		jobInfo.prepareJobFunction = "prepareForFree";
		jobInfo.onStartJobFunction = "onFreeStart";
		jobInfo.cancelJobFunction = "onFreeCancel";
		jobInfo.completeJobFunction = "onFreeDone";
		jobInfo.progressFunction = "onFreeProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of the trader.
	/// </summary>
	private JobInfo getTraderPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.trader;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Zero-cost, zero-time setBroken job for the trader.
	/// </summary>
	private JobInfo getTraderBreakInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.trader;

		jobInfo.prepareJobFunction = "setBroken";
		
		return jobInfo;
	}
	/// <summary>
	/// 250 supplies, like the shaman repair, but with one worker and jobTime 10.
	/// </summary>
	private JobInfo getTraderRepairInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 250;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 10f;
		
		jobInfo.elementType = PlotElementType.trader;
		
		jobInfo.prepareJobFunction = "prepareForRepair";
		jobInfo.onStartJobFunction = "onRepairStart";
		jobInfo.cancelJobFunction = "onRepairCancel";
		jobInfo.completeJobFunction = "onRepairDone";
		jobInfo.progressFunction = "onRepairProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Agent-free timed job with jobTime 13. There is no prepare or cancel hook; only start,
	/// complete and progress are named.
	/// </summary>
	private JobInfo getTraderCreateTradeInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 13;
		jobInfo.elementType = PlotElementType.trader;

		jobInfo.onStartJobFunction = "onCreateTradeStart";
		jobInfo.completeJobFunction = "onCreateTradeDone";
		jobInfo.progressFunction = "onCreateTradeProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// The cost of a trade comes entirely from additionalData, which carries both the resource type
	/// and the amount. Every other value is fixed: one worker on setTradeAnim and the
	/// prepareDoTrade / onDoTrade* hooks.
	/// </summary>
	private JobInfo getTraderDoTradeInfo(string additionalData)
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		// Null or empty data returns the base object unchanged. Its slot 0 then holds cost 0,
		// ResourceType's zero value, a null animation name and empty hooks, while jobTime and
		// elementType keep JobInfo's defaults.
		if(additionalData == null || additionalData == string.Empty)
		{
			return jobInfo;
		}
		
		// Expects "<ResourceType name> <amount>" separated by one space; for example, "money 300"
		// gives a cost of 300 money. Two spaces produce an empty second token, which makes
		// Convert.ToInt32 throw FormatException. A single token throws IndexOutOfRangeException at
		// splitArray[1], and any tokens after the second are ignored.
		string splitString = " ";
		char[] splitChar = splitString.ToCharArray();
		string[] splitArray = additionalData.Split(splitChar);		

		// This Enum.Parse overload is case-sensitive, so the first token must match a ResourceType
		// member name exactly; an unknown name throws ArgumentException.
		ResourceType type = (ResourceType)System.Enum.Parse(typeof(ResourceType), splitArray[0]);
		// Parses as Int32, unlike the Int16 parsing in the other amount-driven builders, so
		// amounts above 32767 are accepted here.
		int additional = System.Convert.ToInt32(splitArray[1]);
		
		jobInfo.costAmounts[0] = additional;
		jobInfo.costTypes[0] = type;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setTradeAnim";
		jobInfo.jobTime = 6.99f;
		
		jobInfo.elementType = PlotElementType.trader;
		
		jobInfo.prepareJobFunction = "prepareDoTrade";
		jobInfo.onStartJobFunction = "onDoTradeStart";
		jobInfo.cancelJobFunction = "onDoTradeCancel";
		jobInfo.completeJobFunction = "onDoTradeDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}

	/// <summary>
	/// 400 supplies, two workers, jobTime 9.
	/// </summary>
	private JobInfo getHuntersLodgeConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 400;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 9;
		jobInfo.elementType = PlotElementType.huntersLodge;
			
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free two-worker demolition with jobTime 5, matching the construct crew.
	/// </summary>
	private JobInfo getHuntersLodgeDemoInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 5;
		
		jobInfo.elementType = PlotElementType.huntersLodge;
		
		jobInfo.prepareJobFunction = "prepareForDemo";
		jobInfo.onStartJobFunction = "onDemoStart";
		jobInfo.cancelJobFunction = "onDemoCancel";
		jobInfo.completeJobFunction = "onDemoDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Same cost, jobTime and hooks as getWorkerHireInfo, targeting huntersLodge instead of the
	/// office.
	/// </summary>
	private JobInfo getHunterHireInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 1000;
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 4.5f;
		jobInfo.elementType = PlotElementType.huntersLodge;
		
		jobInfo.prepareJobFunction = "prepareForHire";
		jobInfo.cancelJobFunction = "onHireCancel";
		jobInfo.completeJobFunction = "onHireDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}

	/// <summary>
	/// Free, instant placement of the main magic flower, which is the element that revive and
	/// invigorate act on.
	/// </summary>
	private JobInfo getMagicFlowerMainPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.magicFlowerMain;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of magicFlowerOne; no other job in this class targets this element
	/// type.
	/// </summary>
	private JobInfo getMagicFlowerOnePlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.magicFlowerOne;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// 2000 seeds, two workers on setSpreadSeedsAnim, jobTime 12, with its own revive hook set.
	/// </summary>
	private JobInfo getMagicFlowerReviveInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 2000;
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setSpreadSeedsAnim";
		jobInfo.jobTime = 12;
		
		jobInfo.elementType = PlotElementType.magicFlowerMain;
		
		jobInfo.prepareJobFunction = "prepareForRevive";
		jobInfo.onStartJobFunction = "onReviveStart";
		jobInfo.cancelJobFunction = "onReviveCancel";
		jobInfo.completeJobFunction = "onReviveDone";
		jobInfo.progressFunction = "onReviveProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// 400 seeds (a fifth of revive's cost), one worker, jobTime 8, with its own invigorate hooks.
	/// </summary>
	private JobInfo getMagicFlowerInvigorateInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 400;
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setSpreadSeedsAnim";
		jobInfo.jobTime = 8;
		
		jobInfo.elementType = PlotElementType.magicFlowerMain;
		
		jobInfo.prepareJobFunction = "prepareForInvigorate";
		jobInfo.onStartJobFunction = "onInvigorateStart";
		jobInfo.cancelJobFunction = "onInvigorateCancel";
		jobInfo.completeJobFunction = "onInvigorateDone";
		jobInfo.progressFunction = "onInvigorateProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of the coconut hut.
	/// </summary>
	private JobInfo getCoconutHutPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.coconutHut;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// 150 supplies, two workers, jobTime 9, using the shared construct hooks.
	/// </summary>
	private JobInfo getCoconutHutConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 150;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 9;
		
		jobInfo.elementType = PlotElementType.coconutHut;
		
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// additionalData counts drinks, held in a local named coconutsAmount. Empty text becomes "0",
	/// and pricing happens in getDrinkCreateCost.
	/// </summary>
	private JobInfo getDrinkCreateInfo(string additionalData)
	{
		string coconutsAmount = additionalData;
		if(coconutsAmount == string.Empty)
		{
			coconutsAmount = "0";
		}
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = getDrinkCreateCost(coconutsAmount);
		jobInfo.costTypes[0] = ResourceType.money;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setIdleAnim";
		jobInfo.jobTime = 8;
		
		jobInfo.elementType = PlotElementType.coconutHut;
		
		jobInfo.prepareJobFunction = "prepareForDrink";
		jobInfo.onStartJobFunction = "onDrinkStart";
		jobInfo.cancelJobFunction = "onDrinkCancel";
		jobInfo.completeJobFunction = "onDrinkDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Charges 50 money per unit, ten times the supplies or seeds rate, so "3" costs 150. The Int16
	/// parsing limits apply, and 32767 × 50 = 1638350 still fits in int.
	/// </summary>
	private int getDrinkCreateCost(string drinkAmount)
	{
		int drinkInt = System.Convert.ToInt16(drinkAmount); 
		return drinkInt * 50;
	}
	/// <summary>
	/// Free, instant placement of the geyser.
	/// </summary>
	private JobInfo getGeyserPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.geyser;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Free one-worker construct with jobTime 10. No cancel hook is assigned, so it keeps the empty
	/// default.
	/// </summary>
	private JobInfo getGeyserConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 10;
		
		jobInfo.elementType = PlotElementType.geyser;
		
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "OnConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of the water pump.
	/// </summary>
	private JobInfo getWaterPumpPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.waterPump;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// 2000 supplies and four workers with jobTime 10, the same supplies cost and crew as the
	/// playground construct. Unlike the geyser and well constructs, it sets a cancel hook.
	/// </summary>
	private JobInfo getWaterPumpConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 2000;
		jobInfo.costTypes[0] = ResourceType.supplies;
		jobInfo.agentAmounts[0] = 4;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 10;
		
		jobInfo.elementType = PlotElementType.waterPump;
		
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.cancelJobFunction = "onConstructCancel";
		jobInfo.progressFunction = "onConstructProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free one-worker job on setIdleAnim with jobTime 10. It has no cancel hook and uses its own
	/// pump hooks.
	/// </summary>
	private JobInfo getWaterPumpPumpInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setIdleAnim";
		jobInfo.jobTime = 10;
		
		jobInfo.elementType = PlotElementType.waterPump;
		
		jobInfo.prepareJobFunction = "prepareForPump";
		jobInfo.onStartJobFunction = "onPumpStart";
		jobInfo.completeJobFunction = "onPumpDone";
		jobInfo.progressFunction = "OnPumpProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of the dam.
	/// </summary>
	private JobInfo getDamPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.dam;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// One worker on setCleanUpAnim with jobTime 10. It shares the clear hooks with debris but
	/// leaves cancel empty.
	/// </summary>
	private JobInfo getDamClearInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setCleanUpAnim";
		jobInfo.jobTime = 10;
		
		jobInfo.elementType = PlotElementType.dam;
		
		jobInfo.prepareJobFunction = "prepareForClear";
		jobInfo.onStartJobFunction = "onClearStart";
		jobInfo.completeJobFunction = "onClearDone";
		jobInfo.progressFunction = "OnClearProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of the pumpkin.
	/// </summary>
	private JobInfo getPumpkinPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.pumpkin;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// 800 seeds, two workers on setSpreadSeedsAnim, jobTime 9, with its own grow hook set.
	/// </summary>
	private JobInfo getPumpkinGrowInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 800;
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 2;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setSpreadSeedsAnim";
		jobInfo.jobTime = 9;
		
		jobInfo.elementType = PlotElementType.pumpkin;
		
		jobInfo.prepareJobFunction = "prepareForGrow";
		jobInfo.onStartJobFunction = "onGrowStart";
		jobInfo.cancelJobFunction = "onGrowCancel";
		jobInfo.completeJobFunction = "onGrowDone";
		jobInfo.progressFunction = "onGrowProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of the weighted tile.
	/// </summary>
	private JobInfo getWeightedTilePlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.weightedTile;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// additionalData is the number of seeds put onto the tile, charged directly as the seeds cost:
	/// "12" costs 12 seeds. It uses the same Int16 parsing and empty-to-0 rule as the bridge
	/// constructs. jobTime is 0.866 with one worker on setDropSeedsAnim.
	/// </summary>
	private JobInfo getWeightedTileAddInfo(string additionalData)
	{
		string supplieAmount = additionalData;
		if(supplieAmount == string.Empty)
		{
			supplieAmount = "0";
		}

		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = System.Convert.ToInt16(supplieAmount);
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setDropSeedsAnim";
		jobInfo.jobTime = 0.866f;
		jobInfo.elementType = PlotElementType.weightedTile;
		
		// The only place in this class that sets getResourceFromHome to true; every other builder
		// keeps createBaseJobInfo's false.
		jobInfo.getResourceFromHome = true;
		
		jobInfo.prepareJobFunction = "prepareForWeightAdd";
		jobInfo.onStartJobFunction = "onWeightAddStart";
		jobInfo.cancelJobFunction = "onWeightAddCancel";
		jobInfo.completeJobFunction = "onWeightAddDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Same amount parsing and seeds cost type as the add job, but with setPickUpSeedsAnim and the
	/// weight-remove hook set.
	/// </summary>
	private JobInfo getWeightedTileRemoveInfo(string additionalData)
	{
		string supplieAmount = additionalData;
		if(supplieAmount == string.Empty)
		{
			supplieAmount = "0";
		}

		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = System.Convert.ToInt16(supplieAmount);
		jobInfo.costTypes[0] = ResourceType.seeds;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setPickUpSeedsAnim";
		jobInfo.jobTime = 0.866f;
		jobInfo.elementType = PlotElementType.weightedTile;

		// Explicitly false, matching createBaseJobInfo's default, so the remove job keeps home
		// sourcing off even if that default changes.
		jobInfo.getResourceFromHome = false;

		jobInfo.prepareJobFunction = "prepareForWeightRemove";
		jobInfo.onStartJobFunction = "onWeightRemoveStart";
		jobInfo.cancelJobFunction = "onWeightRemoveCancel";
		jobInfo.completeJobFunction = "onWeightRemoveDone";
		jobInfo.progressFunction = "updateProgBar";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of the cave entrance.
	/// </summary>
	private JobInfo getCaveEntrancePlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.caveEntrance;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// One worker on setCleanUpAnim with jobTime 10, using the clear hooks without a cancel hook.
	/// </summary>
	private JobInfo getCaveEntranceClearInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setCleanUpAnim";
		jobInfo.jobTime = 10;
		
		jobInfo.elementType = PlotElementType.caveEntrance;
		
		jobInfo.prepareJobFunction = "prepareForClear";
		jobInfo.onStartJobFunction = "onClearStart";
		jobInfo.completeJobFunction = "onClearDone";
		jobInfo.progressFunction = "OnClearProgress";
		
		return jobInfo;
	}
	/// <summary>
	/// Free, instant placement of the well.
	/// </summary>
	private JobInfo getWellPlaceInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 0;
		jobInfo.agentTypes[0] = ResourceType.none;
		jobInfo.agentAnimFunctions[0] = string.Empty;
		jobInfo.jobTime = 0;
		
		jobInfo.elementType = PlotElementType.well;
		
		jobInfo.prepareJobFunction = "placeElement";
		
		return jobInfo;
	}
	/// <summary>
	/// Free one-worker construct with jobTime 10; like the geyser, it assigns no cancel hook.
	/// </summary>
	private JobInfo getWellConstructInfo()
	{
		JobInfo jobInfo = createBaseJobInfo(1, 1);
		
		jobInfo.costAmounts[0] = 0;
		jobInfo.costTypes[0] = ResourceType.none;
		jobInfo.agentAmounts[0] = 1;
		jobInfo.agentTypes[0] = ResourceType.worker;
		jobInfo.agentAnimFunctions[0] = "setConstructAnim";
		jobInfo.jobTime = 10;
		
		jobInfo.elementType = PlotElementType.well;
		
		jobInfo.prepareJobFunction = "prepareForConstruct";
		jobInfo.onStartJobFunction = "onConstructStart";
		jobInfo.completeJobFunction = "onConstructDone";
		jobInfo.progressFunction = "OnConstructProgress";
		
		return jobInfo;
	}
}
