/*
 * Runs a trader plot through a repeating two-job trade cycle. A create-trade job fills a vertical
 * bar and sets tradeReady. A do-trade job then shows the round progress bar. When it is done, the
 * first agent at the plot is loaded with tradeToAmount of tradeToResourceType and the next
 * create-trade job is requested. A plot that starts broken first goes through the repair calls;
 * finishing the repair swaps the bar background to the trade icon and starts the cycle. tradeReady
 * gates the bounce loop, and the idle, bounce and start-check loops reschedule themselves by name
 * through Invoke.
 */
using UnityEngine;

public class traderJobs : JobPrefab
{	
	public GameObject baseSprite;
	public GameObject damagedSprite;
	public OBLEVIOAnimatedSprite idleAnim;
	public OBLEVIOAnimatedSprite tradeAnim;
	public OBLEVIOAnimatedSprite createTradeAnim;
	public OBLEVIOAudioTransmitter tradeLoopSFX;
	public OBLEVIOAudioTransmitter tradeOtherSFX;
	public AudioClip tradeReadyClip;
	public AudioClip tradeDoneClip;
	public Animation progBarBounceAnim;
	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;
	public GameObject createTradeBarEdge;
	public GameObject createTradeBar;
	public GameObject iconBlocked;
	public Texture iconTradeTex;
	public ParticleSystem constructParticle;
	public OBLEVIOEffect constructDoneEffect;
	public OBLEVIOEffect cancelEffect;
	public ResourceType tradeToResourceType;
	public ResourceType tradeForResourceType;
	public int tradeToAmount;
	public int tradeForAmount;
	/// <summary>
	/// Y scale of the create-trade bar at 100 percent; 25 percent progress gives 0.15.
	/// </summary>
	private float createTradeBarFullY = 0.6f;
	[HideInInspector]
	public bool tradeReady;
	/// <summary>
	/// Cleared at scene load for unbroken plots, so only a plot repaired after starting broken gets
	/// the first-trade timing.
	/// </summary>
	private bool isFirstTrade = true;
	
