/*
 * Alpha fades of an object's controls and labels through iTween.
 */
using UnityEngine;

public class Tweens
{
    private static Tweens instance;

    /// <summary>
    /// Created on the first read and then shared by every caller; the class keeps no other state.
    /// </summary>
    public static Tweens Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Tweens();
            }
            return instance;
        }
    }

    public void FadeToObject(GameObject go, float alpha, float time, float delay = 0f)
    {
        // iTween takes its settings as a hash of name and value pairs; with the default delay of 0
        // the fade starts at once.
        iTween.FadeTo(go, iTween.Hash("alpha", alpha, "time", time, "delay", delay));
    }

    public void FadeToObjectPingPong(GameObject go, float alpha, float time, float delay)
    {
        // The pingPong loop type makes iTween fade to alpha and back again, over and over.
        iTween.FadeTo(go, iTween.Hash("alpha", alpha, "time", time, "delay", delay, "looptype", "pingPong"));
    }
}
