/*
 * Runs the jumping game as a sequence of level prefabs. showLevel destroys the previous instance,
 * instantiates the one at currentLevelIndex and subscribes to its events. A LevelDone of 1
 * advances the index and refills every heart, while any other value replays the same level.
 * DoSound maps the level's codes to sounds, and code 0 also costs a life, ending the game with
 * die(0) when none remain. Passing the last level ends it with die(1).
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.GameUtil;

public class JumpOnPlanetsLevelmanager : MainGameScript
{
    public LifeHUD lifeHUD;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;
    public JumpOnPlanets[] levels;

    public int currentLevelIndex = 0;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip clickFXClip;

    private JumpOnPlanets currentLevel;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        showLevel();
    }

    private void showLevel()
    {
        if (currentLevel != null)
        {
            Destroy(currentLevel.gameObject);
            currentLevel = null;
        }

        currentLevel = Instantiate(levels[currentLevelIndex]);
        currentLevel.LevelDone += levelDone;
        currentLevel.DoSound += DoSound;
        // The instance is activated here, so a prefab kept inactive still starts.
        currentLevel.gameObject.SetActive(true);
    }

    private void levelDone(int index)
    {
        if(index == 1)
        {
            currentLevelIndex++;

            lifeHUD._currentLifes = lifeHUD.hearts.Length;

            foreach (var heart in lifeHUD.hearts)
            {
                if(!heart.enabled)
                {
                    heart.enabled = true;
                }
            }
        }

        if (currentLevelIndex < levels.Length)
        {
            showLevel();
        }
        else
        {
            Debug.Log("End game good!");

            die(1);
        }
    }

    private void DoSound(int soundType)
    {
        if(soundType == 1)
        {
            sManager.Play(goodFXClip);
        }
        else if(soundType == 0)
        {
            sManager.Play(badFXClip);
            if (lifeHUD.decreaseLifes() <= 0)
            {
                // Setting endGame stops the level's input handling and its rocket reset.
                currentLevel.endGame = true;

                Debug.Log("END GAME BAD");

                die(0);
                return;
            }
        }
        else
        {
            sManager.Play(clickFXClip);
        }
    }
}
