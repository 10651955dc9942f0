/*
 * A singleton that reacts to race messages. On each lap it passes the player's stats to the lap
 * and general achievement checks. On finish it turns each vehicle's state into a results record,
 * stores it, updates career and progress, and loads the results scene. Listeners are added in
 * OnEnable and removed in OnDisable, so a disabled manager receives nothing. Start hides the
 * on-screen steering buttons when tilt control is on.
 */
using UnityEngine;

public class GameManager : MonoBehaviour 
{
    public static GameManager Instance;
    public VehicleBehaviourScript PlayerBike;
    public GameObject LeftButton;
    public GameObject RightButton;

    void Awake()
    {
        if(Instance != null && this != Instance)
        {
            // Only the duplicate component is destroyed, not its game object.
            Destroy(this);
            return;
        }

        Instance = this;
    }

    void OnEnable()
    {
        Messenger.AddListener(GameMessages.EventRaceFinish, OnRaceFinish);
        Messenger<int>.AddListener(GameMessages.EventRaceLapEvent, OnRaceLap);
    }

    void OnDisable()
    {
        Messenger.RemoveListener(GameMessages.EventRaceFinish, OnRaceFinish);
        Messenger<int>.RemoveListener(GameMessages.EventRaceLapEvent, OnRaceLap);
    }

    private void OnRaceFinish()
    {
        GameRaceResults results = new GameRaceResults();
        foreach (VehicleBehaviourScript V in RaceManagerScript.Instance.VehicleScripts)
        {
            GameRaceResultPlayer player = new GameRaceResultPlayer();
            player.place = V.RacePosition;
            player.isHuman = !V.AIControlled;
            player.isWinner = V.RacePosition == 1;
            // This copies at most CurrentLap times and never reads past the end of LapTimes; for
            // example, CurrentLap 4 with three stored times copies three.
            for (int i = 0; i < V.CurrentLap && i < V.LapTimes.Length; i++)
            {
                player.lapTimes.Add(V.LapTimes[i]);
            }
            // A vehicle without a positive final time gets the overall race clock instead.
            player.totalTime = V.FinalRaceTime > 0 ? V.FinalRaceTime : RaceManagerScript.Instance.TotalRaceTime;
            results.players.Add(player);
        }
        // Sorts by place in ascending order, so the winner comes first.
        results.players.Sort((a, b) => a.place.CompareTo(b.place));
        GameDatas.Current.raceResultsData = results;
        GameCareers.Current.SetCurrentEventResult(results.GetHumanPlayer().place);
        GamePlayerProgress.Instance.ProcessRaceResult(PlayerBike.m_VehicleStats);
        SceneLoader.Instance.LoadScene("UISceneRaceResults");
    }

    private void OnRaceLap(int lap)
    {
        GamePlayerProgress.Instance.HandleInGameLapAchievements(PlayerBike.m_VehicleStats, lap, false);
        GamePlayerProgress.Instance.HandleInGameAchievements(PlayerBike.m_VehicleStats, false);
    }

	// Use this for initialization
	void Start () 
    {
        GameObject gameSettingsGameObject = GameObject.Find("GameSettings");
        GameSettings gameSettings = gameSettingsGameObject.GetComponent<GameSettings>();
        if (gameSettings.TiltControlEnabled)
        {
            LeftButton.SetActiveRecursively(false);
            RightButton.SetActiveRecursively(false);
        }
	}

    private void LeftButtonHit()
    {
        Debug.Log("Left");
        PlayerBike.HudInputLeft();
    }

    private void RightButtonHit()
    {
        Debug.Log("Right");
        PlayerBike.HudInputRight();
    }
}
