/*
 * Plays sound effects by clip name at the effects volume, and starts or stops the menu ambience.
 */
using UnityEngine;

public class GameAudio
{
    /// <summary>
    /// The profile's effects volume applies only while no AudioSystem instance exists; once one
    /// does, its effectsVolume is used instead.
    /// </summary>
    public static void PlayEffect(string name)
    {
        double volume = GameProfiles.Current.GetAudioEffectsVolume();
        if (AudioSystem.Instance != null)
        {
            volume = AudioSystem.Instance.effectsVolume;
        }
        PlayEffect(name, (float)volume);
    }

    public static void PlayEffect(string name, float volume)
    {
        // The clip is loaded from Resources by name on every call; a name with no clip plays
        // nothing. PlayClipAtPoint plays it at the world origin without needing an AudioSource in
        // the scene.
        AudioClip clip = Resources.Load(name, typeof(AudioClip)) as AudioClip;
        if (clip != null)
        {
            AudioSource.PlayClipAtPoint(clip, Vector3.zero, volume);
        }
    }

    public static void StartAmbience()
    {
        if (AudioSystem.Instance != null)
        {
            AudioSystem.Instance.StartAmbience();
        }
    }

    public static void StopAmbience()
    {
        if (AudioSystem.Instance != null)
        {
            AudioSystem.Instance.StopAmbience();
        }
    }
}
