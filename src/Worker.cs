/*
 * Chooses which work animation a Worker agent plays, using animActive, destinationPoint and
 * setBasicAnim from OBLEVIOAgent. Direction-dependent animations face the job: a job on the bottom
 * side plays the U sprite, left plays R, right plays L and top plays D. Some setters keep an
 * animation that is already playing so it is not restarted, while others always restart it. Random
 * start frames keep several workers out of step.
 */
using System;
using UnityEngine;

public class Worker : OBLEVIOAgent {
	public OBLEVIOAnimatedSprite animCleanUpD;
	public OBLEVIOAnimatedSprite animCleanUpL;
	public OBLEVIOAnimatedSprite animCleanUpR;
	public OBLEVIOAnimatedSprite animCleanUpU;
	public OBLEVIOAnimatedSprite animDig;
	public OBLEVIOAnimatedSprite animEvent;
	public OBLEVIOAnimatedSprite animHammer;
	public OBLEVIOAnimatedSprite animSpreadSeeds;
	public OBLEVIOAnimatedSprite animHammerBridgeD;
	public OBLEVIOAnimatedSprite animHammerBridgeL;
	public OBLEVIOAnimatedSprite animHammerBridgeR;
	public OBLEVIOAnimatedSprite animHammerBridgeU;
	public OBLEVIOAnimatedSprite animSaw;
	public OBLEVIOAnimatedSprite animScareD;
	public OBLEVIOAnimatedSprite animScareL;
	public OBLEVIOAnimatedSprite animScareR;
	public OBLEVIOAnimatedSprite animScareU;
	public OBLEVIOAnimatedSprite animShootD;
	public OBLEVIOAnimatedSprite animShootL;
	public OBLEVIOAnimatedSprite animShootR;
	public OBLEVIOAnimatedSprite animShootU;
	public OBLEVIOAnimatedSprite animTrade;
	public OBLEVIOAnimatedSprite animDropSeedsU;
	public OBLEVIOAnimatedSprite animPickUpSeedsU;

	public void setConstructAnim() {
		// If hammering or sawing is already active it keeps running; otherwise the integer
		// Range(0, 2) gives 0 or 1, choosing hammer or saw with equal chance.
		if (this.animActive == this.animHammer || this.animActive == this.animSaw) {
			return;
		}
		switch (UnityEngine.Random.Range(0, 2)) {
			case 0:
				this.setHammerAnim();
				break;
			case 1:
				this.setSawAnim();
				break;
		}
	}

	public void setHammerAnim() {
		// The integer Range excludes its upper bound, so the start frame is 0 to frameCount minus
		// 2; with 8 frames that is 0 to 6.
		int frame = UnityEngine.Random.Range(0, this.animHammer.getFrameCount() - 1);
		this.setBasicAnim(this.animHammer, frame);
	}

	public void setSawAnim() {
		int frame = UnityEngine.Random.Range(0, this.animSaw.getFrameCount() - 1);
		this.setBasicAnim(this.animSaw, frame);
	}

	public void setCleanUpAnim() {
		OBLEVIOAnimatedSprite animation = null;
		switch (this.destinationPoint.jobSide) {
			case AgentJobSide.bottom:
				animation = this.animCleanUpU;
				break;
			case AgentJobSide.left:
				animation = this.animCleanUpR;
				break;
			case AgentJobSide.right:
				animation = this.animCleanUpL;
				break;
			case AgentJobSide.top:
				animation = this.animCleanUpD;
				break;
		}
		// This starts at frame 19 and only when the chosen clean-up animation is not already
		// active, so repeated calls do not restart it.
		if (this.animActive != animation) {
			this.setBasicAnim(animation, 19);
		}
	}

	public void setBridgeAnim() {
		OBLEVIOAnimatedSprite animation = null;
		switch (this.destinationPoint.jobSide) {
			case AgentJobSide.bottom:
				animation = this.animHammerBridgeU;
				break;
			case AgentJobSide.left:
				animation = this.animHammerBridgeR;
				break;
			case AgentJobSide.right:
				animation = this.animHammerBridgeL;
				break;
			case AgentJobSide.top:
				animation = this.animHammerBridgeD;
				break;
		}
		// Returning when already active keeps the hammering loop from restarting at frame 0 on
		// each call.
		if (this.animActive == animation) {
			return;
		}
		this.setBasicAnim(animation, 0);
	}

	public void setScareAnim() {
		OBLEVIOAnimatedSprite animation = null;
		switch (this.destinationPoint.jobSide) {
			case AgentJobSide.bottom:
				animation = this.animScareU;
				break;
			case AgentJobSide.left:
				animation = this.animScareR;
				break;
			case AgentJobSide.right:
				animation = this.animScareL;
				break;
			case AgentJobSide.top:
				animation = this.animScareD;
				break;
		}
		// Unlike hammer and saw, this can start on any frame from 0 to frameCount minus 1, and it
		// restarts on every call.
		int frame = UnityEngine.Random.Range(0, animation.getFrameCount());
		this.setBasicAnim(animation, frame);
	}

	public void setShootAnim() {
		OBLEVIOAnimatedSprite animation = null;
		switch (this.destinationPoint.jobSide) {
			case AgentJobSide.bottom:
				animation = this.animShootU;
				break;
			case AgentJobSide.left:
				animation = this.animShootR;
				break;
			case AgentJobSide.right:
				animation = this.animShootL;
				break;
			case AgentJobSide.top:
				animation = this.animShootD;
				break;
		}
		// This always restarts at frame 0, even if the same shoot animation is playing.
		this.setBasicAnim(animation, 0);
	}

	public void setDigAnim() {
		this.setBasicAnim(this.animDig, 0);
	}

	public void setHostAnim() {
		this.setBasicAnim(this.animEvent, 0);
	}

	public void setSpreadSeedsAnim() {
		this.setBasicAnim(this.animSpreadSeeds, 0);
	}

	public void setTradeAnim() {
		this.setBasicAnim(this.animTrade, 0);
	}

	public void setDropSeedsAnim() {
		OBLEVIOAnimatedSprite animation = null;
		// Every job side maps to the same U sprite, so dropping seeds faces one direction whatever
		// the side.
		switch (this.destinationPoint.jobSide) {
			case AgentJobSide.bottom:
				animation = this.animDropSeedsU;
				break;
			case AgentJobSide.left:
				animation = this.animDropSeedsU;
				break;
			case AgentJobSide.right:
				animation = this.animDropSeedsU;
				break;
			case AgentJobSide.top:
				animation = this.animDropSeedsU;
				break;
		}
		this.setBasicAnim(animation, 0);
	}

	public void setPickUpSeedsAnim() {
		OBLEVIOAnimatedSprite animation = null;
		// As with dropping seeds, all four sides use the U pick-up sprite, starting at frame 0.
		switch (this.destinationPoint.jobSide) {
			case AgentJobSide.bottom:
				animation = this.animPickUpSeedsU;
				break;
			case AgentJobSide.left:
				animation = this.animPickUpSeedsU;
				break;
			case AgentJobSide.right:
				animation = this.animPickUpSeedsU;
				break;
			case AgentJobSide.top:
				animation = this.animPickUpSeedsU;
				break;
		}
		this.setBasicAnim(animation, 0);
	}
}
