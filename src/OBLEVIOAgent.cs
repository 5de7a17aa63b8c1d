/*
 * Moves a nav-mesh worker between its home position and job points on plots, picks directional run
 * sprites from its velocity, and reports arrival. Each move is set up by a setDestination
 * overload, waits out a delay in Update, then setDestinationWaitOver issues the NavMeshAgent move,
 * and Update calls setAtDestination once the agent is within range. Arrival handles several cases:
 * the hop on to a job point's successive transform and back, picking up a resource at home and
 * resuming the job, dropping a resource off into the level tally, cheering, and notifying the
 * destination plot. Busy state keeps the level's available count for the agent's type in step.
 */
using UnityEngine;

public class OBLEVIOAgent : MonoBehaviour
{
	public NavMeshAgent navAgent;
	public ResourceType agentType;
	LevelManager levelManager;

	/// <summary>
	/// Straight-line distance, not path distance, under which Update counts the agent as arrived.
	/// </summary>
	float atDestinationRange = 0.3f;
	/// <summary>
	/// Nav speed captured in Awake; setRunAnim scales sprite frame rate by the current speed over
	/// this value.
	/// </summary>
	[HideInInspector] public float baseMoveSpeed;
	public ParticleSystem boostMoveParticle;
	
	Vector3 destinationPos;
	Plot destinationPlot;
	/// <summary>
	/// Job point this agent has marked occupied; releaseDestination clears the flag and the
	/// reference together.
	/// </summary>
	[HideInInspector] public AgentJobTransformPoint destinationPoint;
	/// <summary>
	/// Set while hopping from a job point to its successiveTransform, so arriving there does not
	/// hop again.
	/// </summary>
	bool movingToSuccessivePoint;
	/// <summary>
	/// Set by releaseAgent while walking back from a successive point to the job point, so the next
	/// arrival continues home with successiveTimeDelay.
	/// </summary>
	bool movingFromSuccessivePoint;
	/// <summary>
	/// Set on reaching a successive point; release and cheer then route the agent back through the
	/// job point first.
	/// </summary>
	bool isAtSuccessivePoint;
	float successiveTimeDelay;
	bool isMovingToDestination;

	[HideInInspector] public bool isAtHome = true;
	public Transform directionPointer;
	/// <summary>
	/// The timer, its limit and the waiting flag form the delayed start: setDestination2 arms them
	/// and setDestinationWaitOver resets and issues the move.
	/// </summary>
	float setDestinationTimer;
	float setDestinationWaitTime;
	bool isWaitingToSetDestination;

	/// <summary>
	/// Must be set through setHomePos before trips home; arrival compares destinationPos against it
	/// to detect home.
	/// </summary>
	Vector3 homePos;
	
	bool isBusy;
	bool isMovingToCheer;

	bool isPaused;

	// for resource stuff
	public bool isCarryingResource;
	public ResourceType resourceCarrying;
	public int resourceCarryAmount;
	/// <summary>
	/// Created here in Awake so releaseAgent and setAtDestination can read getResourceFromHome
	/// before any job is assigned.
	/// </summary>
	JobInfo agentJobInfo;
	/// <summary>
	/// These three and resourceAgentIndex hold the job arguments so the job can be resumed after
	/// the resource pickup at home.
	/// </summary>
	AgentJobSideTransform resourceJobSideTransform;
	Plot resourceDestPlot;
	int resourceAgentIndex;

	[HideInInspector] public float timeCounter;
	
	[SerializeField] OBLEVIOAudioTransmitter jobConfirmSFX;
	[SerializeField] AudioClip[] jobConfirmClips;

	#region anim sprite properties
	[HideInInspector] public OBLEVIOAnimatedSprite animActive;
	public OBLEVIOAnimatedSprite[] animIdles;
	
	public OBLEVIOAnimatedSprite animCheer;
	
	public OBLEVIOAnimatedSprite animRunD;
	public OBLEVIOAnimatedSprite animRunL;
	public OBLEVIOAnimatedSprite animRunR;
	public OBLEVIOAnimatedSprite animRunU;

	public OBLEVIOAnimatedSprite animSeedRunD;
	public OBLEVIOAnimatedSprite animSeedRunL;
	public OBLEVIOAnimatedSprite animSeedRunR;
	public OBLEVIOAnimatedSprite animSeedRunU;

