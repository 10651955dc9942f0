/*
 * Drives one racing bike, either player or AI, by placing it on the terrain each physics step,
 * integrating a velocity, and steering it along a chain of path nodes. Update advances the current
 * node, resets vehicles that drift away from it, tracks progress and poses the wheels. FixedUpdate
 * gathers throttle, steer and turbo input, then applies gravity, ground snapping, rotation, speed
 * limits, barrier deflection and the final move. Lap counting, hole-shot and finish detection
 * share the node state set in Update. Other objects feed in boosts, mud, collisions and race
 * position through the public Trigger and Set methods.
 */
using System;
using UnityEngine;

public class VehicleBehaviourScript : MonoBehaviour {
	
	/// <summary>
	/// Fixed size of LapTimes, so only the first five laps get a recorded time even if a race runs
	/// longer.
	/// </summary>
	const int MaxLaps = 5;
	
	public int AIDifficulty = 50;
	public VehicleStats m_VehicleStats;
	public VehicleSounds m_VehicleSounds;
	public GameObject BikeShadow;
	
	
	//**********************************************************
	// Input
	//**********************************************************
	public bool AIControlled;
	/// <summary>
	/// Random offset between -10 and 10, fixed at Start, that nudges AI taps per second and
	/// throttle so equal-difficulty bikes differ.
	/// </summary>
	public float AISkillRandomizer;
	public GameObject CurrentAIPathObject;
	AIPathObjectScript CurrentAIPathObjectScript;
	GameObject LastAIPathObject;
	/// <summary>
	/// Smallest distance to the current node seen since it became current; CheckForGoingWrongWay
	/// compares against it.
	/// </summary>
	public float m_ClosestDistToNext = 0f;
	float distanceToStartTurn = 8.0f;
	public float StunTimer = 0f;
	public float SteerInput = 0f;
	float ThrottleInput;
	float BoostAmount = 1.2f;
	/// <summary>
	/// Direction the bike is turned to face on the first physics step of a boost.
	/// </summary>
	Vector3 BoostVector = Vector3.forward;
	bool WasBoosting = false;
	
	// Race
	public float TotalPassedNodesDistanceTravelled = 0;
	/// <summary>
	/// Distance summed over passed nodes plus the distance from the last passed node, so it keeps
	/// growing between nodes.
	/// </summary>
	public float TotalDistanceTravelledWithPrevious = 0;
	/// <summary>
	/// One means first place; larger numbers are further back.
	/// </summary>
	public int RacePosition = 10;
	
	// AI HumanLikeHandling
	bool HumanPressedLeftButton = false;
	bool HumanPressedRightButton = false;
	float TapTimer = 0;
	int TapsPerSecond = 0;
	int TapsPerSecondAccrued = 0;
	bool AccruedFirstTap = false;
	
	//**********************************************************
	// Movement
	//**********************************************************

	public Vector3 VehicleVelocity = Vector3.zero;
	public float CurrentSpeed = 0;

	
	//**********************************************************
	// Physics
	//**********************************************************
	float GravityForce = 0f;
	public float InvincibleTimer = 0f;
	public int NumTurbos = 0;
	float TurboTimer = 0f;
	float MaxTurboTime = 1f;
	/// <summary>
	/// Speed cap per step outside turbo; a turbo overrides it with MaxSpeed times BoostAmount.
	/// </summary>
	public float MaxSpeed = 0.6f;	
	public float Acceleration = 0.7f;	
	public float MaxAcceleration = 0.7f;
	float SlowDownScalar = 1f;
	
	//**********************************************************
	// Art
	//**********************************************************
	
	float TimeToMakeADecisionAboutTurboTime;
	float TimeToMakeADecisionAboutTurboTimer;
	public float DragAmount = 0;
	//**********************************************************
	// GROUND				
	//**********************************************************
	Vector3 SurfaceNormal = Vector3.up;
	Vector3 SurfaceRightVector = Vector3.right;
	Vector3 SurfaceForwardVector = Vector3.forward;
	Vector3 SurfaceHitPoint = Vector3.zero;
	float RotationSlideScalar = 3f;
	float GravityScalar = 15f;
	float ForwardRollScalar = 0.9f;
	float RotationSlerpScalar = 10f;
	float SteerInputScalar = 3.5f;
	public Vector3 VectorToNextPathObject = Vector3.forward;
	Vector3 DesiredForwardVector = Vector3.forward;
	Vector3 DesiredUpVector = Vector3.up;
	Quaternion DesiredRotation = Quaternion.identity;
	
	/// <summary>
	/// ParticleEmitter is the legacy particle component; emission is switched on while moving and
	/// off when slow or airborne.
	/// </summary>
	ParticleEmitter[] m_Particles;
	/// <summary>
	/// False right after switching nodes, so the AI steers ten times faster until it first faces
	/// the new node.
	/// </summary>
	bool InitialTurnMade = true;
	float DistanceToTurnTarget;
	
	public GameObject[] AIPathObjects;
	public float DistanceOffGround = 0f;
	public GameObject[] Vehicles;
	/// <summary>
	/// Index 0 is the steered wheel; both entries must be set when LeanBody is set, because Update
	/// moves each of them.
	/// </summary>
	public GameObject[] Wheels = new GameObject[2];
	Vector3[] WheelLocalPos = new Vector3[2];
	Quaternion[] WheelLocalRot = new Quaternion[2];
	
