/*
 * Builds a well in timed, paid intervals and shows its progress through a row of sprite frames.
 * checkRestartJob pays for the first interval once agents are present, and updateInterval counts
 * it down with the work boost. finishInterval then credits the paid cost to jobProgress, updates
 * the bar and visible frame, and pays for the next interval. Missing agents or resources leave the
 * job waiting until checkRestartJob succeeds, and agents switch between idle and work animations
 * as affordability changes. When jobProgress reaches jobCost, the plot is deactivated.
 */
using UnityEngine;
using System.Security;
using System.Security.Cryptography;

public class wellJobs : JobPrefab{
	public GameObject[] spriteFrames;
	private int progressPerFrame;
	public ResourceType costType;
	public int intervalCostPerAgent;
	private float intervalCounter;
	private int intervalCost;
	public RisingTextEffect risingTextEffect;
	[HideInInspector]
	public bool isDone;
	private bool isEnoughAgents;
	public GameObject iconBlocked;
	public GameObject notAffordableIcon;
	public OBLEVIOAudioTransmitter notAffordableSFX;
    public ParticleSystem constructParticle;
    public GameObject progressBarBg;
    public OBLEVIOAnimatedSprite progressBar;
	public OBLEVIOEffect constructDoneEffect;
	/// <summary>
	/// Starts true, but isEnoughAgents starts false, which alone sends the first progress tick
	/// through checkRestartJob.
	/// </summary>
	private bool isAffordable = true;
	private float intervalTime = 2.0f;
	private bool isPaused;
	private BoostManager boostManager;
	
