/*
 * Makes the camera trail its target horizontally and only ever forward. Start records the offset
 * to the target and the start position. Update moves the camera only when target plus offset
 * passes maxDist, keeping y and z fixed and clamping x to minX..maxX.
 */
using UnityEngine;

public class CameraFollowRocket : MonoBehaviour
{
    public Transform target;
    public bool followOnX;

    public float minX;
    public float maxX;

    [ReadOnly]
    public Vector3 offset;

    [HideInInspector]
    public float maxDist;

    private Vector3 originalPosition;

    [HideInInspector]
    public Transform thisTransform;

    private void Start ()
    {
        thisTransform = transform;

        maxDist = thisTransform.position.x;

        originalPosition = thisTransform.position;

        offset = thisTransform.position - target.position;
    }

    private void Update()
    {
        if (!followOnX || target == null)
        {
            return;
        }

        var newPosition = target.position + offset;

        if (newPosition.x > maxDist)
        {
            newPosition.y = originalPosition.y;
            newPosition.z = originalPosition.z;

            thisTransform.position = newPosition;

            var pos = thisTransform.position;

            if(followOnX)
            {
                pos.x = Mathf.Clamp(pos.x, minX, maxX);
            }
            
            pos.y = originalPosition.y;
            pos.z = originalPosition.z;

            thisTransform.position = pos;

            // Raising maxDist to the new x is what keeps the camera from moving back when the
            // target retreats.
            maxDist = thisTransform.position.x;
        }
	}
}
