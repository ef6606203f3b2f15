/*
 * Handles door clicks in a maze level. The correct door plays effects, advances the shared
 * Labirint's levelIndex and lights the map's lamps one by one, then shows the next level, or ends
 * the game with die(1) after the last one. A wrong door is disabled and costs a life, and at zero
 * lives the game ends with die(0). canClick blocks input from a correct click until the next level
 * is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils.Events;

public class MapSequence : MonoBehaviour
{
	#region public implementantion
	public LabirintManager mainScript;
	public Labirint level;
	public ParticleSystemCleaner starsEffect;

	public GameObject mapLight;
	public Sprite OnLight;

	public GameObject[] Doors;
	public int goodDoorIndex;

	public bool canClick = true;
	#endregion

	// Use this for initialization
	void Start ()
	{
		foreach (GameObject door in Doors) {
			door.GetOrAddComponent<MouseEventSystem>().MouseEvent += ClickedDoor;
		}
	}
	private void ClickedDoor(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK) {
			if (canClick) {
				// The clicked door's position in Doors decides correctness, so goodDoorIndex must
				// be that array index.
				int index = System.Array.IndexOf(Doors, target);
				if (index == goodDoorIndex) {
					canClick = false;
					Instantiate (starsEffect, transform.parent.position, transform.rotation);
					Debug.Log ("Good Click");
					mainScript.sManager.Play (mainScript.goodClickClip);
					level.levelIndex++;
					StartCoroutine (showLight ());
				} else {
					// Disabling the collider stops the same wrong door from costing a second life.
					Doors[index].GetComponent<BoxCollider2D>().enabled = false;
					Debug.Log ("Bad Click");
					mainScript.sManager.Play (mainScript.badClickClip);

					if (mainScript.lifeHUD.decreaseLifes () <= 0) {
						canClick = false;
						CancelInvoke();
						StopAllCoroutines();
						Debug.Log ("END GAME BAD");
						mainScript.die (0);
					}
				}

			}
		}
	}

	private IEnumerator showLight()
	{
		yield return new WaitForSeconds (0.5f);
		for (int i=0; i<mapLight.transform.childCount; i++) {
			mainScript.sManager.Play (mainScript.clickFXClip);
			mapLight.transform.GetChild (i).GetComponent<SpriteRenderer> ().sprite = OnLight;
			yield return new WaitForSeconds (0.1f);
		}
		yield return new WaitForSeconds (1f);
		putQ ();
	}

	private void putQ()
	{
		if (level.levelIndex >= level.transform.childCount) {
			canClick = false;
			Debug.Log ("END GAME GOOD!!!");
			mainScript.die (1);
			return;
		}
		level.putQ ();
		canClick = true;
	}
}
