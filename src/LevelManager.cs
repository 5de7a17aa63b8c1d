/*
 * Holds the level's resource totals, spawned agents and plots, and works out the income, eco and
 * happy totals from the plots' jobs. Setup runs in two steps. OnNewSceneLoaded spawns the agent
 * groups from resource counts, builds the navigation masks and collects the plots.
 * OnLoadedSceneStart then uses those plots to count stats, apply parking bonuses, compute the
 * totals and mark the level ready, so it must run second. Resource changes go through LevelManager
 * methods that find the matching Resource and push its amount and available amount to the UI
 * manager, and completeLevel writes progress and medals to the active profile and saves it.
 */
using UnityEngine;

/// <summary>
/// Tracks one resource's total and the part of it that is free. setAvailableAmount keeps
/// availableAmount at or below resourceAmount but sets no lower bound, so removing more than is
/// free gives a negative value.
/// </summary>
[System.Serializable]
public class Resource
{
	public ResourceType resourceType;
	public int resourceAmount;
	public int availableAmount;
	
	public int getAmount()
	{
		return resourceAmount;
	}

	/// <summary>
	/// Changes the total without re-clamping availableAmount; the clamp applies only on the next
	/// available-amount setter call. For example, with total 5 and available 5, setAmount(3) leaves
	/// available at 5 until then.
	/// </summary>
	public void setAmount(int amount)
	{
		resourceAmount = amount;
	}
	
	public void addAmount(int amount)
	{
		resourceAmount += amount;
	}
	
	public void removeAmount(int amount)
	{
		resourceAmount -= amount;
	}

	/// <summary>
	/// Example: total 5 and available 4; addAvailableAmount(3) asks for 7 and is clamped to 5.
	/// </summary>
	public void setAvailableAmount(int amount)
	{
		if(amount > resourceAmount)
		{
			availableAmount = resourceAmount;
		}
		else
		{
			availableAmount = amount;
		}
	}

	public int getAvailableAmount()
	{
		return availableAmount;
	}
	
	public void addAvailableAmount(int amount)
	{
		setAvailableAmount(availableAmount + amount);
	}
	
	public void removeAvailableAmount(int amount)
	{
		setAvailableAmount(availableAmount - amount);
	}
}

/// <summary>
/// agentType is also the key of the Resource whose amount sets how many agents of this kind are
/// spawned at scene load.
/// </summary>
[System.Serializable]
public class AgentCreateInfo
{
	public ResourceType agentType;
	public OBLEVIOAgent agentPrefab;
	public Transform agentHomeTransform;
}

/// <summary>
/// bitVal is the nav layer bit that agents of the listed types get while isActive is true;
/// unlockNavLayer sets isActive at runtime.
/// </summary>
[System.Serializable]
public class NavBitField
{
	public int bitVal;
	public bool isActive;
	public ResourceType[] agentTypes;
}

public class LevelManager : MonoBehaviour
{
	[HideInInspector]
	public UIManager uiManager;
	public BoostManager boostManager;
	private OBLEVIOMusicManager musicManager;
	public AudioClip[] possibleMusicClips;
	public OBLEVIOAudioTransmitter ambienceSFX;

	public LevelType levelType;
	public int levelNumber = 0;
	public bool isEcoActive;
	public bool isHappyActive;
	/// <summary>
	/// Fraction added on top of every plot's income. It starts at 0 and each addToIncomeAddMult
	/// call raises it by 0.25; the shown code never lowers it.
	/// </summary>
	private float incomeAddMult = 0f;
	public RisingTextEffect moneyAddEffect;
	public RisingTextEffect seedsAddEffect;
	public RisingTextEffect suppliesAddEffect;

	/// <summary>
	/// Every resource method looks entries up by type, and the first entry with a given type wins.
	/// </summary>
	public Resource[] resources;
	

	/*Stats*/
	[HideInInspector]
	public int eventsHostedCount = 0;
	[HideInInspector]
	public int tradesMadeCount = 0;

	/// <summary>
	/// Day targets per medal; OnNewSceneLoaded scales them up on easy difficulty.
	/// </summary>
	public int targetDaysGold;
	public int targetDaysSilver;
	public int targetDaysBronze;
	
	private bool levelStarted;
	private bool levelReady;