	public GameObject LeanBody;
	public TruckLeanScript LeanScript;

	GameSettings SettingsScript;
	RaceManagerScript RaceManager;
	public float FinalRaceTime;
	/// <summary>
	/// One slot per lap up to MaxLaps.
	/// </summary>
	public float[] LapTimes = new float[MaxLaps];
	public float LapTime;
	public bool HitTheHalfwayMark = false;
	public bool CheckFinishLine = false;
	public bool CheckHoleShot = false;
	public bool PassedHoleShot = false;
	public int CurrentLap = 0;
	
	// Use this for initialization
	void Start () {
		// Start from the placed pose so the first Slerp in FixedUpdate does not rotate the bike.
		DesiredRotation = transform.rotation;
		DesiredForwardVector = transform.forward;
		DesiredUpVector = transform.up;
		
		m_Particles = GetComponentsInChildren<ParticleEmitter>();
		foreach (ParticleEmitter m_Particle in m_Particles)
		{
			m_Particle.emit = false;
		}
		
		// Initialize position relation to terrain
		
		RaycastHit m_HitInfo; // Define a struct to hold the output of our raycast
    	// The ray runs from 50 units above to 50 below with a length of 100, so terrain within 50
    	// units vertically is found.
    	Vector3 RaycastStart = transform.position + Vector3.up * 50;  // Set the starting position of the raycast to high above the vehicle
    	Vector3 RaycastEnd = transform.position - Vector3.up * 50;  // Set the ending position of the raycast
    	Vector3 RaycastDirection = RaycastEnd - RaycastStart;  // Calculate the direction of the raycast
    	
    	// NameToLayer gives a layer index; shifting 1 by it builds the single-bit mask Raycast
    	// expects.
    	int TerrainLayer = 1 << LayerMask.NameToLayer("Terrain");
    	
    	if(Physics.Raycast(RaycastStart, RaycastDirection, out m_HitInfo, 100f, TerrainLayer))
		{
			SurfaceNormal = m_HitInfo.normal;
			SurfaceHitPoint = m_HitInfo.point;
			// The first cross product is perpendicular to both heading and normal; crossing the
			// normal with it gives a forward that lies in the surface, e.g. flat ground with
			// heading (0,0,1) yields (0,0,1) again.
			SurfaceRightVector = Vector3.Cross(transform.forward, SurfaceNormal);
			SurfaceForwardVector = Vector3.Cross( SurfaceNormal, SurfaceRightVector);
			transform.position = m_HitInfo.point;
		}
		
		for(int i = 0; i < 2; i++)
		{
			if(Wheels[i])
			{
				WheelLocalPos[i] = Wheels[i].transform.localPosition;
				WheelLocalRot[i] = Wheels[i].transform.localRotation;
			}
		}
		
		AIPathObjects = GameObject.FindGameObjectsWithTag("AIPathObject");
		LastAIPathObject = null;
		Vehicles = GameObject.FindGameObjectsWithTag("Vehicle");
		// Every bike begins in last place until the race manager assigns a position.
		RacePosition = Vehicles.Length;
		
		// The integer overload returns 15 to 29 seconds before the AI first considers a turbo.
		TimeToMakeADecisionAboutTurboTime = UnityEngine.Random.Range(15,30);
		TimeToMakeADecisionAboutTurboTimer = 0;
		
		GameObject go_GameSettings = GameObject.Find("GameSettings");
		SettingsScript = go_GameSettings.GetComponent<GameSettings>();
		
		GameObject go_RaceManager = GameObject.Find("RaceManager");
		RaceManager = go_RaceManager.GetComponent<RaceManagerScript>();
		AIDifficulty = RaceManager.AIDifficulty;
		
		if(CurrentAIPathObject) {
			CurrentAIPathObjectScript = CurrentAIPathObject.GetComponent<AIPathObjectScript>();
		}
		
		AISkillRandomizer = UnityEngine.Random.Range(-10f,10f);
	}
	
	
	//==================================================
	// RACE
	//==================================================
	public void AddNitro(int numNitros) {
		NumTurbos += numNitros;
	}
	
	public int GetRacePosition() {return RacePosition;}
	
	/// <summary>
	/// Pass counters change only after someone has taken the hole shot, so grid reshuffling at the
	/// start is not counted; e.g. going from 4 to 2 adds two passes.
	/// </summary>
	public void SetRacePosition(int newPosition) {
		
		if(RaceManager.PlayerClaimedHoleShot) {
			if(newPosition > RacePosition) {
				Messenger.Broadcast(GameMessages.EventRaceVehiclePassed);
				m_VehicleStats.TimesPassed += newPosition - RacePosition;
			}
			
			if(newPosition < RacePosition) {
				Messenger.Broadcast(GameMessages.EventRaceVehiclePass);
				m_VehicleStats.TimesIPassedSomeone += RacePosition - newPosition;
			}
		}
		RacePosition = newPosition;
	}
	
	
	
