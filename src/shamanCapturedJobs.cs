/*
 * Drives the visuals of a captured shaman plot through a free job. placeElement binds the plot,
 * and prepareForFree shows the progress bar and makes the open sprite transparent. onFreeProgress
 * then cross-fades the closed sprite into the open one. onFreeDone or onFreeCancel release the
 * plot's agents and hide the bar. controllingPlot is only set in placeElement, so that call has to
 * come before the free calls that use it.
 */
using UnityEngine;

public class shamanCapturedJobs : JobPrefab
{	
	public GameObject closedSprite;
	public GameObject openSprite;
	public OBLEVIOAnimatedSprite shamanAnim;
	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;
	public GameObject iconBlocked;
	public ParticleSystem constructParticle;
	public OBLEVIOEffect constructDoneEffect;
	public OBLEVIOEffect cancelEffect;
	[HideInInspector]
	public bool isDone;
	private void OnNewSceneLoadedSubCall()
	{
		playShamanAnim();
	}
	private void playShamanAnim()
	{
		shamanAnim.Play(0);
		float nextPlay = Random.Range(4f, 8f);
		// Invoke finds the method by its string name, so renaming playShamanAnim breaks the loop;
		// each call plays from frame 0 and schedules the next play 4 to 8 seconds later.
		Invoke("playShamanAnim", nextPlay);   
	}
	private void updateProgBar(float progressPercent)
	{
		// The frame index equals the rounded percent, e.g. 37.6 gives frame 38, so the bar sprite
		// is driven with one frame per percent from 0 to 100.
		progressBar.setFrame(Mathf.RoundToInt(progressPercent));
	}
	private void setBlockedIconVisible(bool state)
	{
		if(iconBlocked != null)
		{
			iconBlocked.renderer.enabled = state;
		}
	}
	//Events--------------------------------------------
	public void placeElement(Plot plotObj)
	{
		baseElementDone = true;
        controllingPlot = plotObj;
        controllingPlot.elementType = elementType;
	}
	public void prepareForFree(Plot plotObj)
	{
		Color newColor = new Color(1f,1f,1f,0f);
		openSprite.renderer.enabled = true;
		openSprite.renderer.material.color = newColor;
		progressBar.setFrame(0);
		controllingPlot.setJobProgress(0f);
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;	
	}
	public void onFreeStart()
	{
		if(constructParticle != null){
			constructParticle.Play();
		}
	}
	public void onFreeDone()
	{
		isDone = true;
		controllingPlot.setJobProgress(0f);
		controllingPlot.releaseAgents();
		Color newColor = new Color(1f,1f,1f,1f);
		openSprite.renderer.material.color = newColor;
		closedSprite.renderer.enabled = false;
		
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;	
		if(constructParticle != null){
			constructParticle.Stop();
		}
		if(constructDoneEffect != null)
		{
			constructDoneEffect.Play();
		}
	}
	public void onFreeCancel()
	{
		if(constructParticle != null){
			constructParticle.Stop();
		}
		cancelEffect.Play();
		controllingPlot.cancelActiveJob(true);
		controllingPlot.releaseAgents();
		openSprite.renderer.enabled = false;
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		Color newColor = new Color(1f,1f,1f,1f);
		closedSprite.renderer.material.color = newColor;
	}
	public void onFreeProgress(float progressPercent)
	{
		updateProgBar(progressPercent);
		// The two alphas always sum to 1: at 40 percent the open sprite has alpha 0.4 and the
		// closed sprite 0.6.
		Color newColor = new Color(1f,1f,1f,(progressPercent/100f));
		openSprite.renderer.material.color = newColor;
		newColor = new Color(1f,1f,1f,(1f - newColor.a));
		closedSprite.renderer.material.color = newColor;
	}
}
