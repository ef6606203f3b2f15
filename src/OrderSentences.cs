/*
 * Holds the life HUD, the sound manager and the good and bad clips that SentenceCorrections uses
 * through its mainScript field; Start resets the sound manager and registers both clips under
 * "SFX".
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.GameUtil;

public class OrderSentences : MainGameScript {

    public LifeHUD lifeHUD;

    public AudioClip goodFX;
    public AudioClip badFX;

    [HideInInspector]
    public SoundManager sManager;

    [HideInInspector]
    public SoundClip goodFXClip;

    [HideInInspector]
    public SoundClip badFXClip;

	// Use this for initialization
	void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
    }

}
