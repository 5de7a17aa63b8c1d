/*
 * Drives the visuals and bookkeeping of a house on a plot through its jobs: construct, upgrades to
 * levels 1 to 3, garden, demolish, breaking and repair. Each job is handled by a prepare method
 * taking the plot, then start, progress, done and cancel handlers. The first prepare call binds
 * controllingPlot, and prepareForConstruct always rebinds it. The shared state is structureLevel,
 * isBroken, hasGarden and baseElementDone. It decides which sprites show and feeds the base income
 * and eco that the plot's level manager then totals. The class also runs in edit mode, so refunds,
 * sounds and scoring are mostly guarded by Application.isPlaying.
 */
using UnityEngine;

[ExecuteInEditMode]
public class houseJobs : JobPrefab {

	public GameObject spritePre;
	public GameObject sprite0;
	public GameObject sprite0Broken;
	public GameObject sprite1;
	public GameObject sprite1Broken;
	public GameObject sprite2;
	public GameObject sprite2Broken;
	public GameObject sprite3;
	public GameObject sprite3Broken;

	public GameObject spriteGarden;

	public OBLEVIOAudioTransmitter dropOnPlotSfx;

	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;
	public Animation brokenAnim;
	public GameObject iconBroken;
	public GameObject iconBlocked;

	public GameObject sign;
	public OBLEVIOText signText;

	public OBLEVIOAnimatedSprite upgradePad;
	public ParticleSystem constructParticle;
	public OBLEVIOEffect gardenEffect;
	public OBLEVIOEffect constructDoneEffect;
	public OBLEVIOEffect upgradeDoneEffect;
	public OBLEVIOEffect gardenDoneEffect;

	public Texture iconConstruct;
	public Texture IconUpgrade;
	public Texture iconGarden;
	public Texture iconDemolish;
    public Texture iconRepair;

    #region //// private & support funcs ////

	/// <summary>
	/// Restores derived values after a scene load: income and eco from the saved flags, the upgrade
	/// pad frame from structureLevel, and the demolish refund.
	/// </summary>
	void OnNewSceneLoadedSubCall () {
		calculateBaseIncome();
		calculateBaseEco();

		upgradePad.setFrame( structureLevel );

		calculateReturnResourceAmount();
	}

	/// <summary>
	/// The refund is half the first cost of the construct job plus half the first cost of each
	/// upgrade up to structureLevel. Job names are built from the element type, such as
	/// tentConstruct and tentUpgrade1. Example: a construct cost of 100 and an upgrade1 cost of 60
	/// at level 1 give 50 + 30 = 80. Each half is rounded on its own, and Mathf.RoundToInt rounds
	/// exact halves to the even number, so a cost of 25 adds 12.
	/// </summary>
	void calculateReturnResourceAmount () {
		// we always return 50% so just calculate by hand
		JobsHolder jobsHolderObject = new JobsHolder();
		string elementName = elementType.ToString();
		demoResourceReturnAmount = Mathf.RoundToInt( jobsHolderObject.getJobInfo( elementName + "Construct" ).costAmounts[0] * 0.5f );
		for(int i=1; i<=structureLevel; i++) {
			demoResourceReturnAmount += Mathf.RoundToInt( jobsHolderObject.getJobInfo( elementName + "Upgrade" + i.ToString() ).costAmounts[0] * 0.5f );
		}
	}

	/// <summary>
	/// Shows or hides the blocked icon. For a house with a garden, the sign is hidden while blocked
	/// and shown again only once the base element is done, so unblocking during an unfinished job
	/// keeps it hidden.
	/// </summary>
	void setBlockedIconVisible (bool state){
		if( iconBlocked != null ) {
			iconBlocked.renderer.enabled = state;
		}
		if( hasGarden ) {
			if( state ) {
				sign.renderer.enabled = false;
				signText.renderer.enabled = false;
			}
			else if ( baseElementDone ){
				sign.renderer.enabled = true;
				signText.renderer.enabled = true;
			}
		}
	}

	/// <summary>
	/// A broken house earns nothing; otherwise the income table value for the current level is
	/// used.
	/// </summary>
	void calculateBaseIncome () {
		if( isBroken ) {
			setBaseIncome( 0 );
			return;
		}
		setBaseIncome( getHouseBaseIncome( structureLevel ) );
	}

