/*
 * Spins a planet around z at rotateSpeed degrees per second; rotateRight negates the speed once in
 * Start, giving a clockwise spin. JumpOnPlanets reads localYSurface for the landing height.
 */
using UnityEngine;

public class PlanetRotator : MonoBehaviour
{
    public float rotateSpeed = 50;
    public bool rotateRight = false;

    public float localYSurface = 1.37f;

    private Transform thisTransform;

    private void Start ()
    {
        thisTransform = transform;

        if(rotateRight)
        {
            rotateSpeed *= -1;
        }
	}

    private void Update()
    {
        thisTransform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
    }
}
