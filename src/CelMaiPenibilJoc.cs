/*
 * Runs a five-round click game driven by lakeIndex. Each round shows a lake image and title and a
 * row of weather slots, and the player must pick one of two buttons. For lakes 0 to 3, button 1 is
 * correct and a random bad-weather layout is shown. At lake 4, the listed good slots are forced to
 * child 0 and button 2 is correct, ending the game with die(1). Wrong clicks cost lives, and
 * losing all of them ends with die(0).
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Interface;

public class CelMaiPenibilJoc : MainGameScript
{

    public LifeHUD lifeHUD;
    public AudioClip goodFX;
    public AudioClip badFX;
    public ObjectSequence lakeImage, lakeTitle;
    public ObjectSequence[] weather;
    public GameObject stupidButton1, stupidButton2;
    public ParticleSystemEvent goodEffectPrefab;


    //weird weather indexes
    public int[] goodPositions;
    public int lakeIndex;
    public bool canClick = true;
    /// <summary>
    /// Set by a wrong click on either button and cleared by a correct one, so a round costs at most
    /// one life until the player answers correctly.
    /// </summary>
    private bool badClicked = false;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;




    // Use this for initialization
    public void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        showLake();
        stupidButton1.AddComponent<MouseEventSystem>().MouseEvent += stupidButton1_MouseEvent;
        stupidButton2.AddComponent<MouseEventSystem>().MouseEvent += stupidButton2_MouseEvent;
    }

    private void stupidButton1_MouseEvent(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            // Lakes 0 to 3 count as correct here. canClick stays false until the effect finishes,
            // which blocks further clicks while the next lake is pending.
            if (lakeIndex < 4)
            {
                canClick = false;
                Debug.Log("good click");
                sManager.Play(goodFXClip);
                ParticleSystemEvent star = Instantiate(goodEffectPrefab, target.transform.position, default(Quaternion));
                star.ParticleSystemDone += goodEffectDone;
                // Incremented before the effect ends so that showLake in goodEffectDone draws the
                // next lake; for example, 3 becomes 4 and the final layout appears.
                lakeIndex++;
                badClicked = false;
            }
            else if (!badClicked)
            {
                badClicked = true;
                Debug.Log("bad click");
                sManager.Play(badFXClip);

                if (lifeHUD.decreaseLifes() <= 0)
                {
                    canClick = false;
                    Debug.Log("END GAME BAD");
                    die(0);
                }
            }
        }
    }

    private void goodEffectDone(ParticleSystemEvent target)
    {
        canClick = true;
        showLake();
    }

    private void stupidButton2_MouseEvent(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            // Only lake 4 is correct here. lakeIndex is not advanced because the final effect ends
            // the game instead of showing another lake.
            if (lakeIndex == 4)
            {
                canClick = false;
                Debug.Log("good click");
                sManager.Play(goodFXClip);
                ParticleSystemEvent star = Instantiate(goodEffectPrefab, target.transform.position, default(Quaternion));
                star.ParticleSystemDone += goodEffectFinalDone;

                badClicked = false;
            }
            else if (!badClicked)
            {
                badClicked = true;
                Debug.Log("bad click");
                sManager.Play(badFXClip);

                if (lifeHUD.decreaseLifes() <= 0)
                {
                    canClick = false;
                    Debug.Log("END GAME BAD");
                    die(0);
                }
            }
        }
    }

    private void goodEffectFinalDone(ParticleSystemEvent target)
    {
        Debug.Log("end game good!");
        die(1);
    }

    private void showLake()
    {
        Randomizer badWeatherRandomizer = new Randomizer(weather[0].children, false);
        lakeImage.setCurrentChildIndex(lakeIndex);
        lakeTitle.setCurrentChildIndex(lakeIndex);
        // Rerolls every slot until isBadWeather finds at least one good position whose child is
        // not 0. At lake 4 that result is then overwritten so every good position reads 0.
        do
        {
            foreach (ObjectSequence element in weather)
            {
                element.setCurrentChildIndex(badWeatherRandomizer.getRandom(true));
            }
        } while (!isBadWeather());

        if (lakeIndex == 4)
        {
            foreach (int i in goodPositions)
            {
                weather[i].setCurrentChildIndex(0);
            }
        }
    }

    bool isBadWeather()
    {
        // Returns true on the first listed position showing a child other than 0, and false only
        // when every listed position shows child 0.
        foreach (int position in goodPositions)
        {
            if (weather[position].CurrentChildIndex != 0)
            {
                return true;
            }
        }

        return false;
    }
}
