/*
 * Runs a multiplication grid game. A random walk over six neighbouring cells produces factor
 * pairs, which are shown on the operation frames. The player picks a frame, then clicks the cell
 * whose row and column give its product. Start begins the delayed grid reveal, which wires the
 * cells. It then builds the factor lists, and putQ fills the frames from them. SelectedFrame
 * stores the product, ClickedCell checks it and costs a life on a miss, and StopGame declares a
 * win once every frame is solved.
 */
using UnityEngine;
using System.Collections;
using EduUtils;
using System;
using System.Linq;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Events;
using System.Drawing;
using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils.Sound;
using DG.Tweening;

public class GridMathCalculations : MainGameScript
{
	public LifeHUD lifeHUD;
	public AudioClip clickFX;
	public AudioClip goodFX;
	public AudioClip badFX;
	public GridRep grid;
	public GameObject[] frameOperations;
	public GameObject Square;

	Randomizer getNumberRnd;
	int frameSumm;
	int gridSumm;
	int lastTargetIndex;
	bool gridClick;
	int targetIndex;
	[ReadOnly]
	public int Asked;
	/// <summary>
	/// k and m are read positions into leftNumber and rightNumber, and putQ advances them together.
	/// </summary>
	int k, m;
	private SoundManager sManager;
	private SoundClip clickFXClip;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	List<int> leftNumber = new List<int>();
	List<int> rightNumber = new List<int>();

	void Start()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		clickFXClip = sManager.addSound(clickFX, "SFX");
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");
 		StartCoroutine(showGridNumbers());
		findNeighboursCells();

