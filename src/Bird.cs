/*
 * Moves a bird over and over between two points. Each pass picks a random delay and a random
 * offset, and it shifts both its start point and the target along offsetAxis by that same offset.
 * Each pass then arms the movement component. When the movement reports reaching the target, a new
 * pass is set up, so the cycle repeats for as long as the object lives.
 */
using UnityEngine;

public class Bird : MonoBehaviour
{
    public Vector2 timeRange;
    /// <summary>
    /// Stores only x and y, so the bird's own z is kept when it is placed back at the start.
    /// </summary>
    Vector2 startPos;
    public Vector2 offsetRange;
    public Vector2 offsetAxis;
    public OBLEVIOMovement movement;
    public Transform target;

    void Start()
    {
        startPos = transform.position;
        setupMove();
    }

    void startMove()
    {
        movement.Play();
    }

    void setupMove()
    {
        float timeSeconds = Random.Range(timeRange.x, timeRange.y);
        float offset = Random.Range(offsetRange.x, offsetRange.y);
        // The same offset moves start and target, so every flight runs parallel to the original
        // path. For example, offset 2 with axis (0,1) flies 2 units above it.
        Vector3 movePos = new Vector3(target.position.x + offset * offsetAxis.x, target.position.y + offset * offsetAxis.y, target.position.z);

        transform.position = new Vector3(startPos.x + offset * offsetAxis.x, startPos.y + offset * offsetAxis.y, transform.position.z);

        movement.setTarget(movePos);

        // The movement is started by name after the random delay, not in this pass.
        Invoke("startMove", timeSeconds);
    }

    void OnPositionTarget()
    {
        setupMove();
    }
}
