/*
 * Runs a sorting game. The player selects a trash can and then clicks a trash object. A matching
 * click sends the cameleon's tongue out to fetch the object, and a mismatch costs a life. Start
 * randomizes the trash and wires the handlers; TrashCanClicked stores the chosen can, and
 * TrashObjectClicked checks the match and calls LaunchTongue. When the tongue catches the item,
 * CameleonTrashTongueController calls TrashCollected. canClick blocks input from a good click
 * until the item lands in a can or is chewed. The game ends through die when no lives remain or no
 * trash root is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Events;
using DG.Tweening;
using System;
using EduUtils;
using System.Linq;
using EduUtils.Components;
using EduUtils.Visual;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.GameUtil;

public class CameleonLakeCleaner : MainGameScript {
    public LifeHUD lifeHUD;
    public AudioClip clickFX;
    public AudioClip goodFX;
    public AudioClip eatFX;
    public AudioClip badFX;
    public ParticleSystemCleaner[] goodEffectPrefabs;
    public ObjectSequence[] trashCans;
    public GameObject[] trashCanShadows;
    public ObjectSequence[] trashObjects;
    public ObjectSequence cameleon;
    public GameObject cameleonTongue;
    public GameObject cameleonTongueEnd;
    public GameObject cameleonSadFace;
    public bool canClick;
    private Transform cameleonHeadTransform;
    /// <summary>
    /// Index into trashCans and trashCanShadows of the selected can, or -1 when none is selected.
    /// </summary>
    private int currentTrashCanClicked = -1;
    private SoundManager sManager;
    private SoundClip clickFXClip;
    private SoundClip goodFXClip;
    private SoundClip eatFXClip;
    private SoundClip badFXClip;

	// Use this for initialization
	void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        clickFXClip = sManager.addSound(clickFX, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        eatFXClip = sManager.addSound(eatFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        // Indices drawn from the first trash object's children are applied to every trash object,
        // so each one needs at least that many category children. The Randomizer is reset whenever
        // it has no numbers left, which lets more trash objects than categories reuse the pool.
        Randomizer rnd = new Randomizer(trashObjects[0].children, false);
        for (int i = 0 ; i < trashObjects.Length; i++) {
            if(!rnd.randomRule.hasNumbersLeft()) {
                rnd.randomRule.Reset();
            }
            trashObjects[i].setCurrentChildIndex(rnd.getRandom(false));
            // Each trash object is a two-level sequence: the drawn category child, then a random
            // variant inside it. That variant's first child carries the clickable collider.
            ObjectSequence currentChild = trashObjects[i].CurrentChild.GetComponent<ObjectSequence>();
            currentChild.setCurrentChildIndex(UnityEngine.Random.Range(0, currentChild.children.Length));
            currentChild.CurrentChild.transform.GetChild(0).gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += TrashObjectClicked;
        }

        for(int i = 0; i < trashCans.Length; i++) {
            trashCans[i].gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += TrashCanClicked;
        }
        putQ();
    }

    void TrashObjectClicked(GameObject target, MouseEventType type) {
        if(type == MouseEventType.MOUSE_UP && canClick) {
            if(currentTrashCanClicked <= -1) {
                return;
            }
            // The match compares the clicked object's name, up to its first underscore, with the
            // can's name. For example, an object named glass_2 matches any can whose name contains
            // glass.
            if(trashCans[currentTrashCanClicked].name.Contains(target.name.Split('_')[0])) {
                canClick = false;
                Debug.Log("Good click");
                sManager.Play(clickFXClip);
                LaunchTongue(target);
            } else {
                Debug.Log("Bad click");
                sManager.Play(badFXClip);
                cameleonSadFace.SetActive(true);
                // A mismatch clears the selection: the cameleon returns to its neutral child 0,
                // the shadow hides, and a can must be chosen again.
                cameleon.setCurrentChildIndex(0);
                trashCanShadows[currentTrashCanClicked].SetActive(false);
                currentTrashCanClicked = -1;
                Invoke("ResetSadFace", 0.5f);
                // Once the remaining lifes reach zero, CancelInvoke also drops the pending
                // ResetSadFace and the game ends as a loss.
                if (lifeHUD.decreaseLifes() <= 0)
                {
                    canClick = false;
                    CancelInvoke();
                    StopAllCoroutines();
                    Debug.Log("END GAME BAD");
                    die(0);
                    return;
                }
            }
        }
    }

    void ResetSadFace() {
        cameleonSadFace.SetActive(false);
    }

    void LaunchTongue(GameObject target) {
        // The clicked object stops taking clicks while the tongue is out. The retract callback
        // subscribes it again only if that tween completes.
        target.GetComponent<MouseEventSystem>().MouseEvent -= TrashObjectClicked;
        cameleonTongue.transform.DOKill();
        ObjectSequence cameleonChildSequence = cameleon.CurrentChild.GetComponent<ObjectSequence>();
        cameleonChildSequence.setCurrentChildIndex(1);
        cameleonTongue.SetActive(true);
        cameleonTongueEnd.SetActive(true);
        // The tongue parts are parented to the active head child so they turn with it. LookAt2D
        // plus 90 extra degrees on z aims the head at the target.
        cameleonHeadTransform = cameleonChildSequence.CurrentChild.transform;
        cameleonTongue.transform.parent = cameleonHeadTransform;
        cameleonTongueEnd.transform.parent = cameleonHeadTransform;
        cameleonHeadTransform.LookAt2D(target.transform);
        cameleonHeadTransform.eulerAngles = new Vector3(cameleonHeadTransform.eulerAngles.x, cameleonHeadTransform.eulerAngles.y, cameleonHeadTransform.eulerAngles.z + 90);
        // Disabled colliders raise no triggers, so the tongue can only meet the chosen object.
        ActivateOtherTrashColliders(target, false);
        // The tongue stretches to y scale 17 in 0.5 s and shrinks back in 0.5 s. If the retract
        // tween completes, its callback restores the head, tongue, colliders and input.
        cameleonTongue.transform.DOScaleY(17f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            cameleonTongue.transform.DOScaleY(0.1f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                target.GetComponent<MouseEventSystem>().MouseEvent += TrashObjectClicked;
                ActivateOtherTrashColliders(target, true);
                cameleonHeadTransform.rotation = Quaternion.identity;
                cameleonTongue.transform.parent = null;
                cameleonTongueEnd.transform.parent = null;
                cameleonChildSequence.setCurrentChildIndex(0);
                cameleonTongue.SetActive(false);
                cameleonTongueEnd.SetActive(false);
                canClick = true;
            });
        });
    }

    /// <summary>
    /// Walks each trash root down through its current category and variant to the collider child,
    /// and sets that child's PolygonCollider2D. Inactive roots and the given object are skipped.
    /// </summary>
    void ActivateOtherTrashColliders(GameObject targetToSkip, bool isEnabled) {
        foreach(ObjectSequence trash in trashObjects) {
            GameObject otherTrashObj = trash.CurrentChild.GetComponent<ObjectSequence>().CurrentChild.transform.GetChild(0).gameObject;
            if (trash.gameObject.activeSelf && otherTrashObj != targetToSkip)
            {
                otherTrashObj.GetComponent<PolygonCollider2D>().enabled = isEnabled;
            }
        }
    }

    /// <summary>
    /// An empty trashObjects array also counts as won.
    /// </summary>
    bool GameWon() {
        bool won = true;

        foreach(ObjectSequence trash in trashObjects) {
            if(trash.gameObject.activeSelf) {
                won = false;
                break;
            }
        }
        return won;
    }

    void TrashCanClicked(ObjectSequence target, MouseEventType type) {
        if(type == MouseEventType.MOUSE_UP && canClick)
        {
            // Sets the cameleon to the can index plus one, so can 2 shows child 3 and child 0
            // stays the unselected pose.
            int indexTrash = Array.IndexOf(trashCans, target);
            if (currentTrashCanClicked > -1) {
                trashCanShadows[currentTrashCanClicked].SetActive(false);
            }
            currentTrashCanClicked = indexTrash;
            trashCanShadows[currentTrashCanClicked].SetActive(true);
            cameleon.setCurrentChildIndex(currentTrashCanClicked+1);
        }
    }

    void putQ() {
        canClick = true;
    }

    public void TrashCollected(GameObject trashObject, MouseEventSystem trashSequenceMouseEvent) {
        if(trashObject == null) {
            return;
        }
        // Cameleon child 4 belongs to the can at index 3 and sends the item to ChewFood. Any other
        // child index minus one names the target can.
        int trashIndex = (int)cameleon.CurrentChildIndex;
        trashSequenceMouseEvent.MouseEvent -= TrashObjectClicked;
        ActivateOtherTrashColliders(trashObject, true);
        cameleonHeadTransform.rotation = Quaternion.identity;
        cameleonTongue.transform.parent = null;
        cameleonTongueEnd.transform.parent = null;
        ObjectSequence cameleonChildSequence = cameleon.CurrentChild.GetComponent<ObjectSequence>();
        cameleonChildSequence.setCurrentChildIndex(0);
        trashObject.transform.parent = null;
        trashObject.transform.position = cameleon.transform.position;
        cameleonTongue.SetActive(false);
        cameleonTongueEnd.SetActive(false);

        if (trashIndex != 4) {
            
            // The can shows child 1 while the item shrinks to 0.3 and jumps 1.5 units high to half
            // a unit above the can over 1 s.
            trashCans[trashIndex - 1].setCurrentChildIndex(1);
            var pos = new Vector3(trashCans[trashIndex - 1].transform.position.x, trashCans[trashIndex - 1].transform.position.y + 0.5f, 0);
            trashObject.transform.DOScale(0.3f, 1f).SetEase(Ease.Linear);
            trashObject.transform.DOJump(pos, 1.5f, 1, 1f).SetEase(Ease.Linear).OnComplete(() => {
                sManager.Play(goodFXClip);
                StartCoroutine(CloseTrashCan(trashCans[trashIndex - 1]));
                trashObject.SetActive(false);
                // The item is deactivated before GameWon runs, so the last collected piece counts
                // toward the win.
                if (GameWon())
                {
                    StopAllCoroutines();
                    CancelInvoke();
                    Debug.Log("END GAME GOOD");
                    die(1);
                    return;
                }
                canClick = true;
            });
        }

        else{
            trashObject.SetActive(false);
            StartCoroutine(ChewFood(cameleonChildSequence, trashObject));
        }
    }

    IEnumerator CloseTrashCan(ObjectSequence trashCanSequence) {
        yield return new WaitForSeconds(0.1f);
        trashCanSequence.setCurrentChildIndex(0);
    }

    /// <summary>
    /// Plays the eat sound and shows the chew child after 0.15 s. StopChewing waits 1 s more, then
    /// either ends with a win or returns to idle and reopens input.
    /// </summary>
    IEnumerator ChewFood(ObjectSequence cameleonChildSequence, GameObject trashObject) {
        sManager.Play(eatFXClip);
        yield return new WaitForSeconds(0.15f);
        cameleonChildSequence.setCurrentChildIndex(2); // Chew;
        StartCoroutine(StopChewing(cameleonChildSequence, trashObject));
    }

    IEnumerator StopChewing(ObjectSequence cameleonChildSequence, GameObject trashObject)
    {
        yield return new WaitForSeconds(1f);
        if(GameWon()) {
            Debug.Log("END GAME GOOD");
            die(1);
            yield break;
        }
        cameleonChildSequence.setCurrentChildIndex(0); // Idle;
        canClick = true;
    }

}
