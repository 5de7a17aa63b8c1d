/*
 * Runs a water pump job on a plot in two phases. In construction, progress reports crossfade the
 * bare base into the built pump, and completion swaps which job points are occupied. In pumping,
 * checkRestartJob or finishInterval deducts the cost for the current agents up front.
 * updateInterval then counts the interval down with the work boost, and finishInterval credits
 * that cost to jobProgress, fades the water and pays for the next interval. Running out of agents
 * or resources leaves the job waiting until checkRestartJob finds both again.
 */
using UnityEngine;
using System.Security;
using System.Security.Cryptography;

public class waterPumpJobs : JobPrefab{
    public GameObject baseSprite0;
    public GameObject baseSprite1;
    public GameObject groundSprite;
    public OBLEVIOAudioTransmitter dropOnPlotSfx;
    public GameObject progressBarBg;
    public OBLEVIOAnimatedSprite progressBar;
	public ParticleSystem constructParticle;
	public OBLEVIOEffect constructDoneEffect;
	public OBLEVIOEffect cancelEffect;
    public GameObject iconBlocked;
    public Texture iconConstruct;
	public Texture iconPump;
    /// <summary>
    /// Set by OnScenePause; while true, OnPumpProgress does no interval work.
    /// </summary>
    private bool isPaused = false;
	private int pipesDoneCount;
	public int requiredPipeCount;
	[HideInInspector]
	public bool allPipesDone;
	public GameObject water0;
	public GameObject water1;
	public GameObject water2;
	public RisingTextEffect risingTextEffect;
	public ResourceType costType;
	public int intervalCostPerAgent;
	/// <summary>
	/// Seconds, scaled by any work boost, counted toward intervalTime for the running interval.
	/// </summary>
	private float intervalCounter;
	/// <summary>
	/// The amount already deducted when the running interval started; finishInterval adds exactly
	/// this to jobProgress.
	/// </summary>
	private int intervalCost;
	public GameObject notAffordableIcon;
	public OBLEVIOAudioTransmitter notAffordableSFX;
	public OBLEVIOAnimatedSprite pumpAnim;
	public OBLEVIOAudioTransmitter pumpSfx;
	public OBLEVIOEffect pumpDoneEffect;
	[HideInInspector]
	public bool isDone;
	/// <summary>
	/// Starts false, so the first OnPumpProgress goes through checkRestartJob, which pays for the
	/// first interval.
	/// </summary>
	private bool isEnoughAgents;
	/// <summary>
	/// Because this starts false, onPumpStart only checks the cost until checkRestartJob has paid
	/// an interval.
	/// </summary>
	private bool isAffordable = false;
	private BoostManager boostManager;
	
	private float intervalTime = 2.0f;
	
