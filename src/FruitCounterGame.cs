/*
 * Runs a counting round over a list of levels. The player sets eight number columns, and the check
 * button compares them with the summed values of the visible level's fruit elements, grouped by
 * FruitType. A match hides all levels, spawns a good effect and shows the next level once that
 * effect finishes, while a mismatch costs a life. After the last level showLevel calls die(1), and
 * losing all lives calls die(0).
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.GameUtil;
using EduUtils.Common;

public class FruitCounterGame : EduUtils.Interface.MainGameScript
{
    public LifeHUD lifeHUD;
    public AudioClip clickFX;
    public AudioClip goodClick;
    public AudioClip badClick;

    public GameObject[] Levels;
    public FruitNumberColumn[] colums;
    public GameObject checkButton;

    public ParticleSystemCleaner goodEffectPrefab;

    private int currentLevelIndex = 0;
    private bool canClick = false;

    [HideInInspector]
    public SoundManager sManager;
    [HideInInspector]
    public SoundClip clickFXClip;
    private SoundClip goodClickClip;
    private SoundClip badClickClip;

    private List<string> badCombos;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        clickFXClip = sManager.addSound(clickFX, "SFX");

        goodClickClip = sManager.addSound(goodClick, "SFX");
        badClickClip = sManager.addSound(badClick, "SFX");

        showLevel();

        checkButton.AddComponent<MouseEventSystem>().MouseEvent += doCheckClick;
    }

    private void doCheckClick(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.MOUSE_DOWN && canClick)
        {
            // Only the active level's elements are counted; FruitType 0..7 indexes the eight
            // totals, so colums needs at least eight entries.
            var fruitElements = Levels[currentLevelIndex].GetComponentsInChildren<FoodCounterElement>();
            var counter = new float[8];

            foreach(var element in fruitElements)
            {
                // Values add up per type: two elements of type 3 with values 2 and 1 give
                // counter[3] = 3, so column 3 must read 3.
                counter[element.FruitType] += element.value;
            }

            var userCombinations = new List<int>();
            bool isOk = true;

            for(int i = 0; i < counter.Length; i++)
            {
                userCombinations.Add(colums[i].Value);
                // Every column is checked, including types with no fruit on this level, which must
                // stay at 0.
                if(counter[i] != colums[i].Value)
                {
                    isOk = false;
                }
            }

            if(isOk)
            {
                Debug.Log("good click");

                sManager.Play(goodClickClip);

                currentLevelIndex++;
                // Clicks stay off until goodEffectDone calls showLevel for the next level.
                canClick = false;

                foreach (var col in colums)
                {
                    col.Value = 0;
                }

                foreach(var lvl in Levels)
                {
                    lvl.SetActive(false);
                }

                Instantiate(goodEffectPrefab, new Vector3(0, 0, 0), Quaternion.identity).ParticleSystemDone += goodEffectDone;
            }
            else
            {
                string combo = ArrayUtils.ArrayToString(userCombinations.ToArray());
                Debug.Log(combo);

                // The same wrong column values cost a life only once per level, since showLevel
                // starts a fresh list.
                if (!badCombos.Contains(combo))
                {
                    badCombos.Add(combo);

                    Debug.Log("Bad click:" + ArrayUtils.ArrayToString(counter));

                    sManager.Play(badClickClip);

                    if (lifeHUD.decreaseLifes() <= 0)
                    {
                        canClick = false;

                        StopAllCoroutines();

                        Debug.Log("END GAME BAD!!!");

                        die(0);
                        return;
                    }
                }
            }
        }
    }

    private void goodEffectDone(ParticleSystemEvent target)
    {
        showLevel();
    }

    /// <summary>
    /// Resets all columns to 0, activates only the current level and re-enables checking; past the
    /// last level it locks the column arrows and ends the game as won.
    /// </summary>
    private void showLevel()
    {
        if (currentLevelIndex < Levels.Length)
        {
            foreach (var col in colums)
            {
                col.Value = 0;
            }

            foreach (var lvl in Levels)
            {
                lvl.SetActive(false);
            }

            Levels[currentLevelIndex].SetActive(true);

            canClick = true;

            badCombos = new List<string>();
        }
        else
        {
            foreach (var col in colums)
            {
                col.canClickArrows = false;
            }

            Debug.Log("end game good!");

            die(1);
        }
    }
}
