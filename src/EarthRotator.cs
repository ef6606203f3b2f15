/*
 * Spins the object around its z axis at rotateSpeed degrees per second, scaled by frame time.
 */
using UnityEngine;

public class EarthRotator : MonoBehaviour {

    public float rotateSpeed = 50;

    private Transform thisTransform;

    void Start()
    {
        thisTransform = transform;
    }

    void Update()
    {
        thisTransform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
    }
}