	/// <summary>
	/// Restores allPipesDone from the saved count and caches boostManager, which updateInterval
	/// reads; this must run before pumping ticks.
	/// </summary>
	private void OnNewSceneLoadedSubCall(){
		// Do setup after a new scene has loaded
		if(pipesDoneCount >= requiredPipeCount){
			allPipesDone = true;
		}
		pumpAnim.renderer.enabled = false;
		boostManager = controllingPlot.levelManager.boostManager;
	}
	private void setBlockedIconVisible(bool state){
		if(iconBlocked != null){
			iconBlocked.renderer.enabled = state;
		}
	}
	private void updateProgBar(int progressPercent){
		progressBar.setFrame(progressPercent);
	}
	public void setPipeDone(){
		pipesDoneCount++;
		if(pipesDoneCount >= requiredPipeCount){
			allPipesDone = true;
		}
	}
	// Job version specific functions
	public void placeElement(Plot plotObj){
		// Marks the pump as not yet built; onConstructDone sets it back to true.
		baseElementDone = false;
		controllingPlot = plotObj;
		controllingPlot.elementType = this.elementType;
		baseSprite1.renderer.enabled = false;
		pumpAnim.renderer.enabled = false;
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		notAffordableIcon.renderer.enabled = false;
		// Occupie jobpoint
		jobTransforms[0].jobPoints[0].isOccupied = true;
	}
	public void prepareForConstruct(Plot plotObj){
		// Alpha 0 lets onConstructProgress fade these in from invisible.
		Color tmpColor = new Color(1.0f,1.0f,1.0f,0.0f);
		baseSprite1.renderer.material.color = tmpColor;
		baseSprite1.renderer.enabled = true;
		pumpAnim.renderer.material.color = tmpColor;
		pumpAnim.renderer.enabled = true;
		dropOnPlotSfx.Play();
		progressBarBg.renderer.material.SetTexture("_MainTex",iconConstruct);
		progressBar.setFrame(0);
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}
	public void onConstructStart(){
		constructParticle.Play();
	}
	public void onConstructDone(){
		controllingPlot.releaseAgents();
		controllingPlot.setJobProgress(0f);
		baseElementDone = true;
		Color tmpColor = new Color(1.0f,1.0f,1.0f,1.0f);
		baseSprite0.renderer.enabled = false;
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		progressBarBg.renderer.material.SetTexture("_MainTex",iconPump);
		constructParticle.Stop();
		constructDoneEffect.Play();
		// Free up first jobpoint and occupie others
		jobTransforms[0].jobPoints[0].isOccupied = false;
		// Construction occupies only point 0; the pump phase holds points 1 to 4 instead.
		jobTransforms[0].jobPoints[1].isOccupied = true;
		jobTransforms[0].jobPoints[2].isOccupied = true;
		jobTransforms[0].jobPoints[3].isOccupied = true;
		jobTransforms[0].jobPoints[4].isOccupied = true;

		baseSprite1.renderer.material.color = tmpColor;
		groundSprite.renderer.enabled = true;
		pumpAnim.renderer.material.color = tmpColor;
		progressBar.setFrame(0);
	}
	public void onConstructCancel(){
		controllingPlot.cancelActiveJob(true);
		// Cancelling refunds the costs through jobManager and reverts the crossfade to the bare
		// base at full alpha.
		controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo,controllingPlot);
		controllingPlot.releaseAgents();
		constructParticle.Stop();
		Color tmpColor0 = new Color(1.0f,1.0f,1.0f,0.0f);
		Color tmpColor1 = new Color(1.0f,1.0f,1.0f,1.0f);
		baseSprite1.renderer.material.color = tmpColor0;
		pumpAnim.renderer.material.color = tmpColor0;
		baseSprite0.renderer.material.color = tmpColor1;
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		cancelEffect.Play();
	}
	public void onConstructProgress(float progressPercent){
		updateProgBar(Mathf.RoundToInt(progressPercent));
		// Crossfade: at 40 percent the built sprites get alpha 0.4 and baseSprite0 gets 0.6, and
		// the bar shows frame 40.
		Color tmpColor0 = new Color(1.0f,1.0f,1.0f,(float)progressPercent/100f);
		baseSprite1.renderer.material.color = tmpColor0;
		pumpAnim.renderer.material.color = tmpColor0;
		Color tmpColor1 = new Color(1.0f,1.0f,1.0f,1f-tmpColor0.a);
		baseSprite0.renderer.material.color = tmpColor1;
	}
	
	public void prepareForPump(Plot plotObj){
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}
	public void onPumpStart(){
		// When affordable, the animation resumes from its current frame. Otherwise the next cost
		// is only computed locally, leaving the intervalCost field alone, to decide whether to
		// show the not-affordable icon.
		if(isAffordable){
			if(!pumpAnim.getIsPlaying()){
				pumpSfx.Play();
				pumpAnim.Play(pumpAnim.getFrame());
			}
		}else{
			OBLEVIOAgent[] agents = controllingPlot.getAgentsAtPlot();
			// The cost grows with the number of agents but never exceeds what is left. For
			// example, 5 per agent with 3 agents, jobCost 100 and jobProgress 90 gives 15, clamped
			// to 10.
			int intervalCost = Mathf.Clamp((intervalCostPerAgent * agents.Length),0,jobCost - jobProgress);
			int available = controllingPlot.levelManager.getResourceAmount(costType);
			if(intervalCost > available){
				notAffordableIcon.renderer.enabled = true;
			}
		}
	}
	public void onPumpDone(){
		isDone = true;
		OBLEVIOAgent[] tmpAgents = controllingPlot.getDelegatedAgents();
		for(int i=0; i<tmpAgents.Length; i++){
			// Agents are released 0.3 s apart: 0, 0.3 and 0.6 s for three agents.
			tmpAgents[i].releaseAgent(0.3f * i,true);
		}
		controllingPlot.cancelActiveJob(true);
		controllingPlot.setActiveState(false);
		uiFunction = "deselectAllPlots";
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		pumpDoneEffect.Play();
		pumpAnim.Stop();
		pumpSfx.Stop();
		// Deselects only when this plot is the selected one.
		if(controllingPlot.levelManager.getSelectedPlot() == controllingPlot){
			controllingPlot.levelManager.uiManager.deselectAllPlots();
		}
	}
	public void OnPumpProgress(){
		// Sets the plot's own job progress to zero on every tick, while this class advances
		// jobProgress by whole intervals.
		controllingPlot.setJobProgress(0f);
		OBLEVIOAgent[] tmpAgents = controllingPlot.getAgentsAtPlot();
		// With no agents left, the animation, sound and icon turn off even in the middle of an
		// interval.
		if(tmpAgents.Length <= 0 && pumpAnim.getIsPlaying()){
			pumpAnim.Stop();
			pumpSfx.Stop();
			notAffordableIcon.renderer.enabled = false;
		}
		if(!isPaused && !isDone){
			// Missing agents or missing resources send the job to checkRestartJob and return
			// early, so no time is counted until a new interval has been paid for.
			if(!isEnoughAgents || !isAffordable){
				checkRestartJob();
				return;
			}
			
			updateInterval();
		}
	}
	private void updateInterval(){
		if(boostManager.agentWorkBoostActive){
			// Uses Time.deltaTime, so it expects one call per frame; with a boost multiplier of 2,
			// the 2 s interval ends after 1 s.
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
			int intervalCost = Mathf.Clamp((intervalCostPerAgent * tmpAgents.Length),0,jobCost - jobProgress);
			int available = controllingPlot.levelManager.getResourceAmount(costType);
			if(intervalCost <= available){
				setIsAffordable();
				// The counter restarts at zero because the previous interval ended without a paid
				// follow-on.
				intervalCounter = 0f;
				startInterval(intervalCost);
			}
		}else{
			notAffordableIcon.renderer.enabled = false;
		}
	}
	private void startInterval(int useCost){
		controllingPlot.levelManager.removeResourceAmount(costType,useCost);
		intervalCost = useCost;
		// Spawns a copy of the rising text at the template's position showing the deducted amount,
		// for example "-10".
		RisingTextEffect effect = (RisingTextEffect)Instantiate(risingTextEffect,risingTextEffect.transform.position,Quaternion.identity);
		effect.setText("-" + useCost);
		effect.Play();
	}
	private void finishInterval(){
		jobProgress += intervalCost;
		// The integer percent truncates, so 2 of 3 gives 66. water0 fades inversely: 75 percent
		// leaves an alpha of 0.25.
		int progPercentage = (int)(((float)jobProgress/(float)jobCost) * 100f);
		updateProgBar(progPercentage);
		
		
		Color tmpColor = new Color(1.0f,1.0f,1.0f,1f - ((float)progPercentage/100f));
		water0.renderer.material.color = tmpColor;
		
		if(jobProgress >= this.jobCost){
			onPumpDone();
			return;
		}
		
		// Subtracting intervalTime instead of zeroing carries this frame's overshoot into the next
		// interval.
		intervalCounter -= intervalTime;
		OBLEVIOAgent[] tmpAgents = controllingPlot.getAgentsAtPlot();
		int nextInterval = Mathf.Clamp((intervalCostPerAgent * tmpAgents.Length),0,jobCost - jobProgress);
		int available = controllingPlot.levelManager.getResourceAmount(costType);
		// The next interval is paid at once if agents and resources both suffice. Otherwise the
		// flags set here make later ticks fall back to checkRestartJob.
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
		// Resumes from the current frame instead of restarting the animation.
		if(!pumpAnim.getIsPlaying()){
			pumpSfx.Play();
			pumpAnim.Play(pumpAnim.getFrame());
		}
		notAffordableIcon.renderer.enabled = false;
		isAffordable = true;
	}
	private void setIsNotAffordable(){
		if(pumpAnim.getIsPlaying()){
			pumpSfx.Stop();
			pumpAnim.Stop();
		}
		// Plays each time finishInterval cannot pay for the next interval.
		notAffordableSFX.Play();
		notAffordableIcon.renderer.enabled = true;
		isAffordable = false;
	}
	
	private void OnScenePause(bool state){
		isPaused = state;
	}
}
