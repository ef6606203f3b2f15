using DG.Tweening;
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Sound;

/// <summary>
/// Timed run: mosquitoes fly left, clicking one shoots the tongue at it, and a mosquito reaching
/// the robot costs a life. Surviving gameTime seconds wins.
/// </summary>
public class CameleonFlying : MainGameScript
{

    public LifeHUD lifeHUD;
    public AudioClip clickFX;
    public AudioClip goodFX;
    public AudioClip badFX;
    public ParticleSystemCleaner spoofEffectPrefab;
    public GameObject robot;
    public Transform cameleonHeadTransform;
    public Transform cameleonTongueTransform;
    public GameObject cameleonTongueHead;
    /// <summary>
    /// Seconds between spawns; also the delay before the first one.
    /// </summary>
    public float mosquitoSpawnTime = 1f;
    public GameObject mosquitoPrefab;
    /// <summary>
    /// Despite the name, this is the tween duration in seconds for crossing from x 11 to x -11, so
    /// larger values mean slower mosquitoes.
    /// </summary>
    public float mosquitoFlySpeed = 3f;
    public Transform[] landTransforms;
    
    public ObjectSequence[] clouds;
    
    /// <summary>
    /// Tween duration in seconds for one land strip to cover its distance, not a speed.
    /// </summary>
    public float landMoveSpeed = 5f; //land move
    public float landToMoveXCoord = -19.18f; //to move x coord for land
    public Transform fillBarTransform;
    public float timeCalcSpeed = 0.1f; //cloud time calc speed
    public float cloudToMoveXCoord = -13f; //to move x coord for cloud
    public bool canClick = false;
    public float gameTime = 60f;

    private Vector3 initialOutsideScreenLandPosition;
    private float[] initialCloudXCoords;
    private TimeCalculator timeCalc;
    private float gameTimePassed = 0f;
    /// <summary>
    /// Mosquitoes still alive and flying; eaten, escaped or crashing ones are removed.
    /// </summary>
    private List<GameObject> mosquitos;
    //Sound
    SoundManager sManager;
    SoundClip clickFXClip, goodFXClip, badFXClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        clickFXClip = sManager.addSound(clickFX, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        timeCalc = new TimeCalculator(1f, timeCalcSpeed); //for now, it's used just for clouds
        // The second land strip's starting spot, off to the right of the screen, is where each
        // strip is sent back to once it leaves.
        initialOutsideScreenLandPosition = landTransforms[1].position;
        robot.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += RobotColliderEntered;

        initialCloudXCoords = new float[clouds.Length];
        for (int i = 0; i < clouds.Length; i++) {
            initialCloudXCoords[i] = clouds[i].transform.position.x;
            StartMovingClouds(clouds[i], i);
        }

        StartMovingLand(landToMoveXCoord, 0f);
        
        //call the function that spawns mosquitos every mosquitoSpawnTime seconds
        InvokeRepeating("SpawnMosquito", mosquitoSpawnTime, mosquitoSpawnTime);
        // putQ creates the mosquito list; its first use comes at the first spawn,
        // mosquitoSpawnTime seconds later.
        putQ();
    }