	/// <summary>
	/// Looks up income by element type and level; any other type, or a level outside 0 to 3, gives
	/// 0. Example: a trailer at level 2 gives 350. Each type's values are double the previous
	/// type's, and level 3 is 2.5 times level 0.
	/// </summary>
	public int getHouseBaseIncome (int useLevel) {
		int result = 0;
		
		if ( elementType == PlotElementType.tent ) {
			if( useLevel == 0 ) { result = 100; }
			if( useLevel == 1 ) { result = 125; }
			if( useLevel == 2 ) { result = 175; }
			if( useLevel == 3 ) { result = 250; }
		}
		else if ( elementType == PlotElementType.trailer ) {
			if( useLevel == 0 ) { result = 200; }
			if( useLevel == 1 ) { result = 250; }
			if( useLevel == 2 ) { result = 350; }
			if( useLevel == 3 ) { result = 500; }
		}
		else if ( elementType == PlotElementType.cabin ) {
			if( useLevel == 0 ) { result = 400; }
			if( useLevel == 1 ) { result = 500; }
			if( useLevel == 2 ) { result = 700; }
			if( useLevel == 3 ) { result = 1000; }
		}
		else if ( elementType == PlotElementType.chalet ) {
			if( useLevel == 0 ) { result = 800; }
			if( useLevel == 1 ) { result = 1000; }
			if( useLevel == 2 ) { result = 1400; }
			if( useLevel == 3 ) { result = 2000; }
		}
		else if ( elementType == PlotElementType.villa ) {
			if( useLevel == 0 ) { result = 1600; }
			if( useLevel == 1 ) { result = 2000; }
			if( useLevel == 2 ) { result = 2800; }
			if( useLevel == 3 ) { result = 4000; }
		}
		
		return result;
	}

	/// <summary>
	/// Writes the final eco value into the garden sign text.
	/// </summary>
	void OnSetFinalEco () {
		signText.setText( getFinalEco() );
	}

	/// <summary>
	/// Base eco is 10 only for an unbroken house with a garden, otherwise 0.
	/// </summary>
	public void calculateBaseEco () {
		if( isBroken ) {
			setBaseEco( 0 );
			return;
		}
		if ( hasGarden ) { setBaseEco( 10 ); }
		else { setBaseEco( 0 ); }
	}

	/// <summary>
	/// The percent is rounded to the nearest frame, so 37.6 shows frame 38.
	/// </summary>
	void updateProgBar (float progressPercent) {
		progressBar.setFrame( Mathf.RoundToInt( progressPercent ) );
	}

    #endregion //// end private & support funcs ////

	#region ////// construct (0) //////

	/// <summary>
	/// Binds the plot unconditionally, copies this house's element type onto it and resets to an
	/// unbuilt state. In play mode the pre-build sprite shows, sprite0 becomes fully transparent so
	/// onConstructProgress can fade it in, and the bar shows the construct icon at frame 0.
	/// </summary>
	public void prepareForConstruct ( Plot plotObj ) {
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;
		
		baseElementDone = false;

		Color tempColor = new Color(1f,1f,1f,0f);

		// SOUND
		if( Application.isPlaying ) {
			spritePre.renderer.enabled = true;
			sprite0.renderer.material.color = tempColor;
			
			progressBarBg.renderer.enabled = true;
			progressBar.renderer.enabled = true;

			dropOnPlotSfx.Play();

			progressBarBg.renderer.material.SetTexture( "_MainTex", iconConstruct );
			progressBar.setFrame( 0 );
		}

		// These stay hidden during construction; onConstructDone shows the upgrade pad, and
		// onGardenDone shows the garden and sign.
		spriteGarden.renderer.enabled = false;
		sign.renderer.enabled = false;
		upgradePad.renderer.enabled = false;
		signText.renderer.enabled = false;
	}
	
	public void onConstructStart () {
		if( constructParticle != null ) {
			constructParticle.Play();
		}
	}

