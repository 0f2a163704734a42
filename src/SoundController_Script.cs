using System;
using UnityEngine;

/// <summary>
/// The player car's engine sound: its volume follows EVolume, which the pause menu mutes and
/// restores.
/// </summary>
[Serializable]
public class SoundController_Script : MonoBehaviour
{
    [NonSerialized]
    public static float EVolume;
    [NonSerialized]
    public static float LVolume;

    public virtual void Start() => EVolume = StartUpSoundController_Script.buttonSound.volume;

    public virtual void Update() => GetComponent<AudioSource>().volume = EVolume;
}
