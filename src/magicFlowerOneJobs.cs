/*
 * Grows one child flower in scale stages driven by its parent's invigorate jobs and derives its
 * base eco from that growth. totalProgress is baseJobProgress, set to 100 per completed increment,
 * plus the running job's percentage. updateFlower maps totalProgress to leaves, stem and top
 * scales and then recomputes eco. The start, done and cancel calls hand glow and particle fades
 * between fade-in and fade-out effects, each starting from the other's current colour or frame.
 */
using UnityEngine;

public class magicFlowerOneJobs : JobPrefab
{
	// linked objects
	public OBLEVIOFadeEffect glowSprite0;
	public OBLEVIOFadeEffect glowSprite1;

	public OBLEVIOFadeEffect particleFadeInEffect;
	public OBLEVIOFadeEffect particleFadeOutEffect;

	public OBLEVIOAnimatedSprite particleFadeInAnim;
	public OBLEVIOAnimatedSprite particleFadeOutAnim;

	public GameObject topSprite;
	public GameObject stemSprite;

	public Transform leavesTransform;
	public Transform stemTransform;
	public Transform topTransform;

	// runtime vars
	float totalProgress;
	/// <summary>
	/// Growth locked in by finished increments; totalProgress adds the running job's share on top
	/// of it.
	/// </summary>
	float baseJobProgress;

	// ui elements
	public GameObject sign;
	public OBLEVIOText signText;

	private void OnNewSceneLoadedSubCall() {
		// clear points set in the Editor
		leavesTransform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		stemTransform.localScale = new Vector3(0f, 0f, 0f);
		topTransform.localScale = new Vector3(0f, 0f, 0f);

		calculateBaseEco();
	}

	private void OnSetFinalEco() {
		signText.setText(getFinalEco().ToString());
	}

	/// <summary>
	/// Base eco is half the total progress, rounded, e.g. 250 progress gives 125.
	/// </summary>
	public void calculateBaseEco() {
		setBaseEco( Mathf.RoundToInt( totalProgress/2 ) );
	}

	public void placeElement(Plot plotObj) {
		baseElementDone = true;
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;
	}

	public void startJobIncrement() {
		glowSprite0.Play();
		particleFadeInEffect.Play();

		// The fade-in animation starts at the fade-out's current frame, so a restart during a fade
		// continues from the same point.
		particleFadeInAnim.Play(particleFadeOutAnim.getFrame());
	}

	public void updateFlower(float jobProgress) {
		// E.g. base 100 plus job 50 gives 150: leaves 0.3 + 150/300*1.2 = 0.9, stem
		// (150-100)/200*1.3 = 0.325, top 0.
		totalProgress = baseJobProgress + jobProgress;
		float tmpProgress;

		// leaves from 0.3 to 1.5
		tmpProgress = Mathf.Clamp(totalProgress, 0, 300);
		// Leaves grow over progress 0 to 300; at 100 the scale is 0.3 + 0.4 = 0.7, and the clamp
		// keeps it at 1.5 at most.
		float leavesScale = Mathf.Clamp(0.3f + tmpProgress/300 * 1.2f, 0.3f, 1.5f);
		leavesTransform.localScale = new Vector3(leavesScale, leavesScale, leavesScale);

		// stem from 0 to 1.3
		tmpProgress = Mathf.Clamp(totalProgress-100, 0, 200);
		float stemScale = Mathf.Clamp(tmpProgress/200 * 1.3f, 0, 1.3f);
		stemTransform.localScale = new Vector3(stemScale, stemScale, stemScale);

		// top from 0 to 1.3
		tmpProgress = Mathf.Clamp(totalProgress-300, 0, Mathf.Infinity);
		float topScale = Mathf.Clamp(tmpProgress/100 * 1.3f, 0, 1.3f);
		topTransform.localScale = new Vector3(topScale, topScale, topScale);

		calculateBaseEco();
	}
	
	public void onJobIncrementCancel() {
		// revert flower back to base stage

		Color lastColor = glowSprite0.getCurrentColor();
		glowSprite1.setStartColor(lastColor);
		glowSprite1.setAlphaMax( (int)(255*lastColor.a) );
		glowSprite1.Play();
		glowSprite0.Stop();

		lastColor = particleFadeInEffect.getCurrentColor();
		particleFadeOutEffect.setStartColor(lastColor);
		particleFadeOutEffect.setAlphaMax( (int)(255*lastColor.a) );
		particleFadeOutEffect.Play();

		particleFadeOutAnim.Play(particleFadeInAnim.getFrame());
		particleFadeInAnim.Stop();

		// Rebuilds the scales with no job share, so the flower returns to the stage set by
		// baseJobProgress.
		updateFlower(0);
	}
	
	public void onJobIncrementDone(int increment) {
		// Only the base is stored here; the scales stay as the last updateFlower tick left them.
		// E.g. increment 3 locks the base at 300.
		baseJobProgress = 100 * increment;
		
		glowSprite0.Stop();
		Color lastColor = particleFadeInEffect.getCurrentColor();

		particleFadeOutEffect.setStartColor(lastColor);
		particleFadeOutEffect.setAlphaMax( (int)(255*lastColor.a) );
		particleFadeOutEffect.Play();

		particleFadeOutAnim.Play(particleFadeInAnim.getFrame());
		particleFadeInAnim.renderer.enabled = false;
		particleFadeInAnim.Stop();
	}
}
