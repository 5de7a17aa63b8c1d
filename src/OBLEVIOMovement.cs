/*
 * Animates its GameObject's transform in fixed steps by moving it toward a target point, scaling
 * each axis toward a target scale, and spinning it by a set rotation. Start records the start
 * position, resolves the target point, and derives bounds and directions for each scale axis. Play
 * then sets the flags that FixedUpdate reads on each physics step. Position and scale each clear
 * their own flag on arrival and can notify another object by message, while rotation keeps running
 * until Stop. OnScenePause freezes all three without clearing their flags.
 */
using UnityEngine;

public class OBLEVIOMovement : MonoBehaviour {
	
	/// <summary>
	/// Position where the current leg began, in local or world space according to useLocalPosition;
	/// ping-pong swaps it with targetPos on arrival.
	/// </summary>
	private Vector3 startPos;
	[SerializeField] private Transform target;
	[SerializeField] private Vector3 targetPos;
	[SerializeField] private float atPositionThreshold = 0.02f;
	/// <summary>
	/// Distance moved per FixedUpdate call; it is not scaled by time.
	/// </summary>
	[SerializeField] private float moveSpeed;
	[SerializeField] private bool useLocalPosition;
	private bool positionPlaying;
	
	[SerializeField] private Vector3 rotation;
	[SerializeField] private float rotationSpeed;
	
	[SerializeField] private bool useScale;
	[SerializeField] private Vector3 targetScale;
	[SerializeField] private Vector3 scaleSpeed;
	[SerializeField] private Vector3 scaleThreshold;
	/// <summary>
	/// Clamp bounds for each scale axis, ordered so that min is never above max whichever way the
	/// axis scales.
	/// </summary>
	private float maxScaleX;
	private float minScaleX;
	private float maxScaleY;
	private float minScaleY;
	private float maxScaleZ;
	private float minScaleZ;
	private int scaleDirectionX;
	private int scaleDirectionY;
	private int scaleDirectionZ;
	private bool scalePlaying;
	
	[SerializeField] private OBLEVIOAnimWrapMode wrapMode;
	[SerializeField] private bool playOnAwake;
	
	private bool isPlaying;
	private bool isPaused;
	
	[SerializeField] private GameObject onTargetCallObj;
	
	void Start () {
		setStartPos();
		// A target Transform overrides the serialized targetPos, read once here in the same space
		// as the movement.
		if(target != null) {
			if(useLocalPosition) {
				targetPos = target.localPosition;
			}
			else {
				targetPos = target.position;
			}
		}
		
		// Example: localScale.x 1 and targetScale.x 0.5 give bounds 0.5 to 1 and direction -1; an
		// equal target takes the else branch with direction 1 and equal bounds.
		if(targetScale.x < transform.localScale.x) {
			maxScaleX = transform.localScale.x;
			minScaleX = targetScale.x;
			scaleDirectionX = -1;
		}
		else {
			maxScaleX = targetScale.x;
			minScaleX = transform.localScale.x;
			scaleDirectionX = 1;
		}
		if(targetScale.y < transform.localScale.y) {
			maxScaleY = transform.localScale.y;
			minScaleY = targetScale.y;
			scaleDirectionY = -1;
		}
		else {
			maxScaleY = targetScale.y;
			minScaleY = transform.localScale.y;
			scaleDirectionY = 1;
		}
		if(targetScale.z < transform.localScale.z) {
			maxScaleZ = transform.localScale.z;
			minScaleZ = targetScale.z;
			scaleDirectionZ = -1;
		}
		else {
			maxScaleZ = targetScale.z;
			minScaleZ = transform.localScale.z;
			scaleDirectionZ = 1;
		}
		
		if(playOnAwake) {
			Play();
		}
	}
	
	void setStartPos() {
		if(useLocalPosition) {
			startPos = transform.localPosition;
		}
		else {
			startPos = transform.position;
		}
	}
	
