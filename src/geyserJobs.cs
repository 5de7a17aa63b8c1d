/*
 * Runs a geyser construction job as a chain of timed, prepaid work intervals, and separately plays
 * a decorative spray after random delays. startInterval charges an interval's resources up front.
 * Once intervalTime seconds of possibly boosted work have built up, finishInterval adds that
 * charge to jobProgress, advances the progress bar and sprite frames, and then starts the next
 * interval or stalls for lack of agents or resources. OnConstructProgress advances the interval
 * clock by Time.deltaTime on each call and, while stalled, retries through checkRestartJob.
 * prepareForConstruct must run before progress starts so progressPerFrame is set.
 */
using UnityEngine;

public class geyserJobs : JobPrefab
{
	#region VARIABLES

	public GameObject[] spriteFrames;

	/// <summary>
	/// Job cost covered by one sprite frame; set in prepareForConstruct.
	/// </summary>
	private int progressPerFrame;

	public ResourceType costType;
	public int intervalCostPerAgent;
	
	private float intervalTime = 2.0f; //time length of each progress interval
	private float intervalCounter = 0.0f;
	/// <summary>
	/// Resources paid for the running interval; finishInterval adds this amount to jobProgress.
	/// </summary>
	private int intervalCost = 0;
	public RisingTextEffect risingTextEffect;
	
	[HideInInspector]
	public bool isDone = false;

	private bool isAffordable = true;
	/// <summary>
	/// Starts false, so the first OnConstructProgress call goes through checkRestartJob, which
	/// charges and starts the first interval.
	/// </summary>
	private bool isEnoughAgents;

	public GameObject iconBlocked;
	public GameObject notAffordableIcon;
	public OBLEVIOAudioTransmitter notAffordableSFX;
	public ParticleSystem constructParticle;

	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;
	public OBLEVIOEffect constructDoneEffect;

	private bool isPaused = false;

	private BoostManager boostManager;

	private float sprayIntervalTime = 5.0f;

	public OBLEVIOAudioTransmitter spraySFX;
	public Animation sprayAnim;
	public GameObject spraySprite;
	private float sprayCounter;
	public ParticleSystem spray1Particle;
	public ParticleSystem spray2Particle;

	#endregion

	#region INIT

	private void OnNewSceneLoadedSubCall()
	{
		progressBar.setFrame(0);

		boostManager = controllingPlot.levelManager.boostManager;

		// Each geyser gets its own random first delay between 0 and 15 seconds.
		sprayIntervalTime = Random.Range(0f, 15f);

		spraySprite.renderer.enabled = false;
	}

	private void setBlockedIconVisible(bool state)
	{
		if (iconBlocked != null)
		{
		iconBlocked.renderer.enabled = state;
		}
	}

	private void updateProgBar(float progressPercent)
	{
		progressBar.setFrame(Mathf.RoundToInt(progressPercent));
	}
	#endregion

	#region UPDATING
	private void Update()
	{
		if(isPaused)
		{
			return;
		}

		// The timer only runs while the spray animation is idle, so each delay is counted from the
		// end of the previous spray.
		if(!sprayAnim.isPlaying)
		{
			sprayCounter += Time.deltaTime;

			if(sprayCounter >= sprayIntervalTime)
			{
				sprayCounter = 0.0f;
			
				sprayAnim.Play();
				spraySFX.Play();

				spray1Particle.Play();
				spray2Particle.Play();

				sprayIntervalTime = Random.Range(0f, 15f);
			}
		}
	}


	#endregion
	#region PLACING PLOTS/ELEMENTS
	
	public void placeElement(Plot plotObj)
	{
		baseElementDone = true;
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;

		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		
		notAffordableIcon.renderer.enabled = false;

		if(Application.isPlaying)
		{
			progressBar.setFrame (0);
		}
	}

	#endregion

	#region JOB START/END
	public void prepareForConstruct(Plot plotObj)
	{
		// Integer division: a jobCost of 100 with 5 frames gives 25, so frames 0 to 4 match
		// progress 0, 25, 50, 75 and 100.
		progressPerFrame = jobCost / (spriteFrames.Length - 1);

		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}
	
	public void onConstructStart()
	{
		// Only acts after an interval found the job unaffordable: agents go idle, and the icon
		// shows if the current cost still exceeds the stock.
		if(!isAffordable)
		{
			controllingPlot.setAgentsAtPlotToIdleAnim();

			OBLEVIOAgent[] agents = controllingPlot.getAgentsAtPlot();
			int cost = Mathf.Clamp(intervalCostPerAgent * agents.Length, 0, jobCost - jobProgress);
			
			if (cost > controllingPlot.levelManager.getResourceAmount (costType))
			{
				notAffordableIcon.renderer.enabled = true;
				constructParticle.Stop ();
			}
		}
	}

