// Scene builders for race select, race setup, the level tracks and the results.
using UnityEngine;

public static partial class Scenes
{
	public static void RaceSelect()
	{
		// The race-select script type is UISceneRaceSelectTest, and it is registered under the
		// UISceneRaceSelect name.
		UISceneRaceSelectTest s = Add<UISceneRaceSelectTest>("Code");
		s.backButton = Button("ButtonBack", null, "BACK");
		s.nextButton = Button("ButtonNext", null, "NEXT");
		s.trackSelectSeriesLabel1 = Label("LabelSeries1", null, "");
		s.trackSelectSeriesLabel2 = Label("LabelSeries2", null, "");
		s.debugDifficultyLabel = Label("LabelDifficulty", null, "");
		// The difficulty buttons sit in a row at y 4, with x 0, 4, 8 and 12.
		s.buttonDifficultyNoob = Button("ButtonNoob", null, "N00B", 0, 4);
		s.buttonDifficultySemiPro = Button("ButtonSemiPro", null, "SEMI-PRO", 4, 4);
		s.buttonDifficultyPro = Button("ButtonPro", null, "PRO", 8, 4);
		s.buttonDifficultyStar = Button("ButtonStar", null, "STAR", 12, 4);
		for (int i = 1; i <= 7; i++)
			typeof(UISceneRaceSelectTest).GetField("buttonLevel" + i).SetValue(s, Button("ButtonLevel" + i, null, "LEVEL " + i, i * 4, 8));

		PanelSeriesList list = Add<PanelSeriesList>("PanelSeriesList");
		list.placeholderSeries = Add<PlaceholderSeries>("PlaceholderSeries", list.gameObject);
		// The prefab gets only a PanelButtonSeries component and no child objects.
		GameObject panel = PlayerLoop.Prefab("PanelButtonSeries");
		panel.AddComponent<PanelButtonSeries>();
		list.prefabSeriesListContainerObject = panel;
		GameObject p = PlayerLoop.Prefab("ButtonSeriesItem");
		ButtonSeriesItem item = p.AddComponent<ButtonSeriesItem>();
		// The item's buttonBack field is linked to a child named ButtonEvent.
		item.buttonBack = Control<UIButton>("ButtonEvent", p, null);
		item.labelName = Label("LabelName", p, "");
		item.labelInfo = Label("LabelInfo", p, "");
		item.lapsObject = Obj("Laps", p);
		item.labelLaps = Label("LabelLaps", item.lapsObject, "");
		item.requiredObject = Obj("Required", p);
		item.labelRequired = Label("LabelRequired", item.requiredObject, "");
		item.iconTrophyFirst = Control<UIButton>("IconTrophyFirst", p, null);
		item.iconTrophySecond = Control<UIButton>("IconTrophySecond", p, null);
		item.iconTrophyThird = Control<UIButton>("IconTrophyThird", p, null);
		item.iconLocked = Control<UIButton>("IconLocked", p, null);
		list.prefabSeriesListItemObject = p;
	}

	public static void RaceSetup()
	{
		// Race setup has its scene script and no objects or links.
		Add<UISceneRaceSetup>("Code");
	}

	/// <summary>One flat track for every level: a circle of 16 path nodes (radius 60) on a terrain box, four riders, nitro, mud and walls.</summary>
	public static void Level()
	{
		GameObject terrain = Obj("Terrain", null, 0, -0.5f);
		terrain.layer = LayerMask.NameToLayer("Terrain");
		// The box is 1 unit tall and centred at y -0.5, so its top face lies at y 0. Its 240 by
		// 240 span also reaches under the walls at ±100.
		terrain.AddComponent<BoxCollider>().size = new Vector3(240, 1, 240);

		GameObject path = Obj("AIPath");
		AIPathObjectScript[] nodes = new AIPathObjectScript[16];
		for (int i = 0; i < 16; i++)
		{
			float a = i * Mathf.PI / 8;
			// Node i sits at angle a = i·π/8, so the 16 nodes make one full circle: node 4 is at
			// (0, 0, 60) and node 8 at (-60, 0, 0).
			nodes[i] = Add<AIPathObjectScript>("PathNode" + i, path, 60 * Mathf.Cos(a), 0, 60 * Mathf.Sin(a));
			nodes[i].gameObject.tag = "AIPathObject";
			// Each node faces along the tangent in the direction of rising angle, so node 0 at
			// (60, 0, 0) faces +z.
			nodes[i].transform.rotation = Quaternion.LookRotation(new Vector3(-Mathf.Sin(a), 0, Mathf.Cos(a)));
			// An empty layer mask matches no layer, so no hit on the AI look-ahead ray counts as a
			// barrier on this track.
			nodes[i].BarrierLayerMask = 0;
		}
		// The modulo closes the ring: node 15 leads back to node 0.
		for (int i = 0; i < 16; i++) nodes[i].NextPathObject = nodes[(i + 1) % 16].gameObject;

		RaceManagerScript race = Add<RaceManagerScript>("RaceManager");
		race.RaceFinish = nodes[0];
		// The holeshot is node 2, an eighth of a lap after the finish, and the halfway point is
		// node 8, opposite it.
		race.Holeshot = nodes[2];
		race.RaceHalfwayPoint = nodes[8];

		VehicleBehaviourScript human = Vehicle("PlayerBike", 54, nodes[0].gameObject, false);
		// The riders line up along x at radii 54, 58, 62 and 66, all at z -4, and each starts
		// heading for node 0.
		for (int i = 1; i < 4; i++) Vehicle("AIBike" + i, 54 + 4 * i, nodes[0].gameObject, true);

		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// The camera follows the human rider.
		cam.AddComponent<CameraBehavior>().BikeToWatch = human;
		cam.AddComponent<ScreenScaler>();

		GameManager gm = Add<GameManager>("GameManager");
		gm.PlayerBike = human;
		gm.LeftButton = HudButton("LeftButton", "<", gm, "LeftButtonHit");
		// The arrow buttons call LeftButtonHit and RightButtonHit on GameManager by name.
		gm.RightButton = HudButton("RightButton", ">", gm, "RightButtonHit");

		CollectableScript nitro = Add<CollectableScript>("Nitro", null, 0, 1.2f, 60); // at a quarter lap, across the track
		// The trigger sits over node 4. Its 24-unit depth runs radially from z 48 to 72, covering
		// every starting radius from 54 to 66.
		Trigger(nitro.gameObject, new Vector3(2, 2, 24));
		Add<MeshRenderer>("NitroModel", nitro.gameObject);
		// The mud pad sits at node 8, and its 24-unit width covers x from -72 to -48.
		Trigger(Add<SlowPadBehaviourScript>("MudPad", null, -60, 1.2f, 0).gameObject, new Vector3(24, 2, 2)); // at half a lap

		int barrier = LayerMask.NameToLayer("Barrier");
		Wall("BarrierNorth", 0, 100, 200, 2, barrier);
		Wall("BarrierSouth", 0, -100, 200, 2, barrier);
		Wall("BarrierEast", 100, 0, 2, 200, barrier);
		// Each wall is 200 long, 2 thick and 4 tall, centred at y 2, so it stands from 0 to 4 and
		// encloses the ring.
		Wall("BarrierWest", -100, 0, 2, 200, barrier);
	}

