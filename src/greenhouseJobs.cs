/*
 * Drives a greenhouse plot through construction, three upgrade levels, demolition and seed
 * harvesting, each with prepare, start, done and cancel handlers that the plot's job system calls.
 * Prepare handlers show the progress bar with that stage's icon. Most completion handlers hide the
 * bar, play an effect and release agents. Every cancel handler releases agents, reimburses costs
 * and cancels the active job. structureLevel decides which level model and upgrade-pad frame are
 * visible, and it sets how large the demolition refund is.
 */
using UnityEngine;

public class greenhouseJobs : JobPrefab
{
	//MODELS
	public GameObject spritePre; //the sprite/model for the pre construct stage
	public GameObject sprite0; //the sprite for level 0
	public GameObject sprite0Ground;
	public GameObject sprite1; //the sprite for level 1
	public GameObject sprite1Ground;
	public GameObject sprite2; //the sprite for level 2
	public GameObject sprite2Ground;
	public GameObject sprite3; //the sprite for level 3
	public GameObject sprite3Ground;

	//SFX
	public OBLEVIOAudioTransmitter dropOnPlotSfx;


	//ELEMENTS
	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;
	public GameObject sign;
	public OBLEVIOText signText;
	public OBLEVIOAnimatedSprite upgradePad;
	public ParticleSystem constructParticle;

	//EFFECT
	public OBLEVIOEffect constructDoneEffect;
	public OBLEVIOEffect upgradeDoneEffect;
	public OBLEVIOEffect seedsDoneEffect;

	public OBLEVIOAnimatedSprite seedsAnim;
	public OBLEVIOAudioTransmitter seedsSfx;
	public GameObject iconBlocked;
	
	//id textures for reward collect progress
	public Texture iconConstruct;
	public Texture IconUpgrade;
	public Texture iconSeeds;
	public Texture iconDemolish;
	
	public int[] seeds1PerLevel = new int[] { 50, 100, 200, 300 };
	public int[] seeds2PerLevel = new int[] { 100, 200, 400, 600 };
	public int[] seeds3PerLevel = new int[] { 200, 400, 800, 1200 };

	private void OnNewSceneLoadedSubCall()
	{
		//loading a save game
		if(controllingPlot.levelManager.isHappyActive)
		{
			sign.renderer.enabled = true;
			signText.renderer.enabled = true;
		}

		//store setups
		upgradePad.setFrame(structureLevel);
		
		// Recomputed on load so the happiness value and demolition refund match the restored
		// structureLevel.
		calculateBaseHappy();
		calculateReturnResourceAmount();
	}

	private void calculateReturnResourceAmount()
	{
		JobsHolder jobsHolder = new JobsHolder();
		string prefix = elementType.ToString();

		// The refund is half the first cost of the construct job plus half that of each upgrade
		// already built: construct 100 and Upgrade1 200 at level 1 give 50 + 100 = 150.
		demoResourceReturnAmount = Mathf.RoundToInt(jobsHolder.getJobInfo(prefix + "Construct").costAmounts[0] * 0.5f);

		for(int x = 1; x <= structureLevel; x++)
		{
			demoResourceReturnAmount += Mathf.RoundToInt(jobsHolder.getJobInfo(prefix + "Upgrade" + x.ToString()).costAmounts[0] * 0.5f);
		}
	}

	private void setBlockedIconVisible(bool state)
	{
		if (iconBlocked != null)
		{
			iconBlocked.renderer.enabled = state;
		}

		// While blocked the sign hides; when unblocked it reappears only if the base structure is
		// finished.
		if(controllingPlot.levelManager.isHappyActive)
		{
			if(state)
			{
				sign.renderer.enabled = false;
				signText.renderer.enabled = false;
			}
			else if(baseElementDone)
			{
				sign.renderer.enabled = true;
				signText.renderer.enabled = true;
			}
		}
	}

	private void OnSetFinalHappy()
	{
		string text = getFinalHappy().ToString();
		// The sign shows only the magnitude: -25 is displayed as "25".
		if(getFinalHappy() < 0)
		{
			text = text.Remove(0, 1);
		}
		signText.setText(text);
	}

	//checking happyness for plot
	public void calculateBaseHappy()
	{
		// A greenhouse's base happiness is a fixed -25 at every structure level.
		setBaseHappy(-25);
	}