	//==================================================
	// TriggerBoostAmount
	//==================================================
	public void TriggerBoostAmount(float boostAmount, Vector3 boostPadDirection) {
		// TurboTimer counts down from MaxTurboTime, so a pad hit while more than half a second of
		// boost remains is not counted again.
		if(TurboTimer <= MaxTurboTime/2f) {
			m_VehicleStats.BoostsHit++;
		}
		if(!AIControlled) {
			Messenger.Broadcast(GameMessages.EventRaceVehicleBoost);
		}
		TurboTimer = MaxTurboTime;
		BoostAmount = boostAmount;
		BoostVector = boostPadDirection;
		// Faces the pad direction at once; FixedUpdate also aims the desired heading there on the
		// boost's first step.
		transform.LookAt(transform.position + boostPadDirection);
	}
	
	//==================================================
	// TriggerDragAmount
	//==================================================
	public void TriggerDragAmountFromPrematureStart(float dragAmount) {
		DragAmount = dragAmount;
		// The stun lasts as long as the drag amount in seconds; while it runs, FixedUpdate halves
		// the speed cap and acceleration.
		StunTimer = dragAmount;
		m_VehicleStats.PrematureStart = true;
	}
	
	public void TriggerDragAmountFromCollision(float dragAmount) {
		// Stats count only a hit that lands while no stun is active, so overlapping hits count
		// once.
		if(StunTimer <= 0f) {
			m_VehicleStats.CollisionsFromOtherBikes++;
			m_VehicleStats.TimesHitOnThisLap++;
		}
		DragAmount = dragAmount;
		StunTimer = dragAmount;
		// One second of immunity to further bike-on-bike hits in OnTriggerEnter.
		InvincibleTimer = 1f;
	}
	
	public void TriggerDragAmountFromMud(float dragAmount) {
		if(StunTimer <= 0f) {
			m_VehicleStats.MudPuddlesHit++;
		}
		DragAmount = dragAmount;
		StunTimer = dragAmount;
		TurboTimer = 0f; // also reset their turbo since they lose it all in the mud lol
		
	}
	
	//==================
	// GetTurboInputFromAI
	//==================
	float GetTurboInputFromAI()
	{
		if(NumTurbos > 0)
		{
			if(TimeToMakeADecisionAboutTurboTimer < TimeToMakeADecisionAboutTurboTime)
			{
				TimeToMakeADecisionAboutTurboTimer += Time.deltaTime;
				return 0f;
			}
			else {
				// CurrentAIPathObject must be set here; the caller runs this only for AI bikes
				// after PopulateSteerInputForAI.
				DistanceToTurnTarget = Vector3.Distance(transform.position, CurrentAIPathObject.transform.position);
				if(DistanceToTurnTarget <30)
				{
					return 0;
				}
				else
				{
					foreach (GameObject Vehicle in Vehicles)
					{
						Vector3 VectorToTurnTarget = CurrentAIPathObject.transform.position - transform.position;
						VectorToTurnTarget = VectorToTurnTarget.normalized;
						float AngleToTurnTarget =  Vector3.Dot(transform.forward, VectorToTurnTarget);						
						if(AngleToTurnTarget >= 0.9 && Vehicle != gameObject &&
							Vector3.Distance(transform.position, Vehicle.transform.position) <= 20f)
						{
							return 0;
						}
					}
					// A new threshold is drawn, but the timer keeps its accumulated value.
					TimeToMakeADecisionAboutTurboTime = UnityEngine.Random.Range(15,30);
					return 1;
				}
			}
					
		}
		else {
			return 0;
		}
	}
	