	static VehicleBehaviourScript Vehicle(string name, float radius, GameObject firstNode, bool ai)
	{
		GameObject go = Obj(name, null, radius, 0, -4); // a few units behind the finish node, facing along the track (+z)
		go.tag = "Vehicle";
		VehicleBehaviourScript v = go.AddComponent<VehicleBehaviourScript>();
		v.AIControlled = ai;
		v.CurrentAIPathObject = firstNode;
		v.m_VehicleStats = go.AddComponent<VehicleStats>();
		// A chained assignment stores the same VehicleSounds in both the script field and the
		// local.
		VehicleSounds sounds = v.m_VehicleSounds = go.AddComponent<VehicleSounds>();
		// If a resource is missing or is not an AudioClip, the field is left null.
		sounds.soundIdle = Resources.Load("vehicle_idle") as AudioClip;
		sounds.soundRevving = Resources.Load("vehicle_revving") as AudioClip;
		sounds.soundJumping = Resources.Load("vehicle_jumping") as AudioClip;
		sounds.soundCrashing = Resources.Load("vehicle_crashing") as AudioClip;
		Trigger(go, new Vector3(1, 1, 2));
		go.AddComponent<ParticleEmitter>();
		v.LeanBody = Obj("LeanBody", go);
		v.LeanScript = v.LeanBody.AddComponent<TruckLeanScript>();
		// The wheels sit 0.7 units ahead of and behind the LeanBody origin, 0.35 units up.
		v.Wheels = new[] { Obj("WheelFront", v.LeanBody, 0, 0.35f, 0.7f), Obj("WheelBack", v.LeanBody, 0, 0.35f, -0.7f) };
		GameObject rider = Obj("Rider", go, 0, 0.8f);
		// This is the Animation that show reads through GetComponentsInChildren when it prints the
		// rider.
		rider.AddComponent<Animation>();
		rider.AddComponent<RiderAnimationScript>();
		v.BikeShadow = Obj("Shadow", go);
		return v;
	}

	static void Trigger(GameObject go, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
	}

	static GameObject HudButton(string name, string text, MonoBehaviour target, string method)
	{
		UIButton b = Button(name, null, text);
		b.scriptWithMethodToInvoke = target;
		b.methodToInvoke = method;
		// Returns the object rather than the button because GameManager's LeftButton and
		// RightButton fields take objects.
		return b.gameObject;
	}

	static void Wall(string name, float x, float z, float sizeX, float sizeZ, int layer)
	{
		// Walls are centred at y 2 so that, at height 4, they rest on the terrain top at y 0.
		GameObject wall = Obj(name, null, x, 2, z);
		wall.layer = layer;
		wall.AddComponent<BoxCollider>().size = new Vector3(sizeX, 4, sizeZ);
	}

	public static void RaceResults()
	{
		UISceneRaceResults s = Add<UISceneRaceResults>("Code");
		s.backButton = Button("ButtonBack", null, "BACK");
		s.raceResultSeriesLabel1 = Label("LabelSeries1", null, "");
		s.raceResultSeriesLabel2 = Label("LabelSeries2", null, "");
		s.resultsList = Add<UIScrollList>("ResultsList");
		s.listItemOpponentPlayerPrefab = ListItem("ListItemOpponent", "LabelPosition", "LabelName", "LabelTime");
		s.listItemLocalPlayerPrefab = ListItem("ListItemLocal", "LabelPosition", "LabelName", "LabelTime");
		s.raceAgainButton = Button("ButtonRaceAgain", null, "RACE AGAIN");
		s.nextRaceButton = Button("ButtonNextRace", null, "NEXT RACE");
		s.trackSelectButton = Button("ButtonTrackSelect", null, "TRACK SELECT");
		// The share buttons are built like any other button and are stored in fields whose names
		// end in Object.
		s.facebookButtonObject = Button("ButtonFacebook", null, "FACEBOOK");
		s.twitterButtonObject = Button("ButtonTwitter", null, "TWITTER");
	}
}
