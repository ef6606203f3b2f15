/*
 * Walks the robot through walkPoints in a loop, setting its sprite frame and facing from
 * sequenceChanges and xLocalScales for each leg, so the three arrays are indexed together. Each
 * linear move takes walkSpeed seconds, and its completion starts the next leg, wrapping back to
 * the first point.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;

public class RobotController : MonoBehaviour
{
	public ObjectSequence thisSequence;
	public float walkSpeed = 1f;
	public Transform[] walkPoints;
	public float[] xLocalScales;
	public int[] sequenceChanges;
	private Transform thisTransform;
	private int currentWalkPointIndex;

	// Use this for initialization
	void Start ()
	{
		thisTransform = transform;
		Walk ();
	}

	private void Walk()
	{
		thisSequence.setCurrentChildIndex (sequenceChanges [currentWalkPointIndex]);
		thisSequence.transform.localScale = new Vector3 (xLocalScales [currentWalkPointIndex], 1f, 1f);
		thisTransform.DOMove (walkPoints [currentWalkPointIndex].position, walkSpeed).SetEase(Ease.Linear).OnComplete(delegate() {
			currentWalkPointIndex++;
			if(currentWalkPointIndex >= walkPoints.Length)
			{
				currentWalkPointIndex = 0;
			}
			Walk();
		});
	}
}
