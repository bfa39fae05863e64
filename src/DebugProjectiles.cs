/*
 * Moves a transform at constant speed each frame and exposes the before and after positions and
 * the accumulated distance values in the Inspector.
 */
using UnityEngine;

public class DebugProjectiles : MonoBehaviour
{
    public Transform transformToMove;
    public Vector3 currentPosition;
    public Vector3 nextPosition;
    public Vector3 moveDirection;
    public float moveSpeed;
    public float sqrDistanceTravelled;
    public float distanceTravelled;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        var deltaTime = Time.deltaTime;

        currentPosition = transformToMove.position;
        // moveDirection is used unnormalised, so the distance per second is moveSpeed times its
        // length.
        transformToMove.position += moveDirection * moveSpeed * deltaTime;
        nextPosition = transformToMove.position;

        sqrDistanceTravelled += (nextPosition - currentPosition).sqrMagnitude;
        distanceTravelled = Mathf.Sqrt(sqrDistanceTravelled);
    }
}