	private void updateProgBar(float progressPercent)
	{
		progressBar.setFrame(Mathf.RoundToInt(progressPercent));

	}
	#region PLACING PLOTS/ELEMENTS
	public void prepareForConstruct(Plot plotObj)
	{
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;

		baseElementDone = false;

		// The finished base models start fully transparent and fade in through
		// onConstructProgress.
		Color tempColor = new Color(1,1,1,0.0f);

		if (Application.isPlaying)
		{
			sprite0Ground.renderer.material.color = tempColor;
			sprite0.renderer.material.color = tempColor;
			
			spritePre.renderer.enabled = true;
			
			progressBarBg.renderer.enabled = true;
			progressBar.renderer.enabled = true;
			
			dropOnPlotSfx.Play();

			progressBarBg.renderer.material.SetTexture("_MainTex", iconConstruct);
			progressBar.setFrame(0);
		}
		// Sign and upgrade pad stay hidden until onConstructDone shows them.
		sign.renderer.enabled = false;
		signText.renderer.enabled = false;

		upgradePad.renderer.enabled = false;
	}
	#endregion

	#region JOB START/END
	public void onConstructStart()
	{
		//play construct effect
		if (constructParticle != null)
		{
			constructParticle.Play();
		}
	}

	public void onConstructDone()
	{
		if (Application.isPlaying)
		{
			addDemoResourcesForReturn(0.5f);
		}

		controllingPlot.releaseAgents();

		baseElementDone = true;

		// Base models become fully opaque, whatever alpha the last progress call left them at.
		Color tempColor = new Color(1,1,1,1.0f);

		spritePre.renderer.enabled = false;
		
		if(Application.isPlaying && controllingPlot.levelManager.isHappyActive)
		{
			sign.renderer.enabled = true;
			signText.renderer.enabled = true;
		}

		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		upgradePad.renderer.enabled = true;

		if (constructParticle != null && Application.isPlaying)
		{
			constructParticle.Stop();
		}

		//play effects
		if (constructDoneEffect != null && Application.isPlaying)
		{
			constructDoneEffect.Play();
		}

		//calculate store points contriution from happyness
		if (Application.isPlaying)
		{
			calculateBaseHappy();
			// Runs after calculateBaseHappy so this plot's new base value is already set.
			controllingPlot.levelManager.calculateHappy();
			sprite0Ground.renderer.material.color = tempColor;
			sprite0.renderer.material.color = tempColor;
		}
	}

	public void onConstructCancel()
	{
		if (constructParticle != null)
		{
			constructParticle.Stop();
		}

		controllingPlot.cancelActiveJob(true);

		// Cancelling construction refunds the cost and hands the plot back to the plotEmptyDemo
		// job.
		controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);

		controllingPlot.releaseAgents();

