// The race rules of VehicleBehaviourScript and the track's pads, run in a level scene as play builds it.
using UnityEngine;
using Xunit;

/// <summary>
/// Drives races in Level1, which it reaches from the main menu by tapping ButtonRace and then
/// ButtonLevel1. It then either sends input commands or moves bikes and edits their fields
/// directly, and advances frames to see how VehicleBehaviourScript, RaceManagerScript and the
/// track's pads respond. Bikes are looked up by scene name: PlayerBike is the human, and AIBike1
/// and AIBike2 are computer riders. The number of frames run after entering picks the phase. After
/// 40 frames the race has not started yet, as the first test asserts, and the later tests run 130
/// or more.
/// </summary>
public class RaceTests
{
	static VehicleBehaviourScript Bike(string name)
	{
		return Play.Get<VehicleBehaviourScript>(name);
	}

	static void EnterRace(int frames)
	{
		// Every call boots a fresh profile, so each race starts from the main menu with default
		// settings.
		Play.Start();
		Play.Run("tap ButtonRace", "frames 20", "tap ButtonLevel1", "frames " + frames);
	}

	[Fact]
	public void TappingBeforeTheStartIsAFalseStart()
	{
		EnterRace(40);
		Assert.False(RaceManagerScript.Instance.RaceHasStarted);
		// Pressing up before the start marks a premature start, stuns the human and plays the
		// "stunned" clip, and the AI bike is left unmarked.
		Play.Run("key UpArrow 1");
		Assert.True(Bike("PlayerBike").m_VehicleStats.PrematureStart);
		Assert.True(Bike("PlayerBike").StunTimer > 0f);
		Assert.Equal("stunned", Bike("PlayerBike").GetComponentsInChildren<Animation>()[0].clip);
		Assert.False(Bike("AIBike1").m_VehicleStats.PrematureStart);
	}

	[Fact]
	public void KeysAndHudButtonsSteerTheHuman()
	{
		EnterRace(130);
		// Holding RightArrow for three frames is expected to give a steer above 0.4. A tap on the
		// HUD LeftButton then makes it negative after one frame.
		Play.Run("key RightArrow 3");
		Assert.True(Bike("PlayerBike").SteerInput > 0.4f);
		Play.Run("frames 10", "tap LeftButton", "frames 1");
		Assert.True(Bike("PlayerBike").SteerInput < 0f);
	}

	[Fact]
	public void TiltSteersTheHumanOnceChosen()
	{
		Play.Start();
		// Touch control is turned off before entering the race, which selects tilt steering.
		GameProfiles.Current.SetControlTouch(false);
		Play.Run("tap ButtonRace", "frames 20", "tap ButtonLevel1", "frames 130");
		// A tilt of -0.5 on the y axis is expected to give a steer of 0.875, to three decimals.
		Input.acceleration = new Vector3(0, -0.5f, 0);
		Play.Run("frames 1");
		Assert.Equal(0.875f, Bike("PlayerBike").SteerInput, 3);
	}

	[Fact]
	public void SortingPlacesByDistanceCountsPassesOnceTheHoleshotIsClaimed()
	{
		EnterRace(40);
		RaceManagerScript race = RaceManagerScript.Instance;
		VehicleBehaviourScript[] v = race.VehicleScripts;
		// The distances are 0, 10, 20 and 30, so v[3] is placed first and v[0] last. No pass is
		// counted while the holeshot is unclaimed.
		for (int i = 0; i < v.Length; i++) v[i].TotalDistanceTravelledWithPrevious = 10 * i;
		race.SortVehiclesByPlace();
		Assert.Equal(1, v[3].RacePosition);
		Assert.Equal(4, v[0].RacePosition);
		Assert.Equal(0, v[0].m_VehicleStats.TimesPassed);

		// Once the holeshot is claimed, v[0] jumps to 100 and passes all three riders. The former
		// leader, v[3], counts as passed once.
		race.PlayerClaimedHoleShot = true;
		v[0].TotalDistanceTravelledWithPrevious = 100;
		race.SortVehiclesByPlace();
		Assert.Equal(1, v[0].RacePosition);
		Assert.Equal(3, v[0].m_VehicleStats.TimesIPassedSomeone);
		Assert.Equal(1, v[3].m_VehicleStats.TimesPassed);
	}

	[Fact]
	public void MudSlowsAndNitroGivesOneTurboWhileTheCollectableIsEnabled()
	{
		EnterRace(130);
		VehicleBehaviourScript human = Bike("PlayerBike");
		// Placing the bike on MudPad counts one puddle, stuns it and caps its speed at half of
		// MaxSpeed, with a tolerance of 0.001.
		human.transform.position = Play.Find("MudPad").transform.position;
		Play.Run("frames 2");
		Assert.Equal(1, human.m_VehicleStats.MudPuddlesHit);
		Assert.True(human.StunTimer > 0f);
		Assert.True(human.VehicleVelocity.magnitude <= human.MaxSpeed / 2 + 0.001f);

		// The human picks up one turbo, and the collectable is disabled and its model hidden. The
		// AI bike then gets nothing from the disabled pickup.
		CollectableScript nitro = Play.Get<CollectableScript>("Nitro");
		human.transform.position = nitro.transform.position;
		Play.Run("frames 1");
		Assert.Equal(1, human.NumTurbos);
		Assert.False(nitro.IsEnabled);
		Assert.False(Play.Get<MeshRenderer>("NitroModel").enabled);
		VehicleBehaviourScript ai = Bike("AIBike1");
		ai.transform.position = nitro.transform.position;
		Play.Run("frames 1");
		Assert.Equal(0, ai.NumTurbos);
	}