	public OBLEVIOAnimatedSprite animSuppliesRunD;
	public OBLEVIOAnimatedSprite animSuppliesRunL;
	public OBLEVIOAnimatedSprite animSuppliesRunR;
	public OBLEVIOAnimatedSprite animSuppliesRunU;
	
	public OBLEVIOAnimatedSprite animMoneyRunD;
	public OBLEVIOAnimatedSprite animMoneyRunL;
	public OBLEVIOAnimatedSprite animMoneyRunR;
	public OBLEVIOAnimatedSprite animMoneyRunU;
	#endregion

	void Awake()
	{
		// Global.levelManager must already be set when this Awake runs.
		levelManager = Global.levelManager;
		
		// Gives animActive a value before setRunAnim reads its current frame.
		setIdleAnim();
		// The transform is kept from turning; facing is derived from velocity in
		// getAgentMoveDirection instead.
		navAgent.updateRotation = false;
		isAtHome = true;
		
		baseMoveSpeed = navAgent.speed;
		agentJobInfo = new JobInfo();
	}

	void Update ()
	{
		// While paused neither the start delay advances nor arrival is checked.
		if (isPaused) return;

		// Example: a 0.5 s delay at 60 frames per second keeps the agent standing for about 30
		// frames before the move is issued.
		if (isWaitingToSetDestination) {
			setDestinationTimer += Time.deltaTime;
			if (setDestinationTimer >= setDestinationWaitTime) {
				setDestinationWaitOver();
			}
			return;
		}
		
		// Bail here if we are currently not moving anywhere
		if (!isMovingToDestination) {
			if (boostMoveParticle.isPlaying) boostMoveParticle.Stop();
			return;
		}
		
		// Re-chosen every frame, so turning or picking up a resource switches the sprite mid-run.
		setRunAnim();

		if (levelManager.boostManager.agentMoveBoostActive) {
			if (!boostMoveParticle.isPlaying) boostMoveParticle.Play();
		} else if (boostMoveParticle.isPlaying) {
			boostMoveParticle.Stop();
		}

		// within a certain threshold, we treat the agent as being at the target position
		float distance = Vector3.Distance(transform.position, destinationPos);
		// setAtDestination may set a new destination, which re-arms the wait so the next leg
		// starts after its own delay.
		if (distance < atDestinationRange) {
			setAtDestination();
		}
	}
	
	public void playJobConfirmSFX()
	{
		// Random.Range with ints excludes the maximum, so any index from 0 to Length-1 can be
		// picked.
		int ranIndex = Random.Range(0, jobConfirmClips.Length);
		jobConfirmSFX.PlayClip( jobConfirmClips[ranIndex], false );
	}
	
	public AgentMoveDirection getAgentMoveDirection()
	{
		// A point one second ahead along the current velocity.
		Vector3 nextPos = transform.position + navAgent.velocity;

		// The y is flattened so the pointer's rotation is yaw only.
		directionPointer.LookAt( new Vector3(nextPos.x, transform.position.y, nextPos.z) );

		// eulerAngles.y lies in 0 to 360; example: 90 gives right, 270 left, 180 down, 350 or 10
		// up, with down as the starting value.
		float angleVal = directionPointer.transform.eulerAngles.y;
		AgentMoveDirection moveDir = AgentMoveDirection.down;
		if (angleVal > 225f && angleVal <= 315f) {
			moveDir = AgentMoveDirection.left;
		}
		if (angleVal > 45f && angleVal <= 135f) {
			moveDir = AgentMoveDirection.right;
		}
		if (angleVal > 135f && angleVal <= 225f) {
			moveDir = AgentMoveDirection.down;
		}
		if (angleVal > 315f || angleVal <= 45f) {
			moveDir = AgentMoveDirection.up;
		}
		
		return moveDir;
	}
	
