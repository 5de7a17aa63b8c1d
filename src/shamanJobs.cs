/*
 * Runs a shaman plot that cooks boosts in a loop. A finished cook job spawns a Boost object.
 * Removing that boost refills a liquid gauge, which Update drains over boostTime, and requests the
 * next cook job. A plot that starts broken goes through prepareForRepair, onRepairProgress and
 * onRepairDone, which then starts cooking. An unbroken plot starts cooking once the level has
 * started and the plot is not blocked. isBroken, isFirstBoost and boostObjOnPlot decide which of
 * these paths run, and several methods reschedule themselves by string name through Invoke.
 */
using UnityEngine;

public class shamanJobs : JobPrefab
{	
	public GameObject baseSprite;
	public GameObject damagedSprite;
	public OBLEVIOAnimatedSprite idleAnim;
	public OBLEVIOAnimatedSprite cookAnim;
	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;
	public Animation progBarBounceAnim;
	public GameObject progressCookBarEdge;
	public GameObject progressCookBar;
	public GameObject iconBlocked;
	public ParticleSystem constructParticle;
	public OBLEVIOEffect constructDoneEffect;
	public OBLEVIOEffect cancelEffect;
	public BoostType boostType;
	public Boost boostPrefab;
	public Vector3 boostLocalPos;
	/// <summary>
	/// Y scale of the cook bar at 100 percent; onCookProgress scales it linearly, so 50 percent
	/// gives 0.3.
	/// </summary>
	private float progressCookBarFullY = 0.6f;
	/// <summary>
	/// Default drain time in seconds; scene load replaces it for the three agent boost types, and
	/// any other type keeps 15.
	/// </summary>
	private float boostTime = 15f;
	[HideInInspector]
	public bool boostObjOnPlot;
	
	public Animation smokeAnim;
	public Animation fireAnim;
	public OBLEVIOFadeEffect smokeFade;
	public OBLEVIOFadeEffect fireFade;
	public OBLEVIOFadeEffect liquidFade;
	public GameObject bottleFG;
	public GameObject bottleBG;
	public GameObject liquidTop;
	public GameObject liquidMiddle;
	public GameObject liquidBottom;
	private float fullScaleY;
	private float fullPosY;
	private float boostCounter = 0f;
	private bool boostActive;
	private bool isPaused;
	private bool isFirstBoost = true;
	
