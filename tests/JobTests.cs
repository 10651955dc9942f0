// One test a job of the game, each run from the start as play runs it.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class JobTests
{
	/// <summary>
	/// Looks up a records row by its title: the first scene object named LabelName whose text
	/// matches, then a direct child named LabelValue under the same parent, whose text is returned;
	/// null when no title matches.
	/// </summary>
	static string Value(string name)
	{
		foreach (GameObject go in PlayerLoop.SceneObjects())
			if (go.name == "LabelName" && go.GetComponent<SpriteText>().Text == name)
				return go.transform.parent.Find("LabelValue").GetComponent<SpriteText>().Text;
		return null;
	}

	[Fact]
	public void StartShowsTheStartScreenThenSplashThenMainMenu()
	{
		// With the argument 0 the run is expected to stop on StartPage with the game ready, so the
		// click below is what moves it on.
		Play.Start(0);
		Assert.Equal("StartPage", PlayerLoop.CurrentScene);
		Assert.True(GameGlobal.isReady);
		// A click and 15 frames reach the splash, whose log must show the logo music starting; 200
		// more frames let it hand over to the main menu.
		string log = Play.Run("click", "frames 15");
		Assert.Equal("UISceneSplash", PlayerLoop.CurrentScene);
		Assert.Contains("play audio_loop_logo_music", log);
		Play.Run("frames 200");
		Assert.Equal("UISceneMain", PlayerLoop.CurrentScene);
	}

	[Fact]
	public void MainMenuButtonsOpenTheirScenesAndAreDisabledUnderAnAlert()
	{
		// Each main-menu button paired with the scene it should open; three different buttons lead
		// to race select, and ButtonLegacy goes back to StartPage.
		var targets = new Dictionary<string, string> {
			{ "ButtonTrophy", "UISceneRecords" }, { "ButtonProfile", "UISceneProfile" }, { "ButtonInfo", "UISceneInfo" },
			{ "ButtonOptions", "UISceneOptions" }, { "ButtonRace", "UISceneRaceSelect" }, { "ButtonContinue", "UISceneRaceSelect" },
			{ "ButtonLogo", "UISceneRaceSelect" }, { "ButtonLegacy", "StartPage" } };
		Play.Start();
		foreach (var pair in targets)
		{
			// The main menu is reloaded for every button, so each tap starts from it whatever
			// scene the previous button opened; 5 frames settle it before the tap and 15 let the
			// target load.
			Play.Run("load UISceneMain", "frames 5", "tap " + pair.Key, "frames 15");
			Assert.Equal(pair.Value, PlayerLoop.CurrentScene);
		}
		Play.Run("load UISceneMain", "frames 5");
		// With the clear-data alert up, a tap on a menu button must be reported as disabled
		// instead of opening a scene.
		AlertDialog.Instance.ShowAlertClearData();
		Play.Run("frames 1");
		Assert.Equal("control disabled", Play.Run("tap ButtonTrophy").Trim());
	}

	[Fact]
	public void InfoSectionsEarnAchievementsAndOpenTheWebAndMail()
	{
		Play.Start();
		Play.Run("tap ButtonInfo", "frames 15");
		// Opening the info page earns the help achievement at once; the credits one needs two
		// upward swipes and 100 frames, after which the achievement label shows its title.
		Assert.True(Play.Saved.GetAchievementValue(GameAchievements.ACHIEVE_UI_HELP));
		Assert.False(Play.Saved.GetAchievementValue(GameAchievements.ACHIEVE_UI_CREDITS));
		Play.Run("swipe up", "swipe up", "frames 100");
		Assert.True(Play.Saved.GetAchievementValue(GameAchievements.ACHIEVE_UI_CREDITS));
		Assert.Equal("Roll Credits", Play.Text("LabelAchievement"));
		// Swiping down and dragging should highlight the options section button in yellow and
		// leave the scroll area 34 units above the options section, within three decimals.
		Play.Run("swipe down", "drag 5", "frames 20");
		Assert.Equal(Color.yellow, Play.Find("ButtonOptions").GetComponentInChildren<SpriteText>().color);
		Assert.Equal(Play.Find("Options").transform.position.y + 34f, Play.Find("ScrollArea").transform.position.y, 3);
		// The website and mail buttons are checked through the device line each tap writes to the
		// log.
		Assert.Contains("[device] open URL http://supasupagames.example", Play.Run("tap ButtonWebsite"));
		Assert.Contains("[device] open URL mailto:info@supasupagames.example?subject=Contacting", Play.Run("tap ButtonEmailFooter"));
		Play.Run("tap ButtonBack", "frames 15");
		Assert.Equal("UISceneMain", PlayerLoop.CurrentScene);
	}

	[Fact]
	public void OptionsAreSavedAndSetVolumesAndTilt()
	{
		Play.Start();
		// Sliders and the tilt radio button are driven by name; 40 frames before give the scene
		// time to load, and 40 after give the changes time to take effect.
		Play.Run("load UISceneOptions", "frames 40", "slide SliderMusic 0.8", "slide SliderEffects 0.2", "tap RadioTilt", "frames 40");
		GameProfile saved = Play.Saved;
		// Both volumes are saved and touch control is off; the music value also reaches the
		// ambience source, and tilt is on in the settings.
		Assert.Equal(0.8, saved.GetAudioMusicVolume(), 3);
		Assert.Equal(0.2, saved.GetAudioEffectsVolume(), 3);
		Assert.False(saved.GetControlTouch());
		Assert.Equal(0.8f, AudioSystem.Instance.ambienceSource.volume, 3);
		Assert.True(GameSettings.Instance.TiltControlEnabled);
		// Once a race level loads, the left touch button is inactive, since touch control is off.
		Play.Run("load Level1", "frames 3");
		Assert.False(Play.Find("LeftButton").activeSelf);
	}

	[Fact]
	public void PlayerNameIsSavedAndAnEmptyOnePutsTheOldBack()
	{
		Play.Start();
		// Typing a name saves it; typing nothing leaves the field showing the previous name. The
		// info scene has the same field, and a name typed there is saved too.
		Play.Run("tap ButtonProfile", "frames 15", "type InputPlayerName Ace");
		Assert.Equal("Ace", Play.Saved.username);
		Play.Run("type InputPlayerName");
		Assert.Equal("Ace", Play.Get<UITextField>("InputPlayerName").Text);
		Play.Run("load UISceneInfo", "frames 5", "type InputPlayerName Dune");
		Assert.Equal("Dune", Play.Saved.username);
	}

	[Fact]
	public void ClearCareerDataOnlyOnYes()
	{
		Play.Start();
		// A recorded result gives the clear buttons something to remove.
		GameCareers.Current.SetCurrentEventResult(1);
		Play.Run("tap ButtonProfile", "frames 15", "tap ButtonClearCareerData", "frames 20");
		// The profile dialog fades its background to alpha 0.8; cancel fades it back to 0 and
		// keeps the one saved result.
		Assert.Equal(0.8f, Play.Get<SpriteText>("DialogBackground").color.a, 3);
		Play.Run("tap ButtonClearCareerDataCancel", "frames 20");
		Assert.Equal(0f, Play.Get<SpriteText>("DialogBackground").color.a);
		Assert.Single(Play.Saved.careerResults);
		// Confirm empties the saved results; no frames run between the taps and the assert, so the
		// clearing happens within them.
		Play.Run("tap ButtonClearCareerData", "tap ButtonClearCareerDataConfirm");
		Assert.Empty(Play.Saved.careerResults);

		GameCareers.Current.SetCurrentEventResult(1);
		// The info scene asks through the shared alert dialog instead: No keeps the result, and
		// Yes clears it and leaves the first event incomplete.
		Play.Run("load UISceneInfo", "frames 5", "tap ButtonClearCareerData");
		Assert.True(AlertDialog.IsActive);
		Play.Run("tap ButtonAlertNo");
		Assert.False(AlertDialog.IsActive);
		Assert.Single(Play.Saved.careerResults);
		Play.Run("tap ButtonClearCareerData", "tap ButtonAlertYes");
		Assert.Empty(Play.Saved.careerResults);
		Assert.False(GameCareers.Current.GetAllEvents()[0].completed);
	}

	[Fact]
	public void RecordsListSavedStatisticsAndAchievements()
	{
		Play.Start();
		// The statistics are set directly and saved, and the restart makes the records screen read
		// them back from the saved profile.
		GameProfiles.Current.SetStatisticValue(GameStatistics.STAT_TOTAL_TIMES_PLAYED, 4);
		GameProfiles.Current.SetStatisticValue(GameStatistics.STAT_TOTAL_WINS, 3);
		GameProfiles.Current.SetStatisticValue(GameStatistics.STAT_FASTEST_LAP + "-level2", 83.5);
		GamePlayerProgress.Instance.SetAchievement(GameAchievements.ACHIEVE_WIN);
		GameState.Instance.SaveProfile();
		Play.Restart();
		Play.Run("tap ButtonTrophy", "frames 30");
		// Four plays and three wins give one loss and 75.00%; the fastest lap stored under the
		// level2 key, 83.5 seconds, shows as 00:01:23.500 in a row titled with the statistic and
		// level names.
		Assert.Equal("3", Value("Races Won"));
		Assert.Equal("1", Value("Races Lost"));
		Assert.Equal("75.00%", Value("Win/Loss Percentage"));
		Assert.Equal("00:01:23.500", Value(GameStatistics.Instance.GetAll().Find(s => s.code == GameStatistics.STAT_FASTEST_LAP).display_name + " - " + GameLevels.Instance.GetLevelById("level2").display_name));
		GameAchievement win = GameAchievements.Instance.GetAll().Find(a => a.code == GameAchievements.ACHIEVE_WIN);
		// An earned achievement row shows " +" and its points; the loss achievement, never set
		// here, shows " +0".
		Assert.Equal(" +" + win.points, Value(win.display_name));
		Assert.Equal(" +0", Value(GameAchievements.Instance.GetAll().Find(a => a.code == GameAchievements.ACHIEVE_LOSS).display_name));
		Assert.NotNull(PlayerLoop.SceneObjects().Find(go => go.name == "LabelTitle" && go.GetComponent<SpriteText>().Text == "Achievements - Mud Puddles"));
		// The two section buttons scroll one shared list: achievements to about 0.3355 and
		// statistics back to 0.
		Play.Run("tap ButtonAchievements");
		Assert.Equal(0.3355f, Play.Get<UIScrollList>("ScrollListStatistics").ScrollPosition, 3);
		Play.Run("tap ButtonStatistics");
		Assert.Equal(0f, Play.Get<UIScrollList>("ScrollListStatistics").ScrollPosition);
	}

	[Fact]
	public void RaceSelectSetsSeriesAndListsTheCareer()
	{
		Play.Start();
		// Choosing the pro series sets its title and AI difficulty 80, shows series panel #3 at
		// full size and #1 at 0.7, and lists the first career event with 4th as its required
		// place.
		Play.Run("tap ButtonRace", "frames 20", "tap ButtonPro", "frames 30");
		Assert.Equal("PRO SERIES", Play.Text("LabelSeries1"));
		Assert.Equal(80, GameDatas.Current.currentAIDifficulty);
		Assert.Equal(Vector3.one, Play.Find("PanelButtonSeries(Clone)#3").transform.localScale);
		Assert.Equal(new Vector3(0.7f, 0.7f, 0.7f), Play.Find("PanelButtonSeries(Clone)#1").transform.localScale);
		GameCareerEvent first = GameCareers.Current.GetAllEvents()[0];
		Assert.Equal(first.GetDisplayName(first.environmentName, first.name), Play.Text("LabelName"));
		Assert.Equal("4th", Play.Text("LabelRequired"));
		// Event 1 is unlocked and event 5 locked, so a tap on event 5 is refused; tapping event 2
		// loads Level2 and makes the second career event current.
		Assert.False(Play.Find("IconLocked#1").activeSelf);
		Assert.True(Play.Find("IconLocked#5").activeSelf);
		Assert.Equal("control disabled", Play.Run("tap ButtonEvent#5").Trim());
		Play.Run("tap ButtonEvent#2", "frames 40");
		Assert.Equal("Level2", PlayerLoop.CurrentScene);
		Assert.Same(GameCareers.Current.GetAllEvents()[1], GameCareers.Current.GetCurrentEvent());
	}

	[Fact]
	public void RaceSetupLoadsTheLevelAndEnablesTheRace()
	{
		Play.Start();
		// The loading background shows straight after the tap; after 40 frames the level is
		// loaded, its code set, the race enabled and ready, and the background hidden.
		Play.Run("tap ButtonRace", "frames 20", "tap ButtonLevel3");
		Assert.True(Play.Find("LoadingBackground").activeSelf);
		Play.Run("frames 40");
		Assert.Equal("Level3", PlayerLoop.CurrentScene);
		Assert.Equal("level3", GameLevels.Current.code);
		Assert.True(RaceManagerScript.Instance.raceEnabled);
		Assert.True(GameLoadingObject.Instance.readyToPlay);
		Assert.False(Play.Find("LoadingBackground").activeSelf);
	}

	[Fact]
	public void RaceCountsDownStartsAndTheRidersRide()
	{
		Play.Start();
		List<int> countdown = new List<int>();
		// The countdown listener is removed before the asserts so it stops collecting after this
		// run; the counts must arrive as 3, 2, 1.
		System.Action<int> listen = n => countdown.Add(n);
		Messenger<int>.AddListener(GameMessages.EventRaceCountdown, listen);
		string log = Play.Run("tap ButtonRace", "frames 20", "tap ButtonLevel1", "frames 110");
		Messenger<int>.RemoveListener(GameMessages.EventRaceCountdown, listen);
		// The idle engine sound is checked through the log, at a fixed world point and full
		// volume.
		Assert.Contains("play vehicle_idle volume 1.00 at (54.0, 0.0, -4.0)", log);
		Assert.Equal(new[] { 3, 2, 1 }, countdown);
		Assert.True(RaceManagerScript.Instance.RaceHasStarted);
		// After 300 more frames each of the four riders must have covered over 50 units and left
		// the first path node.
		Play.Run("frames 300");
		foreach (VehicleBehaviourScript v in RaceManagerScript.Instance.VehicleScripts)
		{
			Assert.True(v.TotalDistanceTravelledWithPrevious > 50f, v.name);
			Assert.NotEqual("PathNode0", v.CurrentAIPathObject.name);
		}
		Assert.Equal(4, RaceManagerScript.Instance.VehicleScripts.Length);
	}

	[Fact]
	public void RaceFinishStoresResultsAndTheResultsScreenWorks()
	{
		Play.Start();
		// The results scene must list four riders placed 1st to 4th; the human has three lap
		// times, and the profile saves one play, three laps, the first-race achievement and one
		// try on the first career event.
		Play.RaceEvent(1);
		Assert.Equal("UISceneRaceResults", PlayerLoop.CurrentScene);
		UIScrollList list = Play.Get<UIScrollList>("ResultsList");
		Assert.Equal(4, list.Count);
		Assert.Equal(new[] { "1st", "2nd", "3rd", "4th" }, PlayerLoop.SceneObjects().FindAll(go => go.name == "LabelPosition").ConvertAll(go => go.GetComponent<SpriteText>().Text));
		GameRaceResultPlayer human = GameDatas.Current.raceResultsData.GetHumanPlayer();
		Assert.Equal(3, human.lapTimes.Count);
		GameProfile saved = Play.Saved;
		Assert.Equal(1, saved.GetStatisticValue(GameStatistics.STAT_TOTAL_TIMES_PLAYED));
		Assert.Equal(3, saved.GetStatisticValue(GameStatistics.STAT_LAPS));
		Assert.True(saved.GetAchievementValue(GameAchievements.ACHIEVE_FIRST_RACE));
		Assert.Equal(1, saved.careerResults[GameCareers.Current.GetAllEvents()[0].uuid].tries);
		string time = FormatUtil.GetFormattedTimeMinutesSecondsMs(human.totalTime);
		// The share buttons are checked through the social log; the tweet must carry the human's
		// total time in the format the test builds.
		Assert.Contains("[social] twitter: I just got a race time of " + time, Play.Run("tap ButtonTwitter"));
		Assert.Contains("[social] facebook:", Play.Run("tap ButtonFacebook"));
		// Next race opens Level2; 2400 frames are given for that race to run before Race again
		// reloads it, and another 2400 for the replay.
		Play.Run("tap ButtonNextRace", "frames 40");
		Assert.Equal("Level2", PlayerLoop.CurrentScene);
		Play.Run("frames 2400", "tap ButtonRaceAgain", "frames 40");
		Assert.Equal("Level2", PlayerLoop.CurrentScene);
		Play.Run("frames 2400");
		// In the replay a computer rider wins, at least 0.1 s ahead of the human, so the time
		// label shows the winner's time and the consecutive wins stay at 0.
		GameRaceResultPlayer winner = GameDatas.Current.raceResultsData.players[0];
		Assert.False(winner.isHuman);
		Assert.InRange(winner.totalTime, 1f, GameDatas.Current.raceResultsData.GetHumanPlayer().totalTime - 0.1f);
		Assert.Equal(FormatUtil.GetFormattedTimeMinutesSecondsMs(winner.totalTime), Play.Text("LabelTime"));
		Assert.Equal(0, Play.Saved.GetStatisticValue(GameStatistics.STAT_CONSECUTIVE_WINS));
		Play.Run("tap ButtonTrackSelect", "frames 20");
		Assert.Equal("UISceneRaceSelect", PlayerLoop.CurrentScene);
	}

	[Fact]
	public void CareerProgressCompletesASeriesUnlocksTheNextAndSurvivesARestart()
	{
		Play.Start();
		List<GameCareerEvent> events = GameCareers.Current.GetAllEvents();
		// Three easy events are recorded at second place directly, and the fourth is raced;
		// together these must complete the easy career and earn its achievement.
		for (int i = 0; i < 3; i++)
		{
			GameDatas.Instance.PrepareNextCareerEvent(events[i]);
			GameCareers.Current.SetCurrentEventResult(2);
		}
		Play.RaceEvent(4);
		Assert.True(GameCareers.Current.CheckCompletedByDifficulty(GameCareerDifficulty.EASY));
		Assert.True(Play.Saved.GetAchievementValue(GameAchievements.ACHIEVE_COMPLETE_AMATEUR_CAREER));
		Play.Restart();
		// After a restart, race select shows a second-place trophy on event 1, unlocks event 5 and
		// keeps event 9 locked.
		Play.Run("tap ButtonRace", "frames 20");
		Assert.True(Play.Find("IconTrophySecond#1").activeSelf);
		Assert.False(Play.Find("IconLocked#5").activeSelf);
		Assert.True(Play.Find("IconLocked#9").activeSelf);
	}

	[Fact]
	public void StoreShowsAProductAndBuyingAnswersUnpaid()
	{
		Play.Start();
		GameStore store = GameStore.Instance;
		// The store slides in to y 0 and shows one product; buying without payment logs an unpaid
		// failure, completes the process and moves the store to y 160.
		Play.Run("tap ButtonStore", "frames 40");
		Assert.False(store.IsHidden);
		Assert.Equal(0f, store.transform.position.y);
		Assert.Equal("Track Pack ", Play.Text("LabelTitle"));
		Assert.Equal("$0.99", Play.Text("LabelPrice"));
		Assert.Equal("Unlocks every track in the ", Play.Text("LabelText1"));
		string log = Play.Run("tap ButtonBuy", "frames 40");
		Assert.Contains("purchase failed with error: unpaid", log);
		Assert.True(store.IsStoreProcessComplete);
		Assert.Equal(160f, store.transform.position.y);
		// Reopening the store and cancelling hides it.
		Play.Run("tap ButtonStore", "frames 40", "tap ButtonCancel", "frames 40");
		Assert.True(store.IsHidden);
	}

	[Fact]
	public void IntroVideoPlaysThroughTheDevice()
	{
		Play.Start();
		// The intro video is checked through the device line naming the movie file under the data
		// path.
		Assert.Contains("[device] play movie " + Application.dataPath + "/intro.m4v", Play.Output(GameVideo.PlayKimiIntroVideo));
	}

	[Fact]
	public void UIFlowAdvancesRetreatsAndJumpsWithInputLocked()
	{
		Play.Start();
		// Advancing blocks UI input at once, so a tap before any frame runs is answered as locked;
		// two frames later the records scene is up and input is free.
		GameUIFlow.Instance.AdvanceAndLoadScene(1);
		Assert.True(UIManager.instance.blockInput);
		Assert.Equal("UI input locked", Play.Run("tap ButtonRace").Trim());
		Play.Run("frames 2");
		Assert.Equal("UISceneRecords", PlayerLoop.CurrentScene);
		Assert.False(UIManager.instance.blockInput);
		// Retreating returns to the main menu, and the jumps go by name to credits and to records.
		GameUIFlow.Instance.RetreatAndLoadScene();
		Play.Run("frames 2");
		Assert.Equal("UISceneMain", PlayerLoop.CurrentScene);
		GameUIFlow.Instance.JumpToAndLoadScene("credits");
		Play.Run("frames 2");
		Assert.Equal("UISceneCredits", PlayerLoop.CurrentScene);
		// Advancing by 0 still leaves input unblocked after two frames.
		GameUIFlow.Instance.AdvanceAndLoadScene(0);
		Play.Run("frames 2");
		Assert.False(UIManager.instance.blockInput);
		GameUIFlow.Instance.JumpToAndLoadScene("records");
		Play.Run("frames 2");
		Assert.Equal("UISceneRecords", PlayerLoop.CurrentScene);
	}

	[Fact]
	public void HelpCreditsAndSettingsGoBackToTheMainMenu()
	{
		Play.Start();
		Play.Run("load UISceneHelp", "frames 60");
		// The help list must have scrolled after 60 frames with no input; each of the three scenes
		// then returns to the main menu through its back button.
		Assert.True(Play.Get<UIScrollList>("ScrollListHelp").ScrollPosition > 0f);
		foreach (string scene in new[] { "UISceneHelp", "UISceneCredits", "UISceneSettings" })
		{
			Play.Run("load " + scene, "frames 5", "tap ButtonBack", "frames 15");
			Assert.Equal("UISceneMain", PlayerLoop.CurrentScene);
		}
	}

	[Fact]
	public void ScreenScalerBoxesTheCameraToTheAspectOf960By640()
	{
		Play.Start();
		Play.Run("load Level1", "frames 2");
		// At the 1024 by 768 screen the camera keeps full width and is letterboxed: the 960 by 640
		// aspect gives height 1024 / 1.5 / 768 ≈ 0.889, so y ≈ 0.056.
		Rect letterbox = Play.Get<Camera>("Main Camera").rect;
		Assert.Equal(1f, letterbox.width);
		Assert.Equal((1f - 1024f / 1.5f / 768f) / 2f, letterbox.y, 4);
		// A wider 1136 by 640 screen is pillarboxed instead: width 960 / 1136 ≈ 0.845 and x ≈
		// 0.077.
		Screen.width = 1136;
		Screen.height = 640;
		// The finally restores the 1024 by 768 screen even when an assert fails.
		try
		{
			Play.Run("load Level1", "frames 2");
			Rect pillarbox = Play.Get<Camera>("Main Camera").rect;
			Assert.Equal(960f / 1136f, pillarbox.width, 4);
			Assert.Equal((1f - 960f / 1136f) / 2f, pillarbox.x, 4);
		}
		finally { Screen.width = 1024; Screen.height = 768; }
	}

	[Fact]
	public void LeaderboardKeysMapStatisticsToNetworkBoards()
	{
		Play.Start();
		// With level2 loaded, fastest lap maps to a board for that level and career events won to
		// the series board; both are Game Center boards, and the mud statistic's board is not.
		Play.Run("tap ButtonRace", "frames 20", "tap ButtonLevel2", "frames 40");
		GamePlayerProgress progress = GamePlayerProgress.Instance;
		string lap = progress.FilterThirdpartyNetworkLeaderboard(GameStatistics.STAT_FASTEST_LAP);
		Assert.Equal("fastest_lap_level2", lap);
		Assert.True(progress.IsGameCenterLeaderboard(lap));
		string won = progress.FilterThirdpartyNetworkLeaderboard(GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON);
		Assert.Equal("total_series_won", won);
		Assert.True(progress.IsGameCenterLeaderboard(won));
		Assert.False(progress.IsGameCenterLeaderboard(progress.FilterThirdpartyNetworkLeaderboard(GameStatistics.STAT_MUD)));
	}
}
