/*
 * Shows the maze child whose index is levelIndex, at start and whenever putQ is called.
 */
using UnityEngine;
using EduUtils.Visual;

public class Labirint : MonoBehaviour
{
	public int levelIndex = 0;

	// Use this for initialization
	void Start ()
	{
		putQ ();
	}

	public void putQ()
	{
		GetComponent<ObjectSequence> ().setCurrentChildIndex (levelIndex);
	}
}
