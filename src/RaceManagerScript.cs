/*
 * Runs a race. Awake sets up the singleton, and Start collects the vehicles and broadcasts the
 * prepare message. While raceEnabled is true, each Update re-ranks vehicles by distance every
 * quarter second. It also drives a three-second countdown that broadcasts 3, 2 and 1 before the
 * start message, then adds up the total race time. A human vehicle reporting that it has finished
 * triggers the finish broadcast.
 */
using UnityEngine;
using System.Collections;

public class RaceManagerScript : MonoBehaviour {
    public static RaceManagerScript Instance;
    public AIPathObjectScript RaceHalfwayPoint;
    public AIPathObjectScript RaceFinish;
    public AIPathObjectScript Holeshot;
    public GameObject[] Vehicles;
    public VehicleBehaviourScript[] VehicleScripts;
    public ArrayList VehiclesSortedByRaceOrder = new ArrayList();
    private float TimeTillRaceStarts = 3.0f;
    public float TotalRaceTime;
    public bool RaceHasStarted;
    public bool PlayerClaimedHoleShot;
    private float SortTimer;
    private int aiDifficulty = 70;
    public bool raceEnabled;
    public int AIDifficulty
    {
        // Each read overwrites the backing field: from the current game data when GameDatas has an
        // instance, and with 70 otherwise. A value set through the setter therefore lasts only
        // until the next read.
        get
        {
            if(GameDatas.Instance != null)
            {
                aiDifficulty = GameDatas.Current.currentAIDifficulty;
            }
            else
            {
                aiDifficulty =70;
            }

            return aiDifficulty;
        }

        set
        {
            aiDifficulty = value;
        }
    }


    void Awake()
    {
        if (Instance != null && this != Instance)
        {
            Destroy(this);
            return;
        }

        Instance = this;

        LogUtil.Log("RaceManagerScript::Awake");
        LogUtil.Log("RaceManagerScript::Awake->AIDifficulty:" + AIDifficulty);

        if (GameGlobal.Instance == null)
        {
            // Without a GameGlobal instance the race enables itself; otherwise raceEnabled keeps
            // its existing value.
            raceEnabled = true;
        }
    }

	void Start () 
    {
        Vehicles = GameObject.FindGameObjectsWithTag("Vehicle");
        VehicleScripts = FindObjectsOfType(typeof(VehicleBehaviourScript)) as VehicleBehaviourScript[];
        foreach (VehicleBehaviourScript V in VehicleScripts)
        {
            VehiclesSortedByRaceOrder.Add(V);
        }
        Messenger.Broadcast(GameMessages.EventRacePrepare);
	}
	

	void Update () 
    {
        if (raceEnabled)
        {
            SortTimer += Time.deltaTime;
            if (SortTimer >= 0.25f)
            {
                SortTimer = 0.0f;
                SortVehiclesByPlace();
            }

            if (RaceHasStarted)
            {
                TotalRaceTime += Time.deltaTime;
            }
            else
            {
                // Each branch fires once, on the frame that takes the remaining time below its
                // whole second. Starting at 3.0 with a 0.02 step, the first frame broadcasts 3
                // because 3.0 - 0.02 < 3, and 2 follows on the frame that crosses 2.0.
                if (TimeTillRaceStarts >= 3.0f)
                {
                    if ((TimeTillRaceStarts - Time.deltaTime) < 3.0f)
                    {
                        Messenger<int>.Broadcast(GameMessages.EventRaceCountdown, 3);
                    }
                }
                else if (TimeTillRaceStarts >= 2.0f)
                {
                    if ((TimeTillRaceStarts - Time.deltaTime) < 2.0f)
                    {
                        Messenger<int>.Broadcast(GameMessages.EventRaceCountdown, 2);
                    }
                }
                else if (TimeTillRaceStarts >= 1.0f)
                {
                    if ((TimeTillRaceStarts - Time.deltaTime) < 1.0f)
                    {
                        Messenger<int>.Broadcast(GameMessages.EventRaceCountdown, 1);
                    }
                }
                TimeTillRaceStarts -= Time.deltaTime;
                if (TimeTillRaceStarts <= 0.0f)
                {
                    RaceHasStarted = true;
                    Messenger.Broadcast(GameMessages.EventRaceStart);
                }
            }
        }
	}

	public void SortVehiclesByPlace()
	{
        ArrayList list = new ArrayList();
		foreach(VehicleBehaviourScript V in VehicleScripts)
        {
            // The distances are gathered first, then sorted in descending order so positions are
            // handed out from the front.
            list.Add(V.TotalDistanceTravelledWithPrevious);
        }

        list.Sort();
        list.Reverse();
        ArrayList placedVehicles = new ArrayList();
        int RacePosition = 1;
        foreach (float distance in list)
        {
            foreach (VehicleBehaviourScript V in VehicleScripts)
            {
                // Ties resolve in VehicleScripts order: distances 80, 50 and 80 give positions 1,
                // 3 and 2. The placed list stops the same vehicle from matching twice.
                if (V.TotalDistanceTravelledWithPrevious == distance && !placedVehicles.Contains(V))
                {
                    placedVehicles.Add(V);
                    V.SetRacePosition(RacePosition);
                    RacePosition++;
                    break;
                }
            }
        }
	}

    public void IHaveFinishedRacing(VehicleBehaviourScript vehicleScript)
    {
        // Only a human vehicle's finish sends the race-finish broadcast; AI finishes send nothing
        // here.
        if (!vehicleScript.AIControlled)
        {
            Messenger.Broadcast(GameMessages.EventRaceFinish);
        }
    }
}
