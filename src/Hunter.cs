/*
 * Picks a hunter's scare or shoot animation from the side of the job point it is heading to. Each
 * side maps to the animation that faces back toward the job: an agent on the bottom side uses the
 * up-facing set, left uses right, right uses left, and top uses down. Both methods hand the chosen
 * sprite to setBasicAnim, which comes from OBLEVIOAgent.
 */
using UnityEngine;
using System;

public class Hunter : OBLEVIOAgent {

	#region Variables
	[HideInInspector]
	public huntersLodgeJobs controllingLodge;

	public OBLEVIOAnimatedSprite animScareD;
	public OBLEVIOAnimatedSprite animScareL;
	public OBLEVIOAnimatedSprite animScareR;
	public OBLEVIOAnimatedSprite animScareU;

	public OBLEVIOAnimatedSprite animShootD;
	public OBLEVIOAnimatedSprite animShootL;
	public OBLEVIOAnimatedSprite animShootR;
	public OBLEVIOAnimatedSprite animShootU;
	#endregion

	#region Methods

	public void setScareAnim() {
		OBLEVIOAnimatedSprite animationToUse = null;
		switch(destinationPoint.jobSide) {
		case AgentJobSide.bottom:
			animationToUse = animScareU;
			break;
		case AgentJobSide.left:
			animationToUse = animScareR;
			break;
		case AgentJobSide.right:
			animationToUse = animScareL;
			break;
		case AgentJobSide.top:
			animationToUse = animScareD;
			break;
		}
		// Integer Random.Range excludes its upper bound, so a 4-frame sprite starts on frame 0 to
		// 3 and hunters scaring together need not be in step.
		int frameToSet = UnityEngine.Random.Range(0, animationToUse.getFrameCount());
		setBasicAnim(animationToUse, frameToSet);
	}


	public void setShootAnim() {
		OBLEVIOAnimatedSprite animationToUse = null;
		switch(destinationPoint.jobSide) {
		case AgentJobSide.bottom:
			animationToUse = animShootU;
			break;
		case AgentJobSide.left:
			animationToUse = animShootR;
			break;
		case AgentJobSide.right:
			animationToUse = animShootL;
			break;
		case AgentJobSide.top:
			animationToUse = animShootD;
			break;
		}
		// Unlike the scare animation, the shoot animation always starts from its first frame.
		setBasicAnim(animationToUse, 0);
	}

	//Extra stuff
	private void agentUpdatedBusyState(bool state){
		//Let the controllingLodge keep track of the number of hunters available.
		controllingLodge.updateHunterCountText();
	}

	#endregion
}