	/// <summary>
	/// Moves to the next node once the bike is past the current one, and drives hole-shot, halfway,
	/// lap and finish bookkeeping from that event.
	/// </summary>
	void UpdateNextAIPathObject () {
		
		if(CurrentAIPathObject == null) return;
		
		Vector3 TestVector = CurrentAIPathObject.transform.position - transform.position;
		// Negative when the node lies behind the bike relative to the node's own forward axis,
		// i.e. the bike has crossed the node's plane.
		float AngleToPathObject = Vector3.Dot(CurrentAIPathObject.transform.forward, TestVector);
		
		
		if(AngleToPathObject < 0f) {
			AIPathObjectScript CurrentAIPathObjectTemp = CurrentAIPathObject.GetComponent<AIPathObjectScript>();
			
			// The first bike to pass any node while nobody has claimed the hole shot takes it.
			if(LastAIPathObject == null && !RaceManager.PlayerClaimedHoleShot) {
				m_VehicleStats.GotHoleShot = true;
				RaceManager.PlayerClaimedHoleShot = true;
			}
			if(CurrentAIPathObjectTemp == RaceManager.RaceHalfwayPoint){ 
				HitTheHalfwayMark = true;
			}
			if(CurrentAIPathObjectTemp == RaceManager.Holeshot && !PassedHoleShot) {
				CheckHoleShot = true;
			}
			
			// The first node passed adds no distance because there is no previous node to measure
			// from.
			if(LastAIPathObject != null) {
			TotalPassedNodesDistanceTravelled += Vector3.Distance(CurrentAIPathObject.transform.position, LastAIPathObject.transform.position);
		}
			LastAIPathObject = CurrentAIPathObject;
			
			// The integer overload yields 0 to 99, so with AIDifficulty 50 the best path is chosen
			// for 51 of 100 values.
			float Decider = UnityEngine.Random.Range(0,100);
			
			if(Decider <= AIDifficulty && CurrentAIPathObjectTemp.BestPathObject != null) {
				CurrentAIPathObject = CurrentAIPathObjectTemp.BestPathObject;	
			}
			else {
				CurrentAIPathObject = CurrentAIPathObjectTemp.NextPathObject;	
			}
			// Kept in step with the node, since FixedUpdate reads the barrier mask from this
			// script.
			CurrentAIPathObjectScript = CurrentAIPathObject.GetComponent<AIPathObjectScript>();
			
			distanceToStartTurn = 8f;
			InitialTurnMade = false;
			
			// Restarts the wrong-way check from the current distance to the new node.
			m_ClosestDistToNext =  Vector3.Distance(transform.position, CurrentAIPathObject.transform.position);
			
			// The finish counts only after the halfway node, so crossing the finish node at the
			// start does not end a lap.
			if(CurrentAIPathObjectTemp == RaceManager.RaceFinish && HitTheHalfwayMark) {
				CheckFinishLine = true;
			}
			
		}
		
		if(CheckHoleShot) {
			Vector3 checkHoleShotVector = RaceManager.Holeshot.transform.position - transform.position; 
			// Hole shot is confirmed once the bike is past the hole-shot node's plane and within
			// 15 units of it; first place at that moment sets the stat.
			float checkHoleShotDot = Vector3.Dot(RaceManager.Holeshot.transform.forward, checkHoleShotVector.normalized);
			float checkHoleShotDistance = Vector3.Distance(RaceManager.Holeshot.transform.position,transform.position);
			if(checkHoleShotDot < 0 && checkHoleShotDistance <= 15f) {
				CheckHoleShot = false;
				PassedHoleShot = true;
				if(RacePosition == 1) {
					m_VehicleStats.GotHoleShot=true;
				}
			}
		}
		
		if(CheckFinishLine) {
			Vector3 FinishVector = RaceManager.RaceFinish.transform.position - transform.position; 
			float Finish = Vector3.Dot(RaceManager.RaceFinish.transform.forward, FinishVector.normalized);
			
			// Negative dot means the bike is past the finish node's plane.
			if(Finish < 0) {
				
				if(CurrentLap < MaxLaps) {
					LapTimes[CurrentLap] = LapTime;
				}
				
				LapTime = 0;
				
				CurrentLap ++;
				HitTheHalfwayMark = false;
				CheckFinishLine = false;
				
				// Count number of laps in first place
				if(RacePosition == 1) {
					m_VehicleStats.LapsInFirstPlace++;
				}
				
				// Increment clean laps if survived the lap unscathed
				if(m_VehicleStats.TimesHitOnThisLap == 0) {
					m_VehicleStats.CleanLaps++;
				}
				
				// Reset number of times that bike was hit this lap
				m_VehicleStats.TimesHitOnThisLap = 0;
				
				// Reaching the configured lap count hands the bike to the race manager and stores
				// the race clock as its final time.
				if(CurrentLap >= SettingsScript.NumberOfLapsForRace) {
					RaceManager.IHaveFinishedRacing(this);
					FinalRaceTime = RaceManager.TotalRaceTime;
				} else {
					if(!AIControlled) {
						Messenger<int>.Broadcast(GameMessages.EventRaceLapEvent, CurrentLap);
					}
				}
			}
			
			
		}
		if(!AIControlled) {
			distanceToStartTurn = 15f;
		}
	}
	
	/// <summary>
	/// Ramps SteerInput toward the current node at one unit per second, or ten right after a node
	/// change; the result is clamped to -1..1 later in FixedUpdate.
	/// </summary>
	void PopulateSteerInputForAI() {
		
		if(CurrentAIPathObject == null) return;
		
		
		Vector3 VectorToTurnTarget = CurrentAIPathObject.transform.position - transform.position;
		VectorToTurnTarget = VectorToTurnTarget.normalized;
		float AngleToTurnTarget = Vector3.Dot(transform.forward, VectorToTurnTarget);
		// A dot above 0.99 is within about 8 degrees of the node, so steering is zeroed and the
		// fast initial turn ends.
		if(AngleToTurnTarget > 0.99f) {
			SteerInput = 0;
			InitialTurnMade = true;
		}	
		else {			
			// Check to see if right
			float RightAngle = Vector3.Dot(transform.right, VectorToTurnTarget);
			if(RightAngle < 0) {
				// go left
				if(InitialTurnMade) {
					SteerInput -= Time.deltaTime;	
				}
				else {
					SteerInput -= Time.deltaTime * 10.0f;
				}
				
			} else  {
				// go right
				if(InitialTurnMade) {
					SteerInput += Time.deltaTime;	
				}
				else {
					SteerInput += Time.deltaTime * 10.0f;
				}
			}
			
		}			
		
	}
	
	/// <summary>
	/// Sets a flag read in FixedUpdate; Update clears it at the start of each frame.
	/// </summary>
	public void HudInputLeft() {
		HumanPressedLeftButton = true;
	}
	
	public void HudInputRight() {
		HumanPressedRightButton = true;
	}
	