	public void onConstructDone()
	{
		isDone = true;
		
		controllingPlot.releaseAgents();
		controllingPlot.cancelActiveJob(true);
		controllingPlot.setActiveState(false);	//deactivate the plot

		constructParticle.Stop();

		uiFunction = "deselectAllPlots";

		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		constructDoneEffect.Play();

		//set selected plot to finished geyser (to update job card)
		if(controllingPlot.levelManager.getSelectedPlot() == controllingPlot)
		{
			controllingPlot.levelManager.setSelectedPlot(controllingPlot);
		}
	}

	public void OnConstructProgress()
	{
		// Keeps the plot's own job progress at zero; this job tracks progress in jobProgress and
		// its own bar.
		controllingPlot.setJobProgress(0.0f);

		OBLEVIOAgent[] agents = controllingPlot.getAgentsAtPlot();

		if(agents.Length <= 0)
		{
			notAffordableIcon.renderer.enabled = false;
			constructParticle.Stop ();
		}
		//check if is paused
		if(isPaused || isDone)
		{
			return;
		}

		//check if enough agents and affordable, else pause construction
		if(!isEnoughAgents || !isAffordable)
		{
				// Retried on every call until agents are present and the interval cost is
				// affordable.
				checkRestartJob();

			return;
		}

	//update interval
		updateInterval();
	}

	private void updateInterval()
	{
		if(boostManager.agentWorkBoostActive)
		{
			// With a multiplier of 2, a 2 second interval completes after 1 second of real time.
			intervalCounter += Time.deltaTime * boostManager.getWorkBoostMult();
		}
		else
		{
			intervalCounter += Time.deltaTime;
		}

		if(intervalCounter >= intervalTime)
		{
			finishInterval();
		}
	}

	private void checkRestartJob()
	{
		OBLEVIOAgent[] agents = controllingPlot.getAgentsAtPlot();
		if(agents != null && agents.Length > 0)
		{
			isEnoughAgents = true;

			// Cost scales with agent count but never exceeds the remaining work: 10 per agent with
			// 3 agents is 30, cut to 20 if only 20 remains.
			int cost = Mathf.Clamp(intervalCostPerAgent * agents.Length, 0, jobCost - jobProgress);

			if(cost <= controllingPlot.levelManager.getResourceAmount(costType))
			{			
				setIsAffordable();

				intervalCounter = 0.0f;
				startInterval(cost);
			}
		}			
		else
		{
			notAffordableIcon.renderer.enabled = false;
		}
	}

	private void startInterval(int useCost)
	{
		if(!constructParticle.isPlaying)
		{
			constructParticle.Play();
		}

		// Resources are taken when an interval starts, not when it ends.
		controllingPlot.levelManager.removeResourceAmount(costType, useCost);
		intervalCost = useCost;

		//instantiate rising text
		RisingTextEffect riseText = (RisingTextEffect)Instantiate(risingTextEffect, risingTextEffect.transform.position, Quaternion.identity);
		riseText.Play();
		riseText.setText("-" + useCost);
	}

	private void finishInterval()
	{
		jobProgress += intervalCost;

		// jobProgress 50 of jobCost 200 gives 25, the bar frame shown.
		int percent = (int)(((float)jobProgress / (float)jobCost) * 100.0f);
		updateProgBar(percent);

		// Shows the sprite frame for the current progress and hides the one just before it.
		int frame = jobProgress / progressPerFrame;
		spriteFrames[frame].renderer.enabled = true;
		if(frame > 0)
		{
			spriteFrames[frame - 1].renderer.enabled = false;
		}

		//check if job is done
		if(jobProgress >= jobCost)
		{
			onConstructDone();

			return;
		}

		// Subtracting rather than resetting carries any overrun time into the next interval.
		intervalCounter -= intervalTime;

		//check if enough agents
		OBLEVIOAgent[] agents = controllingPlot.getAgentsAtPlot();
		int finalCost = Mathf.Clamp(intervalCostPerAgent * agents.Length, 0, jobCost - jobProgress);

		//check if enough resources
		if(finalCost <= controllingPlot.levelManager.getResourceAmount(costType))
		{
			if (agents.Length > 0)
			{
				startInterval(finalCost);
			}
			else
			{
				// No agents left: the next OnConstructProgress call goes to checkRestartJob
				// instead of counting time.
				isEnoughAgents = false;
			}
		}
		else //cant afford
		{
			// Stalls the job until checkRestartJob finds the cost affordable again.
			setIsNotAffordable();
		}
	}

	private void setIsAffordable()
	{
		controllingPlot.setAgentsAtPlotToActiveJobAnim();

		notAffordableIcon.renderer.enabled = false;

		isAffordable = true;
	}

	private void setIsNotAffordable()
	{
		//agent stuff
		controllingPlot.setAgentsAtPlotToIdleAnim();

		//sfx
		notAffordableSFX.Play();

		notAffordableIcon.renderer.enabled = true;
		

		constructParticle.Stop();
		isAffordable = false;
	}

	#endregion

	private void OnScenePause(bool state)
	{
		// While paused, Update skips the spray timer and OnConstructProgress stops counting.
		isPaused = state;
	}
}
