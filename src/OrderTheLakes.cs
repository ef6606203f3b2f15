/*
 * Runs three rounds of ordering lakes by a spoken criterion. putQ picks the expected order for
 * conditionIndex, plays its voice prompt and resets every lake. ClickTheLake accepts a lake only
 * when it matches the next entry in lakesAreOrdered, then numbers and fades it. When the
 * second-to-last lake is found, the LastLake coroutine fills in the remaining one and advances
 * conditionIndex, and the next round or StopGame is scheduled with Invoke. Wrong clicks disable
 * that lake and cost a life; running out ends with die(0).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using EduUtils.Events;

public class OrderTheLakes : MainGameScript {

    public LifeHUD lifeHUD;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip[] speechFX;
    public GameObject[] Lakes;
    public GameObject RelistenBtn;
    public ParticleSystemCleaner goodEffect;
    /// <summary>
    /// Selects the prompt clip and expected order in putQ; advanced by LastLake, so it counts
    /// finished rounds.
    /// </summary>
    private int conditionIndex;   //indexul conditiei curente
    /// <summary>
    /// Lake indexes into Lakes in the required click order for the current round; cleared by
    /// LastLake and rebuilt by putQ.
    /// </summary>
    private List<int> lakesAreOrdered;
    /// <summary>
    /// Position in lakesAreOrdered of the next expected lake; it also picks which number child is
    /// shown on a correctly clicked lake.
    /// </summary>
    private int orderLakeIndex; //indexul lacului curent
    private int condIndex;
    private bool canClick = true;
    public float waitForNextCondition;
    /// <summary>
    /// Indexes of lakes clicked correctly this round, used to re-enable only the others after a
    /// correct click.
    /// </summary>
    private List<int> goodLakeClicked = new List<int>();
    //sound
    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip[] speechFXClip;
    private AudibleSound reListenSound;

    private void Start() {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        speechFXClip = new SoundClip[speechFX.Length];
        for (int i = 0; i < speechFX.Length; i++) {
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
        }

        foreach (GameObject lake in Lakes) {
            lake.GetOrAddComponent<MouseEventSystem>().MouseEvent += ClickTheLake;
        }

        RelistenBtn.GetOrAddComponent<MouseEventSystem>().MouseEvent += Relisten;
        putQ();
    }

    void Relisten(GameObject target, MouseEventType type) {
        if (type == MouseEventType.MouseDown && canClick) {
            // Reuses the stored prompt sound and does not restart it while it is still playing;
            // only when none exists does it play the current round's clip.
            if (reListenSound != null) {
                if (!reListenSound.isPlaying) {
                    reListenSound.Play();
                }
            } else {
                reListenSound = sManager.Play(speechFXClip[conditionIndex]);
            }
        }
    }


    void ClickTheLake(GameObject target, MouseEventType type) {
        if (type == MouseEventType.MouseDown && canClick)
        {
            int index = Array.IndexOf(Lakes, target);
            if (index == lakesAreOrdered[orderLakeIndex])
            {
               sManager.Play(goodFXClip);
                Debug.Log("Good Click");
                goodLakeClicked.Add(index);
                // Restores colliders switched off by earlier wrong clicks, so a wrong lake can
                // cost a life again after a correct step but not twice in a row.
                for (int i = 0; i < Lakes.Length; i++)
                {
                  if (!goodLakeClicked.Contains(i))
                  {
                    Lakes[i].GetComponent<BoxCollider2D>().enabled = true;
                  }
                }  
                Vector3 pos = new Vector3(Lakes[index].transform.position.x, Lakes[index].transform.position.y - 2.5f, 0f);
                Instantiate(goodEffect, pos, Quaternion.identity);
                Lakes[index].GetComponent<BoxCollider2D>().enabled = false;
                Lakes[index].GetComponent<SpriteRenderer>().DOFade(0.5f, 0.2f);
                ObjectSequence mainObj = Lakes[index].GetComponentInChildren<ObjectSequence>();
                // Shows the number child matching the step; for example, the first correct lake
                // (orderLakeIndex 0) shows child 0, which putQ had scaled to 0.
                mainObj.setCurrentChildIndex(orderLakeIndex);
                mainObj.CurrentChild.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBounce);

                // With four lakes this is true at orderLakeIndex 2: once three are placed, the
                // remaining one has only one possible spot, so LastLake places it. The
                // conditionIndex check runs before LastLake increments it after its delay, so
                // round 2 (the third) schedules StopGame, while rounds 0 and 1 schedule putQ.
                if (orderLakeIndex >= lakesAreOrdered.Count-2)
                {
                  Debug.Log("End Condition " + condIndex);
                  StartCoroutine(LastLake());
                  canClick = false;
                  if (conditionIndex >= 2)
                  {
                    Invoke("StopGame",2f);
                  }
                  else
                  {
                    Invoke("putQ", waitForNextCondition);
                  }
                }
                else {
                    orderLakeIndex++;
                }
            } else
            {
            sManager.Play(badFXClip);
            // Disabling the wrongly clicked lake prevents repeated life loss from the same lake
            // until the next correct click re-enables it.
            Lakes[index].GetComponent<BoxCollider2D>().enabled = false;
            Debug.Log("Bad Click");
                if (lifeHUD.decreaseLifes() <= 0) {
                    canClick = false;
                    // Cancelling pending Invokes and coroutines stops a scheduled putQ, StopGame
                    // or LastLake from running after die(0).
                    CancelInvoke();
                    StopAllCoroutines();
                    Debug.Log("END GAME BAD");
                    die(0);
                }
            }
        }
    }

    void StopGame()
    {
                    Debug.Log("END GAME GOOD!!!");
                    canClick = false;
                    die(1);
    }
    /// <summary>
    /// Completes the round by placing the final lake of lakesAreOrdered after a 0.5 second pause.
    /// It uses orderLakeIndex + 1 before resetting it; for example, 2 + 1 gives child 3 for the
    /// fourth lake.
    /// </summary>
    IEnumerator LastLake()
    {
        yield return new WaitForSeconds(0.5f);
        sManager.Play(goodFXClip);
        Vector3 lastLakeStarsEffect = new Vector3(Lakes[lakesAreOrdered.Last()].transform.position.x, Lakes[lakesAreOrdered.Last()].transform.position.y - 2.5f, 0f);
        Instantiate(goodEffect, lastLakeStarsEffect, Quaternion.identity);
        Lakes[lakesAreOrdered.Last()].GetComponent<BoxCollider2D>().enabled = false;
        Lakes[lakesAreOrdered.Last()].GetComponent<SpriteRenderer>().DOFade(0.5f, 0.2f);
        ObjectSequence LastLakeNumber = Lakes[lakesAreOrdered.Last()].GetComponentInChildren<ObjectSequence>();
        LastLakeNumber.setCurrentChildIndex(orderLakeIndex+1);
        LastLakeNumber.CurrentChild.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBounce);
        conditionIndex++;
        condIndex++;
        orderLakeIndex = 0;
        lakesAreOrdered.Clear();
        yield break;
    }

    /// <summary>
    /// Starts a round: clears progress, picks the order for conditionIndex (0, 1, or any higher
    /// value falls to the last case), stops a prompt still playing and plays the new one, keeping
    /// it for Relisten.
    /// </summary>
    private void putQ() {
        canClick = true;
        goodLakeClicked.Clear();
        if (conditionIndex == 0) {
          Debug.Log("Ordonează lacurile de la cel mai adânc la cel mai puțin adânc");
          lakesAreOrdered = new List<int> { 0, 3, 1, 2};   
          if (reListenSound != null)
          {
           if (reListenSound.isPlaying) { reListenSound.Stop(); }          
          }
          reListenSound = sManager.Play(speechFXClip[0]);
         } else if (conditionIndex == 1) {
          Debug.Log("Ordonează în ordine descrescătoare față de nivelul mării");
          lakesAreOrdered = new List<int> { 1, 3, 0, 2 };
          if (reListenSound != null)
          {
           if (reListenSound.isPlaying) { reListenSound.Stop(); }
          }    
          reListenSound = sManager.Play(speechFXClip[1]);
         } else{
          Debug.Log("Ordonează lacurile de la cel mai mare ca întindere, la cel cu luciul de apa cel mai restrâns");
          lakesAreOrdered = new List<int> { 2, 0, 3, 1 };
          if (reListenSound != null)
          {
           if (reListenSound.isPlaying) { reListenSound.Stop(); }
          }    
          reListenSound = sManager.Play(speechFXClip[2]);
        }

        // Re-enables every lake, restores full opacity and shrinks all number children to scale 0,
        // undoing the marks left by the previous round.
        for (int i = 0; i < Lakes.Length; i++) {
            Lakes[i].GetComponent<BoxCollider2D>().enabled = true;
            Lakes[i].GetComponent<SpriteRenderer>().DOFade(1f, 0.2f);
            ObjectSequence mainObj = Lakes[i].GetComponentInChildren<ObjectSequence>();
            for (int j = 0; j < mainObj.transform.childCount; j++) {
                mainObj.transform.GetChild(j).transform.DOScale(0f, 0.2f).SetEase(Ease.InOutBounce);
              }
        }
    }

}
