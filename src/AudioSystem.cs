/*
 * Holds the music and effects volumes (from the profile at start) and the looping menu ambience.
 */
using UnityEngine;

public class AudioSystem : MonoBehaviour
{
    public static AudioSystem Instance;

    /// <summary>
    /// These are the defaults of 0.5 until Start loads the profile's volumes.
    /// </summary>
    public double ambienceVolume = 0.5;
    public double effectsVolume = 0.5;
    public AudioSource ambienceSource;

    public void Awake()
    {
        if (Instance != null && this != Instance)
        {
            // A second AudioSystem removes itself here, before it adds an AudioSource.
            Destroy(this);
            return;
        }

        Instance = this;

        // The source is created in Awake, so it exists before Start and SetAmbienceVolume write
        // its volume.
        ambienceSource = gameObject.AddComponent<AudioSource>();
        ambienceSource.loop = true;
    }

    public void Start()
    {
        SetAmbienceVolume(GameProfiles.Current.GetAudioMusicVolume());
        SetEffectsVolume(GameProfiles.Current.GetAudioEffectsVolume());
    }

    public void SetAmbienceVolume(double volume)
    {
        ambienceVolume = volume;
        ambienceSource.volume = (float)volume;
    }

    public void SetEffectsVolume(double volume)
    {
        // The effects volume is only stored; no source here uses it.
        effectsVolume = volume;
    }

    public void StartAmbience()
    {
        if (ambienceSource.isPlaying)
        {
            // A loop that is already playing is left as it is; the clip is not reloaded and the
            // volume is not reapplied.
            return;
        }
        ambienceSource.clip = Resources.Load(GameAudioEffects.audio_loop_main, typeof(AudioClip)) as AudioClip;
        // The stored volume is applied again each time the loop starts.
        ambienceSource.volume = (float)ambienceVolume;
        ambienceSource.Play();
    }

    public void StopAmbience()
    {
        if (ambienceSource.isPlaying)
        {
            ambienceSource.Stop();
        }
    }
}
