/*
 * Moves the tongue tip to pointToFollow every frame and handles the catch when its trigger meets a
 * fruit. Catching while the exclamation mark is active costs a life, and the game ends with die(0)
 * at zero lives. Otherwise, or after that penalty, the fruit is pulled in, eaten and counted on
 * the bar. The bar's x scale grows by barrScaleIndex per fruit, and reaching 1 ends the game as
 * won a second later.
 */
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.GameUtil;
using UnityEngine;

public class TongueController : EduUtils.Interface.MainGameScript
{
    public LifeHUD lifeHUD;
    public AudioClip goodFX;
    public AudioClip badFX;
    public ParticleSystemCleaner goodSmiley;
    public AttentionToTheExclamationMark mark;
    public CameleonFruitCollect cameleon;
    public Animator cameleonAnimator;
    public Transform tongueToStretch;
    public Transform pointToFollow;
    private Transform thisTransform;
    public GameObject barr;
    float barrScaleIndex = 0.1f;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;

    /// <summary>
    /// Cleared during a catch, so a second fruit can't be taken until the current one is eaten.
    /// </summary>
    public bool fruitDetected = true;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        thisTransform = transform;

        gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += TongueTriggerEntered;
    }

    private void TongueTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.tag == "fruit" && fruitDetected)
        {
            if (mark.MarksIsActive)
            {
                sManager.Play(badFXClip);

                Debug.Log("You are seen!!!");

                if (lifeHUD.decreaseLifes() <= 0)
                {
                    gameObject.GetComponent<ColliderEventSystem>().TriggerEntered -= TongueTriggerEntered;
                    CancelInvoke();
                    StopAllCoroutines();

                    Debug.Log("END GAME BAD!!!");

                    die(0);
                    return;
                }
            }

            fruitDetected = false;
            cameleon.canClick = false;

            // Stops any running tongue tween, so the retract to x scale 0.64 over half a second
            // starts from the current length.
            tongueToStretch.transform.DOKill();

            // Parenting the fruit to the tongue tip makes it travel with the tongue as it
            // retracts.
            other.transform.parent = transform;
            other.transform.localPosition = Vector3.zero;

            tongueToStretch.transform.DOScaleX(0.64f, 0.5f).OnComplete(() =>
            {
                cameleonAnimator.Play("eating_leon");
                // The idle animation returns one second after eating starts.
                Invoke("StopEating", 1);

                if(!mark.MarksIsActive || cameleon.tongue.transform.childCount != 0)
                {
                    sManager.Play(goodFXClip);
                }             

                Instantiate(goodSmiley, cameleon.Leon.transform.position, Quaternion.identity);
                
                fruitDetected = true;
                Destroy(other.gameObject);
                cameleon.canClick = true;

                barr.transform.localScale = new Vector2(barr.transform.localScale.x + barrScaleIndex, barr.transform.localScale.y);
                if (barr.transform.localScale.x >= 1)
                {
                    cameleon.canClick = false;
                    // Clicks stay disabled, and DoEndGame runs a second later, cancelling pending
                    // Invokes such as StopEating.
                    Invoke("DoEndGame", 1);
                }

                return;
            });
        }
    }

    private void StopEating()
    {
        cameleonAnimator.Play("idle_leon");
    }

    private void DoEndGame()
    {
        CancelInvoke();
        StopAllCoroutines();

        Debug.Log("END GAME GOOD!!!");

        die(1);
    }

    private void Update()
    {
        if (thisTransform.position != pointToFollow.position)
        {
            thisTransform.position = pointToFollow.position;
        }
    }
}
