// Scene builders for the boot scene and the menus: only the objects, names, tags and field links the scripts use.
using UnityEngine;

public static partial class Scenes
{
	// ---- helpers ----
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		// The object is parented before its position is set, so x, y and z are local offsets from
		// the parent rather than world coordinates.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		// Returns the new component rather than its object; callers use .gameObject when they need
		// the object.
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	static SpriteText Label(string name, GameObject parent, string text, float x = 0, float y = 0)
	{
		SpriteText t = Add<SpriteText>(name, parent, x, y);
		t.Text = text;
		return t;
	}

	/// <summary>A control; with a text it gets a SpriteText child "Label" (a button's spriteText).</summary>
	static T Control<T>(string name, GameObject parent, string text, float x = 0, float y = 0) where T : UIControlBase
	{
		// A null text gives a bare control with no Label child, as used for text fields, icons and
		// list buttons.
		T c = Add<T>(name, parent, x, y);
		if (text == null) return c;
		SpriteText label = Label("Label", c.gameObject, text);
		// Only a UIButton gets its spriteText linked; sliders and radio buttons still get the
		// Label child, but no field points to it.
		if (c is UIButton) (c as UIButton).spriteText = label;
		return c;
	}

	static UIButton Button(string name, GameObject parent, string text, float x = 0, float y = 0)
	{
		return Control<UIButton>(name, parent, text, x, y);
	}

	static GameObject Hidden(GameObject go)
	{
		// Returns the same object so that calls can be nested, as in
		// Hidden(Label(...).gameObject).
		go.SetActive(false);
		return go;
	}

	/// <summary>A list item prefab with one SpriteText child per name.</summary>
	static GameObject ListItem(string name, params string[] labels)
	{
		GameObject p = PlayerLoop.Prefab(name);
		// Each name becomes an empty SpriteText child of the prefab, and list code can fill it
		// later.
		foreach (string l in labels) Label(l, p, "");
		return p;
	}

	static SceneFlow.Node Node(string name, string scene, params SceneFlow.Node[] children)
	{
		return new SceneFlow.Node(name, scene, children);
	}

	// ---- scenes ----
	public static void StartPage()
	{
		// StartPage is the only builder shown that calls Globals, so the managers on Globals are
		// created once, in the boot scene.
		Globals();
		GameObject settings = Obj("GameSettings");
		// The settings object is tagged GameSettings so scripts can find it by that tag.
		settings.tag = "GameSettings";
		settings.AddComponent<GameSettings>();
		UISceneStart start = Add<UISceneStart>("Code");
		start.logoObject = Label("Logo", null, "MOTOCROSS").gameObject;
	}

	static void Globals()
	{
		GameObject g = Obj("Globals");
		g.AddComponent<GameGlobal>();
		g.AddComponent<SceneLoader>();
		GameLoadingObject loading = g.AddComponent<GameLoadingObject>();
		loading.overlayObject = Label("Overlay", g, "").gameObject;
		// Of the loading objects, only Overlay starts active; the background, tips and help text
		// are built hidden.
		loading.backgroundObject = Hidden(Label("LoadingBackground", g, "LOADING").gameObject);
		loading.helpTipsObject = Hidden(Label("HelpTips", g, "Tip: tap to rev off the line").gameObject);
		loading.loadingHelpObject = Hidden(Label("LoadingHelp", g, "Loading track...").gameObject);
		AlertDialog alert = g.AddComponent<AlertDialog>();
		alert.dialogObject = Obj("Dialog", g);
		alert.labelMessage = Label("LabelMessage", alert.dialogObject, "");
		alert.buttonYes = Button("ButtonAlertYes", alert.dialogObject, "YES");
		alert.buttonNo = Button("ButtonAlertNo", alert.dialogObject, "NO");
		// The dialog is hidden only after its message label and both buttons have been added under
		// it.
		Hidden(alert.dialogObject);
		g.AddComponent<AudioSystem>();
		g.AddComponent<UIGameAchievement>().labelAchievement = Label("LabelAchievement", g, "");
		g.AddComponent<UIManager>();
		// The flow tree has "main" (UISceneMain) as its root with seven direct children, each
		// naming a scene. Splash, Settings, RaceSetup, RaceResults and the levels are not nodes in
		// it.
		g.AddComponent<GameUIFlow>().uiFlow = new SceneFlow(Node("main", "UISceneMain",
			Node("raceselect", "UISceneRaceSelect"), Node("records", "UISceneRecords"), Node("profile", "UISceneProfile"),
			Node("info", "UISceneInfo"), Node("options", "UISceneOptions"), Node("help", "UISceneHelp"), Node("credits", "UISceneCredits")));
	}

