/*
 * Drives one jumping level: a click or Space launches the rocket from its planet toward
 * rocketLaunchPoint, and trigger events decide the outcome. Landing on another asteroid parents
 * the rocket to it and re-enables launching. A wall puts the rocket back on the last planet and
 * reports a lost attempt. The sun or a planet whose name contains "end" finishes the level.
 * Results leave through DoSound (0 lost rocket, 1 success, 2 launch) and LevelDone with 1. Each
 * landing moves the camera follower's maxDist, so the camera does not scroll back.
 */
using EduUtils.Events;
using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine.Events;

public class JumpOnPlanets : MonoBehaviour
{
    public GameObject[] walls;

    public Transform sunLandPosition;
    public ParticleSystemCleaner goodEffectPrefab;

    public CameraFollowRocket cameraFollowRocket;
    public GameObject rocket;
    public Transform rocketTransform;
    public Rigidbody2D rocketRigidbody2D;
    public Transform rocketLaunchPoint;
    public GameObject rocketFire;
    public bool canClick = false;

    public float cameraMaxX = 57.25f;
    public float rocketLaunchSpeed = 100f;
    public float rocketLandTime = 0.5f;

    private Transform lastLandedPlanet;
    /// <summary>
    /// Camera maxDist at the last landing, restored when the rocket is reset after hitting a wall.
    /// </summary>
    private float lastCameraMaxDist;

    [HideInInspector]
    public bool endGame = false;

    private ColliderEventSystem shipColliderEventSystem;

    public event UnityAction<int> LevelDone;
    public event UnityAction<int> DoSound;

    private void Start()
    {
        cameraFollowRocket.maxX = cameraMaxX;
        cameraFollowRocket.target = rocketTransform;

        // The rocket starts as a child of its first planet, which counts as the last landing.
        lastLandedPlanet = rocketTransform.parent;
        lastCameraMaxDist = 0;

        shipColliderEventSystem = rocket.GetOrAddComponent<ColliderEventSystem>();
        shipColliderEventSystem.TriggerEntered += RocketTriggerEntered;

        putQ();
    }

    private void StopRocket()
    {
        rocketFire.SetActive(false);

        rocketRigidbody2D.isKinematic = true;
        rocketRigidbody2D.velocity = Vector2.zero;
        rocketRigidbody2D.angularVelocity = 0;
    }

    private void RocketTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if(other.tag == "wall")
        {
            // Unsubscribing stops further trigger callbacks while the rocket is reset; CanClick
            // subscribes again 0.1 seconds later.
            shipColliderEventSystem.TriggerEntered -= RocketTriggerEntered;

            ResetRocket();
        }
        else if(other.tag == "sun")
        {
            canClick = false;

            rocket.GetComponent<ColliderEventSystem>().TriggerEntered -= RocketTriggerEntered;

            rocketRigidbody2D.isKinematic = true;
            rocketRigidbody2D.velocity = Vector2.zero;
            rocketRigidbody2D.angularVelocity = 0;

            rocketTransform.DORotate(new Vector3(0, 0, -90), 0.1f).SetEase(Ease.Linear);

            rocketTransform.DOMove(sunLandPosition.position, 2f).SetEase(Ease.Linear).OnComplete(() => {
                endGame = true;

                if (LevelDone != null)
                {
                    LevelDone.Invoke(1);
                }
            });
        }
        else if(other.tag == "asteroid")
        {
            // The rocket is still inside the planet it launched from, so touching that planet
            // again is ignored.
            if(other.transform == lastLandedPlanet)
            {
                return;
            }

            StopRocket();

            rocketTransform.parent = other.transform;
            lastLandedPlanet = other.transform;

            // From here on, the camera follows only once the rocket passes this planet's x.
            cameraFollowRocket.maxDist = lastLandedPlanet.position.x;
            lastCameraMaxDist = cameraFollowRocket.maxDist;

            rocketTransform.DOLocalRotate(new Vector3(0, 0, 0), rocketLandTime).SetEase(Ease.Linear);

            // Every landable asteroid needs a PlanetRotator; its localYSurface sets how far above
            // the planet's centre the rocket sits.
            float localYPos = other.gameObject.GetComponent<PlanetRotator>().localYSurface;

            rocketTransform.DOLocalMove(new Vector3(0, localYPos, 0), rocketLandTime).SetEase(Ease.Linear).OnComplete(() => {
                if (other.name.Contains("end"))
                {
                    if(DoSound != null)
                    {
                        DoSound.Invoke(1);
                    }

                    var eff = Instantiate(goodEffectPrefab, rocketTransform.position, Quaternion.identity);
                    eff.ParticleSystemDone += GoodEffectDone;
                }
                else
                {
                    // Launching stays disabled through the landing tween and resumes only after it
                    // completes.
                    canClick = true;
                }
            });
        }
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        if(!endGame)
        {
            // Unless the sun was reached, the camera goes back to x 0 with maxDist -1, so it
            // follows the rocket again from the start.
            cameraFollowRocket.maxDist = -1;

            cameraFollowRocket.transform.position = new Vector3(0, 0, cameraFollowRocket.transform.position.z);
        }

        if (LevelDone != null)
        {
            LevelDone.Invoke(1);
        }
    }

    private void putQ()
    {
        canClick = true;
    }

    private void Update()
    {
        if (endGame)
        {
            return;
        }

        if(!canClick)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
        {
            canClick = false;
            
            // Clearing the parent stops the rocket turning with the planet, and making the body
            // dynamic lets the launch velocity apply.
            rocketTransform.parent = null;
            rocketRigidbody2D.isKinematic = false;

            if(DoSound != null)
            {
                DoSound.Invoke(2);
            }

            EduUtils.Visual.Geom.launchObj(rocketRigidbody2D, rocketTransform.position, rocketLaunchPoint.position, rocketLaunchSpeed);

            rocketFire.SetActive(true);
        }
    }

    private void ResetRocket()
    {
        Debug.Log("ROCKET OUT OF SCREEN");

        if (DoSound != null)
        {
            DoSound.Invoke(0);
        }

        if (endGame)
        {
            return;
        }

        // The camera is rewound to where it stood at the last landing before the rocket is placed
        // back on that planet.
        cameraFollowRocket.maxDist = lastCameraMaxDist;
        cameraFollowRocket.thisTransform.position = new Vector3(lastCameraMaxDist, cameraFollowRocket.thisTransform.position.y, cameraFollowRocket.thisTransform.position.z);

        rocketTransform.DOKill();

        StopRocket();

        rocketTransform.parent = lastLandedPlanet;

        //nulify local rotation and local position of rocket.
        rocketTransform.localRotation = Quaternion.identity;

        float localYPos = lastLandedPlanet.gameObject.GetComponent<PlanetRotator>().localYSurface;

        rocketTransform.localPosition = new Vector3(0, localYPos, 0);

        Invoke("CanClick", 0.1f);
    }

    private void CanClick()
    {
        shipColliderEventSystem.TriggerEntered += RocketTriggerEntered;
        canClick = true;
    }
}
