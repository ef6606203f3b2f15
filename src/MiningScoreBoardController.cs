/*
 * Shows per-gem-type counts on digit sprites and forwards next-level clicks to DiamondsMining,
 * hiding itself afterwards.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;

public class MiningScoreBoardController : MonoBehaviour
{
	public DiamondsMining mainScript;
	public GameObject nextLevelButton;

	public MultiDimensionalSpriteArray[] numbers;

	// Use this for initialization
	void Start ()
	{
		nextLevelButton.GetOrAddComponent<MouseEventSystem> ().MouseEvent += NextLevelButtonClicked;
	}
	
	void NextLevelButtonClicked(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK) {
			// Clicks count only while DiamondsMining accepts input.
			if(mainScript.canClick)
			{
				mainScript.NextLevel();
				gameObject.SetActive(false);
			}
		}
	}

	public void HideNextLevelButton()
	{
		nextLevelButton.GetComponent<MouseEventSystem> ().MouseEvent -= NextLevelButtonClicked;
		nextLevelButton.SetActive (false);
	}

	public void UpdateScore(int[] collectedGems)
	{
		for (int i = 0; i < collectedGems.Length; i++) {
			if(collectedGems[i] > 0)
			{
				// Counts below 10 set only the ones digit; larger counts also show the tens digit,
				// so 23 shows 3 and 2. Zero counts leave the digits untouched.
				if(collectedGems[i] < 10)
				{
					numbers[i][0].setCurrentChildIndex(collectedGems[i]);
				} else {
					numbers[i][0].setCurrentChildIndex(collectedGems[i] % 10);
					if(!numbers[i][1].gameObject.activeSelf)
					{
						numbers[i][1].gameObject.SetActive(true);
					}
					numbers[i][1].setCurrentChildIndex(collectedGems[i]/10);
				}
			}
		}
	}
}
