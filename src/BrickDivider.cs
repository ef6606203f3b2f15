/*
 * Runs a division quiz. Each round takes two random factors, shows their product divided by one of
 * them, and hides the quotient until a number button is pressed. A correct press reveals the
 * quotient, plays an effect and runs doQuestionHide, which slides the question away and then
 * either asks again or calls die(1) once toAsk rounds have been asked. A wrong press costs one
 * life per distinct button per round, and reaching zero lives calls die(0). askedCald stores the
 * text of every fact asked, so no fact repeats within a game.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using DG.Tweening;

public class BrickDivider : MainGameScript {

    public AudioClip goodFX;
    public AudioClip badFX;
    public LifeHUD lifeHUD;
    public NumberDisplay topDisplay;
    public GameObject questionHolder;
    public NumberDisplay[] bottomNumbers;
    public GameObject[] numberButtons;
    public GameObject[] santiers;
    public ObjectSequence buildingMaterial;
    public ParticleSystemCleaner goodEffectPrefab;

    [ReadOnly]
    public int asked;

    [Range(4, 9)]
    public int toAsk = 6;

    Randomizer nrRandom = new Randomizer(1, 9, false) ;
    int nr1;
    int nr2;
    int result;
    Randomizer materialRandom;
    /// <summary>
    /// Keys have the form "12:3=4" and are built in putQ.
    /// </summary>
    List<string> askedCald = new List<string>();

    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;

    bool canClick = true;
    List<GameObject> badClicks;

	// Use this for initialization
	public void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        foreach (var btn in numberButtons)
        {
            btn.AddComponent<MouseEventSystem>().MouseEvent += doNrBtnClick;
        }

        materialRandom = new Randomizer(buildingMaterial.children, false);
        putQ();
    }

    void putQ() {

        // Slides the question holder in to y=4.26; doQuestionHide moves it back up to 6.88.
        questionHolder.transform.DOMoveY(4.26f, 0.5f).SetEase(Ease.Linear);

        // The third display holds the quotient and stays hidden until the right button is pressed.
        bottomNumbers[2].gameObject.SetActive(false);

        bool cald = false;
        string k = string.Empty;

        while (!cald)
        {

            // Example: nr2=3 and result=4 give nr1=12 and the key "12:3=4"; the draw is rejected
            // if either factor is 1 or the key was already used.
            nr2 = nrRandom.getRandom(true);
            result = nrRandom.getRandom(true);
            nr1 = nr2 * result;

            k = nr1+":"+nr2+"="+result;

            if(result < 10 && nr2 != 1 && result != 1 && !askedCald.Contains(k) && nr2 < 10){
                cald = true;
            }
        }

        askedCald.Add(k);
        Debug.Log(k);

        buildingMaterial.setCurrentChildIndex(materialRandom.getRandom(false));

        // The order dividend, divisor, quotient is the order of bottomNumbers, so that array must
        // not have more than three entries.
        int[] numbers = new int[] { nr1, nr2, result };
        topDisplay.setNumber(nr1);
        for (int i = 0; i < bottomNumbers.Length; i++)
        {
            bottomNumbers[i].setNumber(numbers[i]);
        }

        foreach (var santier in santiers)
        {
            santier.SetActive(false);
            // The construction site is matched by GameObject name against the divisor's text, e.g.
            // "3".
            if (santier.name == nr2.ToString())
            {
                santier.SetActive(true);
            }
        }

        // A fresh list each round lets a button that was wrong before cost a life again in a later
        // round.
        badClicks = new List<GameObject>();

        canClick = true;
        // Counts rounds shown, including the current one.
        asked++;

    }

    void doNrBtnClick(GameObject target, MouseEventType type) {
        if (type == MouseEventType.DOWN){

            if (canClick)
            {

                // A button's position in numberButtons is its value, so a quotient of 4 needs
                // numberButtons[4].
                int clickRank = System.Array.IndexOf(numberButtons, target);
                if (clickRank == bottomNumbers[2].Number)
                {
                    Debug.Log("good click");
                    sManager.Play(goodFXClip);
                    canClick = false;
                    bottomNumbers[2].gameObject.SetActive(true);
                    Instantiate(goodEffectPrefab, bottomNumbers[2].transform.position, Quaternion.identity);
                    StartCoroutine(doQuestionHide());
                }
                else {
                    // Repeated presses on the same wrong button in one round are ignored.
                    if (!badClicks.Contains(target))
                    {
                        badClicks.Add(target);
                        Debug.Log("bad click");
                        sManager.Play(badFXClip);

                        if (lifeHUD.decreaseLifes() <= 0)
                        {
                            canClick = false;
                            // Also stops a pending doQuestionHide, so no new round starts after
                            // defeat.
                            StopAllCoroutines();
                            Debug.Log("END GAME BAD!!!");
                            die(0);
                        }
                    }
                }
            }
        }
    }

    IEnumerator doQuestionHide() {
        questionHolder.transform.DOMoveY(6.88f, 0.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.5f);
        // asked is incremented in putQ, so with toAsk=6 the game ends after the sixth correct
        // answer.
        if (asked < toAsk)
        {
            putQ();
        }
        else {
            Debug.Log("end game good!");
            die(1);
        }
    }
}
