/*
 * Drives the action bar for whichever map plot is selected. setSelectedPlot marks the plot, then
 * either shows the blocked pane or uses Unity's SendMessage to call the open method named in the
 * uiFunction field of the plot's job prefab. Each open method first tears down the previous layout
 * with closeCurrentBtns. It then places a fixed set of scene-assigned buttons and panes relative
 * to this object and records them in currentUIBtns, currentProgressPane, currentProgressivePane
 * and currentBlockedPanes, the shared state that the next closeCurrentBtns hides and resets. The
 * OnBtn handlers take a UILevelBtnJobInfo and ask the selected plot to start a named job through
 * processBtnJobRequest. On success the same plot is re-selected, so most open methods see the
 * active job and switch to its progress pane. OnUIManagerInitialized sets the level-based locks,
 * the parking job data and most hint texts, and OnLevelResourcesUpdated refreshes the
 * affordability of whatever buttons are shown.
 */
using UnityEngine;

public class UISelectManager : MonoBehaviour
{
	/// <summary>
	/// Gives access to the level manager, the level number and available resource amounts;
	/// OnUIManagerInitialized and the two resource getters read through it.
	/// </summary>
	public UIManager uiManager;
	public UISelectStats selectStatsPane;
	public OBLEVIOText infoHintText;
	/// <summary>
	/// Plot that every open method and job handler acts on. Only setSelectedPlot and
	/// deselectAllPlots assign it, and the open methods return early when it is null.
	/// </summary>
	Plot selectedPlot;
	/// <summary>
	/// Plot for which the empty-plot pane or the weighted-tile pane was last built. The non-forced
	/// OnPlotEmpty and openWeightedTilePane compare it with selectedPlot to decide whether to keep
	/// the submenu now shown instead of rebuilding the top level.
	/// </summary>
	Plot uiPaneAssociatedPlot;
	/// <summary>
	/// Buttons of the layout now shown, in the order they were placed. closeCurrentBtns parks and
	/// resets them, updateCurrentBtnsAffordable rechecks them, and disableBtns indexes into them.
	/// Null means no buttons are shown.
	/// </summary>
	UILevelBtn[] currentUIBtns;
	/// <summary>
	/// Progress pane now shown, if any; set by openProgressPane and directly by the mining, shaman
	/// and trader panes, and cleared by closeCurrentBtns.
	/// </summary>
	UIProgressPane currentProgressPane;
	/// <summary>
	/// Progressive pane now shown, if any. While it is set, currentUIBtns holds the pane's own
	/// uiBtns array, and closeCurrentBtns switches to a separate teardown branch for it.
	/// </summary>
	UIProgressivePane currentProgressivePane;
	/// <summary>
	/// Extra panes without their own close logic, such as the blocked pane, trade pane and
	/// weighted-tile panes. closeCurrentBtns only moves these away and forgets them.
	/// </summary>
	GameObject[] currentBlockedPanes;
	/// <summary>
	/// Layout kind shown, returned by getPaneType and read by the non-forced shortcuts.
	/// closeCurrentBtns resets it to none, so it has to be set after the last close in any open
	/// path.
	/// </summary>
	UISelectPaneType currentPane;

	/// <summary>
	/// Scene-assigned buttons. An open method moves a button's parentObj into the row and lists the
	/// button in currentUIBtns. The cancel, back, upgrade, demo and repair buttons are shared by
	/// several panes, so their job name, function or hint is set again each time they are placed.
	/// </summary>
	public UILevelBtn cancelUIBtn;
	public UILevelBtn backUIBtn;
	public UILevelBtn housingUIBtn;
	public UILevelBtn buildingsUIBtn;
	public UILevelBtn tentUIBtn;
	public UILevelBtn trailerUIBtn;
	public UILevelBtn cabinUIBtn;
	public UILevelBtn chaletUIBtn;
	public UILevelBtn villaUIBtn;
	public UILevelBtn factoryUIBtn;
	public UILevelBtn greenhouseUIBtn;
	public UILevelBtn huntersLodgeUIBtn;
	public UILevelBtn hotDogUIBtn;
	public UILevelBtn tennisUIBtn;
	public UILevelBtn playgroundUIBtn;
	public UILevelBtn flowerUIBtn;
	public UILevelBtn shrubUIBtn;
	public UILevelBtn pondUIBtn;
	public UILevelBtn fruitTreeUIBtn;
	public UILevelBtn upgradeUIBtn;
	public UILevelBtn upgradeMoneyUIBtn;
	public UILevelBtn gardenUIBtn;
	public UILevelBtn supplies1UIBtn;
	public UILevelBtn supplies2UIBtn;
	public UILevelBtn supplies3UIBtn;
	public UILevelBtn seeds1UIBtn;
	public UILevelBtn seeds2UIBtn;
	public UILevelBtn seeds3UIBtn;
	public UILevelBtn clearUIBtn;
	public UILevelBtn demoUIBtn;
	public UILevelBtn repairUIBtn;
	public UILevelBtn bridgeUIBtn;
	public UILevelBtn digUIBtn;
	public UILevelBtn hireWorkerUIBtn;
	public UILevelBtn hostHotDogUIBtn;
	public UILevelBtn hostTennisUIBtn;
	public UILevelBtn hostPlaygroundUIBtn;
	public UILevelBtn parkingUIBtn;
	public UILevelBtn scareUIBtn;
	public UILevelBtn shootUIBtn;
	public UILevelBtn hireHunterUIBtn;
	public UILevelBtn shamanFreeUIBtn;
	public UILevelBtn coconutHutUIBtn;
	public UILevelBtn drink1UIBtn;
	public UILevelBtn drink2UIBtn;
	public UILevelBtn drink3UIBtn;
	public UILevelBtn weightedTileAddBtn;
	public UILevelBtn weightedTileAdd1Btn;
	public UILevelBtn weightedTileAdd2Btn;
	public UILevelBtn weightedTileAdd3Btn;
	public UILevelBtn weightedTileRemoveBtn;
	public UILevelBtn weightedTileRemove1Btn;
	public UILevelBtn weightedTileRemove2Btn;
	public UILevelBtn weightedTileRemove3Btn;
	public UILevelBtn waterPumpUIBtn;
	public UILevelBtn pumpkinUIBtn;
	public UILevelBtn miningAddWorkerUIBtn;
	public UILevelBtn miningRemoveWorkerUIBtn;

	/// <summary>
	/// Offset added to this object's world position to place any progress pane; the trade pane is
	/// placed with it as well.
	/// </summary>
	public Vector3 progressPanePos;
	/// <summary>
	/// Each job handler hands one of these to requestJob. While the job runs, the open methods show
	/// the pane stored in selectedPlot.activeJobInfo.progressPane.
	/// </summary>
	public UIProgressPane tentProgPane;
	public UIProgressPane trailerProgPane;
	public UIProgressPane cabinProgPane;
	public UIProgressPane chaletProgPane;
	public UIProgressPane villaProgPane;
	public UIProgressPane factoryProgPane;
	public UIProgressPane greenhouseProgPane;
	public UIProgressPane hotDogProgPane;
	public UIProgressPane tennisProgPane;
	public UIProgressPane playgroundProgPane;
	public UIProgressPane flowerProgPane;
	public UIProgressPane shrubProgPane;
	public UIProgressPane pondProgPane;
	public UIProgressPane fruitTreeProgPane;
	public UIProgressPane upgradeProgPane;
	public UIProgressPane gardenProgPane;
	public UIProgressPane suppliesProgPane;
	public UIProgressPane seedsProgPane;
	public UIProgressPane clearProgPane;
	public UIProgressPane demoProgPane;
	public UIProgressPane repairProgPane;
	public UIProgressPane bridgeProgPane;
	public UIProgressPane digProgPane;
	public UIProgressPane hireWorkerProgPane;
	public UIProgressPane hostProgPane;
	public UIProgressPane scareProgPane;
	public UIProgressPane shootProgPane;
	public UIProgressPane miningProgPane;
	public UIProgressPane shamanMoveProgPane;
	public UIProgressPane shamanWorkProgPane;
	public UIProgressPane shamanSpeedProgPane;
	public UIProgressPane huntersLodgeProgPane;
	public UIProgressPane hireHunterProgPane;
	public UIProgressPane shamanFreeProgPane;
	public UIProgressPane coconutHutProgPane;
	public UIProgressPane coconutDrinkProgPane;
	public UIProgressPane waterPumpProgPane;
	public UIProgressPane pumpkinProgPane;
	/// <summary>
	/// Trader panes are stored in UIProgressPane variables by openTraderPane, and each gets
	/// initialize with the trader script before setupPane runs.
	/// </summary>
	public UITradeProgressPane traderSuppliesProgPane;
	public UITradeProgressPane traderMoneyProgPane;
	public UITradeProgressPane traderSeedsProgPane;
	public UITradeProgressPane traderTradeProgPane;

	/// <summary>
	/// Weighted-tile scale, needle and progress objects. They are placed as blocked panes so
	/// closeCurrentBtns moves them away with the rest.
	/// </summary>
	public GameObject weightedTileScalePane;
	public GameObject weightedTileNeedle;
	public GameObject weightedTileProgPane;
	public OBLEVIOText weightedTileProgText;
	public GameObject weightedTileScaleBgObj;
	/// <summary>
	/// Scale backgrounds for a count below, exactly at and above the required count;
	/// updateWeightedTileScale picks one.
	/// </summary>
	public Texture weightedTileScaleBg0Tex;
	public Texture weightedTileScaleBg1Tex;
	public Texture weightedTileScaleBg2Tex;

	/// <summary>
	/// Offset from this object for the generic blocked pane and the water pump blocked pane.
	/// </summary>
	public Vector3 blockedPanePos;
	public GameObject blockedPane;
	public UITraderTradePane traderTradePane;
	public GameObject waterPumpBlockedPane;

	/// <summary>
	/// Offset for progressive panes. Each progressive pane carries its own uiBtns, with the
	/// add-worker button at index 0 and the remove-worker button at index 1.
	/// </summary>
	public Vector3 progressivePanePos;
	public UIProgressivePane geyserPane;
	public UIProgressivePane waterPumpPane;
	public UIProgressivePane damPane;
	public UIProgressivePane caveEntrancePane;
	public UIProgressivePane wellPane;
	public UIProgressivePane debrisLargePane;

	/// <summary>
	/// Lookup behind getJobInfo. It is created with this component and never replaced.
	/// </summary>
	JobsHolder jobsHolder = new JobsHolder();
	/// <summary>
	/// Top house structure level. Upgrade job names are clamped to it, and the upgrade button is
	/// marked done once the level reaches it.
	/// </summary>
	int maxHouseLevel = 3;

	/// <summary>
	/// When false, setSelectedPlot ignores every call, which freezes the current selection and
	/// layout; deselectAllPlots still works.
	/// </summary>
	[HideInInspector]
	public bool plotsSelectable = true;

	//Widths
	float buttonWidth = 3;
	/// <summary>
	/// buttonWidth is the x step between neighbouring buttons, measured from the previous button's
	/// own transform after its parentObj was moved. buttonPosY is the y offset from this object
	/// used for every button row.
	/// </summary>
	float buttonPosY = -8.330052f;