	public void setRunAnim()
	{
		AgentMoveDirection animDir = getAgentMoveDirection();

		// getAgentMoveDirection only returns these four directions, so one case always assigns
		// useAnim.
		OBLEVIOAnimatedSprite useAnim = null;
		switch (animDir)
		{
			case AgentMoveDirection.left :
				useAnim = animRunL;
				// A carried type other than supplies, seeds or money keeps the plain run sprite.
				if (isCarryingResource) {
					if (resourceCarrying == ResourceType.supplies) {
						useAnim = animSuppliesRunL;
					}
					if (resourceCarrying == ResourceType.seeds) {
						useAnim = animSeedRunL;
					}
					if (resourceCarrying == ResourceType.money) {
						useAnim = animMoneyRunL;
					}
				}
				break;
			case AgentMoveDirection.right :
				useAnim = animRunR;
				if (isCarryingResource) {
					if (resourceCarrying == ResourceType.supplies) {
						useAnim = animSuppliesRunR;
					}
					if (resourceCarrying == ResourceType.seeds) {
						useAnim = animSeedRunR;
					}
					if (resourceCarrying == ResourceType.money) {
						useAnim = animMoneyRunR;
					}
				}
				break;
			case AgentMoveDirection.down :
				useAnim = animRunD;
				if (isCarryingResource) {
					if (resourceCarrying == ResourceType.supplies) {
						useAnim = animSuppliesRunD;
					}
					if (resourceCarrying == ResourceType.seeds) {
						useAnim = animSeedRunD;
					}
					if (resourceCarrying == ResourceType.money) {
						useAnim = animMoneyRunD;
					}
				}
				break;
			case AgentMoveDirection.up :
				useAnim = animRunU;
				if (isCarryingResource) {
					if (resourceCarrying == ResourceType.supplies) {
						useAnim = animSuppliesRunU;
					}
					if (resourceCarrying == ResourceType.seeds) {
						useAnim = animSeedRunU;
					}
					if (resourceCarrying == ResourceType.money) {
						useAnim = animMoneyRunU;
					}
				}
				break;
		}

		// Example: base speed 3.5 and boosted speed 7 give a ratio of 2, so a base rate of 12
		// plays at 24; false leaves baseFrameRate unchanged.
		float frameRateRatio = navAgent.speed / baseMoveSpeed;
		useAnim.setFrameRate( (int)(useAnim.baseFrameRate * frameRateRatio), false );

		// The new sprite starts at the old one's frame index so the run cycle does not restart on
		// each turn; Play clamps it if the new sprite is shorter.
		if (useAnim != animActive) {
			int activeFrame = animActive.getFrame();

			animActive.Stop();
			animActive.renderer.enabled = false;
			animActive = useAnim;
			animActive.renderer.enabled = true;
			animActive.Play(activeFrame);
		}
	}

	public void setBasicAnim(OBLEVIOAnimatedSprite useAnim, int startFrame)
	{
		// animActive is null on the first call, made from Awake.
		if (animActive != null) {
			animActive.Stop();
			animActive.renderer.enabled = false;
		}
		
		animActive = useAnim;
		animActive.renderer.enabled = true;
		animActive.Play(startFrame);
	}
	
	public void setIdleAnim()
	{
		OBLEVIOAnimatedSprite useAnim = null;
		// With a single idle the choice is fixed to index 0.
		if (animIdles.Length <= 1) {
			useAnim = animIdles[0];
		} else {
			int ranIdle = Random.Range(0, animIdles.Length);
			useAnim = animIdles[ranIdle];
		}

		// Check if the chosen idle is already active and bail if so
		if (animActive == useAnim) return;

		// A random start frame puts agents that go idle together out of step.
		int ranFrame = Random.Range(0, useAnim.getFrameCount()-1);
		setBasicAnim(useAnim, ranFrame);
	}
	
	public void setCheerAnim()
	{
		// Here the upper bound is the full frame count, so any frame can start the cheer.
		int ranFrame = Random.Range(0, animCheer.getFrameCount());
		setBasicAnim(animCheer, ranFrame);
	}

	// OnEvent callbacks
	#region on scene pause
	void OnScenePause(bool state)
	{
		// Received as a message; only an agent that is already moving needs its NavMeshAgent
		// stopped or resumed, and updateRotation is reapplied on resume.
		isPaused = state;
		
		if (!isMovingToDestination) return;

		if (isPaused) {
			navAgent.Stop();
		} else {
			navAgent.Resume();
			navAgent.updateRotation = false;
		}
	}
	#endregion
	
	public float calculatePath(Vector3 targetPos)
	{
		return calculatePath(targetPos, false);
	}

