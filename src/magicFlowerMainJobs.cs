/*
 * Drives a main magic flower plot through two timed jobs. The first is a revive that fades the
 * grown sprites in over a dormant one. The second is a repeatable invigorate job that grows a set
 * of child flowers. Each job runs prepare, start, progress, then done or cancel. Progress receives
 * a 0 to 100 percentage, and done or cancel resets the plot's job progress and releases its
 * agents. Each completed invigorate bumps a shared counter that is passed to every child flower to
 * set its new base stage, while progress ticks forward the same percentage to each child and ask
 * the level manager to recalculate eco.
 */
using UnityEngine;

public class magicFlowerMainJobs : JobPrefab
{
	// linked GameObjs
	public GameObject dormantSprite;
	public Animation dormantUnityAnim;
	public GameObject leavesSprite;
	public GameObject stemSprite;
	public GameObject topClosedSprite;
	public GameObject topOpenSprite;
	public GameObject invigorateGlowSprite;
	public OBLEVIOAnimatedSprite particleAnim;
	public Animation pulsingUnityAnim;
	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;
	public OBLEVIOAnimatedSprite reviveAnim;
	public OBLEVIOEffect reviveDoneEffect;

	/// <summary>
	/// Each entry receives the start, progress, done and cancel calls of every invigorate job run
	/// on this plot.
	/// </summary>
	public magicFlowerOneJobs[] subFlowers;
	public OBLEVIOEffect cancelEffect;

	// cache
	[HideInInspector]
	public int invigorateIncrement;

	/// <summary>
	/// Hides the grown sprites on scene load, so the plot shows only its dormant look until a
	/// revive runs.
	/// </summary>
	private void OnNewSceneLoadedSubCall() {
		leavesSprite.renderer.enabled = false;
		stemSprite.renderer.enabled = false;
		topClosedSprite.renderer.enabled = false;
	}

	/// <summary>
	/// Progress arrives as a percentage and is rounded to a bar frame index, e.g. 42.6 shows frame
	/// 43.
	/// </summary>
	private void updateProgBar(float progressPercent) {
		progressBar.setFrame(Mathf.RoundToInt(progressPercent));
	}

	/// <summary>
	/// Marks the element complete and registers its type on the plot without touching any visuals.
	/// </summary>
	public void placeElement(Plot plotObj) {
		baseElementDone = true;
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;
	}

	// revive 
	public void prepareForRevive(Plot plotObj) {
		// Resets to an unfinished state and makes the grown sprites visible but fully transparent,
		// so onReviveProgress can fade them in.
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;
		baseElementDone = false;

		Color newColor = new Color(1, 1, 1, 0);
		leavesSprite.renderer.enabled = true;
		stemSprite.renderer.enabled = true;
		topClosedSprite.renderer.enabled = true;

		leavesSprite.renderer.material.color = newColor;
		stemSprite.renderer.material.color = newColor;
		topClosedSprite.renderer.material.color = newColor;

		// The bar frame is only set in play mode, while the plot's job progress is reset either
		// way.
		if (Application.isPlaying) {
			progressBar.setFrame(0);
		}
		controllingPlot.setJobProgress(0);	
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}

	public void onReviveStart() {
		reviveAnim.Play(0);
	}

	public void onReviveDone() {
		// Completion resets plot progress, frees the agents and restores full opacity before the
		// dormant sprite and bar are hidden.
		controllingPlot.setJobProgress(0);
		controllingPlot.releaseAgents();
		baseElementDone = true;

		Color newColor = new Color(1, 1, 1, 1);
		leavesSprite.renderer.material.color = newColor;
		stemSprite.renderer.material.color = newColor;
		topClosedSprite.renderer.material.color = newColor;

		dormantSprite.renderer.enabled = false;
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		// Switches the plot's UI function name, so later selection offers invigorate rather than
		// revive.
		uiFunction = "openMagicFlowerInvigorateBtns";

		reviveAnim.Stop();
		reviveDoneEffect.Play();
	}

	public void onReviveCancel() {
		reviveAnim.Stop();

		// Ends the active job, reimburses its costs from activeJobInfo and frees the agents; the
		// grown sprites are then hidden and the dormant sprite made fully opaque again.
		controllingPlot.cancelActiveJob(true);
		controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo);
		controllingPlot.releaseAgents();

		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		// hide done stuff
		leavesSprite.renderer.enabled = false;
		stemSprite.renderer.enabled = false;
		topClosedSprite.renderer.enabled = false;

