/*
 * Runs a mine plot. A broken mine is repaired through a timed job, and a working mine turns agents
 * at the plot into periodic money bag drops and a projected income. A worker's arrival starts a
 * repeating cycle in Update. It adds frame time, doubled while the agent work boost is on, until
 * moneyBagDropTime is reached, then drops one bag per agent present with staggered delays. Income
 * is recalculated from the agents at the plot whenever workers change or the boost toggles, and
 * the level manager then recalculates totals and refreshes the selected plot. Pausing freezes the
 * cycle timer.
 */
using UnityEngine;

public class mineJobs : JobPrefab
{
	/// <summary>
	/// Assigned on scene load and read by Update and calculateBaseIncome, so it must be set before
	/// mining or income runs.
	/// </summary>
	private BoostManager boostManager;
	/// <summary>
	/// Boost state seen on the previous active frame, used to detect a toggle.
	/// </summary>
	private bool lastFrameBoostActive;

	// linked objects
	public GameObject baseSprite;
	public GameObject damagedSprite;
	public GameObject groundSprite;
	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;
	public GameObject iconBlocked;
	public ParticleSystem constructParticle;
	public OBLEVIOEffect constructDoneEffect;
	public OBLEVIOEffect cancelEffect;
	public OBLEVIOAnimatedSprite[] iconMiners;
	public Transform dropStartTransform;
	public Transform dropEndTransform1;
	public Transform dropEndTransform2;

	// cache
	int agentsAtMineCount; // how many are actually at the mine
	int agentsDelegatedCount; // how many are on the way to mine (or at mine)

	public moneyBag moneyBagPrefab;

	/// <summary>
	/// Doubles both the projected income and the cycle timer's speed while the boost is on.
	/// </summary>
	float workBoostIncomeMult = 2f;
	/// <summary>
	/// Boost-scaled seconds of mining per drop cycle.
	/// </summary>
	float moneyBagDropTime = 15;
	public int moneyBagAmount = 500;

	/// <summary>
	/// Scaled seconds gathered in the current cycle; miningProgress is this as a percentage of
	/// moneyBagDropTime.
	/// </summary>
	float incrementTime;

	float miningProgress;
	bool miningActive;

	bool isPaused;

	private void OnNewSceneLoadedSubCall() {
		// A broken mine hides its miner icons; otherwise every icon is reset to frame 0.
		bool iconVisible = true;
		if (isBroken) {
			iconVisible = false;
		}
		foreach (OBLEVIOAnimatedSprite anim in iconMiners) {
			anim.setFrame(0);
			anim.renderer.enabled = iconVisible;
		}

		// Must be fetched before calculateBaseIncome, which reads the boost flag.
		boostManager = controllingPlot.levelManager.boostManager;

		calculateBaseIncome();
	}

	/// <summary>
	/// Only agents physically at the plot count, not those on the way; a broken or empty mine
	/// yields 0.
	/// </summary>
	private void calculateBaseIncome() {
		if (isBroken) {
			setBaseIncome(0);
			return;
		}

		agentsAtMineCount = 0;
		OBLEVIOAgent[] allAgents = controllingPlot.getAgentsAtPlot();
		if (allAgents != null) {
			agentsAtMineCount = allAgents.Length;
		}

		if (agentsAtMineCount <= 0) {
			setBaseIncome(0);
			return;
		}

		float timePerDay = controllingPlot.levelManager.uiManager.uiTimeManager.getTimePerDay();
		float limitSecPerWorker = moneyBagDropTime;
		// The income estimate is workers times the day length divided by seconds per drop, times
		// the bag amount; for 2 workers, 15 s and a 60 s day that is 8 drops, or 4000.
		float dropAmountPerDay  = (agentsAtMineCount*timePerDay)/limitSecPerWorker;
		int finalIncome = Mathf.RoundToInt( dropAmountPerDay * moneyBagAmount );

		// With the boost on, the 4000 example doubles to 8000, matching the doubled timer speed.
		if ( boostManager.agentWorkBoostActive ) {
			finalIncome = Mathf.RoundToInt( finalIncome*workBoostIncomeMult );
		}

		setBaseIncome(finalIncome);
	}

	private void OnSetFinalIncome(int incomeAmount) {
		if (agentsAtMineCount <= 0) {
			return;
		}
	}

	private void updateProgBar(float progressPercent) {
		progressBar.setFrame(Mathf.RoundToInt(progressPercent));
	}

	/// <summary>
	/// The blocked icon and the miner icons are shown exclusively of each other on a working mine,
	/// while a broken mine leaves its miner icons as they are.
	/// </summary>
	private void setBlockedIconVisible(bool state) {
		if (iconBlocked != null) {
			iconBlocked.renderer.enabled = state;
		}
		if ( ! isBroken) {
			foreach (OBLEVIOAnimatedSprite anim in iconMiners) {
				anim.renderer.enabled = !state;
			}
		}
	}
	