	#region basics
	/// <summary>
	/// One-time setup for the level. On non-bonus levels it sets the parking job data and locks
	/// buttons by level number. On every level type it fills the static hint texts; panes whose
	/// hints depend on the plot set them when they open instead.
	/// </summary>
	public void OnUIManagerInitialized()
	{
		infoHintText.setText(string.Empty);

		// Bonus levels skip both the parking data and every level lock, so all of their buttons
		// start unlocked.
		if (uiManager.levelManager.levelType != LevelType.bonus)
		{
			int levelNum = uiManager.getLevelNumber();
			
			//there will always be a level 1

			//adjust the parking according to level plus the fact that the scenes counting starts with 0 making lvl 11 = 10
			if (levelNum <= 19)
			{
				// The four ranges don't overlap, so exactly one value is set: up to 19 gives
				// "1000", 20 to 32 gives "2000", 33 to 40 gives "3000", and above 40 gives "5000".
				// For example, levelNum 35 passes only the third test.
				parkingUIBtn.setAdditionalJobData("1000");
			}
			if (levelNum > 19 && levelNum <= 32)
			{
				parkingUIBtn.setAdditionalJobData("2000");
			}
			if (levelNum > 32 && levelNum <= 40)
			{
				parkingUIBtn.setAdditionalJobData("3000");
			}
			if (levelNum > 40)
			{
				parkingUIBtn.setAdditionalJobData("5000");
			}

			// The parking job name and data are set only here. openParkingBtns just places the
			// button, and OnBtnParking forwards this data.
			parkingUIBtn.setJobName("parkingBuy");
			
			//first buildings are in level 3
			if (levelNum < 2)
			{
				// Locked is the state that disableBtns and the normal branch of closeCurrentBtns
				// leave alone, so these locks last for the level. Worked case, levelNum 14:
				// factory, garden, greenhouse, trailer and cabin stay open; hot dog, hot dog
				// hosting, chalet, tennis, playground and villa are locked.
				factoryUIBtn.setActivityState(UILevelBtnActivity.locked);
			}
			if (levelNum < 3)
			{
				gardenUIBtn.setActivityState(UILevelBtnActivity.locked);
				greenhouseUIBtn.setActivityState(UILevelBtnActivity.locked);
			}

			//now lock the rest according to level
			if (levelNum < 7)
			{
				trailerUIBtn.setActivityState(UILevelBtnActivity.locked);
			}
			if (levelNum < 12) //level 11 but the scene is 10
			{
				cabinUIBtn.setActivityState(UILevelBtnActivity.locked);
			}
			if (levelNum < 15)
			{
				hotDogUIBtn.setActivityState(UILevelBtnActivity.locked);
			}
			if (levelNum < 16)
			{
				hostHotDogUIBtn.setActivityState(UILevelBtnActivity.locked);
			}
			if (levelNum < 24) //level 23 but so on
			{
				chaletUIBtn.setActivityState(UILevelBtnActivity.locked);
			}
			if (levelNum < 25)
			{
				tennisUIBtn.setActivityState(UILevelBtnActivity.locked);
			}
			if (levelNum < 30)
			{
				playgroundUIBtn.setActivityState(UILevelBtnActivity.locked);
			}
			if (levelNum < 32)
			{
				villaUIBtn.setActivityState(UILevelBtnActivity.locked);
			}
		}

		//set info hint texts
		tentUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintTent_Text"));
		trailerUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintTrailer_Text"));
		cabinUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintCabin_Text"));
		chaletUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintChalet_Text"));
		villaUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintVilla_Text"));

		factoryUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintFactory_Text"));
		greenhouseUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintGreenhouse_Text"));
		hotDogUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintHotDog_Text"));
		tennisUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintTennis_Text"));
		playgroundUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintPlayground_Text"));

		flowerUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintFlower_Text"));
		shrubUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintShrub_Text"));
		pondUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintPond_Text"));
		fruitTreeUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintFruitTree_Text"));
		gardenUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintGarden_Text"));

		clearUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintDebris_Text"));

		bridgeUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintBridge_Text"));
		digUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintTreasure_Text"));

		hireWorkerUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintHireWorker_Text"));
		hostHotDogUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintEvent_Text"));
		hostTennisUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintEvent_Text"));
		hostPlaygroundUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintEvent_Text"));

		scareUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintAnimalScare_Text"));
		shootUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintAnimalShoot_Text"));

		shamanFreeUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintShamanFree_Text"));

		coconutHutUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintCoconutHut_Text"));
		// One template fills all three drink buttons, with <COUNT_2> replaced by 10, 20 and 30 for
		// buttons 1 to 3.
		string tempDrinkHint = Global.gameText.getText("getTextFromID->hintCoconutDrink_Text");
		drink1UIBtn.setInfoHintText(tempDrinkHint.Replace("<COUNT_2>", "10"));
		drink2UIBtn.setInfoHintText(tempDrinkHint.Replace("<COUNT_2>", "20"));
		drink3UIBtn.setInfoHintText(tempDrinkHint.Replace("<COUNT_2>", "30"));

		// The three add and three remove amount buttons share one hint each; the top-level
		// weightedTileAddBtn and weightedTileRemoveBtn get none here.
		weightedTileAdd1Btn.setInfoHintText(Global.gameText.getText("getTextFromID->hintWeightedTileAdd_Text"));
		weightedTileAdd2Btn.setInfoHintText(Global.gameText.getText("getTextFromID->hintWeightedTileAdd_Text"));
		weightedTileAdd3Btn.setInfoHintText(Global.gameText.getText("getTextFromID->hintWeightedTileAdd_Text"));
		weightedTileRemove1Btn.setInfoHintText(Global.gameText.getText("getTextFromID->hintWeightedTileRemove_Text"));
		weightedTileRemove2Btn.setInfoHintText(Global.gameText.getText("getTextFromID->hintWeightedTileRemove_Text"));
		weightedTileRemove3Btn.setInfoHintText(Global.gameText.getText("getTextFromID->hintWeightedTileRemove_Text"));

		waterPumpUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintPumpConstruct_Text"));
		pumpkinUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintPumpkin_Text"));

		miningAddWorkerUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintAddWorkerMine_Text"));
		miningRemoveWorkerUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintRemoveWorkerMine_Text"));
	}

	public UISelectPaneType getPaneType()
	{
		return currentPane;
	}

	/// <summary>
	/// Marks the buttons at the given positions in currentUIBtns as tutLocked, skipping locked
	/// ones. It does nothing when no buttons are shown, and every index must be within
	/// currentUIBtns. The next closeCurrentBtns turns tutLocked back into active.
	/// </summary>
	public void disableBtns(int[] indices)
	{
		if (currentUIBtns == null)
		{
			return;
		}

		for (int index = 0; index < indices.Length; index++)
		{
			if (currentUIBtns[indices[index]].getActivityState() != UILevelBtnActivity.locked)
			{
				currentUIBtns[indices[index]].setActivityState(UILevelBtnActivity.tutLocked);
			}
		}
	}

	/// <summary>
	/// Tears down whatever layout is shown. Buttons, the progress pane, the progressive pane and
	/// blocked panes are each parked at local (0, -20, 0) and their references nulled, and
	/// currentPane becomes none. Each open method calls this before placing its own objects, so an
	/// object not recorded in these fields would stay where it was.
	/// </summary>
	public void closeCurrentBtns()
	{
		//close buttons down
		if (currentUIBtns != null && !currentProgressivePane)
		{
			//slide them down
			for (int btnIndex = 0; btnIndex < currentUIBtns.Length; btnIndex++)
			{
				// Buttons flagged ignoreUIClosing keep both their position and their activity
				// state.
				if (currentUIBtns[btnIndex].ignoreUIClosing)
				{
					continue;
				}
				currentUIBtns[btnIndex].parentObj.transform.localPosition = new Vector3(0, -20, 0);
				//dont change activity for locked btns
				if (currentUIBtns[btnIndex].getActivityState() != UILevelBtnActivity.locked)
				{
					// Returning to active clears done, tutLocked, inactive and uiLocked marks made
					// while the pane was open. An open method must therefore reapply such a state
					// each time it places the button.
					currentUIBtns[btnIndex].setActivityState(UILevelBtnActivity.active);
				}
			}
			currentUIBtns = null;
		}
		//hide any progress pane
		if (currentProgressPane != null)
		{
			currentProgressPane.transform.localPosition = new Vector3(0, -20, 0);
			currentProgressPane.setActivityState(false);
			currentProgressPane = null;
		}
		//hide any progressive pane
		if (currentProgressivePane)
		{
			// A progressive pane's buttons are not moved one by one here. Unlike the branch above,
			// every one of them, locked or not, is set back to active.
			for (int btnIndex = 0; btnIndex < currentUIBtns.Length; btnIndex++)
			{
				//return all to active
				currentUIBtns[btnIndex].setActivityState(UILevelBtnActivity.active);
			}
			currentUIBtns = null;

			currentProgressivePane.transform.localPosition = new Vector3(0f, -20f, 0f);
			currentProgressivePane.setActivityState(false);
			currentProgressivePane = null;
		}
		//hide all blocked panes
		if (currentBlockedPanes != null)
		{
			foreach (GameObject blockedPane in currentBlockedPanes)
			{
				// Blocked panes are only moved; no state of theirs is reset here.
				blockedPane.transform.localPosition = new Vector3(0, -20, 0);
			}
			currentBlockedPanes = null;
		}

		currentPane = UISelectPaneType.none;
	}

	/// <summary>
	/// Delegates to jobsHolder with the same name and data.
	/// </summary>
	public JobInfo getJobInfo(string jobName, string additionalData)
	{
		return jobsHolder.getJobInfo(jobName, additionalData);
	}

	/// <summary>
	/// Reads the level manager's stored amount, whereas getResourceAvailableAmount below goes
	/// through uiManager's own available figure.
	/// </summary>
	public int getResourceAmount(ResourceType checkType)
	{
		return uiManager.levelManager.getResourceAmount(checkType);
	}

	public int getResourceAvailableAmount(ResourceType checkType)
	{
		return uiManager.getResourceAvailableAmount(checkType);
	}
	
	/// <summary>
	/// Only buttons already shown are rechecked here. Buttons placed later are checked when their
	/// open method calls updateCurrentBtnsAffordable.
	/// </summary>
	public void OnLevelResourcesUpdated()
	{
		updateCurrentBtnsAffordable();
	}

	/// <summary>
	/// Calls checkAffordable on each shown button. It is a no-op when nothing is shown.
	/// </summary>
	void updateCurrentBtnsAffordable()
	{
		if (currentUIBtns == null)
		{
			return;
		}

		for (int index = 0; index < currentUIBtns.Length; index++)
		{
			currentUIBtns[index].checkAffordable();
		}
	}
	#endregion

	/// <summary>
	/// Main entry for a plot click. It moves the highlight, shows the blocked pane or the
	/// plot-specific layout, and then refreshes the stats pane. It does nothing for null or while
	/// plotsSelectable is false.
	/// </summary>
	public void setSelectedPlot(Plot usePlot)
	{
		if (usePlot == null || !plotsSelectable)
		{
			return;
		}

		//deselect previous plot
		if (selectedPlot != null)
		{
			// When the same plot is selected again, as processBtnJobRequest and OnBtnCancel do,
			// this sets false and then true on the same object, so the highlight stays on.
			selectedPlot.setIsSelected(false);
		}

		//set this one
		selectedPlot = usePlot;
		selectedPlot.setIsSelected(true);

		// A blocked plot never reaches its own open method, whatever its job prefab names.
		if (selectedPlot.isBlocked) 
		{
			openBlockedPane();
		}
		else
		{
			//find and execute what method tha plot can do
			JobPrefab findUIFunction = selectedPlot.getJobPrefabScript();
			// SendMessage calls the named method on this GameObject's components, private ones
			// included, so the private open methods below such as openDamPane or
			// openHuntersLodgeBtns can be targets. The open method finds the plot through
			// selectedPlot, which is why that field is set first.
			SendMessage(findUIFunction.uiFunction);
		}

		//open the description box
		selectStatsPane.updatePane(selectedPlot);
	}

	public Plot getSelectedPlot()
	{
		return selectedPlot;
	}