		// display dormant

		Color newColor = new Color(1, 1, 1, 1);
		dormantSprite.renderer.material.color = newColor;

		cancelEffect.Play();
	}
	
	public void onReviveProgress(float progressPercent) {
		updateProgBar(progressPercent);
		
		// Grown sprites take alpha percent/100 and the dormant sprite the complement, so at 25
		// percent they are 0.25 and 0.75 and always sum to 1.
		Color newColor = new Color(1, 1, 1, progressPercent/100);
		leavesSprite.renderer.material.color = newColor;
		stemSprite.renderer.material.color = newColor;
		topClosedSprite.renderer.material.color = newColor;
		
		newColor = new Color(1, 1, 1, 1-newColor.a);
		dormantSprite.renderer.material.color = newColor;
	}
	
	// invigor
	public void prepareForInvigorate(Plot plotObj) {
		// Relies on controllingPlot already being set by placeElement or a revive; the plotObj
		// argument is not read here.
		if (Application.isPlaying) {
			progressBar.setFrame(0);
		}
		controllingPlot.setJobProgress(0);
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
	}

	public void onInvigorateStart() {
		// Swaps the closed top for the open top plus glow, starts the particle and pulse
		// animations, and has each child flower begin its glow and particle fade-in.
		topOpenSprite.renderer.enabled = true;
		invigorateGlowSprite.renderer.enabled = true;
		topClosedSprite.renderer.enabled = false;

		particleAnim.Play(0);
		pulsingUnityAnim.Play();

		foreach (magicFlowerOneJobs oneFlower in subFlowers) {
			oneFlower.startJobIncrement();
		}
	}
	
	public void onInvigorateDone() {
		topOpenSprite.renderer.enabled = false;
		invigorateGlowSprite.renderer.enabled = false;
		topClosedSprite.renderer.enabled = true;

		particleAnim.Stop();
		pulsingUnityAnim.Stop();

		// After the job is ended, progress reset and agents freed, the counter advances; e.g.
		// going from 1 to 2 makes each child set its base progress to 200.
		controllingPlot.cancelActiveJob(true);
		controllingPlot.setJobProgress(0);
		controllingPlot.releaseAgents();
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		invigorateIncrement++;
		foreach (magicFlowerOneJobs oneFlower in subFlowers) {
			oneFlower.onJobIncrementDone(invigorateIncrement);
		}
	}
	
	public void onInvigorateCancel() {
		topOpenSprite.renderer.enabled = false;
		invigorateGlowSprite.renderer.enabled = false;
		topClosedSprite.renderer.enabled = true;

		particleAnim.Stop();
		pulsingUnityAnim.Stop();

		// Same visual reset as done, but costs are reimbursed and the counter stays, so children
		// fall back to their current base stage.
		controllingPlot.cancelActiveJob(true);
		controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo);
		controllingPlot.releaseAgents();

		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		// reverts flowers to base stage
		foreach (magicFlowerOneJobs oneFlower in subFlowers) {
			oneFlower.onJobIncrementCancel();
		}
	}
	
	/// <summary>
	/// Children add this percentage on top of their base progress, and eco is recalculated on every
	/// tick because child base eco follows their growth.
	/// </summary>
	public void onInvigorateProgress(float progressPercent) {
		updateProgBar(progressPercent);

		foreach (magicFlowerOneJobs oneFlower in subFlowers) {
			oneFlower.updateFlower(progressPercent);
		}

		controllingPlot.levelManager.calculateEco();
	}

	/// <summary>
	/// Hover, press, release and drag input is passed straight to the plot; the flower adds no
	/// input handling of its own.
	/// </summary>
	private void OnInputHoverReceived(bool isOver) {
		controllingPlot.OnInputHoverReceived(isOver);
	}
	
	private void OnInputDownReceived(bool didHit) {
		controllingPlot.OnInputDownReceived(didHit);
	}
	
	private void OnInputUpReceived(bool didHit) {
		controllingPlot.OnInputUpReceived(didHit);
	}
	
	private void OnInputDragReceived(Vector3 deltaPosition) {
		controllingPlot.OnInputDragReceived(deltaPosition);
	}
}