	void CheckForGoingWrongWay(){
		
		// Nothing is checked before the first node is passed, because there is no node to return
		// to.
		if(LastAIPathObject == null) return;
		
		float DistToCurrentNode = Vector3.Distance(transform.position, CurrentAIPathObject.transform.position);
		
		if(DistToCurrentNode < m_ClosestDistToNext) {
			m_ClosestDistToNext = DistToCurrentNode;
		} else if(DistToCurrentNode > m_ClosestDistToNext + 20f) {
			
			// Reset him because he is going the wrong way
			if(!AIControlled) {
				Messenger.Broadcast(GameMessages.EventRaceVehicleReset);
			}
			Debug.Log(gameObject.name + " Reset! Node:" + CurrentAIPathObject.name);
			// The bike is placed back on the last passed node and turned to face the current one,
			// and the closest distance is restarted from there.
			transform.position = LastAIPathObject.transform.position;
			transform.LookAt(CurrentAIPathObject.transform.position); 
			m_ClosestDistToNext = Vector3.Distance(transform.position, CurrentAIPathObject.transform.position);
		}

	}
	
	void Update () {
		
		
		// Button flags last from here until the next Update; FixedUpdate sets them again while
		// arrow keys are held.
		HumanPressedLeftButton = false;
		HumanPressedRightButton = false;
		
		
		// Node advance runs first so the wrong-way check measures against the node chosen this
		// frame.
		UpdateNextAIPathObject();
		CheckForGoingWrongWay();
		
		if(LastAIPathObject != null) {
			TotalDistanceTravelledWithPrevious = TotalPassedNodesDistanceTravelled + Vector3.Distance(transform.position, LastAIPathObject.transform.position);
			
		}
		
		if(LeanScript != null) {
			float LeanForward = 0;
			// Lean is driven by tapping only while racing toward the first node; e.g. 8 taps per
			// second maps to 22.5.
			if(LastAIPathObject == null && RaceManager.RaceHasStarted) {
				LeanForward = Interpolate(1f, 15f, 0f, 45f, TapsPerSecond);
			}
			
			LeanScript.UpdateInput(SteerInput, LeanForward);
		}
		
		if(RaceManager.RaceHasStarted) {
			if(RacePosition == 1) {
				m_VehicleStats.TimeInFirstPlace += Time.deltaTime;
			}
		}
		
		// Set wheelbase heights
		RaycastHit m_HitInfo;
		int TerrainLayer = 1 << LayerMask.NameToLayer("Terrain");
		if(LeanBody != null)
		for(int i = 0; i < 2; i++)
		{
			
			// Each wheel rest position is taken from its start-up local position relative to the
			// lean body, so it follows the lean.
			Vector3 WheelStart = LeanBody.transform.TransformPoint(WheelLocalPos[i]);
			Vector3 RaycastStart = WheelStart + transform.up * 50;  // Set the starting position of the raycast to high above the vehicle
			Vector3 RaycastEnd = WheelStart - transform.up * 50;  // Set the ending position of the raycast
			Vector3 RaycastDirection = RaycastEnd - RaycastStart;  // Calculate the direction of the raycast
			
			Vector3 ShocksTransform = Vector3.zero;
			if(Physics.Raycast(RaycastStart, RaycastDirection, out m_HitInfo, 100f, TerrainLayer))
			{
					// Add 0.35 to make the wheel think that it is on the ground for its display call
					Vector3 WheelRaycastPoint = m_HitInfo.point + transform.up * 0.35f;
					// The wheel is pulled down only when the ground is below its rest point, and
					// never by more than 0.5 units.
					if(WheelRaycastPoint.y < WheelStart.y) {
						ShocksTransform = WheelRaycastPoint - WheelStart;
						ShocksTransform = Vector3.ClampMagnitude(ShocksTransform, 0.5f);
					}
			}
			Wheels[i].transform.position = WheelStart + ShocksTransform;
			
			// Full steer turns the handlebar 30 degrees about local z; only wheel 0 receives it.
			Quaternion HandleRotation = Quaternion.Euler(0,0,SteerInput * 30);
			
			if(i==0) {
				Wheels[i].transform.localRotation = WheelLocalRot[i] * Quaternion.identity * HandleRotation;
			}
		}
	}
	
	
	void CalculateLapDistanceTravelled() {
		
	}
	
	/// <summary>
	/// Pulls a human's steering toward the current node when no button is held and, with tilt on,
	/// the tilt is under 0.4.
	/// </summary>
	void AddAutoSteeringForHuman() {
		
		if(HumanPressedLeftButton || HumanPressedRightButton) return;
		
		if(SettingsScript.TiltControlEnabled) {
			if(SteerInput > 0.4f || SteerInput < -0.4f) {
				return;
			}
		}
		
		if(CurrentAIPathObject != null) {
			Vector3 VectorTurnTarget = CurrentAIPathObject.transform.position - transform.position;
			
			float AngleToTurnTarget = Vector3.Dot(VectorTurnTarget.normalized, transform.forward);
			
			
			// Only targets within about 66 degrees ahead (dot at least 0.4) are assisted; e.g. dot
			// 0.8 to the right sets SteerInput to 0.2.
			if(AngleToTurnTarget >= 0.4f) {
				float AngleRight = Vector3.Dot(VectorTurnTarget, transform.right);
				
				if(AngleRight >= 0) {
					SteerInput = 1 - AngleToTurnTarget;
				}
				else {
					SteerInput = -1 + AngleToTurnTarget;
				}
			}
		}
	}
	
