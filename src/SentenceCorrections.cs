/*
 * Runs a word-correction round. DoStart attaches a click handler to every child and picks
 * maxWordsIndex word slots. Each pick is recorded in badWordsToList and shown wrong: given a bad
 * sprite, or for slot 0 made invisible. DetectBadWord looks up the clicked object in
 * goodWordsSequence. A listed slot is restored to its good sprite and counts toward Asked; any
 * other click costs a life through mainScript. When Asked reaches maxWordsIndex, the next sentence
 * is shown, or on the last sentence the game ends with die(1).
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using DG.Tweening;

public class SentenceCorrections : MonoBehaviour {

    public OrderSentences mainScript;

    public ParticleSystemCleaner goodEffect;
    public SentenceSequence sentence;
    public GameObject[] goodWordsSequence;
    public GameObject[] Words;
    public Sprite[] badWords;
    public Sprite[] goodWords;

    Randomizer wordRnd;
    public int maxWordsIndex;
    public float delay;
    public int Asked;
    bool canClick;
    int lastWord = -1;
    List<int> badWordsToList = new List<int>();
    public float distance;

    // Use this for initialization
    void Start () {

        canClick = true;
        Asked = 0;

        wordRnd = new Randomizer(0, goodWordsSequence.Length - 1, true);

        DoStart();
        
	}

    void DoStart ()
    {

        /* Add events */
        for (int i = 0; i < transform.childCount; i++)
        {
            // Handlers go on every child, but clicks are matched against goodWordsSequence; an
            // object not in that array gives index -1 and counts as a wrong click.
            transform.GetChild(i).gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += DetectBadWord;
        }
        
        /* Pick bad words*/
        for (int i = 0; i < maxWordsIndex; i++)
        {
            int index = 0;
            // Only consecutive picks are kept different.
            do
            {
                index = wordRnd.getRandom(false);
            } while (index == lastWord);
            lastWord = index;

            // Slot 0 gets no bad sprite; it is faded to alpha 0, so the error is a missing word
            // that reappears when clicked.
            if (index == 0)
            {
                goodWordsSequence[index].GetComponent<SpriteRenderer>().DOFade(0f, 0f);
                badWordsToList.Add(index);
            }
            else
            {
                // Sentence 0 slot 1, and sentence 3 slots 2 and 4, are nudged so the bad sprite
                // fits; the click handler applies a smaller shift in the opposite direction.
                if (sentence.index == 0 && index == 1)
                {
                    var newPos = new Vector3(goodWordsSequence[index].transform.position.x - 0.2f, goodWordsSequence[index].transform.position.y);
                    goodWordsSequence[index].transform.position = newPos;
                    goodWordsSequence[index].GetComponent<SpriteRenderer>().sprite = badWords[index];
                    badWordsToList.Add(index);
                }
                if (sentence.index == 3)
                {
                    if (index == 2 || index == 4)
                    {
                        var newPos = new Vector3(goodWordsSequence[index].transform.position.x, goodWordsSequence[index].transform.position.y + 0.05f);
                        goodWordsSequence[index].transform.position = newPos;
                        goodWordsSequence[index].GetComponent<SpriteRenderer>().sprite = badWords[index];
                        badWordsToList.Add(index);
                    }
                }
                goodWordsSequence[index].GetComponent<SpriteRenderer>().sprite = badWords[index];
                badWordsToList.Add(index);
            }
        }
        
	}

    /* Check if player clicked on a bad word*/
    void DetectBadWord (GameObject target, MouseEventType type)
    {

        if (type == MouseEventType.DOWN && canClick)
        {
            // IndexOf returns -1 for a target not in goodWordsSequence, and -1 is never in the
            // list.
            int clickRank = System.Array.IndexOf(goodWordsSequence, target);

            if (badWordsToList.Contains(clickRank))
            {
                Debug.Log("Good Click");
                Asked++;
                mainScript.sManager.Play(mainScript.goodFXClip);

                if (sentence.index == 0 && clickRank == 1)
                {
                    var newPos = new Vector3(goodWordsSequence[clickRank].transform.position.x + 0.1f, goodWordsSequence[clickRank].transform.position.y);
                    goodWordsSequence[clickRank].transform.position = newPos;
                }
                else if (sentence.index == 3)
                {
                    if (clickRank == 2 || clickRank == 4)
                    {
                        var newPos = new Vector3(goodWordsSequence[clickRank].transform.position.x, goodWordsSequence[clickRank].transform.position.y - 0.03f);
                        goodWordsSequence[clickRank].transform.position = newPos;
                    }
                }
                Instantiate(goodEffect, goodWordsSequence[clickRank].transform.position, Quaternion.identity) ;
                // Disabling the collider stops a corrected word from scoring again.
                goodWordsSequence[clickRank].GetComponent<BoxCollider2D>().enabled = false;
                // Restores full alpha, which brings back the word hidden in slot 0.
                goodWordsSequence[clickRank].GetComponent<SpriteRenderer>().DOFade(1f, 0f);
                goodWordsSequence[clickRank].GetComponent<SpriteRenderer>().sprite = goodWords[clickRank]; 

                if (Asked >= maxWordsIndex)
                {
                    // The last sentence is the last child of the sentence transform.
                    if (sentence.index >= sentence.transform.childCount - 1)
                    {
                        Invoke("EndGame", 1f);
                    } else
                    {
                        canClick = false;
                        // GetNextSentence increments sentence.index and calls
                        // SentenceSequence.Start to show that child.
                        Invoke("GetNextSentence", 1f);
                    }
                }
                    
            }
            else
            {
                Debug.Log("bad click");
                mainScript.sManager.Play(mainScript.badFXClip);
                // A wrong word is disabled, so it costs a life only once.
                target.GetComponent<BoxCollider2D>().enabled = false;
                if (mainScript.lifeHUD.decreaseLifes() <= 0)
                {
                    canClick = false;
                    // Cancels a pending GetNextSentence or EndGame so neither runs after defeat.
                    CancelInvoke();
                    StopAllCoroutines();
                    Debug.Log("END GAME BAD");
                    mainScript.die(0);
                }
                
            }
        }
    }

    void GetNextSentence ()
    {
        sentence.index++;
        sentence.Start();
    }

    void EndGame()
    {
        Debug.Log("END GAME GOOD");
        canClick = false;
        mainScript.die(1);
    }
}
