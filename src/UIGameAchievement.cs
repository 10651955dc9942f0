/*
 * Shows each newly earned achievement's name on its label for a few seconds, one at a time.
 * The label's object is hidden while nothing is queued.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGameAchievement : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake; a later copy destroys only its own component in Awake, not the
    /// object it sits on.
    /// </summary>
    public static UIGameAchievement Instance;

    public SpriteText labelAchievement;
    public float displayTime = 3f;

    /// <summary>
    /// Codes wait here, oldest first; timeLeft counts down the seconds the current name stays on
    /// screen.
    /// </summary>
    private Queue<string> queue = new Queue<string>();
    private float timeLeft = 0f;

    public void Awake()
    {
        if (Instance != null && this != Instance)
        {
            Destroy(this);
            return;
        }

        Instance = this;

        if (labelAchievement != null)
        {
            labelAchievement.gameObject.Hide();
        }
    }

    public void QueueAchievement(string code)
    {
        queue.Enqueue(code);
    }

    void Update()
    {
        // While a name is shown, each frame subtracts its own duration, and only when the time
        // runs out does the code below pick the next name or hide the label; with displayTime 3 at
        // 60 frames a second, the next code appears after about 180 frames.
        if (timeLeft > 0f)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft > 0f)
            {
                return;
            }
        }

        if (labelAchievement == null)
        {
            return;
        }

        if (queue.Count > 0)
        {
            string code = queue.Dequeue();
            string name = code;
            // The loop does not stop at the first match, so if two achievements share a code the
            // last one's display name is used; a code with no match is shown as it stands.
            foreach (GameAchievement achievement in GameAchievements.Instance.GetAll())
            {
                if (achievement.code == code)
                {
                    name = achievement.display_name;
                }
            }
            LogUtil.Log("Achievement earned: " + name);
            labelAchievement.Text = name;
            labelAchievement.gameObject.Show();
            timeLeft = displayTime;
        }
        else if (labelAchievement.gameObject.activeSelf)
        {
            // The queue is empty and the time is up; checking activeSelf hides the label once
            // instead of on every frame.
            labelAchievement.gameObject.Hide();
        }
    }
}
