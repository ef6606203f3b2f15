/*
 * Runs a shooting scene. A software cursor is set, and clicking a robot destroys it with a poof.
 * Once as many robots as the robots array holds are shot, a success effect plays, and its finish
 * ends the game with die(1). While clicks are allowed, Update glides the camera toward the mouse
 * within fixed bounds. The default cursor is restored on game end and on destroy.
 */
using UnityEngine;
using EduUtils.Sound;
using EduUtils.Common;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Interface;
using DG.Tweening;

public class ShootRobotsInLabyrinth : MainGameScript
{
	public AudioClip clickFX;
	public float cameraMoveSpeed = 2f;
	public ParticleSystemCleaner goodEffectPrefab;
	public ParticleSystemCleaner poofEffectPrefab;
	public Texture2D cursorTexture2D;
	public GameObject[] robots;
	public bool canClick;
	private int robotsShot = 0;
	private SoundManager sManager;
	private SoundClip clickFXClip;

	// Use this for initialization
	void Start ()
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();
		clickFXClip = sManager.addSound (clickFX, "SFX");

		// Hotspot at the texture's centre, so that point is where clicks land.
		Cursor.SetCursor (cursorTexture2D, new Vector2 (cursorTexture2D.width / 2, cursorTexture2D.height / 2), CursorMode.ForceSoftware);

		foreach (GameObject robot in robots) {
			robot.GetOrAddComponent<MouseEventSystem> ().MouseEvent += RobotClicked;
		}

		putQ ();
	}
	
	private void RobotClicked(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK) {
			if (canClick){
				sManager.Play(clickFXClip);
				Instantiate (poofEffectPrefab, target.transform.position, Quaternion.identity);
				target.transform.DOKill(false);
				Destroy (target);
				robotsShot++;
				// Destroy takes effect after the current frame, so the transform can still be read
				// here.
				CheckForWin(target.transform.position);
			}
		}
	}

	private void CheckForWin(Vector3 targetPosition)
	{
		if (robotsShot >= robots.Length) {
			canClick = false;
			ParticleSystemCleaner particleCleaner = Instantiate(goodEffectPrefab, targetPosition, Quaternion.identity);
			// EndGame runs when the particle system reports it is done, not right away.
			particleCleaner.ParticleSystemDone += EndGame;
		}
	}

	private void EndGame(ParticleSystemEvent target)
	{
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		Debug.Log ("END GAME GOOD");
		die (1);
	}

	private void putQ()
	{
		canClick = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!canClick)
			return;
		Vector3 mousePosition = EDUCam.Instance.attachedCamera.ScreenToWorldPoint (EDUCam.Instance.mousePosition);
		mousePosition.z = 0f;
		// Camera x is held in 0 to 19.23 and y in 0 to 10.77, keeping its own z. Lerp by
		// cameraMoveSpeed times deltaTime closes a fraction of the gap each frame; for example, 2
		// at 60 fps covers about 3 percent.
		Vector3 newPos = new Vector3(Mathf.Clamp(mousePosition.x, 0f, 19.23f), Mathf.Clamp(mousePosition.y, 0f, 10.77f), EDUCam.Instance.attachedCamera.transform.position.z);
		EDUCam.Instance.attachedCamera.transform.position = Vector3.Lerp(EDUCam.Instance.attachedCamera.transform.position, newPos, cameraMoveSpeed * Time.deltaTime);
	}

	void OnDestroy()
	{
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
	}
}