	public void placeElement(Plot plotObj) {
		baseElementDone = true;
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;
		
		// vars for better working & code readability
		AgentJobSideTransform thisJobTransform = jobTransforms[0];
		AgentJobTransformPoint[] theseJobPoints = thisJobTransform.jobPoints;
		
		// Set my job points
		for (int i = 0; i < theseJobPoints.Length; ++i) {
			if (i == 0) {
				theseJobPoints[i].isOccupied = false; // Left for headman
			} else {
				theseJobPoints[i].isOccupied = true;
			}
		}
	}

	/// <summary>
	/// Keeps an existing plot reference and only adopts plotObj when none is set.
	/// </summary>
	public void setBroken(Plot plotObj) {
		if (controllingPlot == null) {
			controllingPlot = plotObj;
		}
		baseElementDone = true;
		isBroken = true;		
		baseSprite.renderer.enabled = false;
		groundSprite.renderer.enabled = false;
		damagedSprite.renderer.enabled = true;

		// vars for better working & code readability
		AgentJobSideTransform thisJobTransform = jobTransforms[0];
		AgentJobTransformPoint[] theseJobPoints = thisJobTransform.jobPoints;
		
		// Set my job points
		for (int i = 0; i < theseJobPoints.Length; ++i) {
			// The broken layout inverts the occupancy: point 0 is taken and the rest are open.
			if (i == 0) {
				theseJobPoints[i].isOccupied = true;
			} else {
				theseJobPoints[i].isOccupied = false;
			}
		}

		// Switches the plot's UI function name to the repair menu.
		uiFunction = "openMineRepairBtn";
	}

	public void prepareForRepair(Plot plotObj) {
		// Shows the new base and ground sprites at zero alpha, so onRepairProgress can fade them
		// in over the damaged sprite.
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;
		baseElementDone = false;

		Color newColor = new Color(1, 1, 1, 0); // set alpha
		baseSprite.renderer.enabled = true;
		groundSprite.renderer.enabled = true;
		baseSprite.renderer.material.color = newColor;
		groundSprite.renderer.material.color = newColor;

		// The bar frame is only set in play mode, while the plot's job progress is reset either
		// way.
		if (Application.isPlaying) {
			progressBar.setFrame(0);
		}
		controllingPlot.setJobProgress(0);

		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}

	public void onRepairStart() {
		if (constructParticle != null) {
			constructParticle.Play();
		}
	}

	public void onRepairDone() {
		controllingPlot.setJobProgress(0);
		controllingPlot.releaseAgents();
		// Clearing isBroken lets later income calculations count agents and lets
		// setBlockedIconVisible update the miner icons again.
		baseElementDone = true;
		isBroken = false;

		Color newColor = new Color(1, 1, 1, 1);
		groundSprite.renderer.material.color = newColor;
		baseSprite.renderer.material.color = newColor;

		damagedSprite.renderer.enabled = false;
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		uiFunction = "openMiningBtns";

		// vars for better working & code readability
		AgentJobSideTransform thisJobTransform = jobTransforms[0];
		AgentJobTransformPoint[] theseJobPoints = thisJobTransform.jobPoints;
		
		// Set my job points
		for (int i = 0; i < theseJobPoints.Length; ++i) {
			// Restores the working occupancy that placeElement sets.
			if (i == 0) {
				theseJobPoints[i].isOccupied = false; // Left for headman
			} else {
				theseJobPoints[i].isOccupied = true;
			}
		}
		foreach (OBLEVIOAnimatedSprite anim in iconMiners) {
			anim.renderer.enabled = true;
		}

		// effects
		if (constructParticle != null) {
			constructParticle.Stop();
		}
		if (constructDoneEffect != null) {
			constructDoneEffect.Play();
		}
	}
	
	public void onRepairCancel() {
		if (constructParticle != null) {
			constructParticle.Stop();
		}
		cancelEffect.Play();
		
		// Ends the job, reimburses its costs for this plot and frees the agents; the new sprites
		// are then hidden and the damaged sprite made fully opaque.
		controllingPlot.cancelActiveJob(true);
		controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
		controllingPlot.releaseAgents();

		// hide new stuff
		baseSprite.renderer.enabled = false;
		groundSprite.renderer.enabled = false;

		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		// display broken

		Color newColor = new Color(1, 1, 1, 1);
		damagedSprite.renderer.material.color = newColor;
	}
	
	public void onRepairProgress(float progressPercent) {
		updateProgBar(progressPercent);
		
		// E.g. at 60 percent the new sprites are at alpha 0.6 and the damaged sprite at 0.4.
		Color newColor = new Color(1, 1, 1, progressPercent/100);
		baseSprite.renderer.material.color = newColor;
		groundSprite.renderer.material.color = newColor;
		
		newColor = new Color(1, 1, 1, 1-newColor.a);
		damagedSprite.renderer.material.color = newColor;
	}

