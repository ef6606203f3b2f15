/*
 * Draws a line while the mouse is held and linecasts it on release. If the first two colliders hit
 * share a name, both are destroyed, a match sound plays and barr's y scale grows by 0.05;
 * otherwise a life is lost. The game ends with die(1) after about 20 matches and with die(0) when
 * lives run out.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;

public class Slash : MainGameScript
{
	public LifeHUD lifeHUD;

	public float mouseZ = -2f;
	public AudioClip slashFX;
	public AudioClip goodFX;
	public AudioClip badFX;
	public GameObject barr;

	private LineRenderer myRenderer;
	/// <summary>
	/// Start and end of the slash. Index 0 is set on press, and index 1 while held and on release.
	/// </summary>
	private Vector3[] positions = {Vector3.zero, Vector3.zero};
	private bool canSlash = true;
	private float scaleIdx;

	private SoundManager sManager;
	private SoundClip slashFXClip;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;

	void Start () {
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();
		slashFXClip = sManager.addSound (slashFX, "SFX");
		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");
		scaleIdx = 0.05f;
		myRenderer = GetComponent<LineRenderer> ();
	}

	void Update () {
		if (canSlash) 
			UpdateMouse ();
	}

	private void UpdateMouse()
	{
		if (Input.GetMouseButtonDown(0)) {
			updatePositions(0);
		} else if (Input.GetMouseButton(0)) {
			updatePositions(1);
		}else if (Input.GetMouseButtonUp(0)) {
			sManager.Play(slashFXClip);
			updatePositions(1);
			HandleCollisions();
		}
	}

	private Vector3 GetNewPosition()
	{
		Vector3 newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		newPos.z = mouseZ;
		return newPos;
	}

	private void updatePositions(int index)
	{
		positions[index] = GetNewPosition();
		// A positionCount of 1 shows just the start point until the drag sets the end.
		myRenderer.positionCount = index + 1;
		myRenderer.SetPositions (positions);
	}

	private void HandleCollisions()
	{
		RaycastHit2D[] hit = Physics2D.LinecastAll (positions [0], positions [1]);
		// At least two hits are needed, and only the first two in linecast order are compared.
		if (hit != null && hit.Length > 1) {
			if(hit[0].collider.gameObject.name.Equals(hit[1].collider.gameObject.name))
			{
				sManager.Play(goodFXClip);
				barr.transform.DOScaleY(scaleIdx, 0.2f).SetEase(Ease.InBack);
				scaleIdx += 0.05f;
				Destroy(hit[0].collider.gameObject);
				Destroy(hit[1].collider.gameObject);
				updatePositions(0);
				// scaleIdx starts at 0.05 and rises 0.05 per match, so about 20 matches reach 1.05
				// and end the game after one second.
				if(scaleIdx >= 1.05f){
					canSlash = false;
					Invoke("StopGame", 1f);
				}
			} else {
				sManager.Play(badFXClip);
				if(lifeHUD.decreaseLifes() <= 0) {
					canSlash = false;
					Debug.Log ("END GAME BAD!!!");
					die (0);
					return;
				}
				updatePositions(0);
			}
		} else {
			updatePositions(0);
		}
		// Both points are cleared for the next slash.
		positions = new Vector3[2]{Vector3.zero, Vector3.zero};
	}

	private void StopGame()
	{
		Debug.Log ("END GAME GOOD!!!");
		canSlash = false;
		die (1);
	}
}