	/// <summary>
	/// Credits half of the construct job toward the demolish refund, frees the plot's agents, marks
	/// the base done and switches to the finished look.
	/// </summary>
	public void onConstructDone () {
		if( Application.isPlaying ) {
			addDemoResourcesForReturn( 0.5f );
		}

		controllingPlot.releaseAgents();
		baseElementDone = true;
		
		Color tempColor = new Color(1f,1f,1f,1f);
		spritePre.renderer.enabled = false;
		spriteGarden.renderer.enabled = false;
		sign.renderer.enabled = false;
		upgradePad.renderer.enabled = true;
		signText.renderer.enabled = false;
		
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		if( constructParticle != null && Application.isPlaying ) {
			constructParticle.Stop();
		}
		if( constructDoneEffect != null && Application.isPlaying ) {
			constructDoneEffect.Play();
		}

		// sprite0 becomes fully opaque, and base income is recalculated before the level manager
		// totals it, so the total includes this house.
		if( Application.isPlaying ) {
			sprite0.renderer.material.color = tempColor;
			
			calculateBaseIncome();
			controllingPlot.levelManager.calculateIncome();
		}
	}

	/// <summary>
	/// Stops the particles, cancels the job, reimburses its costs from activeJobInfo, frees the
	/// agents and then requests the plotEmptyDemo job on the same plot.
	/// </summary>
	public void onConstructCancel () {
		if( constructParticle != null ) {
			constructParticle.Stop();
		}
		controllingPlot.cancelActiveJob(true);
		controllingPlot.jobManager.reimburseCosts( controllingPlot.activeJobInfo, controllingPlot );
		controllingPlot.releaseAgents();
		controllingPlot.jobManager.requestJob("plotEmptyDemo", controllingPlot );
	}

	public void onConstructProgress (float progressPercent) {
		updateProgBar( progressPercent );

		// Cross-fades the build: at 40 percent sprite0 has alpha 0.4 and spritePre has 0.6.
		Color tempColor = new Color(1f,1f,1f, (progressPercent/100f) );					// sprite0 colour/alpha
		sprite0.renderer.material.color = tempColor;
		tempColor = new Color(1f,1f,1f, (1f-tempColor.a) );	// spritePre colour/alpha
		spritePre.renderer.material.color = tempColor;
	}

	#endregion ////// end construct (0) //////

	#region ////// upgrade (1) //////

	/// <summary>
	/// Binds the plot only if none is bound yet, resets the plot's job progress and shows the bar
	/// with the upgrade icon.
	/// </summary>
	public void prepareForUpgrade ( Plot plotObj ) {
		if( controllingPlot == null ) {
			controllingPlot = plotObj;
		}

		if( Application.isPlaying ) {
			progressBarBg.renderer.material.SetTexture( "_MainTex", IconUpgrade );
			progressBar.setFrame( 0 );
		}
		controllingPlot.setJobProgress( 0f );
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}

	public void onUpgradeStart () {
		if( constructParticle != null ) {
			constructParticle.Play();
		}
	}

	/// <summary>
	/// Shared finish for all three upgrades, called after the level-specific method has set
	/// structureLevel and the sprites. The parameter carries that same value and picks the upgrade
	/// pad frame. Like construct, it adds half of the job to the refund and recalculates income in
	/// play mode.
	/// </summary>
	void onUpgradeDone ( int structureLevel ) {
		if( Application.isPlaying ) {
			addDemoResourcesForReturn( 0.5f );
		}

		baseElementDone = true;
		upgradePad.setFrame( structureLevel );
		upgradeDoneEffect.Play();
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		if( constructParticle != null && Application.isPlaying ) {
			constructParticle.Stop();
		}

		controllingPlot.releaseAgents();

		if( Application.isPlaying ) {
			calculateBaseIncome();
			controllingPlot.levelManager.calculateIncome();
		}
	}

	/// <summary>
	/// Each upgrade-done method hides the lower-level sprites, shows the new one and sets
	/// structureLevel before the shared finish, so income uses the new level.
	/// </summary>
	public void onUpgrade1Done () {
		sprite0.renderer.enabled = false;
		sprite1.renderer.enabled = true;
		structureLevel = 1;
		onUpgradeDone( structureLevel );
	}

	public void onUpgrade2Done () {
		sprite0.renderer.enabled = false;
		sprite1.renderer.enabled = false;
		sprite2.renderer.enabled = true;
		structureLevel = 2;
		onUpgradeDone( structureLevel );
	}
	
	public void onUpgrade3Done () {
		sprite0.renderer.enabled = false;
		sprite1.renderer.enabled = false;
		sprite2.renderer.enabled = false;
		sprite3.renderer.enabled = true;
		structureLevel = 3;
		onUpgradeDone( structureLevel );
	}

