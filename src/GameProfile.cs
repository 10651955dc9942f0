/*
 * The saved player profile: name, statistics, achievements, audio volumes, control choice,
 * network flag and career results. Public fields only, so LitJson writes and reads it as is.
 */
using System;
using System.Collections.Generic;

public class GameProfile
{
    /// <summary>
    /// A new profile starts with these values, and a field absent from the saved JSON keeps its
    /// initializer when LitJson fills the object.
    /// </summary>
    public string username = "Player";
    public Dictionary<string, double> statistics = new Dictionary<string, double>();
    public Dictionary<string, bool> achievements = new Dictionary<string, bool>();
    public double audioMusicVolume = 0.5;
    public double audioEffectsVolume = 0.5;
    public bool controlTouch = true;
    public bool thirdPartyNetworkUser = false;
    public Dictionary<string, GameCareerEventResult> careerResults = new Dictionary<string, GameCareerEventResult>();

    public double GetStatisticValue(string key)
    {
        double value;
        // A statistic that was never recorded reads as 0.
        if (statistics.TryGetValue(key, out value))
        {
            return value;
        }
        return 0;
    }

    public void SetStatisticValue(string key, object value)
    {
        statistics[key] = Convert.ToDouble(value);
    }

    public bool GetAchievementValue(string key)
    {
        bool value;
        // An achievement that was never set reads as false.
        if (achievements.TryGetValue(key, out value))
        {
            return value;
        }
        return false;
    }

    public void SetAchievementValue(string key, bool value)
    {
        achievements[key] = value;
    }

    public double GetAudioMusicVolume()
    {
        return audioMusicVolume;
    }

    /// <summary>
    /// Volumes are stored exactly as given; GameAudio casts the effects volume to float when it
    /// plays a clip.
    /// </summary>
    public void SetAudioMusicVolume(double volume)
    {
        audioMusicVolume = volume;
    }

    public double GetAudioEffectsVolume()
    {
        return audioEffectsVolume;
    }

    public void SetAudioEffectsVolume(double volume)
    {
        audioEffectsVolume = volume;
    }

    public bool GetControlTouch()
    {
        return controlTouch;
    }

    public void SetControlTouch(bool touch)
    {
        controlTouch = touch;
    }

    public bool IsThirdPartyNetworkUser()
    {
        return thirdPartyNetworkUser;
    }
}