	public static void Splash()
	{
		Add<UISceneSplash>("Code").logoObject = Label("Logo", null, "MOTOCROSS").gameObject;
	}

	public static void MainMenu()
	{
		UISceneMain m = Add<UISceneMain>("Code");
		m.logoButton = Button("ButtonLogo", null, "MOTOCROSS");
		m.raceButton = Button("ButtonRace", null, "RACE");
		m.continueButton = Button("ButtonContinue", null, "CONTINUE");
		m.continueTextObject = Label("ContinueText", null, "Continue your career").gameObject;
		m.trophyButton = Button("ButtonTrophy", null, "RECORDS");
		m.profileButton = Button("ButtonProfile", null, "PROFILE");
		m.infoButton = Button("ButtonInfo", null, "INFO");
		m.optionsButton = Button("ButtonOptions", null, "OPTIONS");
		m.legacyButton = Button("ButtonLegacy", null, "LEGACY");
		// The store starts at y 160, the same value as positionYClosed below, so it begins in its
		// closed position.
		GameStore store = Add<GameStore>("Store", null, 0, 160);
		store.buttonBuy = Button("ButtonBuy", store.gameObject, "BUY");
		store.buttonCancel = Button("ButtonCancel", store.gameObject, "CANCEL");
		store.textTitle = Label("LabelTitle", store.gameObject, "");
		store.textPrice = Label("LabelPrice", store.gameObject, "");
		store.textAreas = new[] { Label("LabelText1", store.gameObject, ""), Label("LabelText2", store.gameObject, ""), Label("LabelText3", store.gameObject, "") };
		store.positionYOpen = 0;
		store.positionYClosed = 160;
		UIButton toggle = Button("ButtonStore", null, "STORE");
		// ButtonStore calls GameStore.ToggleDialog by method name instead of holding its own
		// handler.
		toggle.scriptWithMethodToInvoke = store;
		toggle.methodToInvoke = "ToggleDialog";
	}

	public static void Info()
	{
		UISceneInfo s = Add<UISceneInfo>("Code");
		s.colorSelected = Color.yellow;
		s.colorNormal = Color.white;
		s.backButton = Button("ButtonBack", null, "BACK");
		s.buttonHelp = Button("ButtonHelp", null, "HELP");
		s.buttonOptions = Button("ButtonOptions", null, "OPTIONS");
		s.buttonCredits = Button("ButtonCredits", null, "CREDITS");
		// The tab labels are the buttons' own Label children, so any colour set on labelHelp and
		// the others shows on those buttons' text.
		s.labelHelp = s.buttonHelp.spriteText;
		s.labelOptions = s.buttonOptions.spriteText;
		s.labelCredits = s.buttonCredits.spriteText;
		s.scrollAreaObject = Obj("ScrollArea");
		// The three sections sit 34 units apart under ScrollArea, at y 0, -34 and -68.
		s.helpObject = Obj("Help", s.scrollAreaObject, 0, 0);
		Label("LabelHelp", s.helpObject, "Tap to rev at the start, steer with the arrows or tilt, grab nitro, avoid mud.");
		s.optionsObject = Obj("Options", s.scrollAreaObject, 0, -34);
		// The out arguments write straight into the scene script's fields, so no local copies are
		// needed.
		OptionControls(s.optionsObject, out s.musicSlider, out s.effectsSlider, out s.radioTiltInput, out s.radioTouchInput, out s.radioGroup);
		// A null text gives the player-name field no Label child.
		s.labelPlayerNameInput = Control<UITextField>("InputPlayerName", s.optionsObject, null);
		s.buttonClearCareerData = Button("ButtonClearCareerData", s.optionsObject, "CLEAR CAREER DATA");
		s.creditsObject = Obj("Credits", s.scrollAreaObject, 0, -68);
		Label("LabelCredits", s.creditsObject, "Made by a small team of motocross fans.");
		s.buttonWebsite = Button("ButtonWebsite", s.creditsObject, "WEBSITE");
		s.buttonEmail = Button("ButtonEmail", s.creditsObject, "E-MAIL");
		GameObject footer = Obj("Footer");
		s.buttonWebsiteFooter = Button("ButtonWebsiteFooter", footer, "WEBSITE");
		s.buttonEmailFooter = Button("ButtonEmailFooter", footer, "E-MAIL");
	}