		controllingPlot.jobManager.requestJob("plotEmptyDemo", controllingPlot);
	}

	public void onConstructProgress(float progressPercent)
	{
		updateProgBar(progressPercent);

		// Cross-fade: at 40 percent the base models are at alpha 0.4 and the pre-construct model
		// at 0.6.
		Color tempColor = new Color(1,1,1, progressPercent / 100.0f);

		//alpha of base plot model
		sprite0.renderer.material.color = tempColor;
		sprite0Ground.renderer.material.color = tempColor;

		//alpha of construct plot model
		tempColor = new Color(1,1,1, 1.0f - tempColor.a);
		spritePre.renderer.material.color = tempColor;
	}
	
	public void prepareForUpgrade(Plot plotObj)
	{
		// Keeps an existing controlling plot; plotObj is used only when none is set.
		if(controllingPlot == null)
		{
			controllingPlot = plotObj;
		}

		if (Application.isPlaying)
		{
			progressBarBg.renderer.material.SetTexture("_MainTex", IconUpgrade);
			progressBar.setFrame(0);
		}

		controllingPlot.setJobProgress(0.0f);
		
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}

	public void onUpgradeStart()
	{
		if (constructParticle != null)
		{
			constructParticle.Play();
		}
	}

	private void onUpgradeDone(int structureLevel)
	{
		if (Application.isPlaying)
		{
			addDemoResourcesForReturn(0.5f);
		}

		baseElementDone = true;
	
		// The upgrade pad's frame index equals the new structure level.
		upgradePad.setFrame(structureLevel);
		
		upgradeDoneEffect.Play();
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		
		if (constructParticle != null && Application.isPlaying)
		{
			constructParticle.Stop();
		}
		
		controllingPlot.releaseAgents();
	}

	public void onUpgrade1Done()
	{		
		// Each level's handler hides every lower level's models and shows its own before recording
		// the level.
		sprite0.renderer.enabled = false;
		sprite0Ground.renderer.enabled = false;
		sprite1.renderer.enabled = true;
		sprite1Ground.renderer.enabled = true;

		structureLevel = 1;

		onUpgradeDone(structureLevel);
	}

	public void onUpgrade2Done()
	{
		sprite0.renderer.enabled = false;
		sprite0Ground.renderer.enabled = false;
		sprite1.renderer.enabled = false;
		sprite1Ground.renderer.enabled = false;
		sprite2.renderer.enabled = true;
		sprite2Ground.renderer.enabled = true;

		structureLevel = 2;
				
		onUpgradeDone(structureLevel);
	}

	public void onUpgrade3Done()
	{
		sprite0.renderer.enabled = false;
		sprite0Ground.renderer.enabled = false;
		sprite1.renderer.enabled = false;
		sprite1Ground.renderer.enabled = false;
		sprite2.renderer.enabled = false;
		sprite2Ground.renderer.enabled = false;
		sprite3.renderer.enabled = true;
		sprite3Ground.renderer.enabled = true;
		
		structureLevel = 3;
		
		onUpgradeDone(structureLevel);
	}

	public void onUpgradeCancel()
	{
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		controllingPlot.releaseAgents();
		
		if (constructParticle != null)
		{
			constructParticle.Stop();
		}

		controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);

		controllingPlot.cancelActiveJob(true);
	}


	//DEMO
	public void prepareForDemo(Plot plotObj)
	{
		if(controllingPlot == null)
		{
			controllingPlot = plotObj;
		}
		
		if (Application.isPlaying)
		{
			progressBarBg.renderer.material.SetTexture("_MainTex", iconDemolish);
			progressBar.setFrame(0);
		}
		
		controllingPlot.setJobProgress(0.0f);

		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}
		
	public void onDemoStart()
	{
		if (constructParticle != null)
		{
			constructParticle.Play();
		}
	}

	public void onDemoDone()
	{
		if (constructParticle != null)
		{
			constructParticle.Stop();
		}

		// Demolition pays out the returnable resources, then hands the plot to the plotEmptyDemo
		// job.
		giveReturnableResourcesToAgents(true);

		controllingPlot.jobManager.requestJob("plotEmptyDemo", controllingPlot);
	}

	public void onDemoCancel()
	{
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		
		controllingPlot.releaseAgents();
		
		if (constructParticle != null)
		{
			constructParticle.Stop();
		}

		controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo);

		controllingPlot.cancelActiveJob(true);
	}

	//SEEDS FOR STORE
	public void prepareForSeeds(Plot plotObj)
	{
		progressBarBg.renderer.material.SetTexture("_MainTex", iconSeeds);
		progressBar.setFrame(0);

		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;

		controllingPlot.setJobProgress(0.0f);
		progressBar.setFrame(0);
	}

	public void onSeedsStart()
	{
		// Resumes the seeds animation from its current frame rather than from the start.
		seedsAnim.Play (seedsAnim.getFrame());
		seedsSfx.Play ();
	}

	public void onSeedsCancel()
	{
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		seedsAnim.Stop ();
		seedsSfx.Stop ();

		controllingPlot.releaseAgents();

		controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
		
		controllingPlot.cancelActiveJob(true);

		// Frees both job points of the first job transform so agents can take them again.
		jobTransforms[0].jobPoints[0].isOccupied = false;
		jobTransforms[0].jobPoints[1].isOccupied = false;
	}

	public void onSeedsDone()
	{
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		controllingPlot.setJobProgress(0.0f);

		seedsAnim.Stop ();
		seedsSfx.Stop ();
		seedsDoneEffect.Play();
		
		// Agents are captured before releaseAgents runs; only the first of them receives the
		// harvest.
		OBLEVIOAgent[] seeders = controllingPlot.getAgentsAtPlot();
		controllingPlot.releaseAgents(false, false); //release agents without unanchoring them 
		seeders[0].isCarryingResource = true;
		seeders[0].resourceCarrying = ResourceType.seeds;
		// Integer division: a first cost of 250 gives 50 seeds, and 254 gives 50 as well.
		seeders[0].resourceCarryAmount = controllingPlot.activeJobInfo.costAmounts[0] / 5;	//default = 50

		//update trophy completion progress
		Global.trophyManager.updateSeedsProgress(seeders[0].resourceCarryAmount);

		jobTransforms[0].jobPoints[0].isOccupied = false;
		jobTransforms[0].jobPoints[1].isOccupied = false;
	}
	#endregion
}
