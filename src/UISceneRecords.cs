/*
 * Builds and runs a records screen that shows the player's statistics and achievements in one
 * scrolling list, with two tab buttons that scroll it to each section. Start calls InitScene,
 * which records a scroll target for each section in positions, hooks the button taps, then fills
 * the list: LoadDataStatistics clears it and appends the statistics rows, and LoadDataAchievements
 * appends the achievement rows after them. Each loader first gathers flat records, inserting
 * header records before certain codes, and then creates one list item per record from a prefab.
 * Update reads the scroll position each frame and sets currentItemSelected to the section it is
 * in. The gesture handlers are subscribed in OnEnable and removed in OnDisable; only the swipe
 * handler does any work.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UISceneRecords : UIScene {
  /// <summary>
  /// Both loaders create their items in this list, so statistics and achievements share it; Update,
  /// EaseByPosition and LoadDataStatistics's ClearList also act on it.
  /// </summary>
  public UIScrollList scrollListStatisticsObject;
  public UIScrollList scrollListAchievementsObject;
  /// <summary>
  /// Prefabs for the rows: a section title, a sub-header for grouped records, a statistic row and
  /// an achievement row. The row loops fill child SpriteText components looked up by name.
  /// </summary>
  public GameObject listItemTitlePrefab;
  public GameObject listItemSubTitlePrefab;
  public GameObject listItemStatisticPrefab;
  public GameObject listItemAchievementPrefab;
  
	public GameObject scrollAreaObject;
  public GameObject scrollObject;
	public GameObject statisticsObject;
	public GameObject achievementObject;
	/// <summary>
	/// Scroll targets filled by InitScene: the statistics entry is added first, then the
	/// achievements entry, each only if its object reports ready. EaseByPosition reads the y of an
	/// entry, and Update compares against positions[1].y, so both section tabs expect two entries.
	/// </summary>
	public List<Vector3> positions = new List<Vector3>();

  public UIButton buttonGameCenterAchievements;
  public UIButton buttonGameCenterLeaderboards;
  public UIButton buttonStatistics;
  public UIButton buttonAchievements;

	public SpriteText textGameCenterAchievements;
	public SpriteText textGameCenterLeaderboards;

  public SpriteText labelStatistics;
	public SpriteText labelAchievements;
	public Color colorSelected;
	public Color colorNormal;

	/// <summary>
	/// Starts at ACHIEVEMENTS. Update copies currentItemSelected into it whenever the two differ,
	/// so it holds the section seen on the previous frame.
	/// </summary>
	private UISceneRecordsSelected lastItemSelected = UISceneRecordsSelected.ACHIEVEMENTS;
	private int selectedIndex;
	/// <summary>
	/// Set by the tab handlers on a tap and overwritten by Update on each frame that passes its
	/// check.
	/// </summary>
	private UISceneRecordsSelected currentItemSelected;

	public UISceneRecords() {
		
	}

	public override void Awake() {
		base.Awake();
	}
	
	public void Start() {
		InitScene();
	}

	/// <summary>
	/// Derives the current section from the scroll offset. Example with the achievements target y
	/// of 0.3355: a ScrollPosition of 0.4 selects ACHIEVEMENTS and 0.2 selects STATISTICS. Nothing
	/// runs until positions holds at least two entries.
	/// </summary>
	private void Update() {
		if (scrollListAchievementsObject && positions.Count > 1) {
			if (scrollListStatisticsObject.ScrollPosition >= positions[1].y) {
				currentItemSelected = UISceneRecordsSelected.ACHIEVEMENTS;
			} else {
				currentItemSelected = UISceneRecordsSelected.STATISTICS;
			}
			// Only records the change; nothing else reacts to it in this class.
			if (currentItemSelected != lastItemSelected) {
				lastItemSelected = currentItemSelected;
			}
		}
}

/// <summary>
/// The steps run in order: scroll targets first, then input, then list contents. Each call appends
/// to positions without clearing it, so a second call would add more entries after the first two.
/// </summary>
public override void InitScene() {
  base.InitScene();
  
  // The statistics entry keeps y = 0, so EaseByPosition(0) scrolls the list to its top. If this
  // check fails, the achievements entry becomes index 0 instead.
  if (statisticsObject.IsReady()) {
    positions.Add(new Vector3(statisticsObject.transform.position.x, 0, 0));
  }
  
  if (achievementObject.IsReady()) {
    // This y is the scroll value used both by EaseByPosition(1) and by the section threshold in
    // Update.
    positions.Add(new Vector3(achievementObject.transform.position.x, 0.3355f, 0));
  }

  InitEvents();
  LoadData();
}

/// <summary>
/// Each tap handler checks for a TAP event, plays the same UI sound, then acts. Other pointer
/// events reach the delegate and are ignored.
/// </summary>
public void InitEvents() {
  if (buttonStatistics != null) {
    buttonStatistics.SetInputDelegate(delegate(ref POINTER_INFO info) {
      if (info.evt == POINTER_INFO.INPUT_EVENT.TAP) {
        GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
        ShowStatistics();
      }
    });
  }
  
  if (buttonAchievements != null) {
    buttonAchievements.SetInputDelegate(delegate(ref POINTER_INFO info) {
      if (info.evt == POINTER_INFO.INPUT_EVENT.TAP) {
        GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
        ShowAchievements();
      }
    });
  }

  // backButton is not declared here, so it comes from UIScene. A tap on it calls LoadSceneMain.
  if (backButton != null) {
    backButton.SetInputDelegate(delegate(ref POINTER_INFO info) {
      if (info.evt == POINTER_INFO.INPUT_EVENT.TAP) {
        GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
        LoadSceneMain();
      }
    });
  }

	// When the leaderboards button exists, both game-center buttons and their labels are
	// deactivated. Only the two labels are null-checked inside this block.
	if (buttonGameCenterLeaderboards != null) {
		if (textGameCenterLeaderboards != null) {
			textGameCenterLeaderboards.gameObject.SetActiveRecursively(false);
		}
		buttonGameCenterLeaderboards.gameObject.SetActiveRecursively(false);

		if (textGameCenterAchievements != null) {
			textGameCenterAchievements.gameObject.SetActiveRecursively(false);
		}
		buttonGameCenterAchievements.gameObject.SetActiveRecursively(false);
	}
}

/// <summary>
/// Scrolls the shared list to the y stored at positions[index]. It throws if index is past the
/// number of entries InitScene added.
/// </summary>
public void EaseByPosition(int index) {
	scrollListStatisticsObject.ScrollListTo(positions[index].y);
}

/// <summary>
/// Scrolls to the first target and cross-fades the two tab labels over 0.5 seconds: statistics
/// takes colorSelected and achievements takes colorNormal. Update may replace the selection set
/// here on a later frame, based on the scroll position.
/// </summary>
public void ShowStatistics() {
	EaseByPosition(0);

	if (labelStatistics != null) {
		labelStatistics.gameObject.ColorTo(colorSelected, 0.5f);
	}
	
	if (labelAchievements != null) {
		labelAchievements.gameObject.ColorTo(colorNormal, 0.5f);
	}

	currentItemSelected = UISceneRecordsSelected.STATISTICS;
}

/// <summary>
/// Mirror of ShowStatistics. It scrolls to positions[1] and swaps which label gets colorSelected.
/// </summary>
public void ShowAchievements() {
	EaseByPosition(1);

	if (labelStatistics != null) {
		labelStatistics.gameObject.ColorTo(colorNormal, 0.5f);
	}	

	if (labelAchievements != null) {
		labelAchievements.gameObject.ColorTo(colorSelected, 0.5f);
	}
	
	currentItemSelected = UISceneRecordsSelected.ACHIEVEMENTS;
}

#region INPUT

/// <summary>
/// Subscribes every gesture handler below. Each += here is matched by a -= in OnDisable, so any
/// handler added to one list must be added to the other, or it keeps receiving events while the
/// scene is disabled.
/// </summary>
void OnEnable() {
  FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
  FingerGestures.OnFingerStationaryBegin += FingerGestures_OnFingerStationaryBegin;
  FingerGestures.OnFingerStationary += FingerGestures_OnFingerStationary;
  FingerGestures.OnFingerStationaryEnd += FingerGestures_OnFingerStationaryEnd;
  FingerGestures.OnFingerMoveBegin += FingerGestures_OnFingerMoveBegin;
  FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
  FingerGestures.OnFingerMoveEnd += FingerGestures_OnFingerMoveEnd;
  FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
  FingerGestures.OnFingerLongPress += FingerGestures_OnFingerLongPress;
  FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
  FingerGestures.OnFingerSwipe += FingerGestures_OnFingerSwipe;
  FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
  FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
  FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
  FingerGestures.OnLongPress += FingerGestures_OnLongPress;
  FingerGestures.OnTap += FingerGestures_OnTap;
  FingerGestures.OnSwipe += FingerGestures_OnSwipe;
  FingerGestures.OnDragBegin += FingerGestures_OnDragBegin;
  FingerGestures.OnDragMove += FingerGestures_OnDragMove;
  FingerGestures.OnDragEnd += FingerGestures_OnDragEnd;
  FingerGestures.OnPinchBegin += FingerGestures_OnPinchBegin;
  FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
  FingerGestures.OnPinchEnd += FingerGestures_OnPinchEnd;
  FingerGestures.OnRotationBegin += FingerGestures_OnRotationBegin;
  FingerGestures.OnRotationMove += FingerGestures_OnRotationMove;
  FingerGestures.OnRotationEnd += FingerGestures_OnRotationEnd;
  FingerGestures.OnTwoFingerLongPress += FingerGestures_OnTwoFingerLongPress;
  FingerGestures.OnTwoFingerTap += FingerGestures_OnTwoFingerTap;
  FingerGestures.OnTwoFingerSwipe += FingerGestures_OnTwoFingerSwipe;
  FingerGestures.OnTwoFingerDragBegin += FingerGestures_OnTwoFingerDragBegin;
  FingerGestures.OnTwoFingerDragMove += FingerGestures_OnTwoFingerDragMove;
  FingerGestures.OnTwoFingerDragEnd += FingerGestures_OnTwoFingerDragEnd;
}

/// <summary>
/// Removes exactly the set added in OnEnable, in the same order.
/// </summary>
void OnDisable() {
  FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
  FingerGestures.OnFingerStationaryBegin -= FingerGestures_OnFingerStationaryBegin;
  FingerGestures.OnFingerStationary -= FingerGestures_OnFingerStationary;
  FingerGestures.OnFingerStationaryEnd -= FingerGestures_OnFingerStationaryEnd;
  FingerGestures.OnFingerMoveBegin -= FingerGestures_OnFingerMoveBegin;
  FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
  FingerGestures.OnFingerMoveEnd -= FingerGestures_OnFingerMoveEnd;
  FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
  FingerGestures.OnFingerLongPress -= FingerGestures_OnFingerLongPress;
  FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
  FingerGestures.OnFingerSwipe -= FingerGestures_OnFingerSwipe;
  FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
  FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
  FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
  FingerGestures.OnLongPress -= FingerGestures_OnLongPress;
  FingerGestures.OnTap -= FingerGestures_OnTap;
  FingerGestures.OnSwipe -= FingerGestures_OnSwipe;
  FingerGestures.OnDragBegin -= FingerGestures_OnDragBegin;
  FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
  FingerGestures.OnDragEnd -= FingerGestures_OnDragEnd;
  FingerGestures.OnPinchBegin -= FingerGestures_OnPinchBegin;
  FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
  FingerGestures.OnPinchEnd -= FingerGestures_OnPinchEnd;
  FingerGestures.OnRotationBegin -= FingerGestures_OnRotationBegin;
  FingerGestures.OnRotationMove -= FingerGestures_OnRotationMove;
  FingerGestures.OnRotationEnd -= FingerGestures_OnRotationEnd;
  FingerGestures.OnTwoFingerLongPress -= FingerGestures_OnTwoFingerLongPress;
  FingerGestures.OnTwoFingerTap -= FingerGestures_OnTwoFingerTap;
  FingerGestures.OnTwoFingerSwipe -= FingerGestures_OnTwoFingerSwipe;
  FingerGestures.OnTwoFingerDragBegin -= FingerGestures_OnTwoFingerDragBegin;
  FingerGestures.OnTwoFingerDragMove -= FingerGestures_OnTwoFingerDragMove;
  FingerGestures.OnTwoFingerDragEnd -= FingerGestures_OnTwoFingerDragEnd;
}

void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos) {
}

void FingerGestures_OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos) {
}

void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos) {
}

void FingerGestures_OnFingerMoveEnd(int fingerIndex, Vector2 fingerPos) {
}

void FingerGestures_OnFingerStationaryBegin(int fingerIndex, Vector2 fingerPos) {
}

void FingerGestures_OnFingerStationary(int fingerIndex, Vector2 fingerPos, float elapsedTime) {
}

void FingerGestures_OnFingerStationaryEnd(int fingerIndex, Vector2 fingerPos, float elapsedTime) {
}

void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
}

void FingerGestures_OnFingerLongPress(int fingerIndex, Vector2 fingerPos) {
}

void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount) {
}

/// <summary>
/// The only gesture handler with a body. It logs up and down swipes, and other directions do
/// nothing.
/// </summary>
void FingerGestures_OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity) {
  if (direction == FingerGestures.SwipeDirection.Up) {
    LogUtil.Log("Swipe.Up");
  }
  else if (direction == FingerGestures.SwipeDirection.Down) {
    LogUtil.Log("Swipe.Down");
  }
}

void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos) {
}

void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta) {
}

void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos) {
}

void FingerGestures_OnLongPress(Vector2 fingerPos) {
}

void FingerGestures_OnTap(Vector2 fingerPos, int tapCount) {
}

void FingerGestures_OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity) {
}

void FingerGestures_OnDragBegin(Vector2 fingerPos, Vector2 startPos) {
}

void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta) {
}

void FingerGestures_OnDragEnd(Vector2 fingerPos) {
}

void FingerGestures_OnPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2) {
}

void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta) {
}

void FingerGestures_OnPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2) {
}

void FingerGestures_OnRotationBegin(Vector2 fingerPos1, Vector2 fingerPos2) {
}

void FingerGestures_OnRotationMove(Vector2 fingerPos1, Vector2 fingerPos2, float rotationAngleDelta) {
}

void FingerGestures_OnRotationEnd(Vector2 fingerPos1, Vector2 fingerPos2, float totalRotationAngle) {
}

// two-finger gestures

void FingerGestures_OnTwoFingerLongPress(Vector2 fingerPos) {
}

void FingerGestures_OnTwoFingerTap(Vector2 fingerPos, int tapCount) {
}

void FingerGestures_OnTwoFingerSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity) {
}

void FingerGestures_OnTwoFingerDragBegin(Vector2 fingerPos, Vector2 startPos) {
}

void FingerGestures_OnTwoFingerDragMove(Vector2 fingerPos, Vector2 delta) {
}

void FingerGestures_OnTwoFingerDragEnd(Vector2 fingerPos) {
}

#endregion

  #region Load/Set data

  /// <summary>
  /// Order matters: LoadDataStatistics clears the list, and LoadDataAchievements appends without
  /// clearing. Reversing the two calls would wipe the achievement rows.
  /// </summary>
  private void LoadData() {
  	LoadDataStatistics();
  	
  	LoadDataAchievements();
  }
  
  /// <summary>
  /// Builds the statistics section in two passes. The first pass turns each GameStatistic into one
  /// or more DisplayRecords, with some codes adding header records and derived rows. The second
  /// pass creates one list item for each record.
  /// </summary>
  private void LoadDataStatistics() {
  	scrollListStatisticsObject.ClearList(true);
  	// Display numbers are taken from this counter for every record, headers included. Header rows
  	// never show their number, so the visible numbers on ordinary rows skip the values the headers
  	// used.
  	int recordIndex = 1;
    IUIListObject titleItem = scrollListStatisticsObject.CreateItem(listItemTitlePrefab);
    SpriteText[] labelsTitle = titleItem.gameObject.GetComponentsInChildren<SpriteText>();
    // Every SpriteText under the title item gets the same text, whatever its name.
    foreach (SpriteText txt in labelsTitle) {
      txt.Text = "Statistics";
    }

  	List<DisplayRecord> records = new List<DisplayRecord>();
  	
  	List<GameStatistic> gameStatistics = GameStatistics.Instance.GetAll();
  
    foreach (GameStatistic statistic in gameStatistics) {
      double statisticValue = GameProfiles.Current.GetStatisticValue(statistic.code);
    
      // The raw value is formatted by statistic type. For example, 12345 as "int" gives group
      // separators with no decimals, and 3.14159 as "float" or "decimal" gives "3.14". A type not
      // listed keeps the "0" default.
      string displayValue = "0";
      if (statistic.type == "int") { displayValue = statisticValue.ToString("n0"); } 
      else if (statistic.type == "time") { displayValue = FormatUtil.GetFormattedTimeHoursMinutesSecondsMs(statisticValue); }
      else if (statistic.type == "float") { displayValue = statisticValue.ToString("f2"); }
      else if (statistic.type == "decimal") { displayValue = statisticValue.ToString("f2"); }
    
      // The record takes its number before any branch below runs. In the grouped branches the
      // header is numbered after it, so if this item gets 5, the header gets 6 and is listed
      // before it.
      DisplayRecord item = new DisplayRecord(recordIndex++.ToString(), FormatUtil.GetStringTrimmedExact(statistic.display_name, 40), statistic.description, displayValue);
      
      // The losses row is replaced with played minus wins. For example, 12 played and 3 won gives
      // "9", then a percentage row of 3/12*100 = "25.00%". When both counts are 0, the percentage
      // is "0%".
      if (statistic.code == GameStatistics.STAT_TOTAL_LOSSES) {
        double total_won = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_TOTAL_WINS);
        double total_played = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_TOTAL_TIMES_PLAYED);
        string winLossPercentageString = ((total_won > 0 || total_played > 0) ? (((total_won / total_played) * 100).ToString("f2") + "%") : "0%");
  
        item.valueString = (total_played - total_won).ToString();
        records.Add(item);              
        
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          "Win/Loss Percentage", 
          "Win/Loss percentage for all race events.", 
          winLossPercentageString));
      } else if (statistic.code == GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON) {
        double total_won = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON);
        double total_played = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_TOTAL_CAREER_EVENTS_PLAYED);
        string winPercentageString = ((total_won > 0 || total_played > 0) ? (((total_won / total_played) * 100).ToString("f2") + "%") : "0%");
        
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          "Statistics - Series Races", 
          true));
        
        records.Add(item);              
        
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          statistic.display_name.Replace("Won", "Lost"), 
          statistic.description.Replace("won", "lost"), 
          (total_played - total_won).ToString("n0")));
        
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          "Win/Loss Percentage", 
          "Win percentage for all series race events.", 
          winPercentageString));
      } else if (statistic.code == GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON_AMATEUR) {
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          "Statistics - Series Races - Amateur", 
          true));
        
        double won = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON_AMATEUR);
        double played = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_TOTAL_CAREER_EVENTS_PLAYED_AMATEUR);
        // The same guard as above: 0 won of 0 played shows "0%", while 2 won of 8 played shows
        // "25.00%".
        string wonPercentageString = ((won > 0 || played > 0) ? (((won / played) * 100).ToString("f2") + "%") : "0%");
  
        records.Add(item); 
        
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          statistic.display_name.Replace("Won", "Lost"), 
          statistic.description.Replace("won", "lost"), 
          (played - won).ToString("n0")));
        
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          "Win/Loss Percentage n00b", 
          "Win percentage for all n00b Series race events.", 
          wonPercentageString));
      } else if (statistic.code == GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON_SEMI) {
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          "Statistics - Series Races - Semi-Pro", 
          true));
        
        double won = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON_SEMI);
        double played = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_TOTAL_CAREER_EVENTS_PLAYED_SEMI);
        string wonPercentageString = ((won > 0 || played > 0) ? (((won / played) * 100).ToString("f2") + "%") : "0%");
      
        records.Add(item);              
        
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          statistic.display_name.Replace("Won", "Lost"), 
          statistic.description.Replace("won", "lost"), 
          (played - won).ToString("n0")));
        
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          "Win/Loss Percentage Semi-Pro",
          "Win percentage for all Semi-Pro Series race events.", 
          wonPercentageString));
      } else if (statistic.code == GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON_PRO) {
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          "Statistics - Series Races - Pro", 
          true));
        
        double won = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON_PRO);
        double played = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_TOTAL_CAREER_EVENTS_PLAYED_PRO);
        string wonPercentageString = ((won > 0 || played > 0) ? (((won / played) * 100).ToString("f2") + "%") : "0%");
  
        records.Add(item);              
        
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          statistic.display_name.Replace("Won", "Lost"), 
          statistic.description.Replace("won", "lost"), 
          (played - won).ToString("n0")));
        
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          "Win/Loss Percentage Pro",
          "Win percentage for all Pro Series race events.", 
          wonPercentageString));
      } else if (statistic.code == GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON_STAR) {
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          "Statistics - Series Races - Supa Star", 
          true));
        
        double won = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON_STAR);
        double played = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_TOTAL_CAREER_EVENTS_PLAYED_STAR);
        string wonPercentageString = ((won > 0 || played > 0) ? (((won / played) * 100).ToString("f2") + "%") : "0%");
      
        records.Add(item);              
        
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          statistic.display_name.Replace("Won", "Lost"), 
          statistic.description.Replace("won", "lost"), 
          (played - won).ToString("n0")));
        
        records.Add(new DisplayRecord(
          recordIndex++.ToString(), 
          "Win/Loss Percentage Supa Star",
          "Win percentage for all Supa Star Series race events.", 
          wonPercentageString));
      } else if (statistic.code == GameStatistics.STAT_FASTEST_LAP ||
          statistic.code == GameStatistics.STAT_FASTEST_RACE) {
        if (statistic.code == GameStatistics.STAT_FASTEST_LAP) {
          records.Add(new DisplayRecord(
            recordIndex++.ToString(), 
            "Statistics - Fastest Laps", 
            true));
        } else if (statistic.code == GameStatistics.STAT_FASTEST_RACE) {
          records.Add(new DisplayRecord(
            recordIndex++.ToString(), 
            "Statistics - Fastest Races", 
            true));
        }
      
        foreach (GameLevel level in GameLevels.Instance.items) {
          // The ENV_ALL level is skipped. Each other level's value is read from a key that joins
          // the statistic and level codes, so code "X" with level "Y" reads "X-Y".
          if (level.code != GameLevels.ENV_ALL) {
            string fastestKeyName = statistic.code + "-" + level.code;
            string fastestDisplayName = statistic.display_name + " - " + level.display_name;
          
            string fastestDescription = statistic.description + " ( " + level.display_name + " )";
            string fastestTime = FormatUtil.GetFormattedTimeHoursMinutesSecondsMs(GameProfiles.Current.GetStatisticValue(fastestKeyName)); 
  
            records.Add(new DisplayRecord(
              recordIndex++.ToString(), 
              FormatUtil.GetStringTrimmedExact(fastestDisplayName, 40), 
              fastestDescription, 
              fastestTime));
          } 
        }
      } else {
        records.Add(item);            
      }
    }
    
    // Counts only non-header rows, so item.Index is 0, 1, 2 ... across statistic rows, independent
    // of the displayed number.
    int index = 0;
    foreach (DisplayRecord record in records) {
      // Headers use the sub-title prefab and put their name into every SpriteText. Other records
      // fill only the children named LabelIndex, LabelName, LabelDescription and LabelValue, and
      // leave other labels as the prefab set them.
      if (record.isHeader) {
        IUIListObject item = scrollListStatisticsObject.CreateItem(listItemSubTitlePrefab);
        SpriteText[] labels = item.gameObject.GetComponentsInChildren<SpriteText>();
        foreach (SpriteText txt in labels) {
          txt.Text = record.nameString;
        }
      } else {
        IUIListObject item = scrollListStatisticsObject.CreateItem(listItemStatisticPrefab);
        item.Data = new Dictionary<string, object>();
        item.Index = index++;  
  
        SpriteText[] labels = item.gameObject.GetComponentsInChildren<SpriteText>();
        foreach (SpriteText txt in labels) {
          if (txt.name == "LabelIndex") {
            txt.Text = record.indexString;
          } else if (txt.name == "LabelName") {
            txt.Text = record.nameString;
          } else if (txt.name == "LabelDescription") {
            // The description is passed through GetStringTrimmedWithBreaks with a width of 50,
            // while names were trimmed to 40 when the records were built.
            txt.Text = FormatUtil.GetStringTrimmedWithBreaks(record.descriptionString, 50);
          } else if (txt.name == "LabelValue") {
            txt.Text = record.valueString;
          } 
        }
      }
    }
  }
  
  /// <summary>
  /// Appends the achievements section to the same list the statistics were added to, without
  /// clearing it first. This method therefore has to run after LoadDataStatistics, and the scroll
  /// target at positions[1] refers to where these rows sit.
  /// </summary>
  private void LoadDataAchievements() {
    IUIListObject titleItem = scrollListStatisticsObject.CreateItem(listItemTitlePrefab);
    SpriteText[] labelsTitle = titleItem.gameObject.GetComponentsInChildren<SpriteText>();
    foreach (SpriteText txt in labelsTitle) {
      txt.Text = "Achievements";
    }
    
  	int recordIndex = 1;
  
  	List<DisplayRecordAchievement> records = new List<DisplayRecordAchievement>();
  	
  	List<GameAchievement> gameAchievements = GameAchievements.Instance.GetAll();
  
    foreach (GameAchievement achievement in gameAchievements) {
      // Completion comes from player progress. A completed achievement shows its points, and an
      // incomplete one shows "0".
      bool completedState = GamePlayerProgress.Instance.GetAchievement(achievement.code);
    
      string displayValue = "0";
      if (completedState) { displayValue = achievement.points.ToString(); }
    
      // As in the statistics pass, this item is numbered before any header added ahead of it, so
      // the header takes the next number and the item's shown number comes first.
      DisplayRecordAchievement item = new DisplayRecordAchievement(recordIndex++.ToString(), FormatUtil.GetStringTrimmedExact(achievement.display_name, 40), achievement.description, displayValue, completedState);
      
      // The listed codes start a group, so a header record is inserted before them. The
      // achievement item is then added in every case, so each achievement appears exactly once.
      if (achievement.code == GameAchievements.ACHIEVE_WIN) {
        records.Add(new DisplayRecordAchievement(
          recordIndex++.ToString(), 
          "Achievements - Wins/Losses", 
          true));
      } else if (achievement.code == GameAchievements.ACHIEVE_PASS_0) {
        records.Add(new DisplayRecordAchievement(
          recordIndex++.ToString(), 
          "Achievements - Passing", 
          true));
      } else if (achievement.code == GameAchievements.ACHIEVE_LEAD_LAP_0) {
        records.Add(new DisplayRecordAchievement(
          recordIndex++.ToString(), 
          "Achievements - Laps", 
          true));
      } else if (achievement.code == GameAchievements.ACHIEVE_MILES_1) {
        records.Add(new DisplayRecordAchievement(
          recordIndex++.ToString(), 
          "Achievements - Miles Driven", 
          true));
      } else if (achievement.code == GameAchievements.ACHIEVE_BOOST) {
        records.Add(new DisplayRecordAchievement(
          recordIndex++.ToString(), 
          "Achievements - Boosts", 
          true));
      } else if (achievement.code == GameAchievements.ACHIEVE_MUD_0) {
        records.Add(new DisplayRecordAchievement(
          recordIndex++.ToString(), 
          "Achievements - Mud Puddles", 
          true));
      } else if (achievement.code == GameAchievements.ACHIEVE_UI_HELP) {
        records.Add(new DisplayRecordAchievement(
          recordIndex++.ToString(), 
          "Achievements - Game Menus", 
          true));
      } else if (achievement.code == GameAchievements.ACHIEVE_HITS_0) {
        records.Add(new DisplayRecordAchievement(
          recordIndex++.ToString(), 
          "Achievements - Riding/Technical", 
          true));
      } 
      
      records.Add(item);            
    }
    
    // index counts only achievement rows, which gives them item.Index values starting at 0. These
    // are separate from the Index values given to the statistic rows.
    int index = 0;
    foreach (DisplayRecordAchievement record in records) {
      if (record.isHeader) {
        IUIListObject item = scrollListStatisticsObject.CreateItem(listItemSubTitlePrefab);
        SpriteText[] labels = item.gameObject.GetComponentsInChildren<SpriteText>();
        foreach (SpriteText txt in labels) {
          txt.Text = record.nameString;
        }
      } else {
        IUIListObject item = scrollListStatisticsObject.CreateItem(listItemAchievementPrefab);
        item.Data = new Dictionary<string, object>();
        item.Index = index++;  
  
        SpriteText[] labels = item.gameObject.GetComponentsInChildren<SpriteText>();
        foreach (SpriteText txt in labels) {
          if (txt.name == "LabelIndex") {
            txt.Text = record.indexString;
          } else if (txt.name == "LabelName") {
            txt.Text = record.nameString;
          } else if (txt.name == "LabelDescription") {
            txt.Text = FormatUtil.GetStringTrimmedWithBreaks(record.descriptionString, 50);
          } else if (txt.name == "LabelValue") {
            // The value is shown as " +points" for a completed achievement and " +0" otherwise.
            txt.Text = " +" + record.valueString;
          } 
        }
        
        UIButton[] buttons = item.gameObject.GetComponentsInChildren<UIButton>();
        foreach (UIButton btn in buttons) {
          // Only the child button named Icon is changed. It fades to full opacity when the
          // achievement is complete and to 0.1 when it is not, over 0.5 seconds.
          if (btn.name == "Icon") {
            if (record.completedState == true) {
              Tweens.Instance.FadeToObject(btn.gameObject, 1f, 0.5f);
            } else {
              Tweens.Instance.FadeToObject(btn.gameObject, 0.1f, 0.5f);
            }
          }
        }
      }
    }
  }
  
  #endregion
}