	/// <summary>
	/// Path length in world units, summed over the path corners; -1 means unreachable or partial.
	/// Example: corners (0,0,0), (3,0,0), (3,0,4) give 3 + 4 = 7.
	/// </summary>
	public float calculatePath(Vector3 targetPos, bool getResourceFromHome)
	{
		// returns -1 if path not traversable
		float calcPathDistance = -1f;
		
		// One NavMeshPath is reused; each CalculatePath call overwrites its corners.
		NavMeshPath calcPath = new NavMeshPath();
		if (getResourceFromHome) {
			// Starts at 0 and adds both legs; a leg whose CalculatePath fails returns -1.
			calcPathDistance = 0f;

			// First construct the path to resource/home and add the distance to calc path distance
			if ( navAgent.CalculatePath(homePos, calcPath) ) {
				if (calcPath.status == NavMeshPathStatus.PathPartial) {
					return -1f;
				}

				for (int i = 1; i < calcPath.corners.Length; i++)
				{
					calcPathDistance += Vector3.Distance(calcPath.corners[i-1], calcPath.corners[i]);
				}
			} else {
				return -1f;
			}
			
			// Then construct the path to the job point office and add the distance to calc path distance
			if ( levelManager.levelHomeAgent.CalculatePath(targetPos, calcPath) ) {
				if (calcPath.status == NavMeshPathStatus.PathPartial) {
					return -1f;
				}
				
				for (int i = 1; i < calcPath.corners.Length; i++)
				{
					calcPathDistance += Vector3.Distance(calcPath.corners[i-1], calcPath.corners[i]);
				}
			} else {
				return -1f;
			}
		} else {
			// If CalculatePath fails here, the -1 set above is returned.
			if ( navAgent.CalculatePath(targetPos, calcPath) ) {
				if (calcPath.status == NavMeshPathStatus.PathPartial) {
					return -1f;
				}

				calcPathDistance = 0f;
				for (int i = 1; i < calcPath.corners.Length; i++)
				{
					calcPathDistance += Vector3.Distance(calcPath.corners[i-1], calcPath.corners[i]);
				}
			}
		}

		return calcPathDistance;
	}

	/// <summary>
	/// Job overload: an agent with a resource to fetch goes home first; otherwise it claims a job
	/// point on the plot's side transform.
	/// </summary>
	public void setDestination(AgentJobSideTransform jobSideTransform, int agentIndex, float timeDelay, Plot targetPlot, JobInfo jobInfo)
	{
		isAtHome = false;
		movingFromSuccessivePoint = false;

		// Releasing first frees the agent's own previous point, so it can be claimed again below.
		releaseDestination();			// reset the object we may have been at

		// After the pickup at home, setAtDestination calls this overload again with
		// getResourceFromHome cleared, taking the other branch.
		if (jobInfo.getResourceFromHome) {
			agentJobInfo = jobInfo;
			resourceJobSideTransform = jobSideTransform;
			resourceDestPlot = targetPlot;
			resourceAgentIndex = agentIndex;
			setDestination(homePos, timeDelay);
		} else {
			destinationPlot = targetPlot;

			// Set a backup index in the case that the selected point is taken
			int useIndex = agentIndex;
			// Falls back to the first free point; if every point is occupied useIndex stays
			// agentIndex and the point is shared.
			if (jobSideTransform.jobPoints[useIndex].isOccupied) {
				for (int i = 0; i < jobSideTransform.jobPoints.Length; i++)
				{
					if ( !jobSideTransform.jobPoints[i].isOccupied ) {
						useIndex = i;
						break;
					}
				}
			}

			destinationPoint = jobSideTransform.jobPoints[useIndex];
			// Marked before moving, so agents dispatched later pick other points.
			destinationPoint.isOccupied = true;
			Vector3 targetPos = destinationPoint.jobPosition;
			setDestination2(targetPos, timeDelay);
		}
	}

	/// <summary>
	/// Position overload: drops the job point and plot, so arrival notifies no plot.
	/// </summary>
	public void setDestination(Vector3 targetPos, float timeDelay)
	{
		isAtHome = false;

		releaseDestination();			// reset the object we may have been at
		setDestination2(targetPos, timeDelay);
	}

	void releaseDestination()
	{
		if (destinationPoint != null) destinationPoint.isOccupied = false;
		destinationPoint = null;
		destinationPlot = null;
	}
	
