using UnityEngine;


public class CameraFollow : MonoBehaviour
{
    public Transform target; 
    public Vector3 offset; 
    public float smoothSpeed = 0.125f; 

    void LateUpdate()
    {
        if (target != null)
        {
            Vector3 desiredPosition = target.position + offset;

            
            // The lerp factor scales with frame time, so the camera closes a fixed share of the
            // gap each second instead of each frame.
            Vector3 newPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed * Time.deltaTime);
            transform.position = newPosition;
        }
    }
}
