/*
 * Handles a hunters lodge on a plot: construction with a cross-fade, demolition, and hiring
 * hunters one at a time. Construct and demolish follow the same pattern of prepare, start,
 * progress, done and cancel handlers. Each finished hire spawns a hunter through the level
 * manager, links it back to this lodge and appends it to hunterAgents. hunterCountText shows idle
 * hunters against the total and is refreshed after construction and after each hire.
 */
using UnityEngine;

public class huntersLodgeJobs : JobPrefab {

    // game objects
	public GameObject spritePreBuild;
	public GameObject spriteDone;
	public GameObject spriteGround;

	public OBLEVIOAudioTransmitter dropOnPlotSfx;

	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;

	public OBLEVIOEffect constructEffect;
	public OBLEVIOEffect constructDoneEffect;
	public OBLEVIOEffect demoEffect;
	
	public GameObject iconBlocked;
	public Texture iconConstruct;
	public Texture iconDemolish;
	public Texture iconHire;

	// agent positions
	public Transform agentHomePos0;
	public Transform agentHomePos1;

	// arrays
	Hunter[] hunterAgents;
	
	// rising text
	public OBLEVIOText hunterCountText;
	public OBLEVIOEffect risingTextEffect;

	#region //// private & support funcs ////

	/// <summary>
	/// Only the demolish refund is restored after a scene load.
	/// </summary>
	void OnNewSceneLoadedSubCall () {
		calculateReturnResourceAmount();
	}
	
	/// <summary>
	/// The refund is half the construct job's first cost, so 150 gives 75; a lodge has no upgrade
	/// levels to add.
	/// </summary>
	void calculateReturnResourceAmount () {
		// we always return 50% so just calculate by hand
		JobsHolder jobsHolderObject = new JobsHolder();
		string elementName = elementType.ToString();
		demoResourceReturnAmount = Mathf.RoundToInt( jobsHolderObject.getJobInfo( elementName + "Construct" ).costAmounts[0] * 0.5f );
	}
	
	void setBlockedIconVisible (bool state){
		if( iconBlocked != null ) {
			iconBlocked.renderer.enabled = state;
		}
	}

	void updateProgBar (float progressPercent) {
		progressBar.setFrame( Mathf.RoundToInt( progressPercent ) );
	}

	#endregion //// end private & support funcs ////

	#region ////// construct (0) //////

	/// <summary>
	/// Binds the plot, copies the element type and hides the hunter label. In play mode it also
	/// makes the finished and ground sprites transparent so onConstructProgress can fade them in.
	/// </summary>
	public void prepareForConstruct ( Plot plotObj ) {
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;
		
		baseElementDone = false;
		
		Color tempColor = new Color(1f,1f,1f,0f);
		
		hunterCountText.renderer.enabled = false;

		// SOUND
		if( Application.isPlaying ) {
			spriteDone.renderer.material.color = tempColor;
			spriteGround.renderer.material.color = tempColor;

			progressBarBg.renderer.enabled = true;
			progressBar.renderer.enabled = true;
			
			dropOnPlotSfx.Play();
			
			progressBarBg.renderer.material.SetTexture( "_MainTex", iconConstruct );
			progressBar.setFrame( 0 );
		}
	}

	public void onConstructStart () {
		if( constructEffect != null ) {
			constructEffect.Play();
		}
	}
	
	/// <summary>
	/// Credits half the construct job to the refund, frees the agents, and shows the label, which
	/// reads 0/0 while no hunters exist.
	/// </summary>
	public void onConstructDone () {
		if( Application.isPlaying ) {
			addDemoResourcesForReturn( 0.5f );
		}
		
		controllingPlot.releaseAgents();
		baseElementDone = true;
		
		Color tempColor = new Color(1f,1f,1f,1f);
		spritePreBuild.renderer.enabled = false;

		hunterCountText.renderer.enabled = true;
		
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		
		if( constructEffect != null && Application.isPlaying ) {
			constructEffect.Stop();
		}
		if( constructDoneEffect != null && Application.isPlaying ) {
			constructDoneEffect.Play();
		}
		
		if( Application.isPlaying ) {
			spriteDone.renderer.material.color = tempColor;
			spriteGround.renderer.material.color = tempColor;
		}

		updateHunterCountText();
	}
	