	//==================================================
	// FIXED UPDATE
	//==================================================
	void FixedUpdate () {
		
		// Capture the number of taps per second for human for handling
		if(!AIControlled && RaceManagerScript.Instance != null && RaceManagerScript.Instance.raceEnabled) { // check that it isn't already in the menus
			// Each new touch and each up-arrow press counts as one tap toward the current second.
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began) {
					TapsPerSecondAccrued += 1;
				}
			}
			if(Input.GetKeyDown(KeyCode.UpArrow)) {
				TapsPerSecondAccrued += 1;
			}
		}
		
		if(!RaceManager.RaceHasStarted) {
			ThrottleInput = 0;
			SteerInput = 0;
			if(!AIControlled) {
				// Any tap before the start stuns the player for one second and marks a premature
				// start.
				if(TapsPerSecondAccrued > 0) {
					TriggerDragAmountFromPrematureStart(1f);
				}
			}
			return;
		}
		
		
		if(!AIControlled) {
			TapTimer += Time.deltaTime;
			// Subtracting one keeps leftover time, so the count covers each whole second.
			if(TapTimer >= 1) {
				TapTimer -= 1;
				TapsPerSecond = TapsPerSecondAccrued;
				TapsPerSecondAccrued = 0;
				AccruedFirstTap = true;
			}
			
			if(!AccruedFirstTap) {
				// Until a full second has been measured, tapping is treated as 15 per second,
				// which gives full throttle at start.
				TapsPerSecond = 15; // set to a reasonable number before the player is able to make an instance.
			}
		}
		
		LapTime += Time.deltaTime;
		
		if(StunTimer > 0f) {
			StunTimer -= Time.deltaTime;
		}
		
		
		
		float TurboInput = 0f;
		// Get input
		ThrottleInput = 0f;
		
		// CHECK FOR AI CONTROL
		if(AIControlled) {
			PopulateSteerInputForAI();
			TurboInput = GetTurboInputFromAI();
			// Set TAPS PER SECOND instead of throttle Input
			TapsPerSecond = (int)Interpolate(0, 100, 1, 15, AIDifficulty);
			TapsPerSecond += (int)(AISkillRandomizer/2);
		}
		else {
			if(Input.GetKey(KeyCode.LeftArrow))
			{	
				HumanPressedLeftButton = true;
			}
			else if(Input.GetKey(KeyCode.RightArrow))
			{
				HumanPressedRightButton = true;
			}
			
			if(HumanPressedLeftButton) {
				SteerInput -= Time.deltaTime * 10.0f;
			}
			else if(HumanPressedRightButton) {
				SteerInput += Time.deltaTime * 10.0f;
			}
			else if(SettingsScript.TiltControlEnabled) {
				float tilt = Input.acceleration.y;
				// LandscapeRight reverses the device axis, so the sign is flipped to keep tilt
				// direction consistent.
				if(Screen.orientation == ScreenOrientation.LandscapeRight) {
					tilt *= -1;
				}
				
				// Tilt between -0.1 and 0.1 is a dead zone; outside it, e.g. tilt 0.4 gives steer
				// -0.7.
				if(tilt < 0.1f && tilt > -0.1f) {
					SteerInput = 0;
				}
				else {
					SteerInput = (tilt * -1) * 1.75f;
					Debug.Log("SteerInput " + SteerInput);
				}
			}
			else {
				// With no input, steering returns to centre at ten units per second.
				SteerInput = Mathf.MoveTowards(SteerInput, 0 , Time.deltaTime * 10.0f);
			}
			
			// ADD HANDLING IF STEERING ISN'T RIGHT
			if(VehicleVelocity.magnitude > MaxSpeed) {
				SteerInput = Mathf.Clamp(SteerInput, -0.25f, 0.25f);
			}
			
			AddAutoSteeringForHuman();
			if(CurrentAIPathObject != null) {
				VectorToNextPathObject = CurrentAIPathObject.transform.position - transform.position;
			}
		}
		
		// Pass throttle
		if(LastAIPathObject == null) { // if we are racing calculate throttle input
			
			if(AIControlled) {
				ThrottleInput = Interpolate(0, 15, 0.9f, 1, TapsPerSecond);				
			}
			else {
				
				if((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer)) {
					ThrottleInput = Interpolate(0, 15, 0.80f, 1f, TapsPerSecond);				
				} else {
					
					// Desktop reaches full throttle at 8 taps per second, e.g. 4 taps gives 0.9;
					// mobile needs 15.
					ThrottleInput = Interpolate(0, 8, 0.8f, 1f, TapsPerSecond);				

				}
			}
		}
		else {
			if(AIControlled) {
				// Difficulty 50 gives 0.85, and the randomizer adds at most 0.01 either way.
				ThrottleInput = Interpolate(0,100, 0.8f, 0.9f, AIDifficulty);
				ThrottleInput += AISkillRandomizer/1000;
			}
			else {
				ThrottleInput = 1;	
			}
			
		}
		
		SteerInput = Mathf.Clamp(SteerInput, -1f, 1f);
		ThrottleInput = Mathf.Clamp(ThrottleInput, 0f, 1f);
		if(AIControlled && CurrentAIPathObject == null) {
			ThrottleInput = 0;
		}
		
		// Firing a turbo uses one charge and boosts along the current heading at 1.2 times
		// MaxSpeed.
		if(TurboInput > 0 && NumTurbos > 0)
		{
			NumTurbos -= 1;
			TurboTimer = MaxTurboTime;
			BoostAmount = 1.2f;
			BoostVector = transform.forward;
		}
		
		// Increment gravity
   	 	transform.position += Vector3.down * Time.deltaTime * GravityForce;
    	
		// PLACE BIKE ON ROAD SURFACE
		RaycastHit m_HitInfo; // Define a struct to hold the output of our raycast
    	Vector3 RaycastStart = transform.position + Vector3.up * 50;  // Set the starting position of the raycast to high above the vehicle
    	Vector3 RaycastEnd = transform.position - Vector3.up * 50;  // Set the ending position of the raycast
    	Vector3 RaycastDirection = RaycastEnd - RaycastStart;  // Calculate the direction of the raycast
    	
    	int TerrainLayer = 1 << LayerMask.NameToLayer("Terrain");
    	
    	if(Physics.Raycast(RaycastStart, RaycastDirection, out m_HitInfo, 100f, TerrainLayer))
		{
			SurfaceNormal = m_HitInfo.normal;
			SurfaceHitPoint = m_HitInfo.point;
			
			SurfaceRightVector = Vector3.Cross(transform.forward, SurfaceNormal);
			SurfaceForwardVector = Vector3.Cross( SurfaceNormal, SurfaceRightVector);
			
			if(BikeShadow != null) {
				Vector3 ShadowTemp = SurfaceHitPoint;
				ShadowTemp.y += 0.3f;
				BikeShadow.transform.position = ShadowTemp;
				BikeShadow.transform.up = SurfaceNormal;
				// Turns the shadow flat on the surface, then aims it along the bike's sideways
				// direction.
				BikeShadow.transform.LookAt(SurfaceHitPoint - transform.right);
			}
		}
		
		// CHECK Jumping
		bool Jumping = false;
		// A bike below the surface point is on the ground: it snaps onto it and aims its heading
		// along the slope; otherwise it is airborne and gravity builds at 15 units per second per
		// second.
		if(transform.position.y < SurfaceHitPoint.y) {
			transform.position = SurfaceHitPoint;
			GravityForce = 0;
			DesiredForwardVector = SurfaceForwardVector;
			DesiredUpVector = SurfaceNormal;
		} else {
			GravityForce += GravityScalar * Time.deltaTime;
			Jumping = true;
		}
		
		// Calculate Distance off ground for shadow size
		DistanceOffGround = transform.position.y - SurfaceHitPoint.y;
		
		// LOOKAT	
		if(TurboTimer > 0f && !WasBoosting) {
			DesiredForwardVector = BoostVector;
		}
		
		
		DesiredRotation = Quaternion.LookRotation(DesiredForwardVector, DesiredUpVector);
		// Rotation eases toward the target at ten times deltaTime per step instead of snapping.
		transform.rotation = Quaternion.Slerp(transform.rotation, DesiredRotation, Time.deltaTime * RotationSlerpScalar);
		
		// TURN
		transform.RotateAround(transform.up, SteerInputScalar * SteerInput * Time.deltaTime * 1);
		
		// Roll forward
		if(Jumping) {
			// While airborne the bike keeps rotating about the last surface's sideways axis, so it
			// tips over during a jump.
			transform.RotateAround(-SurfaceRightVector, Time.deltaTime * ForwardRollScalar);
		}
		
		// Resetting the target to the current heading stops the next step from undoing the
		// steering turn.
		DesiredForwardVector = transform.forward;
		
		if(!Jumping) {
			// Throttle adds speed only on the ground.
			VehicleVelocity += transform.forward * ThrottleInput * Acceleration * Time.deltaTime;
		}
		
		Vector3 DesiredVelocity = transform.forward * VehicleVelocity.magnitude;
		
		// Velocity swings toward the heading at three times deltaTime, so the bike slides for a
		// while after turning.
		VehicleVelocity = Vector3.Slerp(VehicleVelocity, DesiredVelocity, Time.deltaTime * RotationSlideScalar);
		
		// Check for racing particles
		if(VehicleVelocity.magnitude > 0.1f) {
			foreach (ParticleEmitter m_Particle in m_Particles)
			{
				m_Particle.emit = true;
			}
		} else {
			foreach (ParticleEmitter m_Particle in m_Particles)
			{
				m_Particle.emit = false;
			}
		}
		
		// cut particles on jump
		if(Jumping) {
			foreach (ParticleEmitter m_Particle in m_Particles)
			{
				m_Particle.emit = false;
			}
		}
		
		// TURBO CLAMP
		if(TurboTimer > 0f) {
			// During a turbo velocity is fixed each step, e.g. 0.6 times 1.2 gives 0.72 along the
			// heading.
			VehicleVelocity = transform.forward * MaxSpeed * BoostAmount;
			TurboTimer -= Time.deltaTime;
			WasBoosting = true;
		} else {
			Vector3 ClampBase = Vector3.ClampMagnitude(VehicleVelocity, MaxSpeed);
			if(VehicleVelocity.magnitude > MaxSpeed) {
				// Above the cap, velocity is first clamped to MaxSpeed and then reduced by
				// deltaTime.
				VehicleVelocity = Vector3.MoveTowards(ClampBase, Vector3.zero, Time.deltaTime * 1f);
			}
			WasBoosting = false;
		}
		
		if(!Jumping) {
			// On the ground, speed drops by one unit per second with no throttle and half that
			// with throttle.
			if(ThrottleInput <=0) {
				VehicleVelocity = Vector3.MoveTowards(VehicleVelocity, Vector3.zero, Time.deltaTime * 1f * SlowDownScalar);
			}
			else {
				VehicleVelocity = Vector3.MoveTowards(VehicleVelocity, Vector3.zero, Time.deltaTime * 0.5f * SlowDownScalar);
			}
		}	
			
		
		if(InvincibleTimer > 0f) {
			InvincibleTimer -= Time.deltaTime;
		}
		
		
		// CHECK FOR WALL COLLISIONS
		//BIKE HITTING WALLS
		
		RaycastStart = transform.position;
		// The ray covers exactly this step's displacement, so only barriers the move would reach
		// are found.
		RaycastEnd = transform.position + VehicleVelocity;
		RaycastDirection = RaycastEnd - RaycastStart;  
		
		// get layer for barrier
		bool DidhitBarrier = false;
		if(CurrentAIPathObjectScript != null) {
			// Different barrier layers per route to stop wrong way collisions
			if(Physics.Raycast(RaycastStart, RaycastDirection, out m_HitInfo, VehicleVelocity.magnitude,   (int)CurrentAIPathObjectScript.BarrierLayerMask))
			{	
				DidhitBarrier = true;
			}
		}
		int BarrierLayer = 1 << LayerMask.NameToLayer("Barrier");
		if(!DidhitBarrier && Physics.Raycast(RaycastStart, RaycastDirection, out m_HitInfo, VehicleVelocity.magnitude,   BarrierLayer))
		{	
			DidhitBarrier = true;
		}
		
		if(DidhitBarrier) {
			Vector3 HitNormal = m_HitInfo.normal;
			// Up crossed with the wall normal runs along the wall; it is flipped if needed to
			// match the travel direction.
			Vector3 CrossReaction = Vector3.Cross(Vector3.up, HitNormal);
			if(Vector3.Dot(CrossReaction,VehicleVelocity) < 0) {
				CrossReaction *= -1;
			}
			
			VehicleVelocity = CrossReaction * VehicleVelocity.magnitude;
			// magic
			VehicleVelocity /= 1.3f;
			// velocity from normal transfer
			VehicleVelocity += HitNormal * VehicleVelocity.magnitude/3;
			
			
			// Only lookat if we are not  making impossible turn
			RaycastStart = transform.position;
			RaycastEnd = CurrentAIPathObjectScript.transform.position;
			RaycastDirection = RaycastEnd - RaycastStart;  
			
			// If a barrier lies between the bike and the current node, it faces along the wall;
			// otherwise it faces the node.
			if(Physics.Raycast(RaycastStart, RaycastDirection, out m_HitInfo, RaycastDirection.magnitude,   BarrierLayer))
			{	
				transform.LookAt(transform.position + CrossReaction);
			}	else {
				transform.LookAt(CurrentAIPathObjectScript.transform.position);
			}
		}
		
		if(StunTimer > 0f) {
			// A stun caps speed at half MaxSpeed and halves acceleration until StunTimer runs out.
			VehicleVelocity = Vector3.ClampMagnitude(VehicleVelocity, MaxSpeed / 2);
			Acceleration = MaxAcceleration / 2;
		}
		else {
			Acceleration = MaxAcceleration;
		}
		// accumulate velocity
		transform.position += VehicleVelocity;
		CurrentSpeed = VehicleVelocity.magnitude;
		// Stat distance is the displacement times deltaTime divided by 20.
		m_VehicleStats.MilesDriven += VehicleVelocity.magnitude * Time.deltaTime / 20; 
	}
	
	void OnTriggerEnter(Collider other) {
		// While this bike's InvincibleTimer runs, contacts with other bikes are ignored.
		if(InvincibleTimer <= 0f) {
			if(other.gameObject.tag == "Vehicle") {
				VehicleBehaviourScript OtherVehicle = other.gameObject.GetComponent<VehicleBehaviourScript>();
				Vector3 VectorToCollider = other.gameObject.transform.position - transform.position;
				float DotProduct = Vector3.Dot(VectorToCollider.normalized, transform.forward);
				// A positive dot means the other bike is ahead of this one; this bike takes a
				// one-second stun, while the other gets a quarter second of immunity and the
				// collision counts in its stats.
				if(DotProduct > 0) {
					// We were hit on the front end by the other vehicle
					
					// Receive a full speed penalty by the hit
					TriggerDragAmountFromCollision(1f);
					InvincibleTimer = 1f;
					
					OtherVehicle.InvincibleTimer = 0.25f;
					OtherVehicle.m_VehicleStats.CollisionsOnOtherBikes++;
					OtherVehicle.m_VehicleStats.TimesHitOnThisLap++; // increment number of times hit THIS LAP
				}
			}
		}
	}
	
	/// <summary>
	/// Linear map from x in [x0,x1] to [y0,y1], clamped; e.g. Interpolate(0,15,0.9,1,7.5) is
	/// (-6.75-7.5)/-15 = 0.95. The clamp expects y0 not above y1, and x0 must differ from x1.
	/// </summary>
	public float Interpolate(float x0, float x1, float y0, float y1, float x)
	{
	    // This function takes x within bounds is x0, x1 and interpolates between ys
		float MathEquation = ((x-x1)*y0-(x-x0)*y1 )/(x0-x1);
		return Mathf.Clamp(MathEquation, y0, y1);
	}
}
