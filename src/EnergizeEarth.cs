/*
 * Runs a beam-aiming round: clicking the satellite toggles a laser, and while it is on, a 2D
 * raycast decides each frame what the beam hits. A cloud drifts across in a repeating tween that
 * starts after a delay. Hitting the cloud or the bare Earth turns the beam off and costs a life,
 * while hitting the parabola shrinks the progress bar. The round ends with die(0) when lives run
 * out or die(1) when the bar reaches zero. canClick gates both the click handler and Update and is
 * set false at either end.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
using EduUtils.Sound;
using EduUtils.GameUtil;

public class EnergizeEarth : EduUtils.Interface.MainGameScript
{
    public LifeHUD lifeHUD;

    public AudioClip clickFX;
    public AudioClip goodClick;
    public AudioClip badClick;

    public ParticleSystemCleaner goodEffectPrefab;

    public GameObject satelite;
    public GameObject laser;
    public LineRenderer laserLineRenderer;
    public Transform laserStartPoint;
    public Transform laserEndPositionOnEarth;

    public Transform cloudTransform;
    public GameObject cloudEffect;

    public Transform progressBar;

    public bool canClick;

    public float cloudMoveSpeed = 10;
    public float startMovingCloudDelay = 10;
    public float energyIncreaseRate = 0.0001f;

    /// <summary>
    /// Starting x of the cloud; each pass tweens it to the mirrored x and then snaps it back here.
    /// </summary>
    private float cloudInitialX;

    private SoundManager sManager;
    private SoundClip clickFXClip;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        clickFXClip = sManager.addSound(clickFX, "SFX");
        goodFXClip = sManager.addSound(goodClick, "SFX");
        badFXClip = sManager.addSound(badClick, "SFX");

        satelite.GetOrAddComponent<MouseEventSystem>().MouseEvent += SateliteClicked;

        cloudInitialX = cloudTransform.position.x;

        laserLineRenderer.SetPosition(0, satelite.transform.position);
        laserLineRenderer.SetPosition(1, laserEndPositionOnEarth.position);

        putQ();
    }

    private void SateliteClicked(GameObject target, MouseEventType type)
    {
        if (!canClick)
        {
            return;
        }

        if (type == MouseEventType.MOUSE_DOWN)
        {
            sManager.Play(clickFXClip);

            // Each press flips the beam; turning it on starts the good clip looping, and turning
            // it off stops all sounds, including that loop.
            laserLineRenderer.enabled = !laserLineRenderer.enabled;

            if (laserLineRenderer.enabled)
            {
                var music = sManager.Play(goodFXClip);
                music.loop = true;
            }
            else
            {
                sManager.StopAll();
            }
        }
    }

    private void putQ()
    {
        // Clicks are enabled at once, but the cloud only starts moving after startMovingCloudDelay
        // seconds.
        Invoke("MoveCloud", startMovingCloudDelay);

        canClick = true;
    }

    private void MoveCloud()
    {
        // cloudMoveSpeed is the tween duration, not a speed: with cloudInitialX 12 and 10, the
        // cloud travels from 12 to -12 in 10 seconds, is put back at x 12, and the tween restarts
        // until DOKill.
        cloudTransform.DOMoveX(cloudInitialX * -1, cloudMoveSpeed).SetEase(Ease.Linear).OnComplete(() => {

            cloudTransform.position = new Vector3(cloudInitialX, cloudTransform.position.y, 0);
            MoveCloud();
        });
    }

    void Update()
    {
        if (!canClick)
        {
            return;
        }

        if (!laserLineRenderer.enabled)
        {
            return;
        }

        // The beam is tested from the satellite toward the Earth point.
        var raycast = Physics2D.Raycast(laserStartPoint.position, laserEndPositionOnEarth.position - laserStartPoint.position);
        // Only the first collider along the ray counts, so a cloud in front of the parabola blocks
        // it.
        if (raycast.collider != null && raycast.collider.tag == "cloud")
        {
            laserLineRenderer.SetPosition(1, laserEndPositionOnEarth.position);
            laserLineRenderer.enabled = false;
            cloudEffect.SetActive(true);

            Debug.Log("Cloud Hit");

            sManager.StopAll();
            sManager.Play(badFXClip);
            if (lifeHUD.decreaseLifes() <= 0)
            {
                canClick = false;

                cloudTransform.DOKill();

                StopAllCoroutines();

                Debug.Log("END GAME BAD!!!");

                die(0);
                return;
            }

            Invoke("StopCloudEffect", 1f);
        }
        else if (raycast.collider != null && raycast.collider.tag == "earth")
        {
            laserLineRenderer.SetPosition(1, laserEndPositionOnEarth.position);
            laserLineRenderer.enabled = false;
            Debug.Log("Earth Hit");

            sManager.StopAll();
            sManager.Play(badFXClip);

            if (lifeHUD.decreaseLifes() <= 0)
            {
                canClick = false;

                cloudTransform.DOKill();

                StopAllCoroutines();

                Debug.Log("END GAME BAD!!!");

                die(0);
                return;
            }
        }
        else if (raycast.collider != null && raycast.collider.tag == "parabola")
        {
            laserLineRenderer.SetPosition(1, raycast.point);

            var oldScale = progressBar.localScale.y;
            // The bar shrinks by energyIncreaseRate on every frame the beam stays on the parabola:
            // from a y scale of 1 at 0.0001, that is about 10000 frames to reach 0.
            var newScale = oldScale - energyIncreaseRate;

            if (newScale <= 0)
            {
                canClick = false;

                cloudTransform.DOKill();

                Debug.Log("END GAME GOOD");

                die(1);

                return;
            }

            progressBar.localScale = new Vector3(1, newScale, 1);
        }
        else
        {
            // No hit or another collider leaves the beam drawn at its full length to Earth.
            laserLineRenderer.SetPosition(1, laserEndPositionOnEarth.position);
        } 
    }

    private void StopCloudEffect()
    {
        cloudEffect.SetActive(false);
    }
}