	/*Agents*/
	public AgentCreateInfo[] initialAgentsInfo;
	public NavBitField[] navBitFields;
	/// <summary>
	/// Indexed in parallel with initialAgentsInfo: agents[i] holds the spawned agents of
	/// initialAgentsInfo[i].agentType, and adding an agent replaces that inner array with a longer
	/// copy.
	/// </summary>
	private OBLEVIOAgent[][] agents;
	private Plot[] levelPlots;
	public NavMeshAgent levelHomeAgent;
	public Transform[] levelHomeCheerPoses;

	/*Dev Stats*/
	[HideInInspector]
	public int treesStartCount = 0;
	[HideInInspector]
	public int treesDemoCount = 0;
	[HideInInspector]
	public int animalsStartCount = 0;
	[HideInInspector]
	public int animalsShotCount = 0;
	[HideInInspector]
	public int animalsScaredCount = 0;
	[HideInInspector]
	public int treasuresStartCount = 0;
	[HideInInspector]
	public int treasuresDugCount = 0;
	
	private string levelName;

	void Awake()
	{
		// Registers itself globally in Awake, so other objects can reach it before the scene-load
		// messages arrive.
		Global.levelManager = this;
	}

	void OnNewSceneLoaded()
	{
		// The multiply changes the serialized fields in place, so each call on easy scales them
		// again; for example, 10 target days become 14.
		if(Global.profileManager.getDataDifficulty(Global.profileManager.getActiveProfileIndex()) == OBLEVIOProfileFieldDifficulty.easy)
		{
			targetDaysGold = Mathf.RoundToInt(targetDaysGold * 1.4f);
			targetDaysSilver = Mathf.RoundToInt(targetDaysSilver * 1.4f);
			targetDaysBronze = Mathf.RoundToInt(targetDaysBronze * 1.4f);
		}
		
		uiManager = (UIManager)FindObjectOfType(typeof(UIManager));
		musicManager = Global.musicManager;
		levelName = Application.loadedLevelName;
		
		//Get all agents on this level:
		agents = new OBLEVIOAgent[initialAgentsInfo.Length][];
		for(int i = 0; i < initialAgentsInfo.Length; i++)
		{
			// The spawn count comes from the matching Resource amount, so each agentType in
			// initialAgentsInfo needs an entry in resources; getResourceAmount returns -1
			// otherwise.
			agents[i] = new OBLEVIOAgent[getResourceAmount(initialAgentsInfo[i].agentType)];
		}
		
		for(int i = 0; i < agents.Length; i++)
		{
			for(int j = 0; j < agents[i].Length; j++)
			{
				OBLEVIOAgent newAgent = (OBLEVIOAgent)Instantiate(initialAgentsInfo[i].agentPrefab, initialAgentsInfo[i].agentHomeTransform.position, Quaternion.identity);
				newAgent.setHomePos(initialAgentsInfo[i].agentHomeTransform.position);
				
				//assign the agentnavbitfield
				newAgent.setNavBitFieldVal(0);
				// Only layers marked active add their bit, so a locked layer stays off until
				// unlockNavLayer adds it to existing agents.
				for(int k = 0; k < navBitFields.Length; k++)
				{
					if(navBitFields[k].isActive)
					{
						for(int m = 0; m < navBitFields[k].agentTypes.Length; m++)
						{
							if(navBitFields[k].agentTypes[m] == newAgent.agentType)
							{
								newAgent.addNavBitFieldVal(navBitFields[k].bitVal);
							}
						}
					}
				}
				
				agents[i][j] = newAgent;
			}
		}

		//Same with the levelhomeagent:
		levelHomeAgent.walkableMask = 0;
		// Sums the active bitVals into the home agent's mask. With distinct single-bit values the
		// sum equals a bitwise OR; for example, active bitVals 1 and 4 give 5.
		for(int k = 0; k < navBitFields.Length; k++)
		{
			if(navBitFields[k].isActive)
			{
				levelHomeAgent.walkableMask += navBitFields[k].bitVal;
			}
		}
		
		// levelPlots is filled here and read by OnLoadedSceneStart, calculateIncome and the other
		// plot loops, so all of those rely on this method having run.
		levelPlots = (Plot[])FindObjectsOfType(typeof(Plot));


		// Rising text effects left unset in the inspector are taken from the scene's officeJobs
		// object, when one exists.
		officeJobs newOffice = (officeJobs)FindObjectOfType(typeof(officeJobs));
		if(newOffice != null)
		{
			if(moneyAddEffect == null)
			{
				moneyAddEffect = newOffice.risingTextMoney;
			}
			if(seedsAddEffect == null)
			{
				seedsAddEffect = newOffice.risingTextSeeds;
			}
			if(suppliesAddEffect == null)
			{
				suppliesAddEffect = newOffice.risingTextSupplies;
			}
		}
	}

