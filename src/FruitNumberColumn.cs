/*
 * A single digit column: the up and down arrows change Value by one, and each accepted change
 * slides numberHolder to y = 1.07 × value with a linear tween. Clicks play the click sound through
 * the FruitCounterGame found on the object named SCRIPT, which must exist when Awake runs.
 */
using DG.Tweening;
using EduUtils.Events;
using UnityEngine;
using EduUtils.Visual;

public class FruitNumberColumn : MonoBehaviour
{
    public GameObject upArrow;
    public GameObject downArrow;
    public GameObject numberHolder;

    [ReadOnly]
    [SerializeField]
    private int currentValue;

    public int Value {
        get {
            return currentValue;
        }
        set {
            // Values outside 0..9 are dropped, so pressing down at 0 or up at 9 moves nothing,
            // though the click sound still plays.
            if(value >= 0 && value < 10)
            {
                currentValue = value;

                DoValueChange();
            }
        }
    }

    private TimeCalculator tCalc;
    private FruitCounterGame mainScript;

    public float step = -1.07f;
    public bool canClickArrows = true;

    private void Awake()
    {
        tCalc = new TimeCalculator(1, 0.2f);

        upArrow.AddComponent<MouseEventSystem>().MouseEvent += doUpClick;
        downArrow.AddComponent<MouseEventSystem>().MouseEvent += doDownClick;

        mainScript = GameObject.Find("SCRIPT").GetComponent<FruitCounterGame>();
    }

    private void doDownClick(GameObject target, MouseEventType type)
    {
        if(canClickArrows && type == MouseEventType.MOUSE_DOWN)
        {
            mainScript.sManager.Play(mainScript.clickFXClip);

            Value--;
        }
    }

    private void doUpClick(GameObject target, MouseEventType type)
    {
        if (canClickArrows && type == MouseEventType.MOUSE_DOWN)
        {
            mainScript.sManager.Play(mainScript.clickFXClip);

            Value++;
        }
    }

    private void DoValueChange()
    {
        // Killing the running tween first lets rapid clicks retarget from the current position;
        // tCalc derives the duration from the start and end positions.
        numberHolder.transform.DOKill();

        var newLocalPosition = new Vector3(numberHolder.transform.localPosition.x, 1.07f * currentValue, 0);

        var changeTime = tCalc.calcTime(numberHolder.transform.localPosition, newLocalPosition);

        numberHolder.transform.DOLocalMove(newLocalPosition, changeTime).SetEase(Ease.Linear);
    }
}