	[Fact]
	public void TheAIFiresATurboOnlyWithNoRiderNearOnTheWayToAFarTarget()
	{
		EnterRace(130);
		VehicleBehaviourScript ai = Bike("AIBike1");
		Transform node = ai.CurrentAIPathObject.transform;
		// The AI bike is placed 60 units behind its current node and faces along it. The private
		// decision timer is set to 100 through reflection.
		ai.transform.position = node.position - node.forward * 60;
		ai.transform.rotation = node.rotation;
		ai.m_ClosestDistToNext = 100;
		ai.NumTurbos = 1;
		typeof(VehicleBehaviourScript).GetField("TimeToMakeADecisionAboutTurboTimer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(ai, 100f);
		// With AIBike2 10 units ahead, the turbo is kept. Once AIBike2 is moved 40 units to the
		// side of the node, the turbo is used.
		Bike("AIBike2").transform.position = ai.transform.position + node.forward * 10;
		Play.Run("frames 1");
		Assert.Equal(1, ai.NumTurbos);
		Bike("AIBike2").transform.position = node.position + node.right * 40;
		Play.Run("frames 1");
		Assert.Equal(0, ai.NumTurbos);
	}

	[Fact]
	public void ARouteBarrierTurnsTheRiderAlongIt()
	{
		EnterRace(130);
		VehicleBehaviourScript human = Bike("PlayerBike");
		// Every path node checks only layer 20 (1 << 20), and the wall is put on that layer 0.9
		// units ahead of a bike moving along +z.
		foreach (AIPathObjectScript node in Object.FindObjectsOfType(typeof(AIPathObjectScript))) node.BarrierLayerMask = 1 << 20;
		GameObject wall = new GameObject("RouteBarrier");
		wall.layer = 20;
		wall.AddComponent<BoxCollider>().size = new Vector3(20, 10, 1);
		wall.transform.position = human.transform.position + new Vector3(0, 0, 0.9f);
		human.transform.rotation = Quaternion.identity;
		human.VehicleVelocity = new Vector3(0, 0, 0.5f);
		Play.Run("frames 1");
		Assert.True(Mathf.Abs(human.VehicleVelocity.x) > 0.1f);
		// After one frame the bike is expected to have gained sideways speed and to be moving back
		// along z.
		Assert.True(human.VehicleVelocity.z < 0f);
	}

	[Fact]
	public void ARiderGoingTheWrongWayIsReset()
	{
		EnterRace(400);
		VehicleBehaviourScript human = Bike("PlayerBike");
		int resets = 0;
		System.Action count = () => resets++;
		// The listener is removed before the asserts, so a failing assert cannot leave it
		// registered.
		Messenger.AddListener(GameMessages.EventRaceVehicleReset, count);
		Transform node = human.CurrentAIPathObject.transform;
		// The bike is placed 60 units behind its current node. One reset event is expected, and
		// the reset moves the bike more than 30 units from that spot.
		Vector3 away = node.position - node.forward * 60;
		human.transform.position = away;
		Play.Run("frames 1");
		Messenger.RemoveListener(GameMessages.EventRaceVehicleReset, count);
		Assert.Equal(1, resets);
		Assert.True(Vector3.Distance(human.transform.position, away) > 30f);
	}

	[Fact]
	public void AHitFromBehindStunsTheRiderInFront()
	{
		EnterRace(130);
		VehicleBehaviourScript back = Bike("AIBike1");
		VehicleBehaviourScript front = Bike("AIBike2");
		// Both bikes are stopped and face +z, with the rear bike 1.2 units behind the front one.
		// The asserts expect the rear bike to record a collision from other bikes and be stunned,
		// and the front bike to record a collision on other bikes.
		foreach (VehicleBehaviourScript v in new[] { back, front })
		{
			v.VehicleVelocity = Vector3.zero;
			v.transform.rotation = Quaternion.identity;
		}
		front.transform.position = new Vector3(-30, 0, 90);
		back.transform.position = new Vector3(-30, 0, 88.8f);
		Play.Run("frames 1");
		Assert.Equal(1, back.m_VehicleStats.CollisionsFromOtherBikes);
		Assert.True(back.StunTimer > 0f);
		Assert.Equal(1, front.m_VehicleStats.CollisionsOnOtherBikes);
		Assert.Equal(0, front.m_VehicleStats.CollisionsFromOtherBikes);
	}

	[Fact]
	public void ALapEarnsLapAchievementsDuringTheRace()
	{
		Play.Start();
		// With 9 laps stored, the first lap completed in the race reaches the 10-lap achievement
		// but not the 25-lap one.
		GameProfiles.Current.SetStatisticValue(GameStatistics.STAT_LAPS, 9);
		Play.Run("tap ButtonRace", "frames 20", "tap ButtonLevel1", "frames 130");
		VehicleBehaviourScript human = Bike("PlayerBike");
		// The loop runs at most 200 times 5 frames, waiting for lap 1.
		for (int i = 0; i < 200 && human.CurrentLap == 0; i++) Play.Run("frames 5");
		Assert.Equal(1, human.CurrentLap);
		Assert.True(human.LapTimes[0] > 10f);
		Assert.True(GameProfiles.Current.GetAchievementValue(GameAchievements.ACHIEVE_LAPS_10));
		Assert.False(GameProfiles.Current.GetAchievementValue(GameAchievements.ACHIEVE_LAPS_25));
		Assert.Equal("Level1", PlayerLoop.CurrentScene);
	}
}
