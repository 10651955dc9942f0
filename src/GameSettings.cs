/*
 * A persistent settings object that reads the lap count from the current game data and treats tilt
 * control as the inverse of the profile's touch-control flag.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour
{
    public static GameSettings Instance;

    public int NumberOfLapsForRace
    {
        get
        {
            return GameDatas.Current.currentTotalLaps;
        }
    }

    public bool TiltControlEnabled
    {
        get
        {
            return !GameProfiles.Current.GetControlTouch();
        }

        set
        {
            GameProfiles.Current.SetControlTouch(!value);
        }
    }


    void Awake()
    {
        GameObject[] objects = GameObject.FindGameObjectsWithTag("GameSettings");

        // If more than one tagged object exists, this one deactivates and destroys its whole game
        // object rather than just the component.
        if (objects.Length > 1)
        {
            gameObject.SetActiveRecursively(false);
            Destroy(gameObject);
        }
        else
        {
            if (Instance != null && this != Instance)
            {
                Destroy(this);
                return;
            }

            Instance = this;
            DontDestroyOnLoad(transform.gameObject);
        }
    }
}