	void FixedUpdate () {
		if(!isPaused) {
			if(positionPlaying) {
				float distCheck = 0;
				if(useLocalPosition) {
					// MoveTowards never overshoots targetPos, so the distance reaches zero even
					// with a zero threshold.
					transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, moveSpeed);
					distCheck = Vector3.Distance(transform.localPosition, targetPos);
                } else {
					transform.position = Vector3.MoveTowards(transform.position, targetPos, moveSpeed);
					distCheck = Vector3.Distance (transform.position, targetPos);
                }
				if(distCheck <= atPositionThreshold) {
					if(onTargetCallObj != null) {
						onTargetCallObj.SendMessage("OnPositionTarget", SendMessageOptions.DontRequireReceiver);
                    }
					positionPlaying = false;
					if(wrapMode == OBLEVIOAnimWrapMode.pingPong) {
						// Ends are swapped: the old start becomes the target and the current
						// position becomes the new start, so legs shuttle between the same two
						// points.
						targetPos = startPos;
						setStartPos();
						Play ();
					}
                }
            }
			if(scalePlaying) {
				// Example: x at 1 with speed 0.1, direction 1 and bounds 1 to 2 gives 1.1; near
				// the end the clamp stops it exactly at 2.
				float newScaleX = Mathf.Clamp(transform.localScale.x + (scaleSpeed.x * scaleDirectionX), minScaleX, maxScaleX);
				float newScaleY = Mathf.Clamp(transform.localScale.y + (scaleSpeed.y * scaleDirectionY), minScaleY, maxScaleY);
				float newScaleZ = Mathf.Clamp(transform.localScale.z + (scaleSpeed.z * scaleDirectionZ), minScaleZ, maxScaleZ);
				transform.localScale = new Vector3(newScaleX, newScaleY, newScaleZ);
				// Scaling ends only when all three axes are within their own threshold of
				// targetScale.
				if(Mathf.Abs(targetScale.x - newScaleX) <= scaleThreshold.x && Mathf.Abs(targetScale.y - newScaleY) <= scaleThreshold.y && Mathf.Abs(targetScale.z - newScaleZ) <= scaleThreshold.z) {
					if(onTargetCallObj != null) {
						onTargetCallObj.SendMessage("OnScaleTarget", SendMessageOptions.DontRequireReceiver);
                    }
					scalePlaying = false;
                }
            }
			if(isPlaying) {
				// Each step turns by rotation * (1 + rotationSpeed) degrees: rotation (0,1,0) with
				// speed 2 turns 3 degrees about the local Y axis.
				Vector3 rotSpeed = rotation*rotationSpeed;
				transform.Rotate(rotation + rotSpeed);
            }
        }
    }
	
	void OnScenePause(bool state) {
		// While paused, FixedUpdate skips every branch but keeps the flags, so motion resumes
		// where it stopped.
		isPaused = state;
	}
	
	public void Play() {
		isPlaying = true;
		// Scaling starts only when useScale is set; the position leg starts from wherever the
		// object is now.
		scalePlaying = useScale;
		positionPlaying= true;
    }
	
	public void Stop() {
		isPlaying = false;
		scalePlaying = false;
		positionPlaying = false;
	}
	
	/// <summary>
	/// Reports the rotation flag, which stays true after the position and scale legs finish.
	/// </summary>
	public bool getIsPlaying() { return isPlaying; }
	public bool getIsPositionPlaying() { return positionPlaying; }
	
	public void setTarget(Transform newTarget) {
		target = newTarget;
		if(useLocalPosition) {
			targetPos = newTarget.localPosition;
		}
		else {
			targetPos = newTarget.position;
		}
	}
	
	public void setTarget(Vector3 newTargetPos) {
		targetPos = newTargetPos;
	}
	
	public void setMoveSpeed(float newSpeed) {
		moveSpeed = newSpeed;
	}
	
	/// <summary>
	/// Recomputes bounds and directions from the current scale, so the new target becomes the clamp
	/// edge; this does not start scaling.
	/// </summary>
	public void setTargetScale(Vector3 newScale) {
		targetScale = newScale;
		if(targetScale.x < transform.localScale.x) {
			maxScaleX = transform.localScale.x;
			minScaleX = targetScale.x;
			scaleDirectionX = -1;
		}
		else {
			maxScaleX = targetScale.x;
			minScaleX = transform.localScale.x;
			scaleDirectionX = 1;
		}
		if(targetScale.y < transform.localScale.y) {
			maxScaleY = transform.localScale.y;
			minScaleY = targetScale.y;
			scaleDirectionY = -1;
		}
		else {
			maxScaleY = targetScale.y;
			minScaleY = transform.localScale.y;
			scaleDirectionY = 1;
		}
		if(targetScale.z < transform.localScale.z) {
			maxScaleZ = transform.localScale.z;
			minScaleZ = targetScale.z;
			scaleDirectionZ = -1;
		}
		else {
			maxScaleZ = targetScale.z;
			minScaleZ = transform.localScale.z;
			scaleDirectionZ = 1;
		}
	}
	
	public void setScaleSpeed(Vector3 newSpeed) {
		scaleSpeed = newSpeed;
	}
	
	public void setRotation(Vector3 newRotation) {
		rotation = newRotation;
	}
	
	public void setRotationSpeed(float newSpeed) {
		rotationSpeed = newSpeed;
	}
	
	public void setEulerAngles(Vector3 newAngles) {
		transform.eulerAngles = newAngles;
	}
}
