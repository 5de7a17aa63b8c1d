/*
 * Handles a tree element that is placed already complete and can only be demolished. It
 * contributes a fixed base eco of 75, shown on its sign, and each finished demolition is counted
 * on the level manager.
 */
using UnityEngine;

public class leeTreeJobs : JobPrefab {

    private LevelManager levelManager;

    // game objects
	public GameObject baseSprite0;

	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;

	public ParticleSystem demoParticle;
	public GameObject sign;
	public OBLEVIOText signText;

	public GameObject iconBlocked;

	#region //// private & support funcs ////

	/// <summary>
	/// Caches the level manager from Global on scene load; onDemoDone relies on it, so this must
	/// run first.
	/// </summary>
	void OnNewSceneLoadedSubCall () {
        levelManager = Global.levelManager;
		calculateBaseEco();
	}

	/// <summary>
	/// Unlike a house, the sign shows again on unblocking without any other check.
	/// </summary>
	void setBlockedIconVisible (bool state) {
		if( iconBlocked != null ) {
			iconBlocked.renderer.enabled = state;
		}
		if( state ) {
			sign.renderer.enabled = false;
			signText.renderer.enabled = false;
		}
		else {
			sign.renderer.enabled = true;
			signText.renderer.enabled = true;
		}
	}

	void OnSetFinalEco () {
		signText.setText( getFinalEco() );
	}

	public void calculateBaseEco () {
		setBaseEco( 75 );
	}

	void updateProgBar ( float progressPercent ) {
		progressBar.setFrame( Mathf.RoundToInt( progressPercent ) );
	}

	#endregion //// end private & support funcs ////

	#region ////// place (?) //////

	/// <summary>
	/// There is no build job: the tree is marked done at once and binds the plot.
	/// </summary>
	public void placeElement ( Plot plotObj ) {
		baseElementDone = true;

		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;
	}

	#endregion ////// end place (?) //////

	#region ////// demo (98) //////
		
	public void prepareForDemo ( Plot plotObj ) {
		if( controllingPlot == null ) {
			controllingPlot = plotObj;
		}

		progressBar.setFrame( 0 );
		controllingPlot.setJobProgress( 0f );
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}
	
	public void onDemoStart () {
		demoParticle.Play();
	}
	
	/// <summary>
	/// Counts the demolished tree before handing out resources and requesting plotEmptyDemo.
	/// </summary>
	public void onDemoDone () {
		levelManager.treesDemoCount++;
		demoParticle.Stop();
		giveReturnableResourcesToAgents(true);
		controllingPlot.jobManager.requestJob( "plotEmptyDemo", controllingPlot );
	}
	
	public void onDemoCancel () {
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		demoParticle.Stop();
		controllingPlot.releaseAgents();

		controllingPlot.jobManager.reimburseCosts( controllingPlot.activeJobInfo );
		controllingPlot.cancelActiveJob(true);
	}
	
	#endregion ////// end demo (98) //////
}