	/// <summary>
	/// Unlike the public overloads this keeps destinationPoint and destinationPlot, which the
	/// successive-point hop relies on.
	/// </summary>
	void setDestination2(Vector3 targetPos, float timeDelay)
	{
		isAtHome = false;
		destinationPos = targetPos;

		isWaitingToSetDestination = true;
		// A moving agent is halted at once; only delays over 0.1 s switch it to idle, so a
		// zero-delay hop keeps its run sprite.
		if (isMovingToDestination) {
			navAgent.Stop();
			isMovingToDestination = false;
			if (timeDelay > 0.1f) {
				setIdleAnim();
			}
		}
		// The timer is not reset here; a retarget during a running wait keeps the time already
		// counted.
		setDestinationWaitTime = timeDelay;
	}

	void setDestinationWaitOver()
	{
		setDestinationTimer = 0f;
		isWaitingToSetDestination = false;
		isMovingToDestination = true;

		// The NavMeshAgent only receives the target after the delay.
		navAgent.SetDestination(destinationPos);
	}

	void setAtDestination()
	{
		// Unity's Vector3 == compares within a small tolerance.
		if (destinationPos == homePos) {
			isAtHome = true;
		}

		// A cheering agent stops and cheers on arrival, skipping all job handling and plot
		// notification.
		if (isMovingToCheer) {
			setCheerAnim();
			isMovingToDestination = false;
			return;
		}

		// At destination but want to go to final point. go to it
		if (destinationPoint != null && destinationPoint.successiveTransform != null && !movingToSuccessivePoint) {
			movingToSuccessivePoint = true;
			setDestination2(destinationPoint.successiveTransform.position, 0f);
			return;
		}

		// We were on the final point and need to go back to home
		if (movingFromSuccessivePoint) {
			movingFromSuccessivePoint = false;
			setDestination(homePos, successiveTimeDelay);
			return;
		}
		
		isMovingToDestination = false;
		setIdleAnim();
		
		// Arrival at the successive point itself, recorded for releaseAgent and setAgentToCheer.
		if (movingToSuccessivePoint) {
			movingToSuccessivePoint = false;
			isAtSuccessivePoint = true;
		}
		
		// Is agent at home and carrying a resource? drop it off and add resource to tally
		if (isCarryingResource && destinationPos == homePos) {
			RisingTextEffect resourceText = null;
			switch (resourceCarrying)
			{
				case ResourceType.money :
					levelManager.addResourceAmount(ResourceType.money, resourceCarryAmount);
					resourceText = (RisingTextEffect) Instantiate(levelManager.moneyAddEffect, levelManager.moneyAddEffect.transform.position, Quaternion.identity);
					resourceText.setText("+"+resourceCarryAmount.ToString());
					resourceText.Play();
					break;
				case ResourceType.supplies :
					levelManager.addResourceAmount(ResourceType.supplies, resourceCarryAmount);
					resourceText = (RisingTextEffect) Instantiate(levelManager.suppliesAddEffect, levelManager.suppliesAddEffect.transform.position, Quaternion.identity);
					resourceText.setText("+"+resourceCarryAmount.ToString());
					resourceText.Play();
					break;
				case ResourceType.seeds :
					levelManager.addResourceAmount(ResourceType.seeds, resourceCarryAmount);
					resourceText = (RisingTextEffect) Instantiate(levelManager.seedsAddEffect, levelManager.seedsAddEffect.transform.position, Quaternion.identity);
					resourceText.setText("+"+resourceCarryAmount.ToString());
					resourceText.Play();
					break;
			}
			
			isCarryingResource = false;
			resourceCarrying = ResourceType.none;
			resourceCarryAmount = 0;
			setBusyState(false);
		}
		
		// Is agent at home and moving to get new resource to build finish job (need to go back to site)
		if (destinationPos == homePos && agentJobInfo.getResourceFromHome) {
			isCarryingResource = true;
			resourceCarrying = agentJobInfo.costTypes[0];
			resourceCarryAmount = agentJobInfo.costAmounts[0];
			agentJobInfo.getResourceFromHome = false;
			setDestination(resourceJobSideTransform, resourceAgentIndex, 0f, resourceDestPlot, agentJobInfo);
			return;
		}

		// Notify plot agent has arrived only once
		if (destinationPlot != null) {
			destinationPlot.OnAgentArrived(this);
		}
	}

