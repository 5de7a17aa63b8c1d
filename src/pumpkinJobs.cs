/*
 * Grows a pumpkin plot through a timed job that fades the finished sprite in over the pre-build
 * sprite, then shows a sign with its eco value. Base eco is 200 once the element is done and 0
 * before, and OnSetFinalEco writes the final figure onto the sign. Grow completion recalculates
 * this plot's eco before the level's, so the level total sees the new value, while cancel
 * reimburses costs and restores the pre-build look.
 */
using UnityEngine;

public class pumpkinJobs : JobPrefab
{
	// linked GameObjs
	public GameObject spritePreBuild;
	public GameObject spriteDone;
	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;

	public GameObject sign;
	public OBLEVIOText signText;

	public OBLEVIOAnimatedSprite leavesAnim;
	public OBLEVIOAudioTransmitter leavesSFX;

	public OBLEVIOEffect growDoneEffect;

	public GameObject iconBlocked;

	private void OnNewSceneLoadedSubCall() {
		calculateBaseEco();
	}

	private void OnSetFinalEco() {
		signText.setText(getFinalEco().ToString());
	}

	public void calculateBaseEco() {
		if ( ! baseElementDone) {
			setBaseEco(0);
			return;
		}

		setBaseEco(200);
	}

	private void setBlockedIconVisible(bool state) {
		if (iconBlocked != null) {
			iconBlocked.renderer.enabled = state;
		}
	}

	private void updateProgBar(float progressPercent) {
		progressBar.setFrame(Mathf.RoundToInt(progressPercent));
	}


	/// <summary>
	/// Placement starts unfinished and hides the sign, so base eco stays 0 until growth completes.
	/// </summary>
	public void placeElement(Plot plotObj) {
		baseElementDone = false;
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;

		sign.renderer.enabled = false;
		signText.renderer.enabled = false;
	}
	
	public void prepareForGrow(Plot plotObj) {
		// Enables the done sprite at zero alpha, so onGrowProgress can fade it in.
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;
		baseElementDone = false;
		
		// set alpha to show nothing
		Color newColor = new Color(1, 1, 1, 0);
		spriteDone.renderer.material.color = newColor;
		
		spriteDone.renderer.enabled = true;
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;

		progressBar.setFrame(0);
	}
	
	public void onGrowStart() {
		leavesAnim.Play(0);
		leavesSFX.Play();
	}
	
	public void onGrowDone() {
		controllingPlot.releaseAgents();
		baseElementDone = true;

		// make sprite full opaque
		Color newColor = new Color(1, 1, 1, 1);
		spriteDone.renderer.material.color = newColor;
		spritePreBuild.renderer.enabled = false;
		
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		sign.renderer.enabled = true;
		signText.renderer.enabled = true;

		leavesAnim.Stop();
		leavesSFX.Stop();

		growDoneEffect.Play();

		calculateBaseEco();
		controllingPlot.levelManager.calculateEco();
	}
	
	public void onGrowCancel() {
		leavesAnim.Stop();
		leavesSFX.Stop();

		controllingPlot.cancelActiveJob(true);
		controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
		controllingPlot.releaseAgents();

		// hide new stuff
		spriteDone.renderer.enabled = false;
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		// display dormant && make it fully opaque
		Color newColor = new Color(1, 1, 1, 1);
		spritePreBuild.renderer.material.color = newColor;
	}

	public void onGrowProgress(float progressPercent) {
		updateProgBar(progressPercent);

		// E.g. at 60 percent the done sprite is at alpha 0.6 and the pre-build sprite at 0.4.
		Color newColor = new Color(1, 1, 1, progressPercent/100);
		spriteDone.renderer.material.color = newColor;

		newColor = new Color(1, 1, 1, 1-newColor.a);
		spritePreBuild.renderer.material.color = newColor;
	}
}
