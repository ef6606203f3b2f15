/*
 * Runs a repeating cue: after `time` seconds and then every `timeRate` seconds, one of three marks
 * is animated along with a matching character action, and then everything is reset. putQ chooses
 * the mark index, and SetAnMarkActive branches on it. Index 0 switches Ada's child, index 1 sends
 * Bufnita to the mark and then off to the right, and any other index slides Urs out and back.
 * ReturnDefaultObjectSetup waits 4 or 5 seconds, restores the default state and calls putQ, so the
 * index for the next tick is already chosen before it fires.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Interface;
using DG.Tweening;

public class AttentionToTheExclamationMark : MonoBehaviour {

    public ObjectSequence Ada;
    public GameObject Bufnita;
    public GameObject Urs;

    public GameObject[] Marks;
    Randomizer MarkRnd;
    int MarkIndex;

    public float time;
    public float timeRate;
    int lastMarkIndex = -1;
    Vector3 bufnitaInitialPosition;
    Vector3 endValue;
    float delay;
    public bool MarksIsActive;

    // Use this for initialization
    void Start () {
        bufnitaInitialPosition = Bufnita.transform.position;
        // Target is 8 units right of the owl's start at the same height; the two-argument Vector3
        // constructor sets z to 0.
        endValue = new Vector3(Bufnita.transform.position.x + 8f, Bufnita.transform.position.y);

        MarkRnd = new Randomizer(0, Marks.Length - 1, true);
        putQ();

        // InvokeRepeating finds the method by its name string, so renaming SetAnMarkActive stops
        // the cue without a compile error.
        InvokeRepeating("SetAnMarkActive", time, timeRate);

	}

    
    public void putQ()
    {
        // Retries until the pick differs from the previous one, so the same mark never plays twice
        // in a row; lastMarkIndex starts at -1, so the first pick is always accepted.
        do
        {
            MarkIndex = MarkRnd.getRandom(false);
        }
        while (MarkIndex == lastMarkIndex);
        lastMarkIndex = MarkIndex;
    }

    void SetAnMarkActive() {

        MarksIsActive = true;

        if (MarksIsActive)
        {
            
            // Only indices 0 and 1 have their own branches; every other index falls through to
            // Marks[2].
            if (MarkIndex == 0)
            {

                Ada.setCurrentChildIndex(1);
                Marks[0].GetComponent<Animator>().enabled = true;

                delay = 4;
                StartCoroutine(ReturnDefaultObjectSetup(delay));
            }
            else if (MarkIndex == 1)
            {

                Marks[1].GetComponent<Animator>().enabled = true;

                // The owl flies for 2 s to a point 1 unit above mark 1, then for 2 s to endValue,
                // which adds up to the 4 s delay before the reset.
                var jumpPoint = new Vector3(Marks[1].transform.position.x, Marks[1].transform.position.y + 1f);
                Bufnita.transform.DOMove(jumpPoint, 2f).SetEase(Ease.Linear).OnComplete(() => {
                    Bufnita.transform.DOMove(endValue, 2f).SetEase(Ease.Linear);
                });
                delay = 4;
                StartCoroutine(ReturnDefaultObjectSetup(delay));

            }
            else {

                Marks[2].GetComponent<Animator>().enabled = true;

                // The bear moves to x=9 in 1 s, waits 3 s, then moves to x=11 in 1 s, which adds
                // up to the 5 s delay.
                Urs.transform.DOMoveX(9f, 1f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Urs.transform.DOMoveX(11f, 1f).SetDelay(3f).SetEase(Ease.Linear);
                });

                delay = 5;
                StartCoroutine(ReturnDefaultObjectSetup(delay));

            }
        }

    }

    IEnumerator ReturnDefaultObjectSetup(float delay){

        yield return new WaitForSeconds(delay);

        Ada.setCurrentChildIndex(0);

        for (int j = 0; j < Marks.Length; j++)
        {
            Marks[j].GetComponent<Animator>().enabled = false;
            // A fade with zero duration sets the sprite's alpha to 0 at once.
            Marks[j].GetComponent<SpriteRenderer>().DOFade(0f, 0f);
        }

        // Stops a move still running, then teleports the owl back.
        Bufnita.transform.DOKill();
        Bufnita.transform.position = bufnitaInitialPosition;

        MarksIsActive = false;

        putQ();
    }
}
