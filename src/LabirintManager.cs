/*
 * Registers click, good and bad sounds with a freshly reset SoundManager and exposes them, along
 * with the life display, for MapSequence to play and update.
 */
using EduUtils.GameUtil;
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Sound;

public class LabirintManager : MainGameScript {

	public LifeHUD lifeHUD;
	public AudioClip clickFX;
	public AudioClip goodClick;
	public AudioClip badClick;
	
	/// <summary>
	/// Hidden from the inspector but public so the door handlers can reach the manager and clips.
	/// </summary>
	[HideInInspector]
	public SoundManager sManager;
	[HideInInspector]
	public SoundClip clickFXClip;
	[HideInInspector]
	public SoundClip goodClickClip;
	[HideInInspector]
	public SoundClip badClickClip;
	// Use this for initialization
	void Start ()
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();
		clickFXClip = sManager.addSound (clickFX, "SFX");
		goodClickClip = sManager.addSound (goodClick, "SFX");
		badClickClip = sManager.addSound (badClick, "SFX");
	}
}