	private void Update() {
		if (isPaused) {
			return;
		}

		if ( ! miningActive ) {
			return;
		}

		// Income is recalculated only on the frame the boost flag changes, and the selected plot
		// is selected again to refresh its view.
		bool curBoostActive = boostManager.agentWorkBoostActive;
		if ( lastFrameBoostActive != curBoostActive ) {
			calculateBaseIncome();
			controllingPlot.levelManager.calculateIncome();

			// manually refresh my plotScrollView
			if (controllingPlot.levelManager.getSelectedPlot() == controllingPlot) {
				controllingPlot.levelManager.setSelectedPlot(controllingPlot);
			}
		}
		lastFrameBoostActive = curBoostActive;

		// At double speed a 15 second cycle finishes in 7.5 real seconds.
		if ( curBoostActive ) {
			incrementTime += (Time.deltaTime*workBoostIncomeMult); // fake the speedup
		} else {
			incrementTime += Time.deltaTime; // normal progress
		}
		// E.g. incrementTime 6 gives 40 percent, and at 15 or more the cycle completes.
		miningProgress = (incrementTime/moneyBagDropTime)*100;
		updateProgBar(miningProgress);
		controllingPlot.setJobProgress(miningProgress);

		// miningIncrementDone sets the timer back to zero, so any overshoot past 100 percent is
		// dropped.
		if (miningProgress >= 100) {
			miningIncrementDone();
		}
	}

	public void prepareForAddWorker() {
		// Counts a worker on the way before it arrives, so its icon shows frame 1.
		agentsDelegatedCount++;
		updateMinerIcons();
	}
	public void onMiningAddWorker() {
		// The recount includes the arriving agent, and the cycle restarts from zero only if mining
		// was not already running, so extra workers keep the current timer.
		calculateBaseIncome();
		controllingPlot.levelManager.calculateIncome();

		// manually refresh my plotScrollView
		if (controllingPlot.levelManager.getSelectedPlot() == controllingPlot) {
			controllingPlot.levelManager.setSelectedPlot(controllingPlot);
		}

		if ( ! miningActive ) {
			miningProgress = 0;
			incrementTime = 0;
			miningActive = true;
		}
		
		controllingPlot.cancelActiveJob(false); // just hide progress bar & particles, etc.

		updateMinerIcons();
	}
	public void onMiningRemoveWorker() {
		calculateBaseIncome();
		controllingPlot.levelManager.calculateIncome();

		// Clamped to the range 0 to maxAgents, so repeated removals cannot push it below zero.
		agentsDelegatedCount = Mathf.Clamp(agentsDelegatedCount-1, 0, maxAgents);

		// agentsAtMineCount was just refreshed by calculateBaseIncome, so mining stops only when
		// no agent remains at the plot.
		if (agentsAtMineCount <= 0) {
			controllingPlot.setJobProgress(0); // progress goes away
		}

		if (miningActive  &&  agentsAtMineCount <= 0) {
			miningProgress = 0;
			miningActive = false;
		}

		updateMinerIcons();

		// manually refresh my plotScrollView
		if (controllingPlot.levelManager.getSelectedPlot() == controllingPlot) {
			controllingPlot.levelManager.setSelectedPlot(controllingPlot);
		}
	}

	public void miningIncrementDone() {
		controllingPlot.setJobProgress(0); // progress goes away

		miningProgress = 0;
		incrementTime = 0;

		// Drops one bag per agent present, staggered 0.13 s apart, e.g. 3 agents drop at 0, 0.13
		// and 0.26 s; nothing drops once the level is done.
		if( ! controllingPlot.levelManager.uiManager.uiTimeManager.isLevelDone) {
			for (int i=0; i<agentsAtMineCount; i++) {
				Invoke("dropMoneyBag", (i*0.13f));
			}
		}
	}

	private void dropMoneyBag() {
		Vector3 spawnPoint = dropStartTransform.position;
		moneyBag tmpMoneyBag = Instantiate(moneyBagPrefab, spawnPoint, Quaternion.identity) as moneyBag;

		// The landing point is random within the rectangle between the two end transforms, keeping
		// the start z.
		float randomX = Random.Range(dropEndTransform1.position.x, dropEndTransform2.position.x);
		float randomY = Random.Range(dropEndTransform1.position.y, dropEndTransform2.position.y);
		tmpMoneyBag.setMoveTarget( new Vector3(randomX, randomY, dropStartTransform.position.z) );

		tmpMoneyBag.setMoneyAmount(moneyBagAmount);
		tmpMoneyBag.Play(true);

		// Each dropped bag's amount is also added to the mine trophy progress.
		Global.trophyManager.updateMineProgress(moneyBagAmount);
	}

	private void updateMinerIcons() {
		for (int i=0; i<iconMiners.Length; i++) {
			// Icons fill in order: the first agentsAtMineCount show frame 2, those up to
			// agentsDelegatedCount show frame 1, and the rest frame 0. E.g. 1 at the mine and 3
			// delegated gives 2,1,1,0 on four icons.
			if (i <= agentsAtMineCount-1 ) { // agent here
				iconMiners[i].setFrame(2);
			} else if (i <= agentsDelegatedCount-1 ) { // agent on way
				iconMiners[i].setFrame(1);
			} else { // off
				iconMiners[i].setFrame(0);
			}
		}
	}

	/// <summary>
	/// Update checks this flag first, so the cycle timer holds while paused.
	/// </summary>
	private void OnScenePause(bool state) {
		isPaused = state;
	}
}
