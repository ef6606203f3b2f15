/*
 * Shows one randomly chosen child through ObjectSequence, at start or whenever SetChildIndex is
 * called.
 */
using UnityEngine;
using EduUtils.Visual;

public class MapRandomSequence : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		SetChildIndex ();
	}

	public void SetChildIndex()
	{
		GetComponent<ObjectSequence> ().setCurrentChildIndex (Random.Range (0, transform.childCount));
	}
}