	private void OnNewSceneLoadedSubCall()
	{
		if(!isBroken)
		{
			isFirstTrade = false;
			checkStartCreateTradeOnLevelStart();
			playIdleAnim();
		}
		else
		{
			idleAnim.renderer.enabled = false;
		}
	}
	private void checkStartCreateTradeOnLevelStart()
	{
		if(controllingPlot.levelManager.getLevelStarted())
		{
			if(!controllingPlot.isBlocked)
			{
				controllingPlot.requestJob("traderCreateTrade");
			}
		}
		else
		{
			// A plot blocked before the level starts stops polling here; its first trade then
			// waits for setBlockedIconVisible to hide the blocked icon.
			if(controllingPlot.isBlocked)
			{
				return;
			}
			else
			{
				Invoke("checkStartCreateTradeOnLevelStart", 1f);
			}
		}
	}
	private void playIdleAnim()
	{
		if(idleAnim.renderer.enabled)
		{
			idleAnim.Play(0);
			float nextPlay = Random.Range(3f, 5f);
			Invoke("playIdleAnim", nextPlay);
		}
	}
	private void updateProgBar(float progressPercent)
	{
		progressBar.setFrame(Mathf.RoundToInt(progressPercent));
	}
	private void setBlockedIconVisible(bool state)
	{
		//hack to make resume createTrade job after plot block removed
		if(!isBroken && iconBlocked.renderer.enabled && !state &&
				controllingPlot.levelManager.getLevelStarted() && !controllingPlot.getIsJobActive())
		{
			controllingPlot.requestJob("traderCreateTrade");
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
		if(controllingPlot == null)
		{
			controllingPlot = plotObj;
		}
		baseElementDone = true;
		isBroken = true;
		idleAnim.renderer.enabled = false;
		baseSprite.renderer.enabled = false;
		damagedSprite.renderer.enabled = true;
		uiFunction = "openTraderRepairBtn";
	}
	public void prepareForRepair(Plot plotObj)
	{
		controllingPlot = plotObj;
        controllingPlot.elementType = elementType;
		baseElementDone = false;
		Color newColor = new Color(1f,1f,1f,0f);
		baseSprite.renderer.enabled = true;
		baseSprite.renderer.material.color = newColor;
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
		baseElementDone = true;
		isBroken = false;
		Color newColor = new Color(1f,1f,1f,1f);
		baseSprite.renderer.material.color = newColor;
		damagedSprite.renderer.enabled = false;
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		// The repair progress bar is reused for trading by swapping its main texture to the trade
		// icon.
		progressBarBg.renderer.material.SetTexture("_MainTex", iconTradeTex);
		uiFunction = "openTraderPane";
		if(constructParticle != null){
			constructParticle.Stop();
		}
		if(constructDoneEffect != null)
		{
			constructDoneEffect.Play();
		}
		//get again for free
		controllingPlot.requestJob("traderCreateTrade");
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
	
	private void onCreateTradeStart()
	{
		if(isFirstTrade)
		{
			// On the first trade after a repair, the counter is set to the full jobTime of the
			// active job.
			controllingPlot.setJobTimeCounter(controllingPlot.activeJobInfo.jobTime * 1f);
			isFirstTrade = false;
		}
		idleAnim.Stop();
		idleAnim.renderer.enabled = false;
		createTradeAnim.renderer.enabled = true;
		createTradeAnim.Play(0);
		createTradeBarEdge.renderer.enabled = true;
		createTradeBar.renderer.enabled = true;
		createTradeBar.transform.localScale = new Vector3(createTradeBar.transform.localScale.x, 0f, createTradeBar.transform.localScale.z);
		// Clearing tradeReady makes the bounce loop stop at its next call.
		tradeReady = false;
	}
	private void onCreateTradeDone()
	{
		tradeReady = true;
		// The ready clip is played once, not looped.
		tradeOtherSFX.PlayClip(tradeReadyClip, false);
		createTradeAnim.Stop();
		createTradeAnim.renderer.enabled = false;
		idleAnim.renderer.enabled = true;
		playIdleAnim();
		playBarBounceAnim();
	}
	private void playBarBounceAnim()
	{
		if(tradeReady)
		{
			progBarBounceAnim.Play();
			// Repeats every 4 seconds for as long as tradeReady holds.
			Invoke("playBarBounceAnim", 4f);
		}
	}
	private void onCreateTradeProgress(float progressPercent)
	{
		createTradeBar.transform.localScale = new Vector3(createTradeBar.transform.localScale.x, 
				createTradeBarFullY * (progressPercent/100f),
				createTradeBar.transform.localScale.z);
	}
	
	
	
	private void prepareDoTrade()
	{
		// The frame reset only runs in play mode, as in prepareForRepair.
		if(Application.isPlaying){
			progressBar.setFrame(0);
		}
		controllingPlot.setJobProgress(0f);
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
		// The create-trade bar is hidden while the trade runs; onDoTradeCancel shows it again.
		createTradeBarEdge.renderer.enabled = false;
		createTradeBar.renderer.enabled = false;
	}
	
	private void onDoTradeStart()
	{
		idleAnim.Stop();
		idleAnim.renderer.enabled = false;
		tradeAnim.renderer.enabled = true;
		tradeAnim.Play(0);
		tradeLoopSFX.Play();
	}
	private void onDoTradeCancel()
	{
		// Cancel refunds costs, releases agents and restores the idle and create-trade visuals;
		// tradeReady is left set, so the ready trade stays available.
		controllingPlot.cancelActiveJob(true);
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
		controllingPlot.releaseAgents();
		tradeAnim.Stop();
		tradeAnim.renderer.enabled = false;
		idleAnim.renderer.enabled = true;
		playIdleAnim();
		createTradeBarEdge.renderer.enabled = true;
		createTradeBar.renderer.enabled = true;
		tradeLoopSFX.Stop();
	}
	private void onDoTradeDone()
	{
		// Counts completed trades on the level manager.
		controllingPlot.levelManager.tradesMadeCount++;
		tradeReady = false;
		tradeLoopSFX.Stop();
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		controllingPlot.setJobProgress(0f);
		// Agents are read before releaseAgents so the array still holds the trading agents; index
		// 0 requires at least one, and only that first agent receives the traded resource.
		OBLEVIOAgent[] tradeAgents = controllingPlot.getAgentsAtPlot();
		controllingPlot.releaseAgents(false, false);
		tradeAgents[0].isCarryingResource = true;
		tradeAgents[0].resourceCarrying = tradeToResourceType;
		tradeAgents[0].resourceCarryAmount = tradeToAmount;
		//create trade again
		controllingPlot.requestJob("traderCreateTrade");
		tradeAnim.Stop();
		tradeAnim.renderer.enabled = false;
	}
}
