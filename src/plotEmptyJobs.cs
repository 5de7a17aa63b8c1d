/*
 * Handles an empty plot, including one left after a demolition. prepareForDemo marks the element
 * done and plays the demolition effect. onDemoDone asks the level to recalculate income, eco and
 * happiness, then clears the plot's progress.
 */
using UnityEngine;

[ExecuteInEditMode]
public class plotEmptyJobs : JobPrefab
{
	// linked GameObjs
	public GameObject baseSprite0;
	public OBLEVIOEffect demoDoneEffect;
	public GameObject iconBlocked;

	public void placeElement(Plot plotObj) {
		baseElementDone = true;
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;
	}
	
	/// <summary>
	/// Toggles the blocked icon only when one is linked.
	/// </summary>
	private void setBlockedIconVisible(bool state) {
		if (iconBlocked != null) {
			iconBlocked.renderer.enabled = state;
		}
	}
	
	public void prepareForDemo(Plot plotObj) {
		baseElementDone = true;
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;

		demoDoneEffect.Play();
	}

	public void onDemoDone() {
		controllingPlot.levelManager.calculateIncome();
		controllingPlot.levelManager.calculateEco();
		controllingPlot.levelManager.calculateHappy();

		controllingPlot.setJobProgress(0);
	}
}