	private void OnNewSceneLoadedSubCall(){
		// Do setup after a new scene has loaded
		progressBar.setFrame(0);
		// updateInterval reads boostManager, so this setup must run before construction ticks.
		boostManager = controllingPlot.levelManager.boostManager;
	}
	private void setBlockedIconVisible(bool state){
		if(iconBlocked != null){
			iconBlocked.renderer.enabled = state;
		}
	}
	private void updateProgBar(float progressPercent){
		progressBar.setFrame((Mathf.RoundToInt(progressPercent)));
	}
	// Job version specific functions
	public void placeElement(Plot plotObj){
		baseElementDone = true;
		controllingPlot = plotObj;
		controllingPlot.elementType = this.elementType;
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		notAffordableIcon.renderer.enabled = false;
		// The bar frame is reset only in play mode.
		if(Application.isPlaying){
			progressBar.setFrame(0);
		}
	}
	public void prepareForConstruct(Plot plotObj){
		// Splits jobCost evenly over the frames after the first: jobCost 100 with 5 frames gives
		// 25 per frame. finishInterval divides by this value, so it must be set first.
		progressPerFrame = jobCost / (spriteFrames.Length - 1);
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}
	public void onConstructStart(){
		// Nothing happens here when affordable. Otherwise agents go idle, and if the next cost
		// still exceeds the stock, the icon shows and the particles stop.
		if(!isAffordable){
			controllingPlot.setAgentsAtPlotToIdleAnim();
			OBLEVIOAgent[] agents = controllingPlot.getAgentsAtPlot();
			int intervalCost = Mathf.Clamp((intervalCostPerAgent * agents.Length),0,jobCost - jobProgress);
			int available = controllingPlot.levelManager.getResourceAmount(costType);
			if(intervalCost > available){
				notAffordableIcon.renderer.enabled = true;
				constructParticle.Stop();
			}
		}
	}
	public void onConstructDone(){
		isDone = true;
		controllingPlot.releaseAgents();
		controllingPlot.cancelActiveJob(true);
		controllingPlot.setActiveState(false);
		constructParticle.Stop();
		uiFunction = "deselectAllPlots";
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		constructDoneEffect.Play();
		// Unlike the pump, which deselects, a finished well that is still selected is passed to
		// setSelectedPlot again.
		if(controllingPlot.levelManager.getSelectedPlot() == controllingPlot){
			controllingPlot.levelManager.setSelectedPlot(controllingPlot);
		}
	}
	public void OnConstructProgress(){
		// Sets the plot's own job progress to zero on every tick, while jobProgress advances by
		// whole intervals.
		controllingPlot.setJobProgress(0f);
		OBLEVIOAgent[] agents = controllingPlot.getAgentsAtPlot();
		if(agents.Length <= 0){
			notAffordableIcon.renderer.enabled = false;
			constructParticle.Stop();
		}
		if(!isPaused && !isDone){
			// Missing agents or missing resources send the job to checkRestartJob and skip time
			// counting for this tick.
			if(!isEnoughAgents || !isAffordable){
				checkRestartJob();
				return;
			}
			updateInterval();
		}
	}
	private void updateInterval(){
		if(boostManager.agentWorkBoostActive){
			// Uses Time.deltaTime, so it expects one call per frame; a boost multiplier of 2
			// halves the 2 s interval.
			intervalCounter += Time.deltaTime * boostManager.getWorkBoostMult();
		}else{
			intervalCounter += Time.deltaTime;
		}
		if(intervalCounter >= intervalTime){
			finishInterval();
		}
	}
	private void checkRestartJob(){
		OBLEVIOAgent[] tmpAgents = controllingPlot.getAgentsAtPlot();
		if(tmpAgents != null && tmpAgents.Length > 0){
			isEnoughAgents = true;
			// The cost is clamped to what is left: 5 per agent with 3 agents at 90 of 100 gives
			// 15, clamped to 10.
			int intervalCost = Mathf.Clamp((intervalCostPerAgent * tmpAgents.Length),0,jobCost - jobProgress);
			int available = controllingPlot.levelManager.getResourceAmount(costType);
			if(intervalCost <= available){
				setIsAffordable();
				intervalCounter = 0f;
				startInterval(intervalCost);
			}
		}else{
			notAffordableIcon.renderer.enabled = false;
		}
	}
	private void startInterval(int useCost){
		// Particles start with a paid interval and keep running across the intervals that follow.
		if(!constructParticle.isPlaying) {
			constructParticle.Play();
		}
		controllingPlot.levelManager.removeResourceAmount(costType,useCost);
		intervalCost = useCost;
		// Shows the deducted amount as rising text, for example "-10".
		RisingTextEffect effect = (RisingTextEffect)Instantiate(risingTextEffect,risingTextEffect.transform.position,Quaternion.identity);
		effect.Play();
		effect.setText("-" + useCost);
	}
	private void finishInterval(){
		jobProgress += intervalCost;
		int progPercentage = (int)(((float)jobProgress/(float)jobCost) * 100f);
		updateProgBar(progPercentage);
		
		// For example, jobCost 11 with 5 frames gives 2 per frame, so full progress gives 11 / 2 =
		// 5, which Mathf.Min caps at the last index, 4. With 25 per frame, 60 of 100 shows frame
		// 2.
		int tmpIndex = jobProgress / progressPerFrame;
		tmpIndex = Mathf.Min(tmpIndex, spriteFrames.Length - 1);
		spriteFrames[tmpIndex].renderer.enabled = true;
		// Hides every frame before this one, so an interval that skips frames leaves none shown.
		for(int i = 0; i < tmpIndex; i++){
			spriteFrames[i].renderer.enabled = false;
		}
		
		if(jobProgress >= this.jobCost){
			onConstructDone();
			return;
		}
		
		// Subtracting intervalTime keeps this frame's overshoot for the next interval.
		intervalCounter -= intervalTime;
		OBLEVIOAgent[] tmpAgents = controllingPlot.getAgentsAtPlot();
		int nextInterval = Mathf.Clamp((intervalCostPerAgent * tmpAgents.Length),0,jobCost - jobProgress);
		int available = controllingPlot.levelManager.getResourceAmount(costType);
		if(nextInterval <= available){
			if(tmpAgents.Length > 0){
				startInterval(nextInterval);
			}else{
				// If no agents available any longer, stop the interval and pause the job
				isEnoughAgents = false;
			}
		}else{
			// If not enough money to continue job, stop the interval and wait for money
			setIsNotAffordable();
		}
	}
	private void setIsAffordable(){
		// Agents play the job animation only while intervals are being paid.
		controllingPlot.setAgentsAtPlotToActiveJobAnim();
		notAffordableIcon.renderer.enabled = false;
		isAffordable = true;
	}
	private void setIsNotAffordable(){
		// Agents stand idle and the particles stop until checkRestartJob can pay again.
		controllingPlot.setAgentsAtPlotToIdleAnim();
		notAffordableSFX.Play();
		notAffordableIcon.renderer.enabled = true;
		constructParticle.Stop();
		isAffordable = false;
	}

	private void OnScenePause(bool state){
		isPaused = state;
	}
}