	void OnLoadedSceneStart()
	{
		// musicManager is set in OnNewSceneLoaded, which must have run before this call.
		musicManager.stopAllMusic(1f);
		startLevelMusic();
		//Play ambience sounds if the level has an ambience audio source:
		if(ambienceSFX != null)
		{
			ambienceSFX.Play();
		}

		for(int i = 0; i < levelPlots.Length; i++)
		{
			levelPlots[i].checkIsBlocked();

			//only used to check if hotDogs are added to the multipliers on the onset
			JobPrefab levelPlotJob = levelPlots[i].getJobPrefabScript();
			// Each owned parking job raises the income multiplier by 0.25 before the first
			// calculateIncome, so two owned lots give 0.5. A plot whose elementType is parking
			// must carry a parkingJobs script for this cast to succeed.
			if(levelPlotJob.elementType == PlotElementType.parking)
			{
				parkingJobs levelPlotJobParking = (parkingJobs)levelPlotJob;
				if(levelPlotJobParking.isOwned)
				{
					addToIncomeAddMult();
				}
			}

			//for dev stats
			if(levelPlotJob.elementType == PlotElementType.leeTree1 || levelPlotJob.elementType == PlotElementType.leeTree2)
			{
				treesStartCount++;
			}
			if(levelPlotJob.elementType == PlotElementType.ape || levelPlotJob.elementType == PlotElementType.bear)
			{
				animalsStartCount++;
			}
			if(levelPlotJob.elementType == PlotElementType.treasure)
			{
				treasuresStartCount++;
			}
		}

		// The totals are worked out only after the loop, so the parking bonus is included, and the
		// level is flagged ready last.
		calculateIncome();
		calculateEco();
		calculateHappy();
		setLevelReady(true);
	}

	private void startLevelMusic()
	{
		// Range with int arguments excludes the upper bound, so every clip index can be picked;
		// possibleMusicClips needs at least one entry.
		int randValue = UnityEngine.Random.Range(0, possibleMusicClips.Length);

		musicManager.playMusicClip(possibleMusicClips[randValue], true, 1f);
	}

	/// <summary>
	/// Finds the group by the type of its first agent. Groups with no agents are never matched, so
	/// the method returns null for them as well as for unknown types.
	/// </summary>
	public OBLEVIOAgent[] getAgentsOfType(ResourceType agentType)
	{
		OBLEVIOAgent[] theseAgents = null;
		
		int arrayIndex = -1;
		for(int i = 0; i < agents.Length; i++)
		{
			if(agents[i].Length > 0)
			{
				if(agentType == agents[i][0].agentType)
				{
					arrayIndex = i;
					break;
				}
			}
		}
		
		if(arrayIndex == -1)
		{
			return theseAgents;
		}
		else
		{
			return agents[arrayIndex];
		}
	}
	
	public string getLevelName()
	{
		return levelName;
	}

	/// <summary>
	/// none and any unlisted medal fall back to the bronze target.
	/// </summary>
	public int getTargetDay(timeMedalType medalType)
	{
		switch(medalType){
		case timeMedalType.gold:
			return targetDaysGold;
		case timeMedalType.silver:
			return targetDaysSilver;
		case timeMedalType.bronze:
			return targetDaysBronze;
		case timeMedalType.none:
			return targetDaysBronze;
		default:
			return targetDaysBronze;
		}
	}

	public void setLevelReady(bool state)
	{
		levelReady = state;
	}

	public bool getLevelReady()
	{
		return levelReady;
	}

	/// <summary>
	/// levelReady marks that setup is complete, while levelStarted is set only here, after the UI
	/// has been told.
	/// </summary>
	public void startLevel()
	{
		uiManager.setLevelStarted(true);
		levelStarted = true;
	}

	public bool getLevelStarted()
	{
		return levelStarted;
	}

	public Plot[] getLevelPlots()
	{
		return levelPlots;
	}

	public UIManager getUIManager()
	{
		return uiManager;
	}

