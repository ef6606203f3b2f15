/*
 * Runs a digging round. The plank swings up and down while a rotator spins, and one left or right
 * key press starts the miner walking, digging a hole and playing effects at each step until the
 * fuel budget is spent. Up and down keys queue a tilt that is applied at the next step, and gems
 * the miner touches are counted per type in collectedGems. After each round the scoreboard shows
 * the counts, and its next-level button calls NextLevel, which clears holes and gems, resets the
 * miner and plank, and calls putQ to scatter fresh gems. After toAsk rounds the game ends through
 * EndGame.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using EduUtils.Sound;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Common;
using EduUtils.Interface;
using EduUtils.Visual;

public class DiamondsMining : MainGameScript
{
	//sound
	public AudioClip clickFX;
	public AudioClip goodFX;
	//sound
	
	//particle effects
	public ParticleSystemCleaner goodEffectPrefab;
	public ParticleSystemCleaner miningEffectPrefab;
	//particle effects
	
	//scene backgrounds
	public GameObject upperBg;
	public GameObject sky;
	//scene backgrounds

	//game menu end
	public Transform plank;
	public Transform plankEndPoint;
	//game menu end

	//miner stuffs
	public MiningRotatorController rotatorController;
	public float rotateAmount = 5f;
	public Transform boyTransform;
	public Transform boyWalkWay;
	public float boySpeed = 0.2f;
	public GameObject progressBar;
	public Transform progressBarGrey;
	public Animator boyAnimator;
	public float miningFuel = 5f;
	public GameObject leftHolePrefab;
	public GameObject rightHolePrefab;
	public Transform holeSpawnTransform;
	//miner stuffs

	//menu stuff
	public GameObject scoreBoard;
	public MiningScoreBoardController scoreBoardController;
	//menu stuff

	//get gem
	public float plankSpeed = 5f;
	
	public GameObject gemPrefab;
	public int numberOfGems = 10;
	
	public float gemMinXSpawnCoord = -20f;
	public float gemMaxXSpawnCoord = 20f;
	public float gemMinYSpawnCoord = -20f;
	public float gemMaxYSpawnCoord = 20f;
	public float distanceBetweenGems = 5f;
	//get gem
	
	//game logic
	public bool canClick = false;
	/// <summary>
	/// Number of rounds. putQ increments asked, and EndMining ends the game once asked reaches this
	/// value.
	/// </summary>
	public int toAsk = 5;
	
	private float plankInitialYCoord;
	private float plankMoveYCoord;
	
	private bool minerIsMoving = false;
	private float miningFuelUsed = 0f;
	/// <summary>
	/// Cleared by the first left or right press and set again only in NextLevel, so the direction
	/// is chosen once per round.
	/// </summary>
	private bool canMoveSideWays = true;
	private bool canMoveRight = false;
	/// <summary>
	/// Pending tilt in degrees queued by moveUp or moveDown. StartMovingMiner applies it once and
	/// zeroes it, so at most one tilt is queued per step.
	/// </summary>
	private float tmpRotateAmount = 0f;
	
	private List<GameObject> holes;
	private List<GameObject> gems;
	
	private Randomizer rndGem;
	private int[] collectedGems;
	private Vector3 plankInitialPosition;
	private int asked = 0;
	//game logic

	private float progressBarXScale;

	private SoundManager sManager;
	private SoundClip clickFXClip;
	private SoundClip goodFXClip;

	private KeyboardEventSystem keyboard;
	
	// Use this for initialization
	void Start ()
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();
		clickFXClip = sManager.addSound (clickFX, "SFX");
		goodFXClip = sManager.addSound (goodFX, "SFX");

		keyboard = gameObject.AddComponent<KeyboardEventSystem> ();
		keyboard.addKey(KeyCode.UpArrow);
		keyboard.addKey(KeyCode.DownArrow);
		keyboard.addKey(KeyCode.RightArrow);
		keyboard.addKey(KeyCode.LeftArrow);
		keyboard.addMap(KeyCode.W, KeyCode.UpArrow);
		keyboard.addMap(KeyCode.S, KeyCode.DownArrow);
		keyboard.addMap(KeyCode.D, KeyCode.RightArrow);
		keyboard.addMap(KeyCode.A, KeyCode.LeftArrow);
		keyboard.KeyBoardEvent += Keyboard_KeyBoardEvent;

		progressBarXScale = progressBar.transform.localScale.x;
		holes = new List<GameObject>();
		gems = new List<GameObject>();
		plankInitialPosition = plank.position;
		rndGem = new Randomizer (0, 13, false);
		// Has 14 slots for gem type indices 0 to 13, the bounds given to rndGem.
		// BoyColliderEntered indexes it by each gem's child index.
		collectedGems = new int[14];
		
		// plankMoveYCoord starts equal to the initial height, so the first MovePlank leg goes to
		// plankEndPoint.
		plankInitialYCoord = plank.position.y;
		plankMoveYCoord = plankInitialYCoord;

		// Gem pickups come through the boy's trigger collider rather than from the holes.
		boyTransform.gameObject.GetOrAddComponent<ColliderEventSystem> ().TriggerEntered += BoyColliderEntered;

		//generate scene
		putQ();
	}

	private void BoyColliderEntered(ColliderEventSystem eventTarget, Collider2D other)
	{
		if (other.tag != "gem") 
			return;
		// The gem's visible child index is its type and selects the counter slot.
		collectedGems [(int)other.gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex] += 1;
		sManager.Play (goodFXClip);
		Instantiate (goodEffectPrefab, other.transform.position, Quaternion.identity);
		// Dropped from gems so NextLevel does not destroy it a second time.
		if (gems.Contains (other.gameObject)) 
			gems.Remove (other.gameObject);
		Destroy (other.gameObject);
	}

	void Keyboard_KeyBoardEvent (KeyboardEventType keyboardEventType, KeyCode keyCode)
	{
		if (keyboardEventType == KeyboardEventType.PRESSED) {
			// Left and right presses after the first are ignored because canMoveSideWays stays
			// false for the rest of the round.
			if(keyCode == KeyCode.LeftArrow && canMoveSideWays)
			{
				canMoveSideWays = false;
				moveLeft ();
				return;
			}
			if(keyCode == KeyCode.RightArrow && canMoveSideWays)
			{
				canMoveSideWays = false;
				moveRight();
				return;
			}
			if(keyCode == KeyCode.DownArrow)
			{
				moveDown();
				return;
			}
			if(keyCode == KeyCode.UpArrow)
			{
				moveUp();
				return;
			}
		}
	}
	
	public void moveLeft()
	{
		if (minerIsMoving) 
			return;

		rotatorController.isRotating = false;
		minerIsMoving = true;
		// Stops the plank's up-down loop without completing it, so MovePlank's OnComplete chain
		// ends when digging starts.
		plank.DOKill (false);
		// A negative x scale mirrors the boy to face left. StartMovingMiner and the up/down
		// handlers read this sign to know which way he faces.
		boyAnimator.transform.localScale = new Vector3(-1f,1f,1f);
		boyAnimator.Play ("walking_boy");
		progressBarGrey.localScale = new Vector3 (1f,0f,1f);
		// A negative y scale flips the bar for the left direction. progressBarGrey's y scale
		// starts at 0 and Update grows it.
		progressBar.transform.localScale = new Vector3 (progressBarXScale, -1f * progressBarXScale, progressBarXScale);
		progressBar.SetActive (true);
		StartMovingMiner (leftHolePrefab);
	}
	
	public void moveRight()
	{
		if (minerIsMoving) 
			return;

		rotatorController.isRotating = false;
		minerIsMoving = true;
		plank.DOKill (false);
		boyAnimator.Play ("walking_boy");
		progressBarGrey.localScale = new Vector3 (1f,0f,1f);
		progressBar.transform.localScale = new Vector3 (progressBarXScale, progressBarXScale, progressBarXScale);
		progressBar.SetActive (true);
		StartMovingMiner (rightHolePrefab);
	}
	
	public void moveUp()
	{
		if (!minerIsMoving) 
			return;
		// While the boy is above y 0.5, up only straightens him to upright and queues no tilt.
		if (boyTransform.position.y > 0.5f) {
			if(boyTransform.rotation != Quaternion.identity)
				boyTransform.rotation = Quaternion.identity;
			return;
		}

		if(tmpRotateAmount == 0f)
		{
	        // The sign is flipped for a left-facing boy so that up tilts the same way relative to
	        // his heading. moveDown uses the opposite signs.
	        if (boyAnimator.transform.localScale.x < 0f) {
				tmpRotateAmount = -1f * rotateAmount;
			} else {
				tmpRotateAmount = rotateAmount;
			}
		}
	}
	
	public void moveDown()
	{
		if (!minerIsMoving) 
			return;
		if(tmpRotateAmount == 0f)
		{
			if (boyAnimator.transform.localScale.x < 0f) {
				tmpRotateAmount = rotateAmount;
			} else {
				tmpRotateAmount = -1f * rotateAmount;
			}
		}
	}
	
	private void StartMovingMiner(GameObject holePrefab)
	{
		// Fuel is counted in seconds of walking, because each step costs boySpeed, which is also
		// the tween duration. With boySpeed 0.2 and miningFuel 5, a round lasts roughly 25 steps.
		miningFuelUsed += boySpeed;

		if(tmpRotateAmount != 0f)
		{
			boyTransform.Rotate(new Vector3(0f, 0f, tmpRotateAmount));
			tmpRotateAmount = 0f;
		}

		// Each step leaves a hole at the spawn point, aligned with the boy's current tilt. Holes
		// are kept so NextLevel can destroy them.
		GameObject hole = Instantiate(holePrefab, holeSpawnTransform.position, boyTransform.rotation);
		float xValue;
		// The dust effect goes 0.7 units ahead in the facing direction. For example, spawn x 3
		// gives 3.7 facing right and 2.3 facing left.
		if (boyAnimator.transform.localScale.x >= 0f) {
			xValue = holeSpawnTransform.position.x + 0.7f;
		} else {
			xValue = holeSpawnTransform.position.x - 0.7f;
		}
		Vector3 miningEffectPosition = new Vector3 (xValue, holeSpawnTransform.position.y, 0f);

		sManager.Play (clickFXClip);
		Instantiate (miningEffectPrefab, miningEffectPosition, boyTransform.rotation);
		holes.Add (hole);

		// Steps chain through OnComplete. Each finished move starts the next step with the same
		// hole prefab until fuel runs out, and then EndMining runs once.
		boyTransform.DOMove (boyWalkWay.position, boySpeed).SetEase(Ease.Linear).OnComplete(delegate()
		{
			if(miningFuelUsed < miningFuel)
			{
				StartMovingMiner(holePrefab);
			} else {
				EndMining();
			}
		});
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!canClick)
			return;
		if (!progressBar.activeSelf)
			return;
		// Fill fraction of fuel spent, capped at 1. For example, 2.4 of 5 gives 0.48.
		float newScale = miningFuelUsed / miningFuel;
		if (newScale > 1f)
			newScale = 1f;
		progressBarGrey.localScale = new Vector3 (1f,newScale,1f);
	}
	
	private void EndMining()
	{
		progressBar.SetActive (false);
		boyAnimator.Play ("idle_boy");
		scoreBoard.SetActive (true);
		scoreBoardController.UpdateScore (collectedGems);

		// asked counts rounds started, so the last round's scoreboard hides the next-level button
		// and the game ends 3 seconds later.
		if (asked >= toAsk) {
			canClick = false;
			scoreBoardController.HideNextLevelButton();
			Invoke("EndGame",3f);
		}
	}

	private void EndGame()
	{
		Debug.Log ("END GAME GOOD");
		die (1);
	}

	public void NextLevel()
	{
		canClick = false;
		foreach (GameObject hole in holes) {
			Destroy (hole);
		}
		holes.Clear ();

		foreach (GameObject gem in gems) {
			Destroy(gem);
		}
		gems.Clear ();
		// The sky is turned off after the first round and upperBg is shown instead. putQ starts
		// the rotator only while the sky is active, so it spins only in the first round.
		if (sky.activeSelf) {
			sky.SetActive (false);
			upperBg.SetActive (true);
		}

		// Plank position and plankMoveYCoord are reset together so MovePlank's next leg heads to
		// plankEndPoint again.
		plank.position = plankInitialPosition;
		boyTransform.localPosition = Vector3.zero;
		boyTransform.rotation = Quaternion.identity;
		minerIsMoving = false;
		canMoveSideWays = true;
		plankMoveYCoord = plankInitialYCoord;
		boyAnimator.transform.localScale = new Vector3(1f,1f,1f);
		miningFuelUsed = 0f;

		putQ ();
	}

	private void putQ()
	{
		asked++;
		GenerateGems ();
		MovePlank();
		if (sky.activeSelf) {
			rotatorController.isRotating = true;
		}
		canClick = true;
	}

	private void GenerateGems()
	{
		for (int i = 0; i < numberOfGems; i++) {
			GameObject gem = Instantiate(gemPrefab, GetNewGemPos(), Quaternion.identity);

			ObjectSequence objectSequence = gem.GetComponent<ObjectSequence>();
			if (!rndGem.randomRule.hasNumbersLeft ())
				rndGem.randomRule.Reset ();
			// When rndGem reports no numbers left it is reset before drawing, so a round can hold
			// more gems than there are types.
			objectSequence.setCurrentChildIndex (rndGem.getRandom (false));

			gems.Add(gem);
		}
	}
	
	private Vector3 GetNewGemPos()
	{
		Vector3 newPos = Vector3.zero;
		bool wrong = false;
		int breaker = 0;
		do{
			do{
				// Candidates with x between -2 and 2 are redrawn, which keeps a strip around x 0
				// free of gems.
				newPos = new Vector3 (Random.Range (gemMinXSpawnCoord, gemMaxXSpawnCoord), Random.Range (gemMinYSpawnCoord, gemMaxYSpawnCoord), 0f);
			}
			while(newPos.x >= -2f && newPos.x <= 2f) ;
			
			wrong = false;
			foreach (GameObject gem in gems) {
				Vector3 delta = gem.transform.position - newPos;
				// The squared distance is compared with distanceBetweenGems as is, so the default
				// of 5 keeps gems about 2.24 units apart.
				float distance = delta.sqrMagnitude;
				
				if (distance < distanceBetweenGems) {
					wrong = true;
					break;
				}
			}
			breaker++;
		}while(wrong && breaker < 1000);
		// After 1000 attempts the gem is placed at (-50, -50) instead.
		if (breaker >= 1000) {
			Debug.Log ("Infinite loop detected, force exited!");
			newPos = new Vector3 (-50f, -50f, 0f);
		}
		return newPos;
	}
	
	private void MovePlank()
	{
		// Alternates legs. From the start height it heads to plankEndPoint and turns the rotator
		// left; otherwise it goes back to the start and turns it right. The exact float comparison
		// holds because plankMoveYCoord is only ever assigned plankInitialYCoord or the end
		// point's y.
		if (plankMoveYCoord == plankInitialYCoord) {
			plankMoveYCoord = plankEndPoint.position.y;
			rotatorController.ChangeRotationToLeft();
		} else {
			plankMoveYCoord = plankInitialYCoord;
			rotatorController.ChangeRotationToRight();
		}
		// OnComplete calls this method again, so the plank keeps swinging until DOKill in moveLeft
		// or moveRight stops it.
		plank.DOMoveY (plankMoveYCoord, plankSpeed).SetEase(Ease.InOutQuad).OnComplete(MovePlank);
	}
}
