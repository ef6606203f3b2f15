/*
 * While isRotating is set, spins this transform about z at rotatorSpeed degrees per second.
 * DiamondsMining toggles it and flips roationDirection between 1 and -1 on each plank leg.
 */
using UnityEngine;

public class MiningRotatorController : MonoBehaviour
{
	public bool isRotating = false;

	public float rotatorSpeed = 50f;
	public float roationDirection = 1f;
	private Transform thisTransform;

	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (!isRotating)
			return;
		thisTransform.Rotate(0f, 0f, roationDirection * rotatorSpeed * Time.deltaTime);
	}

	public void ChangeRotationToRight()
	{
		roationDirection = 1f;
	}
	
	public void ChangeRotationToLeft()
	{
		roationDirection = -1f;
	}
}