	public void completeLevel()
	{
		OBLEVIOProfileManager profileManager = Global.profileManager;
		int usedProfile = profileManager.getActiveProfileIndex();

		/*Set the found map*/
		if(uiManager.mapFound)
		{
			// Sets the found map's slot in the mapsFound flags before the treasure trophy check
			// runs.
			profileManager.setDataBool(usedProfile, "mapsFound", uiManager.mapFoundIndex, true);
			Global.trophyManager.setTreasureTrophyAchievement();
		}
		
		/*Set the level progress for this play & save*/
		if(levelType == LevelType.regular)
		{
			//Check if we need to set the progress + active level:
			int[] currentProgress = profileManager.getDataInt("levelProgress", usedProfile);
			// Slot 0 of levelProgress holds the highest regular level finished. For example, with
			// progress 3, finishing level 4 stores 4 and, if there are more than 4 regular levels,
			// sets activeLevel to 5; replaying level 2 with progress 4 sets activeLevel to 2.
			if(levelNumber > currentProgress[0])
			{
				//Store progress will change data, and set active level that the user just passed
				currentProgress[0] = levelNumber;
				profileManager.setDataInt(usedProfile, "levelProgress", currentProgress);
				if(currentProgress[0] < Global.mainCtrl.regularLevelCount) //this means we aren't the last level, so we can set the nextlevel as active
				{
					profileManager.setDataInt(usedProfile, "activeLevel", 0, levelNumber + 1);
				}
			}
			else //do not set progress, simply set the active level manager to this level index + 1
			{
				profileManager.setDataInt(usedProfile, "activeLevel", 0, levelNumber);
			}

			//Check for time medal completion setting
			int[] timeMedals = profileManager.getDataInt("levelsTimeData", usedProfile);
			// levelsTimeData is indexed by levelNumber - 1, so regular level numbers start at 1
			// here.
			int prevTimeMedal = timeMedals[levelNumber - 1];

			timeMedalType curTimeMedal = uiManager.uiTimeManager.getTargetMedalType();
			// Casting the medal enums to int and storing only a higher value means a worse run
			// never overwrites a stored medal.
			if((int)curTimeMedal > prevTimeMedal)
			{
				profileManager.setDataInt(usedProfile, "levelsTimeData", levelNumber-1, (int)curTimeMedal);
			}

			Global.trophyManager.setProgressTrophiesAchievement();
			Global.trophyManager.setTimeTrophiesAchievement();
		}
		
		/*Set the secret level progress for this play & save*/
		if(levelType == LevelType.secret)
		{
			profileManager.setDataBool(usedProfile, "secretLevelsPlayed", levelNumber, true);
			//Check for time medal completion setting
			int[] timeMedals = profileManager.getDataInt("secretLevelsTimeData", usedProfile);
			// Secret levels index their flags and time data by levelNumber directly, unlike the
			// regular and bonus branches.
			int prevTimeMedal = timeMedals[levelNumber];

			timeMedalType curTimeMedal = uiManager.uiTimeManager.getTargetMedalType();
			if((int)curTimeMedal > prevTimeMedal)
			{
				profileManager.setDataInt(usedProfile, "secretLevelsTimeData", levelNumber, (int)curTimeMedal);
			}

			Global.trophyManager.setSecretAchievement();
			Global.trophyManager.setSuperSecretAchievement();
		}

		/*Set the bonus level progress for this play & save*/
		if(levelType == LevelType.bonus)
		{
			//Check if we need to set the progress + active level: -> also used for time medal tracking
			int[] currentProgress = profileManager.getDataInt("bonusLevelProgress", usedProfile);
			// Bonus progress only grows, and unlike the regular branch no active level is written.
			if(levelNumber > currentProgress[0])
			{
				//Store progress will change data, and set active level that the user just passed
				currentProgress[0] = levelNumber;
				profileManager.setDataInt(usedProfile, "bonusLevelProgress", currentProgress);
			}
			
			//Check for time medal completion setting
			int[] timeMedals = profileManager.getDataInt("bonusLevelsTimeData", usedProfile);
			int prevTimeMedal = timeMedals[levelNumber - 1];
			timeMedalType curTimeMedal = uiManager.uiTimeManager.getTargetMedalType();
			if((int)curTimeMedal > prevTimeMedal)
			{
				profileManager.setDataInt(usedProfile, "bonusLevelsTimeData", levelNumber-1, (int)curTimeMedal);
			}

			Global.trophyManager.setProgressTrophiesAchievement();
			Global.trophyManager.setTimeTrophiesAchievement();
		}
		
		// One save after all branches covers the map, progress and medal changes, and only then is
		// the UI told the level is done.
		profileManager.saveProfile(usedProfile);
		
		uiManager.OnLevelDone();
	}
	