	/// <summary>
	/// Level, sprites and income stay unchanged; only the bar, agents, particles and costs are
	/// dealt with.
	/// </summary>
	public void onUpgradeCancel () {
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		controllingPlot.releaseAgents();

		if( constructParticle != null ) {
			constructParticle.Stop();
		}
		controllingPlot.jobManager.reimburseCosts( controllingPlot.activeJobInfo, controllingPlot );
		controllingPlot.cancelActiveJob(true);
	}

	#endregion ////// end upgrade (1) //////

	#region ////// garden (2) and cancel garden (100) //////

	/// <summary>
	/// Same setup as an upgrade, but with the garden icon.
	/// </summary>
	public void prepareForGarden ( Plot plotObj ) {
		if( controllingPlot == null ) {
			controllingPlot = plotObj;
		}

		if( Application.isPlaying ) {
			progressBarBg.renderer.material.SetTexture( "_MainTex", iconGarden );
			progressBar.setFrame( 0 );
		}
		controllingPlot.setJobProgress( 0f );
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}

	public void onGardenStart () {
		if ( gardenEffect != null ) {
			gardenEffect.Play();
		}
	}

	/// <summary>
	/// Sets hasGarden and shows the garden and sign. In play mode it then recalculates the base eco
	/// (10 for an unbroken house) before the level manager totals eco.
	/// </summary>
	public void onGardenDone () {
		baseElementDone = true;
		hasGarden = true;	// readout only, saved in editor - is false when no garden, true when has garden

		gardenDoneEffect.Play();				// sfx, raise
		spriteGarden.renderer.enabled = true;
		sign.renderer.enabled = true;
		signText.renderer.enabled = true;

		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		if( gardenEffect != null && Application.isPlaying ) {
			gardenEffect.Stop();
		}

		controllingPlot.releaseAgents();

		if( Application.isPlaying ) {
			calculateBaseEco();
			controllingPlot.levelManager.calculateEco();
		}
	}
	
	/// <summary>
	/// No garden visuals were shown yet, so only the bar, agents, effect and costs are reset.
	/// </summary>
	public void onGardenCancel () {
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		controllingPlot.releaseAgents();

		if( gardenEffect != null ) {
			gardenEffect.Stop();
		}
		controllingPlot.jobManager.reimburseCosts( controllingPlot.activeJobInfo, controllingPlot );
		controllingPlot.cancelActiveJob(true);
	}

	#endregion ////// end garden (2) and cancel garden (100) //////

	#region ////// demo (98) //////
		
	/// <summary>
	/// Besides the usual bar setup, a broken house stops its broken animation and icon during
	/// demolition; onDemoCancel restores them.
	/// </summary>
	public void prepareForDemo ( Plot plotObj ) {
		if( controllingPlot == null ) {
			controllingPlot = plotObj;
		}

		if( Application.isPlaying ) {
			progressBarBg.renderer.material.SetTexture( "_MainTex", iconDemolish );
			progressBar.setFrame( 0 );
		}
		if( isBroken ) {
			brokenAnim.Stop();
			iconBroken.renderer.enabled = false;
		}
		controllingPlot.setJobProgress( 0f );
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}
	
	public void onDemoStart () {
		if( constructParticle != null ) {
			constructParticle.Play();
		}
	}
	
	/// <summary>
	/// Hands the returnable resources to the agents and requests plotEmptyDemo on the plot; this
	/// method resets none of the house visuals itself.
	/// </summary>
	public void onDemoDone () {
		if (constructParticle != null) {
			constructParticle.Stop ();
		}

		giveReturnableResourcesToAgents(true);

		controllingPlot.jobManager.requestJob( "plotEmptyDemo", controllingPlot );
	}

	public void onDemoCancel () {
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		if( isBroken ) {
			brokenAnim.Play();
			iconBroken.renderer.enabled = true;
		}

		controllingPlot.releaseAgents();

		if( constructParticle != null ) {
			constructParticle.Stop();
		}
		// Reimburses through the overload without the plot argument.
		controllingPlot.jobManager.reimburseCosts( controllingPlot.activeJobInfo );
		controllingPlot.cancelActiveJob(true);
	}

	#endregion ////// end demo (98) //////
	
	#region ////// set broken (9) //////