	/// <summary>
	/// Unlike setSelectedPlot, this ignores plotsSelectable. It closes the layout before clearing
	/// selectedPlot.
	/// </summary>
	public void deselectAllPlots()
	{
		closeCurrentBtns();
		selectStatsPane.hidePane();
		if (selectedPlot != null)
		{
			selectedPlot.setIsSelected(false);
			selectedPlot = null;
		}
	}

	#region Blocked
	//delegate is blocked
	void openBlockedPane()
	{
		// The blocked pane is recorded in currentBlockedPanes so that the next closeCurrentBtns
		// moves it away. No buttons are shown.
		closeCurrentBtns();
		
		currentBlockedPanes = new GameObject[1];

		blockedPane.transform.position = transform.position + blockedPanePos;
		currentBlockedPanes[0] = blockedPane;

		currentPane = UISelectPaneType.blocked;
	}
	#endregion

	#region CommonPanes
	//for common plot pane to take over the UI, viewing progress etc
	void openProgressPane(UIProgressPane usePane)
	{
		// Shows a running job's progress with a single cancel button at x + 7.9. It refreshes the
		// stats pane itself because it is also reached outside setSelectedPlot, for example
		// through the trade pane.
		closeCurrentBtns();

		selectStatsPane.updatePane(selectedPlot);

		currentUIBtns = new UILevelBtn[1];

		currentProgressPane = usePane;
		currentProgressPane.transform.position = transform.position + progressPanePos;

		//setup and move the progress bar
		currentProgressPane.setupPane(selectedPlot);

		// The cancel button's state is whatever closeCurrentBtns left. The hosted-event panes lock
		// it only after this call returns.
		cancelUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 7.9f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = cancelUIBtn;

		currentPane = UISelectPaneType.progress;
	}

	/// <summary>
	/// Builds the demolish hint from the refund type and amount of the job prefab script. Seeds,
	/// supplies and money each have a template; any other type leaves the hint empty.
	/// </summary>
	void setDemoInfoHintText(JobPrefab useScript)
	{
		string demoHint = string.Empty;
		switch (useScript.demoResourceReturnType)
		{
			case ResourceType.seeds:
				// Both lee-tree types show a fixed hint without the amount.
				if (useScript.elementType == PlotElementType.leeTree1 || useScript.elementType == PlotElementType.leeTree2)
				{
					demoHint = Global.gameText.getText("getTextFromID->hintLEE_Text");
				}
				else
				{
					demoHint = Global.gameText.getText("getTextFromID->hintSalvageSeeds_Text");
					demoHint = demoHint.Replace("<COUNT_2>", infoHintText.formatValueText(useScript.demoResourceReturnAmount));
				}
				break;
			case ResourceType.supplies:
				demoHint = Global.gameText.getText("getTextFromID->hintSalvageSupplies_Text");
				demoHint = demoHint.Replace("<COUNT_2>", infoHintText.formatValueText(useScript.demoResourceReturnAmount));
				break;
			// The amount is first placed into the currency template at <MONEY_VAL>, and that
			// result replaces <CURRENCY_SYMBOL_WITH_MONEY_VAL>. For example, a formatted "50" goes
			// into the currency text, which is then inserted into the salvage-money hint.
			case ResourceType.money:
				demoHint = Global.gameText.getText("getTextFromID->hintSalvageMoney_Text");
				string moneySign = Global.gameText.getText("getTextFromID->CurrencySymbol_Text");
				string moneyVal = infoHintText.formatValueText(useScript.demoResourceReturnAmount);
				moneySign = moneySign.Replace("<MONEY_VAL>", moneyVal);
				demoHint = demoHint.Replace("<CURRENCY_SYMBOL_WITH_MONEY_VAL>", moneySign);
				break;
		}
		demoUIBtn.setInfoHintText(demoHint);
	}

	/// <summary>
	/// Picks the repair hint by element type. The four tests cover disjoint types, so at most one
	/// applies; any other type gets an empty hint.
	/// </summary>
	void setRepairInfoHintText(JobPrefab useScript)
	{
		string repairHint = string.Empty;
		if (useScript.elementType == PlotElementType.tent || 
			useScript.elementType == PlotElementType.trailer ||
			useScript.elementType == PlotElementType.cabin || 
			useScript.elementType == PlotElementType.chalet || 
			useScript.elementType == PlotElementType.villa)
		{
			// Relies on the scripts of these five element types being houseJobs; otherwise the
			// cast throws.
			houseJobs useHouseScript = (houseJobs)useScript;
			repairHint = Global.gameText.getText("getTextFromID->hintRepairHouse_Text");
			// Uses the income at the current structureLevel, while the upgrade hint in
			// openHouseBtns uses the next level.
			repairHint = repairHint.Replace("<COUNT_2>", infoHintText.formatValueText(useHouseScript.getHouseBaseIncome(useHouseScript.structureLevel)));
		}
		if (useScript.elementType == PlotElementType.mineDown || useScript.elementType == PlotElementType.mineLarge)
		{
			repairHint = Global.gameText.getText("getTextFromID->hintRepairMine_Text");
		}
		if (useScript.elementType == PlotElementType.shaman)
		{
			repairHint = Global.gameText.getText("getTextFromID->hintRepairShaman_Text");
		}
		if (useScript.elementType == PlotElementType.trader)
		{
			repairHint = Global.gameText.getText("getTextFromID->hintRepairTrader_Text");
		}
		repairUIBtn.setInfoHintText(repairHint);
	}
	#endregion

	#region closures
	/// <summary>
	/// Target of the back button in the housing and buildings submenus. Forcing skips the same-plot
	/// shortcut, so it always returns to the two top-level buttons.
	/// </summary>
	void OnPlotEmptyForced()
	{
		OnPlotEmpty(true);
	}
	public void OnPlotEmpty()
	{
		OnPlotEmpty(false);
	}
	/// <summary>
	/// Shows the housing and buildings buttons for an empty plot. Without force, a repeat call for
	/// the same plot while the housing or buildings submenu is open only refreshes affordability,
	/// so re-selecting the plot does not close that submenu.
	/// </summary>
	void OnPlotEmpty(bool forced)
	{
		if (selectedPlot == null)
		{
			return;
		}

		if (!forced)
		{
			if (currentPane == UISelectPaneType.housing || currentPane == UISelectPaneType.buildings)
			{
				if (selectedPlot == uiPaneAssociatedPlot)
				{
					updateCurrentBtnsAffordable();
					return;
				}
			}
		}

		// Recorded before the close so the next non-forced call can recognise this plot.
		uiPaneAssociatedPlot = selectedPlot;

		closeCurrentBtns();

		currentUIBtns = new UILevelBtn[2];

		// Housing sits at x - 2.5, and buildings sits one buttonWidth to the right of the housing
		// button's transform.
		housingUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 2.5f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = housingUIBtn;
		buildingsUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[0].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = buildingsUIBtn;

		currentPane = UISelectPaneType.empty;
	}

	/// <summary>
	/// Small empty plots get four decoration buttons. Flower sits at x - 4, and each next button
	/// sits buttonWidth to the right of the previous one's transform. Unlike OnPlotEmpty, there is
	/// no active-job redirect and no same-plot shortcut.
	/// </summary>
	public void OnPlotMiniEmpty()
	{
		if (selectedPlot == null)
		{
			return;
		}

		closeCurrentBtns();

		currentUIBtns = new UILevelBtn[4];

		flowerUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 4f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = flowerUIBtn;
		shrubUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[0].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = shrubUIBtn;
		pondUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[1].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[2] = pondUIBtn;
		fruitTreeUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[2].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[3] = fruitTreeUIBtn;

		updateCurrentBtnsAffordable();

		currentPane = UISelectPaneType.emptyMini;

	}

	public void openOfficeBtns()
	{
		if (selectedPlot == null)//so nvulchecks are clean
		{
			return;
		}

		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			// A running job shows its progress pane instead of the buttons, and the early return
			// leaves the layout that openProgressPane built.
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}
		
		closeCurrentBtns();

		currentUIBtns = new UILevelBtn[1];

