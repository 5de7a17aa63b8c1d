/*
 * Lets the player drag the level map and keeps it inside fixed bounds around its starting
 * position. A drag event records the pointer's hit point on this object's collider. Each Update
 * then moves the map by the pointer's offset from that point and records the frame's movement as
 * momentum. When the drag stops, optional gliding keeps applying that momentum while it decays.
 * setCameraPosition jumps the map directly and clears the momentum.
 */
using UnityEngine;

public class LevelMapScrollCtrl : MonoBehaviour
{
    [SerializeField]
    LevelMapCtrl levelMapCtrl = null;
    
    bool isScrolling = false;
    Collider colliderObj = null;
    Vector3 scrollStartPos;
    Vector3 levelMapStartPos;
    Vector3 lastDeltaPos;
    /// <summary>
    /// Map position at Awake. All clamping bounds are offsets from it, and z is always held at its
    /// value.
    /// </summary>
    Vector3 levelMapBasePos;

    // levelMap bounds
    [SerializeField]
    Vector3 scrollDistanceMax = new Vector3(0, 0, 0);
    [SerializeField]
    Vector3 scrollDistanceMin = new Vector3(0, 0, 0);

    [SerializeField]
    bool useGliding = false;
    bool isGliding = false;
    Vector3 posLastFrame;
    Vector3 momentum = new Vector3(0, 0, 0);
    /// <summary>
    /// Momentum is multiplied by this factor every frame, so 0.95 leaves about 36 percent of the
    /// speed after 20 frames.
    /// </summary>
    [SerializeField]
    float momentumFactor = 0.95f;

    void Awake()
    {
        colliderObj = this.GetComponent(typeof(Collider)) as Collider;
        levelMapBasePos = levelMapCtrl.transform.position;
    }

    void Update()
    {
        if (isScrolling)
        {
            RaycastHit colliderHit;

            if (colliderObj.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out colliderHit, Mathf.Infinity))
            {
                // Moves the map by the same amount the pointer has moved across the collider since
                // the drag began.
                Vector3 diff = colliderHit.point - scrollStartPos;
                Vector3 newPos =  levelMapStartPos + diff;
                
                // clamp in x and y
                float x = Mathf.Clamp(newPos.x, levelMapBasePos.x + scrollDistanceMin.x, levelMapBasePos.x + scrollDistanceMax.x);
                float y = Mathf.Clamp(newPos.y, levelMapBasePos.y + scrollDistanceMin.y, levelMapBasePos.y + scrollDistanceMax.y);

                // Clamping happens before momentum is measured, so pushing against a bound gives
                // zero momentum on that axis.
                levelMapCtrl.transform.position = new Vector3(x, y, levelMapBasePos.z);

                // set the momentum this frame
                momentum = levelMapCtrl.transform.position - posLastFrame;
                posLastFrame = levelMapCtrl.transform.position;
            }

        }

        // keep gliding while the momentum decays
        if (useGliding && isGliding)
        {
            // Decay runs every frame while gliding, at the fixed rate set by momentumFactor.
            momentum = momentum * momentumFactor;

            float sumMomentum = Mathf.Abs(momentum.x) + Mathf.Abs(momentum.y);
            // Gliding ends once the summed x and y speed drops to 0.001 or below.
            if (sumMomentum <= 0.001f)
            {
                isGliding = false;
                momentum = new Vector3(0, 0, 0);
                return;
            }
            // clamp in x and y
            Vector3 newPos = levelMapCtrl.transform.position + momentum;
            float x = Mathf.Clamp(newPos.x, levelMapBasePos.x + scrollDistanceMin.x, levelMapBasePos.x + scrollDistanceMax.x);
            float y = Mathf.Clamp(newPos.y, levelMapBasePos.y + scrollDistanceMin.y, levelMapBasePos.y + scrollDistanceMax.y);

            levelMapCtrl.transform.position = new Vector3(x, y, levelMapBasePos.z);
        }

    }

    /// <summary>
    /// The map is moved to the negated position and then clamped. Example: a button at x 10 puts
    /// the map at x -10.
    /// </summary>
    public void setCameraPosition(Vector3 usePosition)
    {
        usePosition *= -1;
        
        // clamp in x and y
        float x = Mathf.Clamp(usePosition.x, levelMapBasePos.x + scrollDistanceMin.x, levelMapBasePos.x + scrollDistanceMax.x);
        float y = Mathf.Clamp(usePosition.y, levelMapBasePos.y + scrollDistanceMin.y, levelMapBasePos.y + scrollDistanceMax.y);

        levelMapCtrl.transform.position = new Vector3(x, y, levelMapBasePos.z);

        momentum = new Vector3(0, 0, 0);
    }

    void OnInputDragReceived(Vector3 deltaPosition)
    {
        // Only the first drag event of a gesture sets the anchor, and later events are ignored
        // until the drag stops.
        if (isScrolling)
        {
            return;
        }



        RaycastHit colliderHit;

        if (colliderObj.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out colliderHit, Mathf.Infinity))
        {
            scrollStartPos = colliderHit.point;
            posLastFrame = levelMapCtrl.transform.position;
            levelMapStartPos = levelMapCtrl.transform.position;
            isScrolling = true;
            isGliding = false;
        }
    }

    void OnInputDragStopReceived()
    {
        // Gliding is armed even when useGliding is false, because Update checks both flags.
        isGliding = true;
        isScrolling = false;
    }

}