    private void RobotColliderEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.tag != "mosquito")
            return;

        // Disabling the collider first stops a second trigger from the same mosquito costing
        // another life before it is destroyed.
        other.enabled = false; //stop collider from detecting when entering/exiting
        // Unhooked so a click cannot target a mosquito that is about to be destroyed.
        other.gameObject.GetComponent<MouseEventSystem>().MouseEvent -= MosquitoClicked;
        // Its flight tween is killed so that tween's OnComplete cannot call DestroyMosquito on a
        // destroyed object.
        other.gameObject.transform.DOKill();
        mosquitos.Remove(other.gameObject);

        //spoof effect
        Instantiate(spoofEffectPrefab, other.transform.position, Quaternion.identity);

        Destroy(other.gameObject); //destroy mosquito

        Debug.Log("Bad hit");

        sManager.Play(badFXClip);

        if (lifeHUD.decreaseLifes() <= 0) {
            CancelInvoke(); //end mosquito spawning

            //kill tweens on land
            landTransforms[0].DOKill();
            landTransforms[1].DOKill();

            //kill tweens on clouds
            for (int i = 0; i < clouds.Length; i++)
                clouds[i].transform.DOKill();

            //kill tweens on mosquitos
            foreach (GameObject mosquito in mosquitos)
                mosquito.transform.DOKill();

            Debug.Log("END GAME BAD");
            die(0);
        }
    }

    #region Land and Clouds Movement Functions
    /// <summary>
    /// Recursive function that moves both lands together and puts the one that left the screen back at the initial position
    /// </summary>
    private void StartMovingLand(float firstLandMoveX, float secondLandMoveX)
    {
        landTransforms[0].DOMoveX(firstLandMoveX, landMoveSpeed).SetEase(Ease.Linear);

        landTransforms[1].DOMoveX(secondLandMoveX, landMoveSpeed).SetEase(Ease.Linear).OnComplete(() =>
        {
            // Exact float comparison is valid because firstLandMoveX is only ever assigned
            // landToMoveXCoord or 0.
            if (firstLandMoveX == landToMoveXCoord) //if first land is at min X
            {
                // The strip that just left the screen is moved to the right of the other one, and
                // the two swap roles: the other strip now scrolls off while this one scrolls to x
                // 0.
                landTransforms[0].position = initialOutsideScreenLandPosition; //put first land at initial position
                firstLandMoveX = 0f;
                secondLandMoveX = landToMoveXCoord;
                StartMovingLand(firstLandMoveX, secondLandMoveX);
            }
            else //if second land is at min X
            {
                landTransforms[1].position = initialOutsideScreenLandPosition; //put second land at initial position
                firstLandMoveX = landToMoveXCoord;
                secondLandMoveX = 0f;
                StartMovingLand(firstLandMoveX, secondLandMoveX);
            }
        });
    }

    /// <summary>
    /// Recursive function that moves cloud forever from a random Y position
    /// </summary>
    private void StartMovingClouds(ObjectSequence cloud, int i)
    {
        cloud.setCurrentChildIndex(Random.value > 0.5f ? 0 : 1);
        // The duration comes from the remaining distance, so every cloud moves at the same speed
        // whatever its starting x.
        float timeToMoveCloudByDistance = timeCalc.calcTime(cloud.transform.position, new Vector3(cloudToMoveXCoord, cloud.transform.position.y, 0f));
        cloud.transform.DOMoveX(cloudToMoveXCoord, timeToMoveCloudByDistance).SetEase(Ease.Linear).OnComplete(() =>
        {
            // Each cloud restarts from its own starting x at a new random height.
            cloud.transform.position = new Vector3(initialCloudXCoords[i], Random.Range(-1.8f, 5f), 0f);
            StartMovingClouds(cloud, i);
        });
    }
    #endregion

    #region Mosquito and Cameleon Functions
    /// <summary>
    /// Spawn a new mosquito and fly it
    /// </summary>
    private void SpawnMosquito()
    {
        GameObject mosquito = Instantiate(mosquitoPrefab, new Vector3(11, Random.Range(-2f, 4f), 0f), Quaternion.identity);
        mosquitos.Add(mosquito);
        mosquito.GetOrAddComponent<MouseEventSystem>().MouseEvent += MosquitoClicked;
        mosquito.transform.DOMoveX(-11f, mosquitoFlySpeed).SetEase(Ease.Linear).OnComplete(() =>
        {
            DestroyMosquito(mosquito);
        });
    }

    private void MosquitoClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            // Each mosquito can be targeted only once; a second click would retarget the tongue.
            target.GetComponent<MouseEventSystem>().MouseEvent -= MosquitoClicked;

            //activate cameleonTongue and its head if they are de-activated
            if (!cameleonTongueTransform.gameObject.activeSelf)
                cameleonTongueTransform.gameObject.SetActive(true);
            if (!cameleonTongueHead.activeSelf)
                cameleonTongueHead.SetActive(true);

            // A new click cancels a tongue tween already running, so the tongue restarts from its
            // current length.
            cameleonTongueTransform.DOKill();

            cameleonHeadTransform.LookAt2D(target.transform);

            sManager.Play(clickFXClip);

            //call tween: stretch tongue, then bring tongue back
            cameleonTongueTransform.DOScaleX(38f, 0.2f).SetEase(Ease.Linear).OnComplete(() =>
            {
                cameleonTongueTransform.DOScaleX(1f, 0.2f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    //after bringing tongue back, set rotation to none
                    cameleonHeadTransform.rotation = Quaternion.identity;
                    //deactivate tongue and its head after their move action is completed
                    if (cameleonTongueTransform.gameObject.activeSelf)
                        cameleonTongueTransform.gameObject.SetActive(false);
                    if (cameleonTongueHead.activeSelf)
                        cameleonTongueHead.SetActive(false);
                });
            });
            
            // Removed as soon as it is targeted, so the end-of-game cleanup no longer destroys it;
            // if the tongue misses, its flight tween still ends in DestroyMosquito.
            mosquitos.Remove(target);
        }
    }

    /// <summary>
    /// Called by the tongue controller after the tongue has pulled a mosquito back. A null check
    /// covers a mosquito already destroyed in the meantime.
    /// </summary>
    public void MosquitoEaten(GameObject mosquito)
    {
        sManager.Play(goodFXClip);
        cameleonHeadTransform.rotation = Quaternion.identity;
        if (cameleonTongueTransform.gameObject.activeSelf)
            cameleonTongueTransform.gameObject.SetActive(false);
        if (cameleonTongueHead.activeSelf)
            cameleonTongueHead.SetActive(false);

        if (mosquito == null)
            return;

        mosquitos.Remove(mosquito);
        Destroy(mosquito);
    }

    /// <summary>
    /// Close flying of given mosquito
    /// </summary>
    private void DestroyMosquito(GameObject mosquito)
    {
        if (mosquito == null)
            return;

        mosquito.GetComponent<MouseEventSystem>().MouseEvent -= MosquitoClicked;
        mosquitos.Remove(mosquito);
        Destroy(mosquito);
    }
    #endregion

    private void putQ()
    {
        mosquitos = new List<GameObject>();
        canClick = true;
    }

    void Update()
    {
        // Once time is up this returns at once, so the end-of-game code runs only once.
        if (gameTimePassed >= gameTime)
            return;

        gameTimePassed += Time.deltaTime;
        float fillPercent = gameTimePassed / gameTime;
        // A long last frame can push gameTimePassed past gameTime; this caps the bar at full.
        if (fillPercent > 1f)
            fillPercent = 1f;
        fillBarTransform.localScale = new Vector3(1f, fillPercent, 1f);

        if (gameTimePassed >= gameTime)
        {
            canClick = false;
            CancelInvoke();
            // Entries may already be destroyed, which compares as null in Unity, hence the check.
            foreach (GameObject mosquito in mosquitos)
            {
                if (mosquito != null)
                {
                    //kill tweens on mosquitos
                    mosquito.transform.DOKill();
                    Destroy(mosquito);
                }
            }

            //kill tweens on land
            foreach (Transform landT in landTransforms)
                landT.DOKill();

            //kill tweens on clouds
            foreach (ObjectSequence cloud in clouds)
                cloud.transform.DOKill();

            Debug.Log("END GAME GOOD");
            die(1);
        }
    }
}