		// The single hire-worker button sits at x - 1.
		hireWorkerUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = hireWorkerUIBtn;
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.office;
	}

	/// <summary>
	/// Unlike the other open methods, it reads no plot state, so it does not check selectedPlot.
	/// The parking job name and data come from OnUIManagerInitialized.
	/// </summary>
	public void openParkingBtns()
	{
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[1];
		
		parkingUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = parkingUIBtn;
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.parking;
	}
	#endregion

	#region openClosures
	/// <summary>
	/// Second level of the empty-plot menu. Five house buttons are placed from x - 6.2 in
	/// buttonWidth steps, with the back button 2.846 past the villa button. Locked houses keep
	/// their state through the close.
	/// </summary>
	public void OnBtnHousing()
	{
		closeCurrentBtns();

		currentUIBtns = new UILevelBtn[6];

		tentUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 6.2f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = tentUIBtn;
		trailerUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[0].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = trailerUIBtn;
		cabinUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[1].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[2] = cabinUIBtn;
		chaletUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[2].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[3] = chaletUIBtn;
		villaUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[3].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[4] = villaUIBtn;
		backUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[4].transform.position.x + 2.846f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[5] = backUIBtn;
		// The back button's function is set each time because the weighted-tile submenus point the
		// same button at openWeightedTilePaneForced.
		backUIBtn.setNewBtnFunction("OnPlotEmptyForced");

		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.housing;
	}

	/// <summary>
	/// Same layout as OnBtnHousing with the five building buttons. Any level locks from
	/// OnUIManagerInitialized persist here as well.
	/// </summary>
	public void OnBtnBuildings()
	{
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[6];

		factoryUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 6.2f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = factoryUIBtn;
		greenhouseUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[0].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = greenhouseUIBtn;
		hotDogUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[1].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[2] = hotDogUIBtn;
		tennisUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[2].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[3] = tennisUIBtn;
		playgroundUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[3].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[4] = playgroundUIBtn;
		backUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[4].transform.position.x + 2.846f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[5] = backUIBtn;
		backUIBtn.setNewBtnFunction("OnPlotEmptyForced");

		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.buildings;
	}

	/// <summary>
	/// House plots show upgrade, garden and demolish buttons, or repair and demolish when broken.
	/// Job names are built from the house type; for example, a cabin at structureLevel 1 gives
	/// "cabinUpgrade2", "cabinGarden", "cabinDemo" and "cabinRepair".
	/// </summary>
	public void openHouseBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}

		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}

		closeCurrentBtns();

		string upgradeJobName = string.Empty;
		string gardenJobName = string.Empty;
		string demoJobName = string.Empty;
		string repairJobName = string.Empty;

		// Relies on the plot's script being houseJobs for any plot routed here.
		houseJobs houseScript = (houseJobs)selectedPlot.getJobPrefabScript();

		// Clamped so a house at the top level still builds a name: level 3 gives 3 + 1 = 4,
		// clamped to 3, so "tentUpgrade3", while the button itself is marked done below.
		int nextLevel = Mathf.Clamp(houseScript.structureLevel + 1, 0, maxHouseLevel);

		// Any element type not listed leaves all four names empty.
		switch (selectedPlot.elementType)
		{
			case PlotElementType.tent:
				upgradeJobName = "tentUpgrade" + nextLevel.ToString();
				gardenJobName = "tentGarden";
				demoJobName = "tentDemo";
				repairJobName = "tentRepair";
				break;
			case PlotElementType.trailer:
				upgradeJobName = "trailerUpgrade" + nextLevel.ToString();
				gardenJobName = "trailerGarden";
				demoJobName = "trailerDemo";
				repairJobName = "trailerRepair";
				break;
			case PlotElementType.cabin:
				upgradeJobName = "cabinUpgrade" + nextLevel.ToString();
				gardenJobName = "cabinGarden";
				demoJobName = "cabinDemo";
				repairJobName = "cabinRepair";
				break;
			case PlotElementType.chalet:
				upgradeJobName = "chaletUpgrade" + nextLevel.ToString();
				gardenJobName = "chaletGarden";
				demoJobName = "chaletDemo";
				repairJobName = "chaletRepair";
				break;
			case PlotElementType.villa:
				upgradeJobName = "villaUpgrade" + nextLevel.ToString();
				gardenJobName = "villaGarden";
				demoJobName = "villaDemo";
				repairJobName = "villaRepair";
				break;
		}

		// The broken check comes after the names are built because the repair pane needs the
		// repair and demolish names.
		if (houseScript.isBroken)
		{
			openHouseRepairBtn(repairJobName, demoJobName);
			return;
		}

		currentUIBtns = new UILevelBtn[3];

		upgradeUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 2.5f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = upgradeUIBtn;
		upgradeUIBtn.setJobName(upgradeJobName);
		// The done mark is reapplied on each opening because closeCurrentBtns turned it back into
		// active. Below the top level, the button stays active.
		if (houseScript.structureLevel >= maxHouseLevel)
		{
			upgradeUIBtn.setActivityState(UILevelBtnActivity.done);
		}
		// Called after the state change so the mobile hover matches the final state.
		upgradeUIBtn.updateMobileHover();
		string updateHint = Global.gameText.getText("getTextFromID->hintUpgradeHouse_Text");
		// Uses the income for nextLevel; at the top level this is the level-3 figure again.
		int houseProfit = houseScript.getHouseBaseIncome(nextLevel);
		updateHint = updateHint.Replace("<COUNT_2>", infoHintText.formatValueText(houseProfit));
		upgradeUIBtn.setInfoHintText(updateHint);

		gardenUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[0].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = gardenUIBtn;
		gardenUIBtn.setJobName(gardenJobName);
		if (houseScript.hasGarden)//garden activeType set to done to reflect what it is
		{
			gardenUIBtn.setActivityState(UILevelBtnActivity.done);
		}
		gardenUIBtn.updateMobileHover();

		// The demolish button sits apart at x + 6 instead of continuing the buttonWidth chain.
		demoUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 6f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[2] = demoUIBtn;
		demoUIBtn.setJobName(demoJobName);

		setDemoInfoHintText(selectedPlot.getJobPrefabScript());
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.house;
	}

	/// <summary>
	/// Public, and it closes the layout itself, so it also works when called directly with job
	/// names. It uses selectedPlot for the hints and assumes it is set.
	/// </summary>
	public void openHouseRepairBtn(string repairJob, string demoJob)
	{
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[2];

		repairUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = repairUIBtn;
		repairUIBtn.setJobName(repairJob);

		setRepairInfoHintText(selectedPlot.getJobPrefabScript());

		demoUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 6f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = demoUIBtn;
		demoUIBtn.setJobName(demoJob);

		setDemoInfoHintText(selectedPlot.getJobPrefabScript());
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.repair;
	}

	/// <summary>
	/// Factory plots get three supply-production buttons, an upgrade button and a demolish button.
	/// Amounts come from the factory's per-level arrays at the current structureLevel.
	/// </summary>
	public void openFactoryBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}

		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}

		// Reached only after the active-job redirect, so a factory with a running job shows its
		// progress pane before this type test.
		if (selectedPlot.elementType != PlotElementType.factory)
		{
			return;
		}

		bool isFactoryMaxStructureLevel = false;
		factoryJobs factoryScript = (factoryJobs)selectedPlot.getJobPrefabScript();

		string factoryUpdateName = string.Empty;
		// Levels 0, 1 and 2 map to "factoryUpgrade1" to "factoryUpgrade3", and level 3 marks the
		// top. Any other level leaves the name empty without marking the top.
		switch (factoryScript.structureLevel)
		{
			case 0:
				factoryUpdateName = "factoryUpgrade1";
				break;
			case 1:
				factoryUpdateName = "factoryUpgrade2";
				break;
			case 2:
				factoryUpdateName = "factoryUpgrade3";
				break;
			case 3:
				isFactoryMaxStructureLevel = true;
				break;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[5];


		string suppliesCreateHint = Global.gameText.getText("getTextFromID->hintCreateSupplies_Text");
		supplies1UIBtn.parentObj.transform.position = new Vector3(transform.position.x - 5.2f, transform.position.y + buttonPosY, transform.position.z);
		// Each amount array needs an entry at index structureLevel. The amount is sent three ways:
		// as the job's additional data (forwarded by OnBtnSupplies), as the button label, and in
		// the hint. If supplies1PerLevel[2] were 40, a level-2 factory would pass "40".
		supplies1UIBtn.setAdditionalJobData(factoryScript.supplies1PerLevel[factoryScript.structureLevel].ToString());
		supplies1UIBtn.btnTextInfo.setText(factoryScript.supplies1PerLevel[factoryScript.structureLevel]);
		supplies1UIBtn.setJobName("suppliesCreate");
		currentUIBtns[0] = supplies1UIBtn;
		supplies1UIBtn.setInfoHintText(suppliesCreateHint.Replace("<COUNT_2>", infoHintText.formatValueText(factoryScript.supplies1PerLevel[factoryScript.structureLevel])));

		supplies2UIBtn.parentObj.transform.position = new Vector3(currentUIBtns[0].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		supplies2UIBtn.setAdditionalJobData(factoryScript.supplies2PerLevel[factoryScript.structureLevel].ToString());
		supplies2UIBtn.btnTextInfo.setText(factoryScript.supplies2PerLevel[factoryScript.structureLevel]);
		supplies2UIBtn.setJobName("suppliesCreate");
		currentUIBtns[1] = supplies2UIBtn;
		supplies2UIBtn.setInfoHintText(suppliesCreateHint.Replace("<COUNT_2>", infoHintText.formatValueText(factoryScript.supplies2PerLevel[factoryScript.structureLevel])));

		supplies3UIBtn.parentObj.transform.position = new Vector3(currentUIBtns[1].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		supplies3UIBtn.setAdditionalJobData(factoryScript.supplies3PerLevel[factoryScript.structureLevel].ToString());
		supplies3UIBtn.btnTextInfo.setText(factoryScript.supplies3PerLevel[factoryScript.structureLevel]);
		supplies3UIBtn.setJobName("suppliesCreate");
		currentUIBtns[2] = supplies3UIBtn;
		supplies3UIBtn.setInfoHintText(suppliesCreateHint.Replace("<COUNT_2>", infoHintText.formatValueText(factoryScript.supplies3PerLevel[factoryScript.structureLevel])));

		// The upgrade button sits at x + 7.5 - 3 = x + 4.5, one buttonWidth left of the demolish
		// button at x + 7.5.
		upgradeMoneyUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 7.5f - buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[3] = upgradeMoneyUIBtn;
		// At the top level the job name is not changed; the done state alone blocks the button.
		if (isFactoryMaxStructureLevel)
		{
			upgradeMoneyUIBtn.setActivityState(UILevelBtnActivity.done);
		}
		else
		{
			upgradeMoneyUIBtn.setJobName(factoryUpdateName);
		}
		upgradeMoneyUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintUpgradeFactory_Text"));
		
		demoUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 7.5f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[4] = demoUIBtn;
		demoUIBtn.setJobName("factoryDemo");

		setDemoInfoHintText(selectedPlot.getJobPrefabScript());

		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.factory;
	}

	public void openGreenhouseBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}

		//only for greenhouse, others dont' record their name
		if (selectedPlot.elementType != PlotElementType.greenhouse)
		{
			return;
		}
		
		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}

		// Greenhouse mirrors openFactoryBtns with seed buttons and greenhouse upgrade names. Here
		// the element type test runs before the active-job redirect, so another plot type returns
		// even with a job running.
		bool isGreenHouseMaxStructureLevel = false;
		greenhouseJobs greenhouseScript = (greenhouseJobs)selectedPlot.getJobPrefabScript();
		
		string greenhouseUpdateName = string.Empty;
		switch (greenhouseScript.structureLevel)
		{
			case 0:
				greenhouseUpdateName = "greenhouseUpgrade1";
				break;
			case 1:
				greenhouseUpdateName = "greenhouseUpgrade2";
				break;
			case 2:
				greenhouseUpdateName = "greenhouseUpgrade3";
				break;
			case 3:
				isGreenHouseMaxStructureLevel = true;
				break;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[5];

		string seedsCreateHint = Global.gameText.getText("getTextFromID->hintGrowSeeds_Text");
		seeds1UIBtn.parentObj.transform.position = new Vector3(transform.position.x - 5.2f, transform.position.y + buttonPosY, transform.position.z);
		// Each seeds array needs an entry at index structureLevel. The value becomes the
		// additional data of the "seedsCreate" job that OnBtnSeeds forwards.
		seeds1UIBtn.setAdditionalJobData(greenhouseScript.seeds1PerLevel[greenhouseScript.structureLevel].ToString());
		seeds1UIBtn.btnTextInfo.setText(greenhouseScript.seeds1PerLevel[greenhouseScript.structureLevel]);
		seeds1UIBtn.setJobName("seedsCreate");
		currentUIBtns[0] = seeds1UIBtn;
		seeds1UIBtn.setInfoHintText(seedsCreateHint.Replace("<COUNT_2>", infoHintText.formatValueText(greenhouseScript.seeds1PerLevel[greenhouseScript.structureLevel])));

		seeds2UIBtn.parentObj.transform.position = new Vector3(currentUIBtns[0].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		seeds2UIBtn.setAdditionalJobData(greenhouseScript.seeds2PerLevel[greenhouseScript.structureLevel].ToString());
		seeds2UIBtn.btnTextInfo.setText(greenhouseScript.seeds2PerLevel[greenhouseScript.structureLevel]);
		seeds2UIBtn.setJobName("seedsCreate");
		currentUIBtns[1] = seeds2UIBtn;
		seeds2UIBtn.setInfoHintText(seedsCreateHint.Replace("<COUNT_2>", infoHintText.formatValueText(greenhouseScript.seeds2PerLevel[greenhouseScript.structureLevel])));

		seeds3UIBtn.parentObj.transform.position = new Vector3(currentUIBtns[1].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		seeds3UIBtn.setAdditionalJobData(greenhouseScript.seeds3PerLevel[greenhouseScript.structureLevel].ToString());
		seeds3UIBtn.btnTextInfo.setText(greenhouseScript.seeds3PerLevel[greenhouseScript.structureLevel]);
		seeds3UIBtn.setJobName("seedsCreate");
		currentUIBtns[2] = seeds3UIBtn;
		seeds3UIBtn.setInfoHintText(seedsCreateHint.Replace("<COUNT_2>", infoHintText.formatValueText(greenhouseScript.seeds3PerLevel[greenhouseScript.structureLevel])));

		upgradeMoneyUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 7.5f - buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[3] = upgradeMoneyUIBtn;
		if (isGreenHouseMaxStructureLevel)
		{
			upgradeMoneyUIBtn.setActivityState(UILevelBtnActivity.done);
		}
		else
		{
			upgradeMoneyUIBtn.setJobName(greenhouseUpdateName);
		}
		upgradeMoneyUIBtn.setInfoHintText(Global.gameText.getText("getTextFromID->hintUpgradeFactory_Text"));
		
		demoUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 7.5f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[4] = demoUIBtn;
		demoUIBtn.setJobName("greenhouseDemo");

		setDemoInfoHintText(selectedPlot.getJobPrefabScript());

		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.greenhouse;
	}

	/// <summary>
	/// Hot dog plots show hosting and demolish buttons, or the running job's pane. The hosting
	/// button's job name and data are not set here.
	/// </summary>
	public void openHotDogBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}

		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);

			//lock cancel once a hosted event has started
			if (selectedPlot.activeJobInfo.progressPane == hostProgPane &&
			   selectedPlot.getJobProgress() > 0)
			{
				// The cancel lock is applied after openProgressPane because that call leaves the
				// cancel button in its reset state. The next close clears uiLocked again. A hosted
				// event with progress still at 0 can be cancelled.
				cancelUIBtn.setActivityState(UILevelBtnActivity.uiLocked);
			}
			return;
		}

		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[2];
		
		hostHotDogUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = hostHotDogUIBtn;
		
		demoUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 6f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = demoUIBtn;
		demoUIBtn.setJobName("hotDogDemo");

		setDemoInfoHintText(selectedPlot.getJobPrefabScript());

		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.hotDog;
	}

	/// <summary>
	/// Same structure as openHotDogBtns, for tennis: the hosting lock on cancel, then hosting and
	/// demolish buttons.
	/// </summary>
	public void openTennisBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}

		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);

			//lock cancel once a hosted event has started
			if (selectedPlot.activeJobInfo.progressPane == hostProgPane &&
				selectedPlot.getJobProgress() > 0)
			{
				cancelUIBtn.setActivityState(UILevelBtnActivity.uiLocked);
			}
			return;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[2];
		
		hostTennisUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = hostTennisUIBtn;
		
		demoUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 6f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = demoUIBtn;
		demoUIBtn.setJobName("tennisDemo");

		setDemoInfoHintText(selectedPlot.getJobPrefabScript());

		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.tennis;
	}

	/// <summary>
	/// Same structure as openHotDogBtns, for the playground, with demolish at x + 7.
	/// </summary>
	public void openPlaygroundBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			
			//lock cancel once a hosted event has started
			if (selectedPlot.activeJobInfo.progressPane == hostProgPane &&
				selectedPlot.getJobProgress() > 0)
			{
				cancelUIBtn.setActivityState(UILevelBtnActivity.uiLocked);
			}
			return;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[2];
		
		hostPlaygroundUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = hostPlaygroundUIBtn;
		
		demoUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 7f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = demoUIBtn;
		demoUIBtn.setJobName("playgroundDemo");

		setDemoInfoHintText(selectedPlot.getJobPrefabScript());
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.playground;
	}

	/// <summary>
	/// A lee tree only offers demolish at x - 1; setDemoInfoHintText gives both lee-tree types the
	/// fixed seeds hint.
	/// </summary>
	public void openLEETree1Btns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[1];
		
		demoUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = demoUIBtn;
		demoUIBtn.setJobName("leeTree1Demo");

		setDemoInfoHintText(selectedPlot.getJobPrefabScript());
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.leeTree1;
	}

	/// <summary>
	/// Same as openLEETree1Btns with the second tree's demolish job.
	/// </summary>
	public void openLEETree2Btns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[1];
		
		demoUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = demoUIBtn;
		demoUIBtn.setJobName("leeTree2Demo");

		setDemoInfoHintText(selectedPlot.getJobPrefabScript());
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.leeTree2;
	}

	/// <summary>
	/// Decoration plots only offer demolish; the job name comes from the element type.
	/// </summary>
	public void openEcoEnhanceBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[1];
		
		demoUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = demoUIBtn;
		
		// Any other element type keeps whatever job name the shared demolish button had before.
		switch (selectedPlot.elementType)
		{
			case PlotElementType.flower:
				demoUIBtn.setJobName("flowerDemo");
				break;
			case PlotElementType.shrub:
				demoUIBtn.setJobName("shrubDemo");
				break;
			case PlotElementType.pond:
				demoUIBtn.setJobName("pondDemo");
				break;
			case PlotElementType.fruitTree:
				demoUIBtn.setJobName("fruitTreeDemo");
				break;
		}

		setDemoInfoHintText(selectedPlot.getJobPrefabScript());
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.ecoEnhancement;
	}

	/// <summary>
	/// Animal plots get scare and shoot buttons whose job names depend on the animal. An unlisted
	/// type leaves both names empty.
	/// </summary>
	public void openAnimalBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}

		string scareJob = string.Empty;
		string killJob = string.Empty;
		switch (selectedPlot.elementType)
		{
			case PlotElementType.ape:
				scareJob = "apeScare";
				killJob = "apeShoot";
				break;
			case PlotElementType.bear:
				scareJob = "bearScare";
				killJob = "bearShoot";
				break;
			case PlotElementType.elephant:
				scareJob = "elephantScare";
				killJob = "elephantShoot";
				break;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[2];
		
		scareUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 2.5f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = scareUIBtn;
		scareUIBtn.setJobName(scareJob);

		shootUIBtn.parentObj.transform.position = new Vector3(currentUIBtns[0].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = shootUIBtn;
		shootUIBtn.setJobName(killJob);
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.animal;
	}

	public void openBridgeBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}

		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}

		string bridgeJobName = string.Empty;
		switch (selectedPlot.elementType)
		{
			case PlotElementType.bridgeH:
				bridgeJobName = "bridgeHConstruct";
				break;
			case PlotElementType.bridgeV:
				bridgeJobName = "bridgeVConstruct";
				break;
			case PlotElementType.bridgeSH:
				bridgeJobName = "bridgeSHConstruct";
				break;
			case PlotElementType.bridgeSV:
				bridgeJobName = "bridgeSVConstruct";
				break;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[1];
		
		// The bridge job name depends on orientation. The plot's own additionalJobData is copied
		// onto the button so OnBtnBridge can pass it back with the request.
		bridgeUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = bridgeUIBtn;
		//update the additional job data here
		bridgeUIBtn.setAdditionalJobData(selectedPlot.additionalJobData);
		bridgeUIBtn.setJobName(bridgeJobName);
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.bridge;
	}

	/// <summary>
	/// Small debris offers one clear button; its job name isn't set here.
	/// </summary>
	public void openDebrisBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[1];
		
		clearUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = clearUIBtn;
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.debris;
	}

	/// <summary>
	/// Treasure offers one dig button; its job name isn't set here.
	/// </summary>
	public void openTreasureBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[1];
		
		digUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = digUIBtn;
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.treasure;
	}

	/// <summary>
	/// The repair button carries the element type name, such as "mineDown", as additional data.
	/// OnBtnRepair uses the three-argument request because that data is not empty.
	/// </summary>
	public void openMineRepairBtn()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}

		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}
		
		closeCurrentBtns();

		currentUIBtns = new UILevelBtn[1];

		repairUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = repairUIBtn;
		repairUIBtn.setAdditionalJobData(selectedPlot.getJobPrefabScript().elementType.ToString());
		repairUIBtn.setJobName("mineRepair");

		setRepairInfoHintText(selectedPlot.getJobPrefabScript());

		updateCurrentBtnsAffordable();

		currentPane = UISelectPaneType.repair;
	}

	/// <summary>
	/// Mining is shown as the mining progress pane plus add and remove worker buttons. There is no
	/// active-job redirect, so this layout appears while miners work. The progress pane is assigned
	/// directly, so no cancel button is added.
	/// </summary>
	public void openMiningBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		closeCurrentBtns();

		currentUIBtns = new UILevelBtn[2];

		// The remove button gets no job name; OnRemoveWorkerMining works on the plot's delegated
		// agents directly.
		currentUIBtns[0] = miningAddWorkerUIBtn;
		currentUIBtns[1] = miningRemoveWorkerUIBtn;
		miningAddWorkerUIBtn.setAdditionalJobData(selectedPlot.getJobPrefabScript().elementType.ToString());
		miningAddWorkerUIBtn.setJobName("mineAddWorker");

		currentProgressPane = miningProgPane;
		currentProgressPane.transform.position = transform.position + progressPanePos;
		currentProgressPane.setupPane(selectedPlot);

		updateCurrentBtnsAffordable();

		currentPane = UISelectPaneType.mine;
	}

	/// <summary>
	/// Same pattern as openMineRepairBtn, with the "shamanRepair" job and the shaman hint.
	/// </summary>
	public void openShamanRepairBtn()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}

		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}

		closeCurrentBtns();

		currentUIBtns = new UILevelBtn[1];

		repairUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = repairUIBtn;
		repairUIBtn.setAdditionalJobData(selectedPlot.getJobPrefabScript().elementType.ToString());
		repairUIBtn.setJobName("shamanRepair");

		setRepairInfoHintText(selectedPlot.getJobPrefabScript());

		updateCurrentBtnsAffordable();

		currentPane = UISelectPaneType.repair;
	}

	/// <summary>
	/// A working shaman shows only a progress pane chosen by its boost type, with no buttons. The
	/// element type test protects the shamanJobs cast.
	/// </summary>
	public void openShamanPane()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.elementType != PlotElementType.shaman)
		{
			return;
		}

		closeCurrentBtns();

		shamanJobs shamanScript = (shamanJobs)selectedPlot.getJobPrefabScript();
		UIProgressPane progressPane = null;
		// Move speed, work speed and combined speed each have their own pane; the pane needs
		// setupPane with the plot.
		switch (shamanScript.boostType)
		{
			case BoostType.agentMoveSpeed:
				progressPane = shamanMoveProgPane;
				break;
			case BoostType.agentWorkSpeed:
				progressPane = shamanWorkProgPane;
				break;
			case BoostType.agentSpeed:
				progressPane = shamanSpeedProgPane;
				break;
		}

		currentProgressPane = progressPane;
		currentProgressPane.transform.position = transform.position + progressPanePos;
		currentProgressPane.setupPane(selectedPlot);

		updateCurrentBtnsAffordable();

		currentPane = UISelectPaneType.shaman;
	}

	/// <summary>
	/// Same pattern as openMineRepairBtn, with the "traderRepair" job and the trader hint.
	/// </summary>
	public void openTraderRepairBtn()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}

		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}

		closeCurrentBtns();

		currentUIBtns = new UILevelBtn[1];

		repairUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = repairUIBtn;
		repairUIBtn.setAdditionalJobData(selectedPlot.getJobPrefabScript().elementType.ToString());
		repairUIBtn.setJobName("traderRepair");
		
		setRepairInfoHintText(selectedPlot.getJobPrefabScript());

		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.repair;
	}

	/// <summary>
	/// Shows the trader either as a ready trade offer or as a progress pane for the resource it
	/// produces.
	/// </summary>
	public void openTraderPane()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.elementType != PlotElementType.trader)
		{
			return;
		}

		traderJobs traderScript = (traderJobs)selectedPlot.getJobPrefabScript();

		// A ready trade goes to openTraderTradePane without closing here, since that method closes
		// the layout itself.
		if (traderScript.tradeReady)
		{
			openTraderTradePane(traderScript);
			return;
		}

		closeCurrentBtns();

		UIProgressPane progressPane = null;
		// Each trade pane is initialized with the trader script before setupPane runs below. The
		// none case only logs a warning and assigns no pane.
		switch (traderScript.tradeToResourceType)
		{
			case ResourceType.seeds:
				progressPane = traderSeedsProgPane;
				traderSeedsProgPane.initialize(traderScript);
				break;
			case ResourceType.supplies:
				progressPane = traderSuppliesProgPane;
				traderSuppliesProgPane.initialize(traderScript);
				break;
			case ResourceType.money:
				progressPane = traderMoneyProgPane;
				traderMoneyProgPane.initialize(traderScript);
				break;
			case ResourceType.none:
				Debug.LogWarning("tradeToResourceType = none");
				break;
		}

		currentProgressPane = progressPane;
		currentProgressPane.transform.position = transform.position + progressPanePos;
		currentProgressPane.setupPane(selectedPlot);

		updateCurrentBtnsAffordable();

		currentPane = UISelectPaneType.trader;
	}

	public void openTraderTradePane(traderJobs jobScript)
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}

		if (selectedPlot.getIsJobActive())
		{
			// A running trade job shows its progress pane. The trade progress pane is initialized
			// with the trader script before openProgressPane calls setupPane on it.
			traderTradeProgPane.initialize(jobScript);
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}

		closeCurrentBtns();
		closeCurrentBtns();

		currentUIBtns = new UILevelBtn[1];
		// The trade pane is recorded as a blocked pane so closeCurrentBtns moves it away. Its
		// tradeUIBtn is listed as the only current button so affordability refreshes and resets
		// reach it.
		currentBlockedPanes = new GameObject[1];

		traderTradePane.transform.position = transform.position + progressPanePos;
		currentBlockedPanes[0] = traderTradePane.gameObject;

		currentUIBtns[0] = traderTradePane.tradeUIBtn;

		traderTradePane.initialize(jobScript);

		setTradeInfoHintText(jobScript);

		updateCurrentBtnsAffordable();

		currentPane = UISelectPaneType.trader;//vital to be switched here and not in the uipane, since it will be used always!
	}

	/// <summary>
	/// Fills the trade button's hint from the give and receive sides. &lt;COUNT_2&gt; holds
	/// tradeForAmount and &lt;COUNT_2b&gt; holds tradeToAmount, or the currency text when money is
	/// received. Replacing &lt;COUNT_2&gt; first is harmless because "&lt;COUNT_2b&gt;" does not
	/// contain "&lt;COUNT_2&gt;". Pairs not listed, including any trade that gives money, leave the
	/// hint empty.
	/// </summary>
	void setTradeInfoHintText(traderJobs useScript)
	{
		string demoHint = string.Empty;
		switch (useScript.tradeForResourceType)
		{
			case ResourceType.seeds:
				if (useScript.tradeToResourceType == ResourceType.supplies)
				{
					demoHint = Global.gameText.getText("getTextFromID->hintTradeSeedsToSupplies_Text");
					demoHint = demoHint.Replace("<COUNT_2>", infoHintText.formatValueText(useScript.tradeForAmount));
					demoHint = demoHint.Replace("<COUNT_2b>", infoHintText.formatValueText(useScript.tradeToAmount));
				}
				if (useScript.tradeToResourceType == ResourceType.money)
				{
					demoHint = Global.gameText.getText("getTextFromID->hintTradeSeedsToMoney_Text");
					demoHint = demoHint.Replace("<COUNT_2>", infoHintText.formatValueText(useScript.tradeForAmount));
					string moneySign = Global.gameText.getText("getTextFromID->CurrencySymbol_Text");
					string moneyVal = infoHintText.formatValueText(useScript.tradeToAmount);
					moneySign = moneySign.Replace("<MONEY_VAL>", moneyVal);
					demoHint = demoHint.Replace("<CURRENCY_SYMBOL_WITH_MONEY_VAL>", moneySign);
				}
				break;
			case ResourceType.supplies:
				if (useScript.tradeToResourceType == ResourceType.seeds)
				{
					demoHint = Global.gameText.getText("getTextFromID->hintTradeSuppliesToSeeds_Text");
					demoHint = demoHint.Replace("<COUNT_2>", infoHintText.formatValueText(useScript.tradeForAmount));
					demoHint = demoHint.Replace("<COUNT_2b>", infoHintText.formatValueText(useScript.tradeToAmount));
				}
				if (useScript.tradeToResourceType == ResourceType.money)
				{
					demoHint = Global.gameText.getText("getTextFromID->hintTradeSuppliesToMoney_Text");
					demoHint = demoHint.Replace("<COUNT_2>", infoHintText.formatValueText(useScript.tradeForAmount));
					string moneySign = Global.gameText.getText("getTextFromID->CurrencySymbol_Text");
					string moneyVal = infoHintText.formatValueText(useScript.tradeToAmount);
					moneySign = moneySign.Replace("<MONEY_VAL>", moneyVal);
					demoHint = demoHint.Replace("<CURRENCY_SYMBOL_WITH_MONEY_VAL>", moneySign);
				}
				break;
		}
		traderTradePane.tradeUIBtn.setInfoHintText(demoHint);
	}

	/// <summary>
	/// Reuses the shared repair button for the "magicFlowerRevive" job. The repair hint is not
	/// refreshed here, so it keeps the last text set on that button.
	/// </summary>
	public void openMagicFlowerReviveBtn()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}

		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}

		closeCurrentBtns();

		currentUIBtns = new UILevelBtn[1];

		repairUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = repairUIBtn;
		repairUIBtn.setJobName("magicFlowerRevive");

		updateCurrentBtnsAffordable();

		currentPane = UISelectPaneType.magicFlowerMain;
	}

	/// <summary>
	/// Reuses the shared upgrade button for the "magicFlowerInvigorate" job; the pane type is the
	/// same as for revive.
	/// </summary>
	public void openMagicFlowerInvigorateBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}

		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}

		closeCurrentBtns();

		currentUIBtns = new UILevelBtn[1];

		upgradeUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = upgradeUIBtn;
		upgradeUIBtn.setJobName("magicFlowerInvigorate");

		updateCurrentBtnsAffordable();

		currentPane = UISelectPaneType.magicFlowerMain;
	}

	/// <summary>
	/// Hunters lodge offers hire-hunter at x - 1 and demolish at x + 6, or the running job's
	/// progress pane.
	/// </summary>
	void openHuntersLodgeBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}

		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[2];
		
		hireHunterUIBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = hireHunterUIBtn;
		
		demoUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 6f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = demoUIBtn;
		demoUIBtn.setJobName("huntersLodgeDemo");
		
		setDemoInfoHintText(selectedPlot.getJobPrefabScript());
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.huntersLodge;
	}

	void openShamanCapturedBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.elementType != PlotElementType.shamanCaptured)
		{
			return;
		}
		
		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}
		
		shamanCapturedJobs script = (shamanCapturedJobs)selectedPlot.getJobPrefabScript();
		// A freed shaman shows nothing, and currentPane stays none from the close.
		if (script.isDone)
		{
			closeCurrentBtns();
			return;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[1];
		
		shamanFreeUIBtn.parentObj.transform.position = new Vector3(transform.position.x, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = shamanFreeUIBtn;
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.shamanCaptured;
	}

	void openCoconutHutBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.elementType != PlotElementType.coconutHut)
		{
			return;
		}
		
		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}
		
		// Once the hut is built, it goes straight to the drink menu, which closes the layout
		// itself.
		if (selectedPlot.getJobPrefabScript().baseElementDone)
		{
			openCoconutDrinkBtns();
			return;
		}
		
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[1];
		
		coconutHutUIBtn.parentObj.transform.position = new Vector3(transform.position.x, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = coconutHutUIBtn;
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.coconutHut;
	}

	/// <summary>
	/// Three drink buttons start at x - 3.5 and step by buttonWidth. The pane type stays
	/// coconutHut, the same as the building view.
	/// </summary>
	void openCoconutDrinkBtns()
	{
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[3];
		
		drink1UIBtn.parentObj.transform.position = new Vector3(transform.position.x - 3.5f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = drink1UIBtn;
		
		drink2UIBtn.parentObj.transform.position = new Vector3(currentUIBtns[0].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = drink2UIBtn;
		
		drink3UIBtn.parentObj.transform.position = new Vector3(currentUIBtns[1].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[2] = drink3UIBtn;
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.coconutHut;
	}

	void openWaterPumpPane()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.elementType != PlotElementType.waterPump)
		{
			return;
		}
		
		closeCurrentBtns();

		// Set before the checks so the finished and blocked outcomes also report waterPump.
		currentPane = UISelectPaneType.waterPump;

		waterPumpJobs waterPumpScript = (waterPumpJobs)selectedPlot.getJobPrefabScript();

		// A finished pump shows nothing beyond the cleared layout.
		if (waterPumpScript.isDone)
		{
			return;
		}

		// After the base is built, the pump opens its progressive pane only when all pipes are
		// done. Otherwise it shows its own blocked pane with no buttons.
		if (waterPumpScript.baseElementDone)
		{
			if (waterPumpScript.allPipesDone)
			{
				openProgressivePane(waterPumpPane);
				// Set again, because openProgressivePane closes the previous UI and resets it.
				currentPane = UISelectPaneType.waterPump;
			}
			else
			{
				currentBlockedPanes = new GameObject[1];

				waterPumpBlockedPane.transform.position = transform.position + blockedPanePos;
				currentBlockedPanes[0] = waterPumpBlockedPane;
			}
		}
		else
		{
			// The active-job redirect applies only before the base is built. openProgressPane
			// replaces the waterPump pane type with progress.
			if (selectedPlot.getIsJobActive())
			{
				openProgressPane(selectedPlot.activeJobInfo.progressPane);
				return;
			}

			currentUIBtns = new UILevelBtn[1];
			
			waterPumpUIBtn.parentObj.transform.position = new Vector3(transform.position.x, transform.position.y + buttonPosY, transform.position.z);
			currentUIBtns[0] = waterPumpUIBtn;
			
			updateCurrentBtnsAffordable();
		}
	}

	/// <summary>
	/// Pumpkin plots offer one build button until the pumpkin exists, then nothing. An active job
	/// shows its progress pane first.
	/// </summary>
	void openPumpkinBtns()
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.elementType != PlotElementType.pumpkin)
		{
			return;
		}
		
		//if there is an active job, need to open the corresponding pane immediately, otherwise no way to see the job end!
		if (selectedPlot.getIsJobActive())
		{
			openProgressPane(selectedPlot.activeJobInfo.progressPane);
			return;
		}
		
		if (selectedPlot.getJobPrefabScript().baseElementDone)
		{
			//pumpkin done though
			closeCurrentBtns();
			return;
		}
		
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[1];
		
		pumpkinUIBtn.parentObj.transform.position = new Vector3(transform.position.x, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = pumpkinUIBtn;
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.pumpkin;
	}

	/// <summary>
	/// Target of the back button in the add and remove submenus; it skips the same-plot shortcut so
	/// the top weighted-tile layout is rebuilt.
	/// </summary>
	void openWeightedTilePaneForced()
	{
		openWeightedTilePane(true);
	}
	void openWeightedTilePane()
	{
		openWeightedTilePane(false);
	}
	/// <summary>
	/// Chooses between three views for a weighted tile: done, job running, or the add and remove
	/// buttons with the scale. Without force, a repeat call for the same plot while a weighted-tile
	/// pane is up only refreshes it, so an open add or remove submenu survives a re-selection.
	/// </summary>
	void openWeightedTilePane(bool forced)
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		//no need to check the UPDATES here! because updates are checked before the call of the plotMouseClick in plotMouseManager
		if (selectedPlot.elementType != PlotElementType.weightedTile)
		{
			return;
		}

		weightedTileJobs jobScript = (weightedTileJobs)selectedPlot.getJobPrefabScript();

		//forced update means open the pane no matter what
		if (!forced)
		{
			// This shortcut needs currentPane to be weightedTile. The done and job views don't set
			// it, so a call after them rebuilds fully.
			if (currentPane == UISelectPaneType.weightedTile)
			{
				if (selectedPlot == uiPaneAssociatedPlot)
				{
					if (selectedPlot.getIsJobActive())
					{
						openWeightedTilePaneJob(jobScript);
					}
					else
					{
						updateCurrentBtnsAffordable();
						updateWeightedTileScale(jobScript);
					}
					return;
				}
			}
		}

		// Recorded before the views are chosen so a later non-forced call for this plot takes the
		// shortcut.
		uiPaneAssociatedPlot = selectedPlot;

		if (jobScript.isDone)
		{
			openWeightedTilePaneDone(jobScript);
			return;
		}

		if (selectedPlot.getIsJobActive())
		{
			openWeightedTilePaneJob(jobScript);
		}
		else
		{
			// The buttons that open the add and remove submenus are placed at x - 1 and one
			// buttonWidth to the right; their functions are not set here.
			closeCurrentBtns();

			currentUIBtns = new UILevelBtn[2];
			
			weightedTileAddBtn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
			currentUIBtns[0] = weightedTileAddBtn;
			
			weightedTileRemoveBtn.parentObj.transform.position = new Vector3(currentUIBtns[0].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
			currentUIBtns[1] = weightedTileRemoveBtn;

			currentBlockedPanes = new GameObject[1];

			// The scale pane sits at x - 5.1, y - 9.45, the same spot used by the other
			// weighted-tile views, so it does not move between them.
			weightedTileScalePane.transform.position = new Vector3(transform.position.x - 5.1f, transform.position.y - 9.45f, transform.position.z);
			currentBlockedPanes[0] = weightedTileScalePane;

			updateWeightedTileScale(jobScript);

			currentPane = UISelectPaneType.weightedTile;
		}
	}

	/// <summary>
	/// Shows the finished tile as the progress pane and the scale, with no buttons. currentPane
	/// stays none after the close.
	/// </summary>
	void openWeightedTilePaneDone(weightedTileJobs script)
	{
		closeCurrentBtns();
		weightedTileProgText.setText("getTextFromID->weightDone_Text");

		// Both panes are registered as blocked panes so the next closeCurrentBtns moves them away.
		currentBlockedPanes = new GameObject[2];

		weightedTileProgPane.transform.position = new Vector3(transform.position.x + 1.9f, transform.position.y - 9.55f, transform.position.z);
		weightedTileScalePane.transform.position = new Vector3(transform.position.x - 5.1f, transform.position.y - 9.45f, transform.position.z);
		currentBlockedPanes[0] = weightedTileProgPane;
		currentBlockedPanes[1] = weightedTileScalePane;

		updateWeightedTileScale(script);
	}

	/// <summary>
	/// Shows the running weight job with its text, the scale and a cancel button at x + 7.9. The
	/// first cost amount of the active job gives the sign and size of the change.
	/// </summary>
	void openWeightedTilePaneJob(weightedTileJobs script)
	{
		closeCurrentBtns();

		//set text
		int count = selectedPlot.activeJobInfo.costAmounts[0];
		//positive count adds weight, otherwise removing weight
		if (count > 0)
		{
			string addText = Global.gameText.getText("getTextFromID->AddingWeight_Text");
			addText = addText.Replace("<COUNT_2>", count.ToString());
			weightedTileProgText.setText(addText);
		}
		else
		{
			// Zero also lands here. Removal costs are negative, so -5 is shown as 5.
			string removeText = Global.gameText.getText("getTextFromID->RemovingWeight_Text");
			removeText = removeText.Replace("<COUNT_2>", Mathf.Abs(count).ToString());
			weightedTileProgText.setText(removeText);
		}

		currentBlockedPanes = new GameObject[2];

		weightedTileProgPane.transform.position = new Vector3(transform.position.x + 1.9f, transform.position.y - 9.55f, transform.position.z);
		weightedTileScalePane.transform.position = new Vector3(transform.position.x - 5.1f, transform.position.y - 9.45f, transform.position.z);
		currentBlockedPanes[0] = weightedTileProgPane;
		currentBlockedPanes[1] = weightedTileScalePane;

		// Cancel is placed here rather than through openProgressPane because this view has its own
		// panes instead of a progress pane.
		currentUIBtns = new UILevelBtn[1];
		
		cancelUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 7.9f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = cancelUIBtn;

		updateWeightedTileScale(script);
	}

	void updateWeightedTileScale(weightedTileJobs useJobScript)
	{
		//ratio clamped to 0-2, the needle turns 90 degrees per full ratio
		float degVal = Mathf.Clamp((float)useJobScript.currentResourceCount / (float)useJobScript.requiredResourceCount, 0, 2) * -90;
		// For example, current 30 and required 20 gives 1.5 × -90 = -135 degrees; anything at or
		// above twice the requirement stops at -180.
		weightedTileNeedle.transform.eulerAngles = new Vector3(0, 0, degVal);

		// The three tests are exclusive: below, equal and above the required count each choose one
		// background.
		if (useJobScript.currentResourceCount < useJobScript.requiredResourceCount)
		{
			weightedTileScaleBgObj.renderer.material.SetTexture("_MainTex", weightedTileScaleBg0Tex);
		}
		if (useJobScript.currentResourceCount == useJobScript.requiredResourceCount)
		{
			weightedTileScaleBgObj.renderer.material.SetTexture("_MainTex", weightedTileScaleBg1Tex);
		}
		if (useJobScript.currentResourceCount > useJobScript.requiredResourceCount)
		{
			weightedTileScaleBgObj.renderer.material.SetTexture("_MainTex", weightedTileScaleBg2Tex);
		}
	}

	/// <summary>
	/// Add-amount submenu: three amount buttons from x - 1 in buttonWidth steps, the back button at
	/// x + 7.9, and the scale pane kept in place.
	/// </summary>
	void openWeightedTileAddPane()
	{
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[4];
		
		weightedTileAdd1Btn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = weightedTileAdd1Btn;
		
		weightedTileAdd2Btn.parentObj.transform.position = new Vector3(currentUIBtns[0].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = weightedTileAdd2Btn;
		
		weightedTileAdd3Btn.parentObj.transform.position = new Vector3(currentUIBtns[1].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[2] = weightedTileAdd3Btn;
		
		// The shared back button is redirected here; the housing and buildings menus set their own
		// function when they use it.
		backUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 7.9f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[3] = backUIBtn;
		backUIBtn.setNewBtnFunction("openWeightedTilePaneForced");
		
		currentBlockedPanes = new GameObject[1];
		
		weightedTileScalePane.transform.position = new Vector3(transform.position.x - 5.1f, transform.position.y - 9.45f, transform.position.z);
		currentBlockedPanes[0] = weightedTileScalePane;
		
		updateCurrentBtnsAffordable();
		
		currentPane = UISelectPaneType.weightedTile;
	}

	/// <summary>
	/// Remove-amount submenu, laid out like the add submenu. Affordability is not rechecked through
	/// checkAffordable; instead each remove button is enabled only if its amount fits within the
	/// current count.
	/// </summary>
	void openWeightedTileRemovePane()
	{
		closeCurrentBtns();
		
		currentUIBtns = new UILevelBtn[4];
		
		weightedTileRemove1Btn.parentObj.transform.position = new Vector3(transform.position.x - 1f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[0] = weightedTileRemove1Btn;
		
		weightedTileRemove2Btn.parentObj.transform.position = new Vector3(currentUIBtns[0].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[1] = weightedTileRemove2Btn;
		
		weightedTileRemove3Btn.parentObj.transform.position = new Vector3(currentUIBtns[1].transform.position.x + buttonWidth, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[2] = weightedTileRemove3Btn;
		
		backUIBtn.parentObj.transform.position = new Vector3(transform.position.x + 7.9f, transform.position.y + buttonPosY, transform.position.z);
		currentUIBtns[3] = backUIBtn;
		backUIBtn.setNewBtnFunction("openWeightedTilePaneForced");
		
		currentBlockedPanes = new GameObject[1];
		
		weightedTileScalePane.transform.position = new Vector3(transform.position.x - 5.1f, transform.position.y - 9.45f, transform.position.z);
		currentBlockedPanes[0] = weightedTileScalePane;
		
		// Set before the checks below so the pane type is correct even though the method
		// continues.
		currentPane = UISelectPaneType.weightedTile;


		//disable the remove buttons that would take the count below zero
		weightedTileJobs wj = (weightedTileJobs)selectedPlot.getJobPrefabScript();
		
		// Remove jobs carry negative first costs, so the negated cost is the amount removed. With
		// a current count of 4 and a cost of -5, 4 < 5 makes that button inactive; a cost of -4
		// leaves it active.
		int remTo0 = wj.currentResourceCount;
		JobInfo j1 = weightedTileRemove1Btn.getJobInfo();
		JobInfo j2 = weightedTileRemove2Btn.getJobInfo();
		JobInfo j3 = weightedTileRemove3Btn.getJobInfo();

		if (remTo0 < (-j1.costAmounts[0]))
		{
			//then its inactive button all around
			weightedTileRemove1Btn.affordableIcon.renderer.enabled = false;
			weightedTileRemove1Btn.notAffordableIcon.renderer.enabled = true;
			weightedTileRemove1Btn.setActivityState(UILevelBtnActivity.inactive);

		}
		else
		{
			weightedTileRemove1Btn.affordableIcon.renderer.enabled = true;
			weightedTileRemove1Btn.notAffordableIcon.renderer.enabled = false;
			weightedTileRemove1Btn.setActivityState(UILevelBtnActivity.active);
		}

		if (remTo0 < (-j2.costAmounts[0]))
		{
			//then its inactive button all around
			weightedTileRemove2Btn.affordableIcon.renderer.enabled = false;
			weightedTileRemove2Btn.notAffordableIcon.renderer.enabled = true;
			weightedTileRemove2Btn.setActivityState(UILevelBtnActivity.inactive);

		}
		else
		{
			weightedTileRemove2Btn.affordableIcon.renderer.enabled = true;
			weightedTileRemove2Btn.notAffordableIcon.renderer.enabled = false;
			weightedTileRemove2Btn.setActivityState(UILevelBtnActivity.active);
		}

		if (remTo0 < (-j3.costAmounts[0]))
		{
			//then its inactive button all around
			weightedTileRemove3Btn.affordableIcon.renderer.enabled = false;
			weightedTileRemove3Btn.notAffordableIcon.renderer.enabled = true;
			weightedTileRemove3Btn.setActivityState(UILevelBtnActivity.inactive);

		}
		else
		{
			weightedTileRemove3Btn.affordableIcon.renderer.enabled = true;
			weightedTileRemove3Btn.notAffordableIcon.renderer.enabled = false;
			weightedTileRemove3Btn.setActivityState(UILevelBtnActivity.active);
		}
	}

	/// <summary>
	/// Shows a progressive pane with its own add and remove worker buttons. currentPane is left as
	/// none from the close, so every caller sets it afterwards.
	/// </summary>
	void openProgressivePane(UIProgressivePane usePane)
	{
		if (selectedPlot == null)//just for nulchecks are clean
		{
			return;
		}
		
		closeCurrentBtns();

		currentProgressivePane = usePane;
		currentProgressivePane.transform.position = transform.position + progressivePanePos;
		usePane.setupPane(selectedPlot);

		// The pane's own button array becomes the current buttons, and closeCurrentBtns resets
		// them through its progressive branch.
		currentUIBtns = usePane.uiBtns;

		string addHint = string.Empty;
		string removeHint = string.Empty;

		// Hints depend on the element type. Debris, dam and unlisted types, such as the cave
		// entrance, get an empty remove hint, and unlisted types get an empty add hint too. The
		// pane must have at least two buttons.
		switch (selectedPlot.elementType)
		{
			case PlotElementType.debrisLarge:
				addHint = Global.gameText.getText("getTextFromID->hintAddWorkerDebris_Text");
				break;
			case PlotElementType.geyser:
				addHint = Global.gameText.getText("getTextFromID->hintAddWorkerConstruct_Text");
				removeHint = Global.gameText.getText("getTextFromID->hintRemoveWorkerConstruct_Text");
				break;
			case PlotElementType.dam:
				addHint = Global.gameText.getText("getTextFromID->hintAddWorkerDam_Text");
				break;
			case PlotElementType.waterPump:
				addHint = Global.gameText.getText("getTextFromID->hintAddWorkerPump_Text");
				removeHint = Global.gameText.getText("getTextFromID->hintRemoveWorkerPump_Text");
				break;
			case PlotElementType.well:
				addHint = Global.gameText.getText("getTextFromID->hintAddWorkerConstruct_Text");
				removeHint = Global.gameText.getText("getTextFromID->hintRemoveWorkerConstruct_Text");
				break;
		}

		usePane.uiBtns[0].setInfoHintText(addHint);
		usePane.uiBtns[1].setInfoHintText(removeHint);

		updateCurrentBtnsAffordable();
	}

	public void openGeyserBtns()
	{
		openProgressivePane(geyserPane);
		// Set after openProgressivePane because that call leaves currentPane at none.
		currentPane = UISelectPaneType.geyser;
	}

	/// <summary>
	/// Dam, cave entrance and large debris share the progressiveDebris pane type.
	/// </summary>
	void openDamPane()
	{
		openProgressivePane(damPane);
		currentPane = UISelectPaneType.progressiveDebris;
	}

	void openCaveEntrancePane()
	{
		openProgressivePane(caveEntrancePane);
		currentPane = UISelectPaneType.progressiveDebris;
	}

	public void openWellBtns()
	{
		openProgressivePane(wellPane);
		currentPane = UISelectPaneType.well;
	}

	void openDebrisLargePane()
	{

		openProgressivePane(debrisLargePane);
		currentPane = UISelectPaneType.progressiveDebris;
	}
	#endregion

	#region cancel
	/// <summary>
	/// Four overloads that forward to the matching requestJob overload on the selected plot. When
	/// the plot accepts the job, it is selected again so its open method sees the active job and
	/// shows the progress pane. A refused request leaves the layout as it was. The result is
	/// returned so callers can undo reservations.
	/// </summary>
	bool processBtnJobRequest(string jobName, string additionalJobData, UIProgressPane useProgPane)
	{
		bool result = selectedPlot.requestJob(jobName, additionalJobData, useProgPane);
		
		if (result)
		{
			setSelectedPlot(selectedPlot);
		}
		return result;
	}
	bool processBtnJobRequest(string jobName, UIProgressPane useProgPane)
	{
		bool result = selectedPlot.requestJob(jobName, useProgPane);
		
		if (result)
		{
			setSelectedPlot(selectedPlot);
		}
		return result;
	}
	bool processBtnJobRequest(string jobName, string additionalJobData)
	{
		bool result = selectedPlot.requestJob(jobName, additionalJobData);
		
		if (result)
		{
			setSelectedPlot(selectedPlot);
		}
		return result;
	}
	bool processBtnJobRequest(string jobName)
	{
		bool result = selectedPlot.requestJob(jobName);
		
		if (result)
		{
			setSelectedPlot(selectedPlot);
		}
		return result;
	}

	/// <summary>
	/// Runs the job's own cancel method, named in activeJobInfo.cancelJobFunction, on the job
	/// prefab script's GameObject. It then re-selects the plot so the layout matches the state
	/// after cancelling. It requires an active job.
	/// </summary>
	public void OnBtnCancel()
	{
		string cancelJobFunction = selectedPlot.activeJobInfo.cancelJobFunction;
		selectedPlot.getJobPrefabScript().SendMessage(cancelJobFunction);

		setSelectedPlot(selectedPlot);
	}
	#endregion

	#region jobFunctions
	/// <summary>
	/// Each handler below pairs the job name from the pressed button with the progress pane to show
	/// for that job type.
	/// </summary>
	public void OnBtnTent(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, tentProgPane);
	}
	public void OnBtnTrailer(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, trailerProgPane);
	}
	public void OnBtnCabin(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, cabinProgPane);
	}
	public void OnBtnChalet(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, chaletProgPane);
	}
	public void OnBtnVilla(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, villaProgPane);
	}
	public void OnBtnUpgrade(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, upgradeProgPane);
	}
	public void OnBtnGarden(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, gardenProgPane);
	}
	
	/// <summary>
	/// Factory and greenhouse construction also forward the button's additional data.
	/// </summary>
	public void OnBtnFactory(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, jobinfo.additionalJobData, factoryProgPane);
	}
	public void OnBtnGreenhouse(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, jobinfo.additionalJobData, greenhouseProgPane);
	}
	public void OnBtnHotDog(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, hotDogProgPane);
	}
	public void OnBtnTennis(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, tennisProgPane);
	}
	public void OnBtnPlayground(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, playgroundProgPane);
	}
	
	void OnBtnHuntersLodge(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, huntersLodgeProgPane);
	}
	/// <summary>
	/// Marks the first two job points of the first job transform as occupied before the request. If
	/// the request is refused they are set free again, so only an accepted job keeps them reserved.
	/// The amount travels as additionalJobData from openFactoryBtns.
	/// </summary>
	public void OnBtnSupplies(UILevelBtnJobInfo jobinfo)
	{
		//reserve the job points, release them again if the job was refused
		JobPrefab factoryScript = selectedPlot.getJobPrefabScript();
		factoryScript.jobTransforms[0].jobPoints[0].isOccupied = true;
		factoryScript.jobTransforms[0].jobPoints[1].isOccupied = true;
		bool jobAccepted = processBtnJobRequest(jobinfo.jobName, jobinfo.additionalJobData, suppliesProgPane);
		
		if (!jobAccepted)
		{
			factoryScript.jobTransforms[0].jobPoints[0].isOccupied = false;
			factoryScript.jobTransforms[0].jobPoints[1].isOccupied = false;
		}
	}
	/// <summary>
	/// Same reservation as OnBtnSupplies for the greenhouse, with the seed amount from
	/// openGreenhouseBtns.
	/// </summary>
	public void OnBtnSeeds(UILevelBtnJobInfo jobinfo)
	{
		//reserve the job points, release them again if the job was refused
		JobPrefab greenhouseScript = selectedPlot.getJobPrefabScript();
		greenhouseScript.jobTransforms[0].jobPoints[0].isOccupied = true;
		greenhouseScript.jobTransforms[0].jobPoints[1].isOccupied = true;
		bool jobAccepted = processBtnJobRequest(jobinfo.jobName, jobinfo.additionalJobData, seedsProgPane);
		
		if (!jobAccepted)
		{
			greenhouseScript.jobTransforms[0].jobPoints[0].isOccupied = false;
			greenhouseScript.jobTransforms[0].jobPoints[1].isOccupied = false;
		}
	}
	/// <summary>
	/// Hosting requests forward the button's additional data; any running hosted event is later
	/// shown with hostProgPane.
	/// </summary>
	public void OnBtnHost(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, jobinfo.additionalJobData, hostProgPane);
	}
	
	public void OnBtnFlower(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, flowerProgPane);
	}
	public void OnBtnShrub(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, shrubProgPane);
	}
	public void OnBtnPond(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, pondProgPane);
	}
	public void OnBtnFruitTree(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, fruitTreeProgPane);
	}
	
	public void OnBtnDemo(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, demoProgPane);
	}
	
	public void OnBtnClear(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, clearProgPane);
	}
	
	public void OnBtnRepair(UILevelBtnJobInfo jobinfo)
	{
		// The mine, shaman and trader repairs carry the element type name and use the
		// three-argument request; empty data uses the two-argument one.
		if (jobinfo.additionalJobData != string.Empty)
		{
			processBtnJobRequest(jobinfo.jobName, jobinfo.additionalJobData, repairProgPane);
		}
		else
		{
			processBtnJobRequest(jobinfo.jobName, repairProgPane);
		}
	}
	
	/// <summary>
	/// Forwards the plot's additional data that openBridgeBtns copied onto the button.
	/// </summary>
	public void OnBtnBridge(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, jobinfo.additionalJobData, bridgeProgPane);
	}
	
	public void OnBtnDig(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, digProgPane);
	}
	
	public void OnBtnHireWorker(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, hireWorkerProgPane);
	}
	public void OnBtnHireHunter(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, hireHunterProgPane);
	}
	
	public void OnBtnScare(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, scareProgPane);
	}
	public void OnBtnShoot(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, shootProgPane);
	}
	
	/// <summary>
	/// No progress pane is passed; the data is the level-based value set in OnUIManagerInitialized.
	/// </summary>
	public void OnBtnParking(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, jobinfo.additionalJobData);
	}
	
	/// <summary>
	/// The trade progress pane passed here is the one openTraderTradePane initializes while the
	/// trade job runs.
	/// </summary>
	public void OnBtnTrade(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, jobinfo.additionalJobData, traderTradeProgPane);
	}

	public void OnBtnShamanFree(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, shamanFreeProgPane);
	}

	public void OnBtnCoconutHut(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, coconutHutProgPane);
	}
	/// <summary>
	/// The drink amount arrives as additional data on the drink buttons; it is not set here.
	/// </summary>
	public void OnBtnDrink(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, jobinfo.additionalJobData, coconutDrinkProgPane);
	}

	public void OnBtnWaterPump(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, waterPumpProgPane);
	}
	public void OnBtnPumpkin(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, pumpkinProgPane);
	}

	/// <summary>
	/// Weight changes pass no progress pane; openWeightedTilePaneJob builds the running view from
	/// the job's cost instead.
	/// </summary>
	public void OnBtnWeightedTileAddAmount(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, jobinfo.additionalJobData);
	}
	public void OnBtnWeightedTileRemoveAmount(UILevelBtnJobInfo jobinfo)
	{
		processBtnJobRequest(jobinfo.jobName, jobinfo.additionalJobData);
	}

	/// <summary>
	/// Adds a miner only while the number of delegated agents is below maxAgents, and a null agent
	/// list counts as zero. For example, maxAgents 3 with 3 workers does nothing.
	/// </summary>
	public void OnAddWorkerMining(UILevelBtnJobInfo jobinfo)
	{
		int workerCount = 0;
		OBLEVIOAgent[] workers = selectedPlot.getDelegatedAgents();
		if (workers != null)
		{
			workerCount = workers.Length;
		}
		if (workerCount < selectedPlot.getJobPrefabScript().maxAgents)
		{
			processBtnJobRequest(jobinfo.jobName, jobinfo.additionalJobData);
		}
	}
	public void OnRemoveWorkerMining()
	{
		OBLEVIOAgent[] workers = selectedPlot.getDelegatedAgents();
		if (workers != null && workers.Length > 0)
		{
			// Releases the most recently delegated agent (the last index), then lets the mine job
			// react to the smaller crew.
			selectedPlot.releaseAgent(selectedPlot.getDelegatedAgents().Length - 1);
			mineJobs mj = (mineJobs)selectedPlot.getJobPrefabScript();
			mj.onMiningRemoveWorker();
		}
	}

	/// <summary>
	/// Same capacity check as OnAddWorkerMining, but the request carries no additional data.
	/// </summary>
	public void OnAddWorkerProgressive(UILevelBtnJobInfo jobinfo)
	{
		int workerCount = 0;
		OBLEVIOAgent[] workers = selectedPlot.getDelegatedAgents();
		if (workers != null)
		{
			workerCount = workers.Length;
		}
		if (workerCount < selectedPlot.getJobPrefabScript().maxAgents)
		{
			processBtnJobRequest(jobinfo.jobName);
		}
	}
	/// <summary>
	/// Releases the last delegated agent; unlike the mining version, no job script is notified.
	/// </summary>
	public void OnRemoveWorkerProgressive()
	{
		OBLEVIOAgent[] workers = selectedPlot.getDelegatedAgents();
		if (workers != null)
		{
			selectedPlot.releaseAgent(selectedPlot.getDelegatedAgents().Length - 1);
		}
	}
	
	#endregion
	
}
