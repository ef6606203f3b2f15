/*
 * Runs a stacking game. Each round spawns a house element showing a random part, spins the arrow
 * to a random stack, and starts a countdown bar once the spin ends. When time runs out, or when
 * the player clicks the main stack, the element flies to that stack. A stack accepts only parts
 * with a higher child index than its top, and at four parts it is cleared and counted; clearing
 * toClear stacks wins. Players can also move top parts between stacks by clicking a source
 * collider and then a target. Rejected moves cost lives. The flags canClick, canClickMain and
 * movingBar coordinate Update, the click handlers and the move coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.GameUtil.RandomizerRules;
using EduUtils.Events;
using DG.Tweening;

public class HouseBuilderWheelOfFortune : MainGameScript
{

    public float timeToAct = 5;
    public int toClear = 5;

    public LifeHUD lifeHUD;
    public AudioClip clickFX;
    public AudioClip goodClick;
    public AudioClip badClick;
    public HouseArrow arrow;
    public ObjectSequence houseElementPrefab;
    public HouseElementStack[] stacks;

    public GameObject[] colliders;
    public ScalingBar bar;
    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner badEffectPrefab;
    public GameObject highlightPrefab;
    public GameObject mainStack;
    GameObject highlight;

    ObjectSequence houseElement;

    Randomizer positionRandom;
    Randomizer houseRandom;

    bool movingBar;
    float startTime;

    HouseElementStack originStack;

    int cleared = 0;

    SoundManager sManager;
    SoundClip clickFXClip;
    SoundClip goodClickClip;
    SoundClip badClickClip;

    bool canClick = true;
    bool canClickMain;

    private void Awake()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        clickFXClip = sManager.addSound(clickFX, "SFX");
        goodClickClip = sManager.addSound(goodClick, "SFX");
        badClickClip = sManager.addSound(badClick, "SFX");

        // Six empty stacks replace whatever was serialized; stacks and colliders are paired by
        // index, so a collider's position in its array selects its stack.
        stacks = new HouseElementStack[6] {
            new HouseElementStack(),
            new HouseElementStack(),
            new HouseElementStack(),
            new HouseElementStack(),
            new HouseElementStack(),
            new HouseElementStack(),
        };
    }

    void Start()
    {

        // The SemiRandom rule over stacks yields stack indices; the same randomizer sets the arrow
        // in putQ and supplies the target through randomRule.getLastBlock().
        positionRandom = Randomizer.CreateRandomizer<SemiRandom>(stacks, false);
        houseRandom = Randomizer.CreateRandomizer<SemiRandom>(houseElementPrefab.children, false);

        // The timer and the main-stack click are enabled only when the spin finishes.
        arrow.DoneSpin += Arrow_DoneSpin;

        foreach (var collider in colliders)
        {
            collider.AddComponent<MouseEventSystem>().MouseEvent += doStackClick;
        }

        mainStack.AddComponent<MouseEventSystem>().MouseEvent += clickMainStack;

        putQ();
    }

    private void clickMainStack(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN){

            if (canClickMain)
            {
                // The bar stops before the send, so Update can't send the same element a second
                // time.
                movingBar = false;
                StartCoroutine(doMoveToStack(houseElement, positionRandom.randomRule.getLastBlock(), true));
                canClickMain = false;
            }

        }
    }

    void doStackClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN)
        {
            if (canClick)
            {
                Debug.Log("click!");
                sManager.Play(clickFXClip);
                int collRank = System.Array.IndexOf(colliders, target);
                HouseElementStack ourStack = stacks[collRank];
                // Clicking the selected stack again deselects it.
                if (ourStack == originStack)
                {
                    originStack = null;
                    if (highlight != null) Destroy(highlight);
                }
                else
                {
                    if (originStack != null)
                    {
                        // An empty source stack costs nothing; the selection is simply cleared
                        // below.
                        if (originStack.GetTopOfStack() != null)
                        {
                            if (ourStack.CanAdd(originStack.GetTopOfStack()))
                            {
                                // The part leaves its source before the coroutine adds it to the
                                // target; askNext stays false, so no new round starts.
                                ObjectSequence removed = originStack.Remove();
                                StartCoroutine(doMoveToStack(removed, collRank));
                            }
                            else
                            {
                                Debug.Log("Bad click");
                                sManager.Play(badClickClip);
                                if (lifeHUD.decreaseLifes() <= 0)
                                {
                                    canClick = false;
                                    canClickMain = false;
                                    movingBar = false;
                                    arrow.Kill();
                                    StopAllCoroutines();
                                    Debug.Log("END GAME BAD!!!");
                                    die(0);
                                    // Returns so that selection cleanup does not run after defeat.
                                    return;
                                }

                            }
                        }
                        // Every attempt with a source selected, legal or not, ends the selection.
                        originStack = null;
                        if (highlight != null) Destroy(highlight);
                    }
                    else
                    {
                        originStack = ourStack;
                        if (highlight != null) Destroy(highlight);
                        highlight = Instantiate(highlightPrefab, colliders[collRank].transform.position, Quaternion.identity);
                    }
                }

            }
        }
    }

    void Arrow_DoneSpin()
    {
        // The countdown in Update is measured from this moment.
        startTime = Time.time;
        movingBar = true;
        canClickMain = true;
    }

    void putQ()
    {
        houseElement = Instantiate(houseElementPrefab);
        houseElement.transform.position = new Vector3(0, 0, 0);

        int rank = houseRandom.getRandom(false);
        // If some stack already holds this part, there is a 65% chance of one reroll, and the
        // reroll may still be a duplicate.
        if (hasOnScreen(rank))
        {
            if (Random.Range(0f, 1f) <= .65f)
            {
                Debug.Log("forcing other element!");
                rank = houseRandom.getRandom(false);
            }
        }

        houseElement.setCurrentChildIndex(rank);
        arrow.RotateTo(positionRandom.getRandom(false), 5);
    }

    bool hasOnScreen(int index)
    {
        foreach (var item in stacks)
        {
            if (item.Has(index))
            {
                return true;
            }
        }
        return false;
    }

    void Update()
    {
        if (movingBar)
        {
            // Remaining time is timeToAct minus elapsed time, plus 0.5 s per child index. Example:
            // timeToAct=5, index 2 and 3 s elapsed give 5-3+1=3 s.
            float time = startTime + timeToAct - Time.time;

            time += houseElement.CurrentChildIndex * .5f;
            time = time < 0 ? 0 : time;

            bar.precentage = ScalingBar.calculatePrecentage(time, timeToAct);
            // The clamp above sets the value to exactly 0, so this equality test is reached.
            if (time == 0)
            {
                movingBar = false;
                StartCoroutine(doMoveToStack(houseElement, positionRandom.randomRule.getLastBlock(), true));
                canClickMain = false;
            }
        }
    }

    IEnumerator doMoveToStack(ObjectSequence element, int stackIndex, bool askNext = false)
    {
        element.transform
            .DOMove(colliders[stackIndex].transform.position, .5f)
            .SetEase(Ease.Linear);

        // Waits for the 0.5 s move tween before trying to add the element.
        yield return new WaitForSeconds(.5f);

        // A rejected element is destroyed, unless the game ends first, since yield break skips the
        // Destroy.
        if (stacks[stackIndex].Add(element))
        {
            Debug.Log("good move");
            sManager.Play(goodClickClip);
        }
        else
        {
            Instantiate(badEffectPrefab, colliders[stackIndex].transform.position, Quaternion.identity);
            Debug.Log("bad move, take life?");
            sManager.Play(badClickClip);
            if (lifeHUD.decreaseLifes() <= 0)
            {
                canClick = false;
                canClickMain = false;
                movingBar = false;
                arrow.Kill();
                StopAllCoroutines();
                Debug.Log("END GAME BAD!!!");
                die(0);
                yield break;
            }

            Destroy(element.gameObject);
        }

        //test if stack is complete, to reset
        for (int i = 0; i < stacks.Length; i++)
        {
            HouseElementStack stack = stacks[i];
            if (stack.isComplete())
            {
                Instantiate(goodEffectPrefab, colliders[i].transform.position, Quaternion.identity);
                stack.Clear();
                cleared++;
            }
        }

        if (cleared >= toClear)
        {
            // Checks gameIsDead so die(1) isn't called once the game is flagged dead.
            if (!gameIsDead)
            {
                Debug.Log("end game good!");
                canClick = false;
                arrow.Kill();
                movingBar = false;
                canClick = false;
                die(1);
            }
        }
        else if (askNext)
        {
            putQ();
        }
    }
}

/// <summary>
/// A stack whose child indices rise strictly from bottom to top. LastElementRank is -1 when the
/// stack is empty, so any non-negative index fits an empty stack. Example: a top of 2 accepts 3 but
/// rejects 2 or 1.
/// </summary>
[System.Serializable]
public class HouseElementStack
{
    [SerializeField]
    List<ObjectSequence> stack = new List<ObjectSequence>();

    public int LastElementRank
    {
        get
        {
            if (stack.Count == 0)
            {
                return -1;
            }
            else {
                return (int)stack[stack.Count - 1].CurrentChildIndex;
            }
        }
    }

    public bool Add(ObjectSequence element)
    {
        if (element.CurrentChildIndex > LastElementRank)
        {
            stack.Add(element);
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool CanAdd(ObjectSequence element)
    {
        return (element.CurrentChildIndex > LastElementRank);
    }

    public bool isComplete()
    {
        // Complete at exactly four entries; because indices rise strictly, these are four
        // different parts.
        return (stack.Count == 4);
    }

    public bool Has(int elementValue)
    {
        foreach (var element in stack)
        {
            if ((int)element.CurrentChildIndex == elementValue)
            {
                return true;
            }
        }
        return false;
    }

    public ObjectSequence Remove()
    {
        // Returns null when the stack is empty, detected through LastElementRank being -1.
        if (LastElementRank == -1)
        {
            return null;
        }
        ObjectSequence removed = stack[stack.Count - 1];
        stack.RemoveAt(stack.Count - 1);

        return removed;
    }

    public ObjectSequence GetTopOfStack()
    {
        if (LastElementRank == -1)
        {
            return null;
        }
        ObjectSequence top = stack[stack.Count - 1];
        return top;
    }

    /// <summary>
    /// Destroys every element's GameObject and then starts an empty list.
    /// </summary>
    public void Clear()
    {
        foreach (var element in stack)
        {
            GameObject.Destroy(element.gameObject);
        }
        stack = new List<ObjectSequence>();
    }
}