	static void OptionControls(GameObject parent, out UISlider music, out UISlider effects, out UIRadioBtn tilt, out UIRadioBtn touch, out RadioBtnGroup group)
	{
		// Shared by Info and Options. Both radio buttons are parented under the RadioGroup object,
		// and both sliders sit directly under the given parent.
		music = Control<UISlider>("SliderMusic", parent, "MUSIC");
		effects = Control<UISlider>("SliderEffects", parent, "EFFECTS");
		group = Add<RadioBtnGroup>("RadioGroup", parent);
		tilt = Control<UIRadioBtn>("RadioTilt", group.gameObject, "TILT");
		touch = Control<UIRadioBtn>("RadioTouch", group.gameObject, "TOUCH");
	}

	public static void Options()
	{
		UISceneOptions s = Add<UISceneOptions>("Code");
		s.backButton = Button("ButtonBack", null, "BACK");
		// The Options container is not stored in any field; only the controls inside it are
		// linked.
		OptionControls(Obj("Options"), out s.musicSlider, out s.effectsSlider, out s.radioTiltInput, out s.radioTouchInput, out s.radioGroup);
	}

	public static void Profile()
	{
		UISceneProfile s = Add<UISceneProfile>("Code");
		s.backButton = Button("ButtonBack", null, "BACK");
		s.labelPlayerNameInput = Control<UITextField>("InputPlayerName", null, null);
		s.buttonClearCareerData = Button("ButtonClearCareerData", null, "CLEAR CAREER DATA");
		s.objectDialog = Obj("Dialog");
		Label("LabelMessage", s.objectDialog, "Clear all career results?");
		s.buttonClearCareerDataConfirm = Button("ButtonClearCareerDataConfirm", s.objectDialog, "CONFIRM");
		s.buttonClearCareerDataCancel = Button("ButtonClearCareerDataCancel", s.objectDialog, "CANCEL");
		SpriteText background = Label("DialogBackground", null, "");
		// Fully transparent white, which show prints as " alpha 0.00" with no colour.
		background.color = new Color(1, 1, 1, 0);
		s.objectDialogBackground = background.gameObject;
	}

	public static void Records()
	{
		UISceneRecords s = Add<UISceneRecords>("Code");
		s.colorSelected = Color.yellow;
		s.colorNormal = Color.white;
		s.backButton = Button("ButtonBack", null, "BACK");
		s.buttonStatistics = Button("ButtonStatistics", null, "STATISTICS");
		s.buttonAchievements = Button("ButtonAchievements", null, "ACHIEVEMENTS");
		s.labelStatistics = s.buttonStatistics.spriteText;
		s.labelAchievements = s.buttonAchievements.spriteText;
		s.buttonGameCenterLeaderboards = Button("ButtonGameCenterLeaderboards", null, "LEADERBOARDS");
		s.buttonGameCenterAchievements = Button("ButtonGameCenterAchievements", null, "NETWORK ACHIEVEMENTS");
		s.statisticsObject = Obj("Statistics", null, 0);
		// The two section objects differ only in x, at 0 and 1.
		s.achievementObject = Obj("Achievements", null, 1);
		// Despite the "Object" in their names, these two fields hold UIScrollList components.
		s.scrollListStatisticsObject = Add<UIScrollList>("ScrollListStatistics");
		s.scrollListAchievementsObject = Add<UIScrollList>("ScrollListAchievements");
		s.listItemTitlePrefab = ListItem("ListItemTitle", "LabelTitle");
		// The title and subtitle prefabs have the same single LabelTitle child; only their names
		// differ.
		s.listItemSubTitlePrefab = ListItem("ListItemSubTitle", "LabelTitle");
		s.listItemStatisticPrefab = ListItem("ListItemStatistic", "LabelIndex", "LabelName", "LabelDescription", "LabelValue");
		s.listItemAchievementPrefab = ListItem("ListItemAchievement", "LabelIndex", "LabelName", "LabelDescription", "LabelValue");
		// Only the achievement prefab gets an Icon control, a button with no label.
		Control<UIButton>("Icon", s.listItemAchievementPrefab, null);
	}

	public static void Help()
	{
		Add<UISceneHelp>("Code").backButton = Button("ButtonBack", null, "BACK");
		UIScrollList list = Add<UIScrollList>("ScrollListHelp");
		// GameUIHelpScene sits on the same object as the list it is given.
		list.gameObject.AddComponent<GameUIHelpScene>().scrollListObject = list;
		// The help text is a child of the scroll list object.
		Label("LabelHelp", list.gameObject, "Tap to rev at the start, steer with the arrows or tilt, grab nitro, avoid mud.");
	}

	public static void Credits()
	{
		Add<UISceneCredits>("Code").backButton = Button("ButtonBack", null, "BACK");
		Label("LabelCredits", null, "Made by a small team of motocross fans.");
	}

	public static void Settings()
	{
		Add<UISceneSettings>("Code").backButton = Button("ButtonBack", null, "BACK");
	}
}