	private void OnNewSceneLoadedSubCall()
	{
		if(boostType == BoostType.agentMoveSpeed)
		{
			boostTime = controllingPlot.levelManager.boostManager.getAgentMoveBoostTime();
		}
		else if(boostType == BoostType.agentWorkSpeed)
		{
			boostTime = controllingPlot.levelManager.boostManager.getAgentWorkBoostTime();
		}
		else if(boostType == BoostType.agentSpeed)
		{
			boostTime = controllingPlot.levelManager.boostManager.getAgentSpeedBoostTime();
		}
		
		// Read before any drain changes them, so these hold the full-liquid scale and top position
		// that Update shrinks from.
		fullScaleY = liquidMiddle.transform.localScale.y;
		fullPosY = liquidTop.transform.localPosition.y;
		cookAnim.renderer.enabled = false;
		// An unbroken plot clears isFirstBoost here, so the shortened first cook in onCookStart
		// only happens on plots that start broken and are repaired.
		if(!isBroken)
		{
			isFirstBoost = false;
			liquidTop.renderer.enabled = false;
			liquidMiddle.renderer.enabled = false;
			liquidBottom.renderer.enabled = false;
			checkStartCookingOnLevelStart();
			playIdleAnim();
		}
		else
		{
			idleAnim.renderer.enabled = false;
		}
		// Each fade is started and immediately paused so that onCookStart and onCookDone only have
		// to pick a direction and Resume it.
		smokeAnim.Play();
		smokeFade.Play();
		smokeFade.Pause();
		fireAnim.Play();
		fireFade.Play();	
		fireFade.Pause();
		liquidFade.Play();
		liquidFade.Pause();
	}
	private void checkStartCookingOnLevelStart()
	{
		// Polls once a second until the level starts; if the plot is blocked at that moment
		// nothing is requested here and cooking waits for setBlockedIconVisible.
		if(controllingPlot.levelManager.getLevelStarted())
		{
			if(!controllingPlot.isBlocked)
			{
				controllingPlot.requestJob("shamanCook");
			}
		}
		else
		{
			Invoke("checkStartCookingOnLevelStart", 1f);	
		}
	}
	private void playIdleAnim()
	{
		// The loop ends by itself once the idle sprite is hidden, as onCookStart does, and
		// onCookDone restarts it.
		if(idleAnim.renderer.enabled)
		{
			idleAnim.Play(0);
			float nextPlay = Random.Range(4.5f, 6f);
			Invoke("playIdleAnim", nextPlay);
		}
	}
	private void OnScenePause(bool state)
	{
		isPaused = state;
		if(state)
		{
			smokeAnim.Stop();
			fireAnim.Stop();
		}
		else
		{
			smokeAnim.Play();
			fireAnim.Play();
		}
	}
	private void Update()
	{
		// While paused the drain timer does not advance, so a pause lengthens the boost's real
		// duration.
		if(isPaused){return;}
		if(boostActive)
		{
			boostCounter += Time.deltaTime;
			if(boostCounter >= boostTime)
			{
				liquidTop.renderer.enabled = false;
				liquidMiddle.renderer.enabled = false;
				liquidBottom.renderer.enabled = false;	
				boostActive = false;			
				boostCounter = 0f;
			}
			else
			{
				// Example: boostTime 15 and counter 6 give percent 0.4; with fullScaleY 2 the
				// middle scale becomes 1.2 and the top moves down by 0.8, the same amount the
				// scale lost.
				float percent = boostCounter/boostTime;
				float amt = (1f - percent) * fullScaleY;
				liquidMiddle.transform.localScale = new Vector3(liquidMiddle.transform.localScale.x, amt, liquidMiddle.transform.localScale.z);
				liquidTop.transform.localPosition = new Vector3(liquidTop.transform.localPosition.x, fullPosY - (fullScaleY - amt), liquidTop.transform.localPosition.z);
			}
		}
	}
	private void updateProgBar(float progressPercent)
	{
		progressBar.setFrame(Mathf.RoundToInt(progressPercent));
	}
	private void setBlockedIconVisible(bool state)
	{
		// A new cook is requested only when the blocked icon is visible and is being hidden, the
		// level has started, the plot is not broken and no job is active, so unblocking an idle
		// plot restarts cooking.
		if(!isBroken && iconBlocked.renderer.enabled && !state &&
				controllingPlot.levelManager.getLevelStarted() && !controllingPlot.getIsJobActive())
		{
			controllingPlot.requestJob("shamanCook");
		}
		if(iconBlocked != null)
		{
			iconBlocked.renderer.enabled = state;
		}
	}
	//Events--------------------------------------------
	public void placeElement(Plot plotObj)
	{
		baseElementDone = true;
        controllingPlot = plotObj;
        controllingPlot.elementType = elementType;
	}
	public void setBroken(Plot plotObj)
	{
		// An already bound plot is kept; the argument is only used when none is set yet.
		if(controllingPlot == null)
		{
			controllingPlot = plotObj;
		}
		baseElementDone = true;
		isBroken = true;
		idleAnim.renderer.enabled = false;
		bottleFG.renderer.enabled = false;
		bottleBG.renderer.enabled = false;
		liquidTop.renderer.enabled = false;
		liquidMiddle.renderer.enabled = false;
		liquidBottom.renderer.enabled = false;		
		baseSprite.renderer.enabled = false;
		damagedSprite.renderer.enabled = true;
		// The plot's UI action stays on the repair button until onRepairDone switches it back to
		// the shaman pane.
		uiFunction = "openShamanRepairBtn";
	}
	public void prepareForRepair(Plot plotObj)
	{
		controllingPlot = plotObj;
        controllingPlot.elementType = elementType;
		// Marked not done while the repair runs; onRepairDone sets it back to true.
		baseElementDone = false;
		Color newColor = new Color(1f,1f,1f,0f);
		baseSprite.renderer.enabled = true;
		baseSprite.renderer.material.color = newColor;
		// Only the bar frame reset depends on play mode; the rest of the setup runs in either
		// mode.
		if(Application.isPlaying){
			progressBar.setFrame(0);
		}
		controllingPlot.setJobProgress(0f);
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;	
	}
	public void onRepairStart()
	{
		if(constructParticle != null){
			constructParticle.Play();
		}
	}
	public void onRepairDone()
	{
		controllingPlot.setJobProgress(0f);
		controllingPlot.releaseAgents();
		bottleFG.renderer.enabled = true;
		bottleBG.renderer.enabled = true;
		baseElementDone = true;
		isBroken = false;
		Color newColor = new Color(1f,1f,1f,1f);
		baseSprite.renderer.material.color = newColor;
		damagedSprite.renderer.enabled = false;
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		uiFunction = "openShamanPane";
		if(constructParticle != null){
			constructParticle.Stop();
		}
		if(constructDoneEffect != null)
		{
			constructDoneEffect.Play();
		}
		//get again for free
		controllingPlot.requestJob("shamanCook");
	}
	public void onRepairCancel()
	{
		if(constructParticle != null){
			constructParticle.Stop();
		}
		cancelEffect.Play();
		controllingPlot.cancelActiveJob(true);
		controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
		controllingPlot.releaseAgents();
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		// Hiding the base sprite and restoring full damaged alpha undoes the cross-fade of
		// onRepairProgress.
		baseSprite.renderer.enabled = false;
		Color newColor = new Color(1f,1f,1f,1f);
		damagedSprite.renderer.material.color = newColor;
	}
	public void onRepairProgress(float progressPercent)
	{
		updateProgBar(progressPercent);
		Color newColor = new Color(1f,1f,1f,(progressPercent/100f));
		baseSprite.renderer.material.color = newColor;
		newColor = new Color(1f,1f,1f,(1f - newColor.a));
		damagedSprite.renderer.material.color = newColor;
	}
	public void onBoostRemoved()
	{
		// Starts the drain from zero with a full gauge, clears the flag that keeps the bar
		// bouncing and queues the next cook at once, so cooking runs while the boost drains.
		boostActive = true;
		liquidTop.renderer.enabled = true;
		liquidMiddle.renderer.enabled = true;
		liquidBottom.renderer.enabled = true;
		boostCounter = 0f;
		boostObjOnPlot = false;
		controllingPlot.setJobProgress(0f);
		controllingPlot.requestJob("shamanCook");
	}
	