	/// <summary>
	/// Stops the effect, then cancels the job, reimburses costs, frees agents and requests
	/// plotEmptyDemo on the plot, in that order.
	/// </summary>
	public void onConstructCancel () {
		if( constructEffect != null ) {
			constructEffect.Stop();
		}
		controllingPlot.cancelActiveJob(true);
		controllingPlot.jobManager.reimburseCosts( controllingPlot.activeJobInfo, controllingPlot );
		controllingPlot.releaseAgents();
		controllingPlot.jobManager.requestJob( "plotEmptyDemo", controllingPlot );
	}
	
	/// <summary>
	/// At 40 percent the finished and ground sprites reach alpha 0.4 and the pre-build sprite
	/// reaches 0.6.
	/// </summary>
	public void onConstructProgress (float progressPercent) {
		updateProgBar( progressPercent );
		
		Color tempColor = new Color(1f,1f,1f, (progressPercent/100f) );					// sprite0 colour/alpha
		spriteDone.renderer.material.color = tempColor;
		spriteGround.renderer.material.color = tempColor;
		tempColor = new Color(1f,1f,1f, (1f-tempColor.a) );	// spritePre colour/alpha
		spritePreBuild.renderer.material.color = tempColor;
	}

	#endregion ////// end construct (0) //////

	#region ////// demo (98) //////
	
	public void prepareForDemo ( Plot plotObj ) {
		if( controllingPlot == null ) {
			controllingPlot = plotObj;
		}

		if( Application.isPlaying ) {
			progressBarBg.renderer.material.SetTexture( "_MainTex", iconDemolish );
			progressBar.setFrame( 0 );
		}
		controllingPlot.setJobProgress( 0f );
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}
	
	public void onDemoStart () {
		if( demoEffect != null ) {
			demoEffect.Play();
		}
	}
	
	public void onDemoDone () {
		if( demoEffect != null ) {
			demoEffect.Stop();
		}

		giveReturnableResourcesToAgents(true);

		controllingPlot.jobManager.requestJob( "plotEmptyDemo", controllingPlot );
	}
	
	public void onDemoCancel () {
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		
		controllingPlot.releaseAgents();
		
		if( demoEffect != null ) {
			demoEffect.Stop();
		}
		controllingPlot.jobManager.reimburseCosts( controllingPlot.activeJobInfo );
		controllingPlot.cancelActiveJob(true);
	}

	#endregion ////// end demo (98) //////

	#region ////// hire (60) //////

	/// <summary>
	/// Does not bind the plot, so controllingPlot must already be set by an earlier construct or
	/// demolish preparation.
	/// </summary>
	public void prepareForHire ( Plot plotObj ) {
		progressBarBg.renderer.material.SetTexture( "_MainTex", iconHire );
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;

		controllingPlot.setJobProgress( 0f );
		progressBar.setFrame( 0 );
	}

	public void onHireCancel () {
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		
		controllingPlot.jobManager.reimburseCosts( controllingPlot.activeJobInfo, controllingPlot );
		controllingPlot.cancelActiveJob(true);
	}
	
	/// <summary>
	/// Spawns a hunter at agentHomePos0 and links it back to this lodge.
	/// </summary>
	public void onHireDone () {
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		controllingPlot.setJobProgress( 0f );

		Hunter hunter = (Hunter)controllingPlot.levelManager.addAgentOfType( ResourceType.hunter, agentHomePos0 );
		hunter.controllingLodge = this;
		// Grows hunterAgents by one, copying the old entries and putting the new hunter last. With
		// two hunters, the array becomes length 3 and index 2 holds the new one.
		Hunter[] tempArray = hunterAgents;
		if ( tempArray == null ) {
			hunterAgents = new Hunter[1];
		}
		else {
			hunterAgents = new Hunter[tempArray.Length + 1];
		}
		for(int i=0; i<hunterAgents.Length; i++) {
			if( i == hunterAgents.Length-1  ) {
				hunterAgents[i] = hunter;
			}
			else {
				hunterAgents[i] = tempArray[i];
			}
		}
		updateHunterCountText();

		risingTextEffect.Play();
	}
	
	/// <summary>
	/// Builds idle/total text, counting hunters whose busy state is false. Three hunters with one
	/// busy show 2/3, and no array shows 0/0.
	/// </summary>
	public void updateHunterCountText () {
		string tempString = string.Empty;
		if( hunterAgents == null ) {
			tempString = 0 + "/" + 0;
		}
		else {
			int count = 0;
			foreach( Hunter hunter in hunterAgents ) {
				if( !hunter.getBusyState() ) {
					count += 1;
				}
			}
			tempString = count.ToString() + "/" + hunterAgents.Length;
		}
		hunterCountText.setText(tempString );
	}
	
	#endregion ////// end hire (60) //////
}