	/// <summary>
	/// Binds the plot if needed and switches to the broken look: the intact sprites of every level
	/// are hidden and the broken sprite for structureLevel is shown, while a level outside 0 to 3
	/// shows none. Income and eco are not recalculated here; calculateBaseIncome and
	/// calculateBaseEco give 0 whenever they run while isBroken is set.
	/// </summary>
	public void setBroken ( Plot plotObj ) {
		if( controllingPlot == null ) {
			controllingPlot = plotObj;
		}

		// turn off garden visuals - we use levelManager.getFinalEco() to calculate final eco
		if( !hasGarden ) {
			spriteGarden.renderer.enabled = false;
			sign.renderer.enabled = false;
			signText.renderer.enabled = false;
		}
		baseElementDone = true;
		isBroken = true;

		brokenAnim.Play();
		iconBroken.renderer.enabled = true;
		sprite0.renderer.enabled = false;
		sprite1.renderer.enabled = false;
		sprite2.renderer.enabled = false;
		sprite3.renderer.enabled = false;
		switch(structureLevel) {
			case 0:
				sprite0Broken.renderer.enabled = true;
				break;
			case 1:
				sprite1Broken.renderer.enabled = true;
				break;
			case 2:
				sprite2Broken.renderer.enabled = true;
				break;
			case 3:
				sprite3Broken.renderer.enabled = true;
				break;
		}

		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
	}

	#endregion ////// end set broken (9) //////

	#region ////// repair (99) //////

	/// <summary>
	/// Stops the broken animation and icon while the repair runs; onRepairCancel turns them back
	/// on.
	/// </summary>
	public void prepareForRepair ( Plot plotObj ) {
		if( controllingPlot == null ) {
			controllingPlot = plotObj;
		}

		if( Application.isPlaying ) {
			progressBarBg.renderer.material.SetTexture( "_MainTex", iconRepair );
			progressBar.setFrame( 0 );
		}
		brokenAnim.Stop();
		iconBroken.renderer.enabled = false;
		controllingPlot.setJobProgress( 0f );
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}

	public void onRepairStart () {
		if( constructParticle != null ) {
			constructParticle.Play();
		}
	}

	/// <summary>
	/// Clears isBroken first, so the recalculations below use the level table and garden again. It
	/// then swaps every broken sprite for the intact sprite of structureLevel.
	/// </summary>
	public void onRepairDone () {
		isBroken = false;

		constructDoneEffect.Play();
		constructDoneEffect.setFadeElementsNone();
		
		sprite0Broken.renderer.enabled = false;
		sprite1Broken.renderer.enabled = false;
		sprite2Broken.renderer.enabled = false;
		sprite3Broken.renderer.enabled = false;
		switch(structureLevel) {
			case 0:
				sprite0.renderer.enabled = true;
				break;
			case 1:
				sprite1.renderer.enabled = true;
				break;
			case 2:
				sprite2.renderer.enabled = true;
				break;
			case 3:
				sprite3.renderer.enabled = true;
				break;
		}
		
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		if( constructParticle != null && Application.isPlaying ) {
			constructParticle.Stop();
		}
		
		controllingPlot.releaseAgents();

		// Unlike the other done handlers, these recalculations are not limited to play mode.
		calculateBaseIncome();
		calculateBaseEco();
		controllingPlot.levelManager.calculateIncome();	// houses, update when done only
		controllingPlot.levelManager.calculateEco();	// garden, update when done only

		// The sign shows again only when the house has a garden and the level manager reports eco
		// as active.
		if( hasGarden && controllingPlot.levelManager.isEcoActive ) {
			signText.setText( getFinalEco().ToString() );
			sign.renderer.enabled = true;
			signText.renderer.enabled = true;
		}
	}

	
	/// <summary>
	/// Restores the broken animation and icon hidden by prepareForRepair. isBroken was never
	/// cleared, so income and eco stay 0.
	/// </summary>
	public void onRepairCancel () {
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		controllingPlot.releaseAgents();

		brokenAnim.Play();
		iconBroken.renderer.enabled = true;

		if( constructParticle != null ) {
			constructParticle.Stop();
		}
		controllingPlot.jobManager.reimburseCosts( controllingPlot.activeJobInfo, controllingPlot );
		controllingPlot.cancelActiveJob(true);
	}
	
	#endregion ////// end repair (99) //////
}