	public void OnLevelDoneEffect()
	{
		//Close any open slices:
		uiManager.deselectAllPlots();
		
		//Get the agents at the level
		int lastEmptyCheerPos = 0;
		for(int i = 0; i < agents.Length; i++)
		{
			for(int j = 0; j < agents[i].Length; j++)
			{
				// The cheer slot index advances only when the agent accepts it, so an agent that
				// does not cheer leaves its slot for the next one.
				if(agents[i][j].setAgentToCheer(lastEmptyCheerPos))
				{
					lastEmptyCheerPos++;
				}
			}
		}

		//Cancel all active jobs, give refund:
		for(int i = 0; i < levelPlots.Length; i++)
		{
			if(levelPlots[i].getIsJobActive())
			{
				// Each active job is cancelled by sending the method name stored in its job info
				// to the job script; with DontRequireReceiver, a job script without that method is
				// skipped silently.
				string cancelJobFunction = levelPlots[i].activeJobInfo.cancelJobFunction;
				levelPlots[i].getJobPrefabScript().SendMessage(cancelJobFunction, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/*Income:*/
	public void addToIncomeAddMult()
	{
		incomeAddMult += 0.25f;
	}

	/// <summary>
	/// Counts finished housing plots. Blocked plots and broken jobs are skipped, and tent, trailer,
	/// cabin, chalet and villa count only once baseElementDone is set.
	/// </summary>
	public int getHouseCount()
	{
		int houseCount = 0;
		
		foreach(Plot pl in levelPlots)
		{
			if(pl.isBlocked)
			{
				continue;
			}
			JobPrefab plJob = pl.getJobPrefabScript();
			if(plJob.isBroken)
			{
				continue;
			}
			switch(plJob.elementType)
			{
				case PlotElementType.tent:
				if(plJob.baseElementDone)
				{
					houseCount++;
				}
				break;
				case PlotElementType.trailer:
				if(plJob.baseElementDone)
				{
					houseCount++;
				}
				break;
				case PlotElementType.cabin:
				if(plJob.baseElementDone)
				{
					houseCount++;
				}
				break;
				case PlotElementType.chalet:
				if(plJob.baseElementDone)
				{
					houseCount++;
				}
				break;
				case PlotElementType.villa:
				if(plJob.baseElementDone)
				{
					houseCount++;
				}
				break;
			}
		}

		return houseCount;
	}

	public void calculateIncome()
	{
		int houseCount = getHouseCount();
		int totalCheck = 0;

		foreach(Plot pl in levelPlots)
		{
			JobPrefab plJob = pl.getJobPrefabScript();
			int baseCheck = plJob.getBaseIncome();

			// These three job types scale with the housing count: base 10 with 3 houses gives 30,
			// and with 0 houses they earn nothing.
			switch(plJob.elementType)
			{
				case PlotElementType.hotDog:
                baseCheck *= houseCount;
				break;
				case PlotElementType.tennis:
                baseCheck *= houseCount;
				break;
                case PlotElementType.playground:
                baseCheck *= houseCount;
                break;
			}

			// The bonus is truncated to int: 30 with multiplier 0.5 gives 45, while 5 with 0.25
			// gives 5 + 1 = 6.
			baseCheck += (int)(baseCheck * incomeAddMult);

			// Every plot gets its final income whether blocked or not, but only unblocked plots
			// add to the level total.
			plJob.setFinalIncome(baseCheck);
			
			if(!pl.isBlocked)
			{
				totalCheck += baseCheck;
			}
		}
		
		// The total replaces the stored income rather than adding to it, so repeated calls do not
		// accumulate.
		setResourceAmount(ResourceType.income, totalCheck);
		
		//This small code refreshes plot UI if needed
		if(getSelectedPlot() != null)
		{
			// Reselecting the same plot makes the UI redraw it with the new values.
			setSelectedPlot(getSelectedPlot());
		}
	}
	/*End Income:*/

	/*Eco:*/
	public void calculateEco()
	{
		// When eco is off, the method returns before touching any plot or the stored total, so
		// earlier values stay.
		if(!isEcoActive)
		{
			return;
		}
		
		int totalCheck = 0;
		
		foreach(Plot pl in levelPlots)
		{
			JobPrefab plJob = pl.getJobPrefabScript();
			// Eco has no scaling, so each plot's final value equals its base; the setter still
			// runs so the job's OnSetFinalEco message is sent.
			int baseCheck = plJob.getBaseEco();
			
			plJob.setFinalEco(baseCheck);
			
			if(!pl.isBlocked)
			{
				totalCheck += baseCheck;
			}
		}
		
		setResourceAmount(ResourceType.eco, totalCheck);
		
		//This small code refreshes plot UI if needed
		if(getSelectedPlot() != null)
		{
			setSelectedPlot(getSelectedPlot());
		}
	}
	/*End Eco:*/

	/*Happy:*/
	public void calculateHappy()
	{
		// Follows calculateEco: nothing changes when happiness is off, and each plot's final value
		// is its base.
		if(!isHappyActive)
		{
			return;
		}
		
		int totalCheck = 0;
		
		foreach(Plot pl in levelPlots)
		{
			JobPrefab plJob = pl.getJobPrefabScript();
			int baseCheck = plJob.getBaseHappy();
			
			plJob.setFinalHappy(baseCheck);

			if(!pl.isBlocked)
			{
				totalCheck += baseCheck;
			}
		}
		
		setResourceAmount(ResourceType.happy, totalCheck);
		
		//This small code refreshes plot UI if needed
		if(getSelectedPlot() != null)
		{
			setSelectedPlot(getSelectedPlot());
		}
	}
	/*End Happy:*/

	public void OnDayEnd()
	{
		// Plots are called in order with true until one returns true; every later plot is then
		// passed false.
		bool dropMoneyBag = true;
		
		foreach(Plot pl in levelPlots)
		{
			if(pl.dropMoneyBag(dropMoneyBag))
			{
				dropMoneyBag = false;
			}
		}
	}

	public OBLEVIOAgent addAgentOfType(ResourceType agentType)
	{
		// A null home transform makes the overload below use the home transform configured in
		// initialAgentsInfo.
		Transform emptyTransform = null;
		return addAgentOfType(agentType, emptyTransform);
	}
	public OBLEVIOAgent addAgentOfType(ResourceType agentType, Transform homeTransform)
	{
		OBLEVIOAgent[] useArray = null;
		OBLEVIOAgent newAgent = null;
		
		bool foundAndSet = false;
		// Only the first initialAgentsInfo entry with this type is used. Its group is copied into
		// an array one longer, with the new agent in the last slot.
		for(int i = 0; i < initialAgentsInfo.Length; i++)
		{
			if(initialAgentsInfo[i].agentType == agentType)
			{
				OBLEVIOAgent[] tempAgentsHolder = agents[i];
				
				useArray = new OBLEVIOAgent[tempAgentsHolder.Length + 1];
				
				for(int j = 0; j < useArray.Length; j++)
				{
					if(j == useArray.Length - 1)
					{
						if(homeTransform == null)
						{
							newAgent = (OBLEVIOAgent)Instantiate(initialAgentsInfo[i].agentPrefab, initialAgentsInfo[i].agentHomeTransform.position, Quaternion.identity);
							newAgent.setHomePos(initialAgentsInfo[i].agentHomeTransform.position);
						}
						else
						{
							newAgent = (OBLEVIOAgent)Instantiate(initialAgentsInfo[i].agentPrefab, homeTransform.position, Quaternion.identity);
							newAgent.setHomePos(homeTransform.position);
						}

						// The new agent gets the current speed boost and the bit of every active
						// nav layer that lists its type, so it matches agents spawned at load plus
						// any layers unlocked since.
						boostManager.updateAgentMoveSpeed(newAgent);

                        //assign the agentnavbitfield
                        newAgent.setNavBitFieldVal(0);
                        for (int k = 0; k < navBitFields.Length; k++)
                        {
                            if (navBitFields[k].isActive)
                            {
                                for (int m = 0; m < navBitFields[k].agentTypes.Length; m++)
                                {
									if(navBitFields[k].agentTypes[m] == newAgent.agentType)
									{
                                    	newAgent.addNavBitFieldVal(navBitFields[k].bitVal);
                                	}
                                }
                            }
                        }
						
						useArray[j] = newAgent;
					}
					else
					{
						useArray[j] = tempAgentsHolder[j];
					}
				}
				foundAndSet = true;
				break;
			}
		}
		
		// With no matching entry nothing is spawned, the warning is logged and null is returned;
		// counts change only on success.
		if(!foundAndSet)
		{
			Debug.LogWarning("ERROR: no agent of type '" + agentType + "' has been set up in the LevelManager's initialAgentsInfo");
		}
		else
		{
			updateAgentsArray(agentType, useArray);
		}
		return newAgent;
	}
	
	/// <summary>
	/// Copies the grown group into every initialAgentsInfo slot of this type. It then adds one to
	/// the resource total before adding one to the available amount; in the reverse order, total 3
	/// and available 3 would leave available clamped at 3.
	/// </summary>
	private void updateAgentsArray(ResourceType agentType, OBLEVIOAgent[] tempAgentsHolder)
	{
		/*Update Agent Array*/
		for(int i = 0; i < initialAgentsInfo.Length; i++)
		{
			if(initialAgentsInfo[i].agentType == agentType)
			{
				agents[i] = new OBLEVIOAgent[tempAgentsHolder.Length];
				
				for(int j = 0; j < tempAgentsHolder.Length; j++)
				{
					agents[i][j] = tempAgentsHolder[j];
				}
			}
		}

		addResourceAmount(agentType, 1);
		addResourceAvailableAmount(agentType, 1);
	}

	/// <summary>
	/// Re-applies the boost manager's current speed to every spawned agent in every group.
	/// </summary>
	public void updateAgentsMoveSpeeds()
	{
		for(int i = 0; i < agents.Length; i++)
		{
			for(int j = 0; j < agents[i].Length; j++)
			{
				boostManager.updateAgentMoveSpeed(agents[i][j]);
			}
		}
	}

	/// <summary>
	/// Returns the first matching entry's amount, or -1 when resources has no entry of that type;
	/// getResourceAvailableAmount below works the same way.
	/// </summary>
	public int getResourceAmount(ResourceType checkResource)
	{
		int usedAmount = -1;
		
		for(int i = 0; i < resources.Length; i++)
		{
			if(resources[i].resourceType == checkResource)
			{
				usedAmount = resources[i].getAmount();
				break;
			}
		}
		
		return usedAmount;
	}
	
	public int getResourceAvailableAmount(ResourceType checkResource)
	{
		int usedAmount = -1;
		
		for(int i = 0; i < resources.Length; i++)
		{
			if(resources[i].resourceType == checkResource)
			{
				usedAmount = resources[i].getAvailableAmount();
				break;
			}
		}
		
		return usedAmount;
	}

	public void addResourceAmount(ResourceType useResource, int amount)
	{
		Plot emptyPlot = null;
		addResourceAmount(useResource, amount, emptyPlot);
	}
	/// <summary>
	/// When no Resource has that type the totals stay as they are, but a given plot still plays its
	/// rising text. Only money, seeds and supplies have effects, so other types show nothing.
	/// </summary>
	public void addResourceAmount(ResourceType useResource, int amount, Plot usePlot)
	{
		for(int i = 0; i < resources.Length; i++)
		{
			if(resources[i].resourceType == useResource)
			{
				resources[i].addAmount(amount);
				uiManager.updateUIResource(useResource, resources[i].getAmount(), resources[i].getAvailableAmount());
				break;
			}
		}
		
		if(usePlot != null)
		{
			switch(useResource)
			{
				case ResourceType.money:
				usePlot.moneyRiseEffect.setText("+" + amount);
				usePlot.moneyRiseEffect.setTextColorGood();
				usePlot.moneyRiseEffect.Play();
				break;
				case ResourceType.seeds:
				usePlot.seedsRiseEffect.setText("+" + amount);
				usePlot.seedsRiseEffect.setTextColorGood();
				usePlot.seedsRiseEffect.Play();
				break;
				case ResourceType.supplies:
				usePlot.suppliesRiseEffect.setText("+" + amount);
				usePlot.suppliesRiseEffect.setTextColorGood();
				usePlot.suppliesRiseEffect.Play();
				break;
				default:
				break;
			}
		}
	}
	
	public void removeResourceAmount(ResourceType useResource, int amount)
	{
		Plot emptyPlot = null;
		removeResourceAmount(useResource, amount, emptyPlot);
	}
	/// <summary>
	/// Mirrors addResourceAmount with a minus sign and the bad text colour; the total is not
	/// clamped at zero.
	/// </summary>
	public void removeResourceAmount(ResourceType useResource, int amount, Plot usePlot)
	{
		for(int i = 0; i < resources.Length; i++)
		{
			if(resources[i].resourceType == useResource)
			{
				resources[i].removeAmount(amount);
				uiManager.updateUIResource(useResource, resources[i].getAmount(), resources[i].getAvailableAmount());
				break;
			}
		}
		
		if(usePlot != null)
		{
			switch(useResource)
			{
				case ResourceType.money:
				usePlot.moneyRiseEffect.setText("-" + amount);
				usePlot.moneyRiseEffect.setTextColorBad();
				usePlot.moneyRiseEffect.Play();
				break;
				case ResourceType.seeds:
				usePlot.seedsRiseEffect.setText("-" + amount);
				usePlot.seedsRiseEffect.setTextColorBad();
				usePlot.seedsRiseEffect.Play();
				break;
				case ResourceType.supplies:
				usePlot.suppliesRiseEffect.setText("-" + amount);
				usePlot.suppliesRiseEffect.setTextColorBad();
				usePlot.suppliesRiseEffect.Play();
				break;
				default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Goes through Resource.addAvailableAmount, so the result is clamped to the current total.
	/// </summary>
	public void addResourceAvailableAmount(ResourceType useResource, int amount)
	{
		for(int i = 0; i < resources.Length; i++)
		{
			if(resources[i].resourceType == useResource)
			{
				resources[i].addAvailableAmount(amount);
				uiManager.updateUIResource(useResource, resources[i].getAmount(), resources[i].getAvailableAmount());
				break;
			}
		}
	}
	
	public void removeResourceAvailableAmount(ResourceType useResource, int amount)
	{
		for(int i = 0; i < resources.Length; i++)
		{
			if(resources[i].resourceType == useResource)
			{
				resources[i].removeAvailableAmount(amount);
				uiManager.updateUIResource(useResource, resources[i].getAmount(), resources[i].getAvailableAmount());
				break;
			}
		}
	}
	
	/// <summary>
	/// Overwrites the total; availableAmount is not re-clamped here.
	/// </summary>
	public void setResourceAmount(ResourceType useResource, int amount)
	{
		for(int i = 0; i < resources.Length; i++)
		{
			if(resources[i].resourceType == useResource)
			{
				resources[i].setAmount(amount);
				uiManager.updateUIResource(useResource, resources[i].getAmount(), resources[i].getAvailableAmount());
				break;
			}
		}
	}
	
	public void setSelectedPlot(Plot usePlot)
	{
		uiManager.setSelectedPlot(usePlot);
	}
	
	public Plot getSelectedPlot()
	{
		return uiManager.getSelectedPlot();
	}
	
	public void disableUISelectBtns(int[] indices)
	{
		uiManager.disableUISelectBtns(indices);
	}

	/// <summary>
	/// Returns false without changes when no layer has exactly this bitVal. Otherwise it activates
	/// the layer, adds the bit to existing agents of each listed type, and then rechecks every
	/// plot's blocked state. Agents added later get the bit from addAgentOfType's loop, because the
	/// layer is now active.
	/// </summary>
	public bool unlockNavLayer(int navLayerBitVal)
	{
		int bitFieldIndex = getNavLayerIndexByBitValue(navLayerBitVal);
		
		if(bitFieldIndex == -1)
		{
			return false;
		}

		navBitFields[bitFieldIndex].isActive = true;
		
		for(int i = 0; i < navBitFields[bitFieldIndex].agentTypes.Length; i++)
		{
			OBLEVIOAgent[] typeAgents = getAgentsOfType(navBitFields[bitFieldIndex].agentTypes[i]);
			if(typeAgents != null)
			{
				for(int j = 0; j < typeAgents.Length; j++)
				{
					typeAgents[j].addNavBitFieldVal(navLayerBitVal);
				}
			}
		}
		
		// ORs, so unlocking a layer that is already active leaves the mask as it is.
		levelHomeAgent.walkableMask |= navLayerBitVal;
		
		checkPlotsForBlock();
		
		return true;
	}
	
	/// <summary>
	/// Matches on exact equality, so a combined mask such as 5 finds no entry unless some field's
	/// bitVal is 5.
	/// </summary>
	private int getNavLayerIndexByBitValue(int bitValue)
	{
		int bitFieldIndex = -1;
		for(int i = 0; i < navBitFields.Length; i++)
		{
			if(bitValue == navBitFields[i].bitVal)
			{
				bitFieldIndex = i;
				break;
			}
		}
		
		return bitFieldIndex;
	}
	
	/// <summary>
	/// unlockNavLayer calls this after changing layers; it re-runs each plot's own block check.
	/// </summary>
	public void checkPlotsForBlock()
	{
		for(int i = 0; i < levelPlots.Length; i++)
		{
			levelPlots[i].checkIsBlocked();
		}
	}
}
