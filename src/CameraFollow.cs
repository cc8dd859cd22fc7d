/*
 * Each frame, after every Update has run, moves this object toward the target's position plus
 * offset by a fixed fraction of the remaining distance.
 */
using UnityEngine;


public class CameraFollow : MonoBehaviour
{
    public Transform target; 
    public Vector3 offset; 
    public float smoothSpeed = 0.125f; 

    void LateUpdate()
    {
        // With no target set, the camera stays where it is.
        if (target != null)
        {
            Vector3 desiredPosition = target.position + offset;

            
            // The camera closes smoothSpeed of the gap each frame.
            Vector3 newPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
            transform.position = newPosition;
        }
    }
}
