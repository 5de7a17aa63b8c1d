/*
 * Handles a parking plot bought once. Buying shows a randomly chosen vehicle for the set
 * direction, makes the plot inactive and raises the level's income multiplier. Ownership is a
 * public flag, so a scene loaded with isOwned set restores the bought look directly, without
 * playing effects.
 */
using UnityEngine;

public class parkingJobs : JobPrefab
{
	// stuff to input manually
	public bool isOwned;
	public AgentMoveDirection direction;

	// linked GameObjs to be modified
	public OBLEVIOFadeEffect baseSprite0;

	public OBLEVIOEffect[] vehiclesDown;
	public OBLEVIOEffect[] vehiclesLeft;
	public OBLEVIOEffect[] vehiclesRight;
	public OBLEVIOEffect[] vehiclesUp;

	/// <summary>
	/// Restores the bought state on load: the base sprite is hidden, a random vehicle shown and the
	/// plot made inactive.
	/// </summary>
	private void OnNewSceneLoadedSubCall() {
		if (isOwned) {
			baseSprite0.renderer.enabled = false;
			OBLEVIOEffect chosenVehicle = getUseVehicle();
			chosenVehicle.renderer.enabled = true;

			controllingPlot.setActiveState(false);

			baseElementDone = true;
		}
	}

	public void placeElement(Plot plotObj) {
		// Placement leaves baseElementDone false until buyParking runs, and hides every vehicle
		// sprite.
		baseElementDone = false;
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;

		// turn off any shown vehicles from the inspector
		for (int i=0; i<vehiclesDown.Length; i++) {
			vehiclesDown[i].renderer.enabled = false;
		}
		for (int i=0; i<vehiclesLeft.Length; i++) {
			vehiclesLeft[i].renderer.enabled = false;
		}
		for (int i=0; i<vehiclesRight.Length; i++) {
			vehiclesRight[i].renderer.enabled = false;
		}
		for (int i=0; i<vehiclesUp.Length; i++) {
			vehiclesUp[i].renderer.enabled = false;
		}
	}

	public void buyParking(Plot plotObj) {
		baseElementDone = true;
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;
		uiFunction = "deselectAllPlots";

		// In play mode the fade and vehicle effects animate, while in the editor the renderers are
		// toggled directly.
		if (Application.isPlaying) {
			baseSprite0.Play();
			getUseVehicle().Play();
		} else {
			baseSprite0.renderer.enabled = false;
			getUseVehicle().renderer.enabled = true;
		}

		controllingPlot.setActiveState(false);

		isOwned = true;

		// The income multiplier is raised before income is recalculated, so the new total includes
		// this purchase.
		controllingPlot.levelManager.addToIncomeAddMult();
		controllingPlot.levelManager.calculateIncome();
	}

	// pick a vehicle to play that isn't off screen
	private OBLEVIOEffect getUseVehicle() {
		// Picks a random index from 0 to length minus one in the array matching the direction,
		// since integer Random.Range excludes its upper bound.
		int element = 0;
		switch (direction) {
		case  AgentMoveDirection.down:
				element = Random.Range(0, vehiclesDown.Length);
				return vehiclesDown[element];
		case  AgentMoveDirection.left:
				element = Random.Range(0, vehiclesLeft.Length);
				return vehiclesLeft[element];
		case  AgentMoveDirection.right:
				element = Random.Range(0, vehiclesRight.Length);
				return vehiclesRight[element];
		case  AgentMoveDirection.up:
				element = Random.Range(0, vehiclesUp.Length);
				return vehiclesUp[element];
		}

		return null;
	}
}