		putQ();
	}

	IEnumerator showGridNumbers()
	{
		yield return new WaitForSeconds(0.5f);

		// Index 0 in either dimension is never scaled, wired or given coordinates.
		for (int i = 1; i < grid.Length; i++)
		{
			for (int j = 1; j < grid[i].elements.Length; j++)
			{
				grid[i][j].transform.DOScale(1, 0.1f);
				grid[i][j].GetOrAddComponent<MouseEventSystem>().MouseEvent += ClickedCell;
				CellCoordonates coords = grid[i][j].GetComponent<CellCoordonates>();
				coords.i = i;
				coords.j = j;
			}
			yield return new WaitForSeconds(0.02f);
		}
		for (int i = 0; i < frameOperations.Length; i++)
			frameOperations[i].transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
	}

	void putQ()
	{
		for (int i = 0; i < frameOperations.Length; i++)
		{
			frameOperations[i].GetOrAddComponent<MouseEventSystem>().MouseEvent += SelectedFrame;
			ObjectSequence[] sequences = frameOperations[i].GetComponentsInChildren<ObjectSequence>();
			// Each frame takes one pair from the chain, which holds six pairs, so at most six
			// frames can be filled.
			sequences[0].setCurrentChildIndex(leftNumber[k]);
			sequences[1].setCurrentChildIndex(rightNumber[m]);
			k++;
			m++;
		}
	}

	private void findNeighboursCells() {
        // Random.Range on ints excludes the upper bound, so with 11 rows the start row falls
        // between 2 and 7.
        var x = UnityEngine.Random.Range(2, this.grid.Length-3);
        var y = UnityEngine.Random.Range(2, this.grid[x].elements.Length-3);
	   Point FirstPoint = new Point(x, y);
	   var result = BuildChainOfSix(FirstPoint);

	   foreach(var p in result) {
		   leftNumber.Add(p.X);
		   rightNumber.Add(p.Y);
	   }
    }

	/// <summary>
	/// Each new point is one orthogonal step from the previous point, stays at index 1 or more and
	/// inside the grid, and is not already in the list. The -1000 sentinel marks a draw whose
	/// direction would leave the grid, and the loop draws again.
	/// </summary>
	private List<Point> BuildChainOfSix(Point firstPoint)
	{
		List<Point> results = new List<Point>();
		results.Add(firstPoint);
		for (int i = 0; i < 5; i++)
		{
			Point point = new Point();
			point.X = -1000;
			point.Y = -1000;
			do
			{
				float direction = UnityEngine.Random.value;

				if (direction < 0.25f)
				{
					if (firstPoint.X - 1 >= 1)
					{
						point.X = firstPoint.X - 1;
						point.Y = firstPoint.Y;
					}
				}
				else if (direction >= 0.25f && direction < 0.5f)
				{
					if (firstPoint.Y + 1 < grid[firstPoint.X].elements.Length)
					{
						point.X = firstPoint.X;
						point.Y = firstPoint.Y + 1;
					}
				}
				else if (direction >= 0.5f && direction < 0.75f)
				{
					if (firstPoint.X + 1 < grid.Length)
					{
						point.X = firstPoint.X + 1;
						point.Y = firstPoint.Y;
					}
				}
				else if (direction >= 0.75f)
				{
					if (firstPoint.Y - 1 >= 1)
					{
						point.X = firstPoint.X;
						point.Y = firstPoint.Y - 1;
					}
				}
			} while (point.X == -1000 || point.Y == -1000 || results.Contains(point));
			firstPoint = point;
			results.Add(point);
		}
		return results;
	}

	void SelectedFrame(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MOUSE_UP)
		{
			sManager.Play(clickFXClip);

			for (int i = 1; i < grid.Length; i++)
			{
				for (int j = 1; j < grid[i].elements.Length; j++)
				{
					// Any cell disabled by a wrong click becomes clickable again whenever a frame
					// is selected.
					grid[i][j].GetComponent<BoxCollider2D>().enabled = true;
				}
			}
			targetIndex = Array.IndexOf(frameOperations, target);
			gridClick = true;
			frameOperations[targetIndex].transform.DOScale(1.4f, 0.2f).SetEase(Ease.Linear);
			// The chosen frame is enlarged and its collider turned off, and the previously chosen
			// frame shrinks back and is enabled again.
			frameOperations[targetIndex].GetComponent<PolygonCollider2D>().enabled = false;
			ObjectSequence[] sequences = frameOperations[targetIndex].GetComponentsInChildren<ObjectSequence>();
			// The target is the product of the frames' two child indices; for example, 3 and 4
			// give 12.
			frameSumm = (int)(sequences[0].CurrentChildIndex * sequences[1].CurrentChildIndex);
			Debug.Log("Cauta rezultatul " + frameSumm + " de pe rindul " + sequences[0].CurrentChildIndex);
			if (targetIndex != lastTargetIndex)
			{
				frameOperations[lastTargetIndex].transform.DOScale(1, 0.2f).SetEase(Ease.Linear);
				frameOperations[lastTargetIndex].GetComponent<PolygonCollider2D>().enabled = true;
			}
			lastTargetIndex = targetIndex;
		}
	}

	void ClickedCell(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MOUSE_UP && gridClick)
		{
			// Ce valori are in celula
			int i, j;
			CellCoordonates coords = target.GetComponent<CellCoordonates>();
			i = coords.i;
			j = coords.j;

			gridSumm = i * j;
			// Ce valori au din reprezentarile inmultirii
			ObjectSequence[] sequences = frameOperations[targetIndex].GetComponentsInChildren<ObjectSequence>();
			int leftSide = (int)sequences[0].CurrentChildIndex;

			// Both the product and the row must match, so for 3 × 4 the cell at row 4, column 3
			// fails even though it also gives 12.
			if (gridSumm == frameSumm && i == leftSide)
			{
				sManager.Play(goodFXClip);
				Asked++;
				// gridClick stays off until another frame is chosen, and StopGame checks for the
				// win one second later.
				gridClick = false;
				Debug.Log("Good Click");
				frameOperations[targetIndex].SetActive(false);
				target.SetActive(false);
				Instantiate(Square, target.transform.position, Quaternion.identity);
				Invoke("StopGame", 1f);
			}
			else
			{
				sManager.Play(badFXClip);
				Debug.Log("Bad Click");
				// The wrong cell stays disabled until the next frame selection.
				target.GetComponent<BoxCollider2D>().enabled = false;
				if (lifeHUD.decreaseLifes() <= 0)
				{
					gridClick = false;
					CancelInvoke();
					StopAllCoroutines();
					Debug.Log("END GAME BAD");
					die(0);
					return;
				}
			}
		}
	}

	void StopGame()
	{
		if (Asked >= frameOperations.Length)
		{
			Debug.Log("END GAME GOOD");
			gridClick = false;
			die(1);
		}
	}
}
