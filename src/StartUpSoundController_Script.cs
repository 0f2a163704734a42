using System;
using UnityEngine;

/// <summary>
/// The game's music and button sound, kept across scene loads. Volumes come from the settings
/// bars, 0 to 300 wide, so one bar step of 30 is 0.1.
/// </summary>
[Serializable]
public class StartUpSoundController_Script : MonoBehaviour
{
    public AudioSource menuBGMusic;
    public AudioSource gamePlayBGMusic;
    /// <summary>
    /// The object's own AudioSource; its volume is the effects volume.
    /// </summary>
    [NonSerialized]
    public static AudioSource buttonSound;

    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        buttonSound = GetComponent<AudioSource>();
    }

    public virtual void Start()
    {
        // With nothing saved, music is at 30 and effects at 300, as the settings screen assumes.
        float soundWidth = PlayerPrefs.HasKey("progressBarWidth_Sound") ? PlayerPrefs.GetInt("progressBarWidth_Sound") : 30;
        float fxWidth = PlayerPrefs.HasKey("progressBarWidth_FX") ? PlayerPrefs.GetInt("progressBarWidth_FX") : 300;
        menuBGMusic.volume = soundWidth / 300;
        gamePlayBGMusic.volume = soundWidth / 300;
        buttonSound.volume = fxWidth / 300;
        setMenuBGMusic();
    }

    public virtual void playButtonSound() => buttonSound.Play();

    public virtual void setMenuBGMusic()
    {
        gamePlayBGMusic.Stop();
        menuBGMusic.Play();
    }

    public virtual void setGamePlayBGMusic()
    {
        menuBGMusic.Stop();
        gamePlayBGMusic.Play();
    }

    public virtual void soundVolumeInc()
    {
        menuBGMusic.volume = Mathf.Clamp(menuBGMusic.volume + 0.1f, 0, 1);
        gamePlayBGMusic.volume = menuBGMusic.volume;
    }

    public virtual void soundVolumeDec()
    {
        menuBGMusic.volume = Mathf.Clamp(menuBGMusic.volume - 0.1f, 0, 1);
        gamePlayBGMusic.volume = menuBGMusic.volume;
    }

    public virtual void FXVolumeInc() => buttonSound.volume = Mathf.Clamp(buttonSound.volume + 0.1f, 0, 1);

    public virtual void FXVolumeDec() => buttonSound.volume = Mathf.Clamp(buttonSound.volume - 0.1f, 0, 1);
}