	public void onCookStart()
	{
		if(isFirstBoost)
		{
			// Only on the first cook after a repair: the job time counter is set to 75 percent of
			// the active job's jobTime.
			controllingPlot.setJobTimeCounter(controllingPlot.activeJobInfo.jobTime * 0.75f);
			isFirstBoost = false;
		}
		progressCookBarEdge.renderer.enabled = true;
		progressCookBar.renderer.enabled = true;
		// The cook bar restarts from zero height on every cook.
		progressCookBar.transform.localScale = new Vector3(progressCookBar.transform.localScale.x, 0f, progressCookBar.transform.localScale.z);
		// All three fades use direction index 0 at cook start and 1 at cook done.
		smokeFade.setDirectionIndex(0);
		fireFade.setDirectionIndex(0);
		liquidFade.setDirectionIndex(0);
		smokeFade.Resume();
		fireFade.Resume();
		liquidFade.Resume();
		idleAnim.Stop();
		idleAnim.renderer.enabled = false;
		cookAnim.renderer.enabled = true;
		cookAnim.Play(0);
	}
	private void onCookProgress(float progressPercent)
	{
		progressCookBar.transform.localScale = new Vector3(progressCookBar.transform.localScale.x, 
				progressCookBarFullY * (progressPercent/100f),
				progressCookBar.transform.localScale.z);
	}
	
	public void onCookDone()
	{
		// Once the level is done the method returns before spawning a boost, leaving the cook
		// visuals as they are.
		if(controllingPlot.levelManager.uiManager.uiTimeManager.isLevelDone)
		{
			return;
		}
		// boostLocalPos is in this object's local space and is converted to a world position for
		// the spawn.
		Vector3 newPos = transform.TransformPoint(boostLocalPos);
		Boost newBoost = Instantiate(boostPrefab, newPos, Quaternion.identity) as Boost;
		newBoost.setupBoost(this, boostType);
		newBoost.Play();
		// Stays true until onBoostRemoved, which keeps playBarBounceAnim repeating meanwhile.
		boostObjOnPlot = true;
		
		smokeFade.setDirectionIndex(1);
		fireFade.setDirectionIndex(1);
		liquidFade.setDirectionIndex(1);
		smokeFade.Resume();
		fireFade.Resume();
		liquidFade.Resume();
		cookAnim.Stop();
		cookAnim.renderer.enabled = false;
		idleAnim.renderer.enabled = true;
		playIdleAnim();
		playBarBounceAnim();
	}
	private void playBarBounceAnim()
	{
		// Repeats every 3 seconds while a boost waits on the plot; after onBoostRemoved clears the
		// flag, the next scheduled call ends the loop.
		if(boostObjOnPlot)
		{
			progBarBounceAnim.Play();
			Invoke("playBarBounceAnim", 3f);
		}
	}
}