	/// <summary>
	/// Halts the NavMeshAgent and drops its path; the agent's own movement flags are left as they
	/// are.
	/// </summary>
	public void stopMoving()
	{
		navAgent.Stop(false);
		navAgent.ResetPath();
	}

	/// <summary>
	/// Ignored while cheering; a carrying agent stays busy until its drop-off at home.
	/// </summary>
	public void releaseAgent(float timeDelay, bool releaseBusyState)
	{
		if (isMovingToCheer) return;
		
		if (releaseBusyState && !isCarryingResource) {
			setBusyState(false);
		}

		setIdleAnim();

		// If agent is currently at a successive point, need to do some special handling
		if (isAtSuccessivePoint || movingToSuccessivePoint) {
			// Walks back to the job point first with no delay; timeDelay is saved for the leg
			// home.
			setDestination(destinationPoint.jobPosition, 0f);
			isAtSuccessivePoint = false;
			movingToSuccessivePoint = false;
			movingFromSuccessivePoint = true;
			successiveTimeDelay = timeDelay;
		} else {
			setDestination(homePos, timeDelay);
		}
		
		// Coming back home, clear flag to get resource
		agentJobInfo.getResourceFromHome = false;
	}

	/// <summary>
	/// Returns true only when the agent is sent to a cheer pose; the argument indexes
	/// levelHomeCheerPoses. Example: with 3 poses, a count of 3 returns false and the agent stays
	/// idle.
	/// </summary>
	public bool setAgentToCheer(int agentsCountSentFromOffice)
	{
		isMovingToCheer = true;

		// If agent is currently at a successive point, need to do some special handling
		if (isAtSuccessivePoint || movingToSuccessivePoint) {
			// On reaching the job point, isMovingToCheer makes setAtDestination play the cheer
			// there.
			setDestination(destinationPoint.jobPosition, 0f);
			isAtSuccessivePoint = false;
			movingToSuccessivePoint = false;
			movingFromSuccessivePoint = false;
			successiveTimeDelay = 0f;
			return false;
		}

		// Only an agent with no plot that is neither waiting nor moving goes to a pose near the
		// office.
		if (destinationPlot == null && !isWaitingToSetDestination && !isMovingToDestination) {
			// Adding count of how many were already sent. if this goes over the max cheer point count, agents do not move, and are idle
			if (agentsCountSentFromOffice >= levelManager.levelHomeCheerPoses.Length) {
				return false;
			}
			// Just going some where around the office
			setDestination(levelManager.levelHomeCheerPoses[agentsCountSentFromOffice].position, 0f);
			return true;
		}
		
		// Stop going to the site and cheer where you are
		navAgent.Stop();
		setCheerAnim();
		isMovingToDestination = false;
		isWaitingToSetDestination = false;
		return false;
	}
	
	public bool getBusyState()
	{
		return isBusy;
	}

	/// <summary>
	/// The available count changes only when the state flips, so repeated calls with the same state
	/// do not count twice; the message is sent every time.
	/// </summary>
	public void setBusyState(bool state)
	{
		if (isBusy != state) {
			if (state) {
				levelManager.removeResourceAvailableAmount(agentType, 1);
			} else {
				levelManager.addResourceAvailableAmount(agentType, 1);
			}
		}
		
		isBusy = state;
		SendMessage("agentUpdatedBusyState", state, SendMessageOptions.DontRequireReceiver);
	}

	#region nav mesh base function wrappers
	public void setNavBitFieldVal(int val)
	{
		// Replaces the whole area mask, unlike addNavBitFieldVal.
		navAgent.walkableMask = val;
	}
	
	public void addNavBitFieldVal(int val)
	{
		// OR-ing, so adding a bit that is already set changes no other bits.
		navAgent.walkableMask |= val;
	}
	#endregion
	
	public void setHomePos(Vector3 usePosition)
	{
		homePos = usePosition;
	}

	public Plot getDestinationPlot()
	{
		return destinationPlot;
	}

	public bool getIsMovingToDestination()
	{
		return isMovingToDestination;
	}

	public bool getIsMovingToSuccessivePoint()
	{
		return movingToSuccessivePoint;
	}
}
