/*
 * Runs an office plot's hire job. prepareForHire shows and zeroes a progress bar. Done adds one
 * worker agent to the level and spawns a rising text effect, while cancel hides the bar and
 * reimburses the job's costs.
 */
using UnityEngine;

[ExecuteInEditMode]
public class officeJobs : JobPrefab
{
	// linked GameObjs to be modified
	public OBLEVIOText workerCountText;
	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;
	public RisingTextEffect risingTextEffect;
	public RisingTextEffect risingTextMoney;
	public RisingTextEffect risingTextSeeds;
	public RisingTextEffect risingTextSupplies;

	public OBLEVIOText getWorkerTextObj() {
		return workerCountText;
	}

	/// <summary>
	/// Progress arrives as a percentage and is rounded to a bar frame, e.g. 99.5 shows frame 100.
	/// </summary>
	private void updateProgBar(float progressPercent) {
		progressBar.setFrame(Mathf.RoundToInt(progressPercent));
	}
	
	public void placeElement(Plot plotObj) {
		baseElementDone = true;
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;
	}

	public void prepareForHire(Plot plotObj) {
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;

		controllingPlot.setJobProgress(0);
		progressBar.setFrame(0);
	}

	public void onHireCancel() {
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;

		controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
		controllingPlot.cancelActiveJob(true);
	}

	public void onHireDone() {
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		
		controllingPlot.setJobProgress(0);

		controllingPlot.levelManager.addAgentOfType(ResourceType.worker);

		// A copy of the linked effect is spawned at its position and played, leaving the linked
		// template itself unplayed.
		RisingTextEffect tmpEffect = Instantiate(risingTextEffect, risingTextEffect.transform.position, Quaternion.identity) as RisingTextEffect;
		tmpEffect.Play();
	}
}
