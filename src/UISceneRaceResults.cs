/*
 * Shows the result of the last race. InitScene wires the handlers, recording each navigation
 * button's resting position and a label position 0.05 lower for the pressed look. It then fills
 * the scroll list with one row per player, using a separate prefab for the local player's row.
 * Update and LateUpdate pin the three navigation buttons back at their recorded positions every
 * frame, and Update disables them while an alert dialog is showing. Taps lead to race setup for
 * the same or the next career event, or to race select. The social buttons share the local
 * player's time on Facebook or Twitter.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class UISceneRaceResults : UIScene
{
	public UIScrollList resultsList;
	public GameObject listItemOpponentPlayerPrefab;
	public GameObject listItemLocalPlayerPrefab;
	public UIButton trackSelectButton;
	public UIButton raceAgainButton;
	public UIButton nextRaceButton;
	public UIButton facebookButtonObject;
	public UIButton twitterButtonObject;
	public GameObject backgroundPanel;
	public SpriteText raceResultTitleLabel1;
	public SpriteText raceResultTitleLabel2;
	public SpriteText raceResultSeriesLabel1;
	public SpriteText raceResultSeriesLabel2;
	/// <summary>
	/// Label positions at rest ("Current") and pressed ("CurrentDown"); the whole-button positions
	/// are held in the "Position" fields.
	/// </summary>
	private Vector3 trackSelectButtonCurrent;
	private Vector3 raceAgainButtonCurrent;
	private Vector3 nextRaceButtonCurrent;
	private Vector3 trackSelectButtonCurrentDown;
	private Vector3 raceAgainButtonCurrentDown;
	private Vector3 nextRaceButtonCurrentDown;
	private Vector3 trackSelectButtonPosition;
	private Vector3 raceAgainButtonPosition;
	private Vector3 nextRaceButtonPosition;

	private bool initialized = false;
	/// <summary>
	/// Formatted time of the human player, filled in by RenderResults. While it is empty, both
	/// share methods do nothing.
	/// </summary>
	public string playerTime = string.Empty;
	
	public override void Awake () {
		base.Awake();
	} 	

	public void Start () {
		InitScene();
	}
	
	public override void InitScene () {
		base.InitScene();
		InitEvents();
		initialized = true;
		RenderResults();
	}
	
	/// <summary>
	/// Runs after every Update, so button positions are pinned again after anything else moved them
	/// during the frame.
	/// </summary>
	public void LateUpdate(){
		ResetButtons();
	}
	
	public void ResetButtons(){
		// Unity object truthiness is false for both null and destroyed objects.
		if(raceAgainButton){
			raceAgainButton.transform.localPosition = raceAgainButtonPosition;
		}
		if(nextRaceButton){
			nextRaceButton.transform.localPosition = nextRaceButtonPosition;
		}
		if(trackSelectButton){
			trackSelectButton.transform.localPosition = trackSelectButtonPosition;
		}
	}
	
	public void Update(){
		ResetButtons();
		if(raceAgainButton != null){
			if(AlertDialog.IsActive){
				GUIUtil.UIButtonEnable(raceAgainButton, false);
			}else{
				GUIUtil.UIButtonEnable(raceAgainButton, true);
			}
		}
		if(nextRaceButton != null){
			if(AlertDialog.IsActive){
				GUIUtil.UIButtonEnable(nextRaceButton, false);
			}else{
				GUIUtil.UIButtonEnable(nextRaceButton, true);
			}
		}
		if(trackSelectButton != null){
			if(AlertDialog.IsActive){
				GUIUtil.UIButtonEnable(trackSelectButton, false);
			}else{
				GUIUtil.UIButtonEnable(trackSelectButton, true);
			}
		}
	}
	
	public void InitEvents(){
		if(backButton != null){
			backButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){
					LoadSceneMain();
				}
			});
		}

		if(raceAgainButton != null){
			raceAgainButtonPosition = raceAgainButton.transform.localPosition;
			if(raceAgainButton.spriteText != null){
				raceAgainButtonCurrent = raceAgainButton.spriteText.transform.localPosition;
				raceAgainButtonCurrentDown = raceAgainButton.spriteText.transform.localPosition;		
				// The pressed label sits 0.05 units lower; for example, a resting y of 0.2 gives
				// 0.15.
				raceAgainButtonCurrentDown.y -= 0.05f;
			}
			raceAgainButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){
					LoadSceneRaceSetup();
					raceAgainButton.transform.localPosition = raceAgainButtonPosition;
				}else if(info.evt == POINTER_INFO.INPUT_EVENT.PRESS){
					// Only y changes; x and z keep their current values.
					Vector3 v = raceAgainButton.spriteText.gameObject.transform.localPosition;
					v.y = raceAgainButtonCurrentDown.y;
					raceAgainButton.spriteText.gameObject.transform.localPosition = v;
				}else if(info.evt == POINTER_INFO.INPUT_EVENT.RELEASE || info.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF){
					Vector3 v = raceAgainButton.spriteText.gameObject.transform.localPosition;
					v.y = raceAgainButtonCurrent.y;
					raceAgainButton.spriteText.gameObject.transform.localPosition = v;
					raceAgainButton.transform.localPosition = raceAgainButtonPosition;
				}
			});
		}
		
		if(nextRaceButton != null){
			nextRaceButtonPosition = nextRaceButton.transform.localPosition;
			if(nextRaceButton.spriteText != null){
				nextRaceButtonCurrent = nextRaceButton.spriteText.transform.localPosition;
				nextRaceButtonCurrentDown = nextRaceButton.spriteText.transform.localPosition;		
				nextRaceButtonCurrentDown.y -= 0.05f;
			}
			nextRaceButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){
					// Advances to the next career event and prepares its data before the race
					// setup scene is requested.
					GameCareerEvent evt = GameCareers.Current.LoadNextEvent();
					GameDatas.Instance.PrepareNextCareerEvent(evt);
					LoadSceneRaceSetup();
					nextRaceButton.transform.localPosition = nextRaceButtonPosition;
				}else if(info.evt == POINTER_INFO.INPUT_EVENT.PRESS){
					Vector3 v = nextRaceButton.spriteText.gameObject.transform.localPosition;
					v.y = nextRaceButtonCurrentDown.y;
					nextRaceButton.spriteText.gameObject.transform.localPosition = v;
				}else if(info.evt == POINTER_INFO.INPUT_EVENT.RELEASE || info.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF){
					Vector3 v = nextRaceButton.spriteText.gameObject.transform.localPosition;
					v.y = nextRaceButtonCurrent.y;
					nextRaceButton.spriteText.gameObject.transform.localPosition = v;
					nextRaceButton.transform.localPosition = nextRaceButtonPosition;
				}
			});
		}
		
		if(trackSelectButton != null){
			trackSelectButtonPosition = trackSelectButton.transform.localPosition;
			if(trackSelectButton.spriteText != null){
				trackSelectButtonCurrent = trackSelectButton.spriteText.transform.localPosition;
				trackSelectButtonCurrentDown = trackSelectButton.spriteText.transform.localPosition;		
				trackSelectButtonCurrentDown.y -= 0.05f;
			}
			trackSelectButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){
					LoadSceneRaceSelect();
					trackSelectButton.transform.localPosition = trackSelectButtonPosition;
				}else if(info.evt == POINTER_INFO.INPUT_EVENT.PRESS){
					Vector3 v = trackSelectButton.spriteText.gameObject.transform.localPosition;
					v.y = trackSelectButtonCurrentDown.y;
					trackSelectButton.spriteText.gameObject.transform.localPosition = v;
				}else if(info.evt == POINTER_INFO.INPUT_EVENT.RELEASE || info.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF){
					Vector3 v = trackSelectButton.spriteText.gameObject.transform.localPosition;
					v.y = trackSelectButtonCurrent.y;
					trackSelectButton.spriteText.gameObject.transform.localPosition = v;
					trackSelectButton.transform.localPosition = trackSelectButtonPosition;
				}
			});
		}
		
		if(twitterButtonObject != null){
			twitterButtonObject.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){
					PostTwitterStatus();
				}
			});
		}
		
		if(facebookButtonObject != null) {
			facebookButtonObject.SetInputDelegate ( delegate(ref POINTER_INFO info) {
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP) {
					PostFacebookStatus();
				}
			});
		}
			
	}
	
	private void ShowSocialNetworkButtons( bool visible){
		visible = false;
		if(facebookButtonObject){
			facebookButtonObject.gameObject.SetActiveRecursively(visible);
		}
		if(twitterButtonObject){
			twitterButtonObject.gameObject.SetActiveRecursively(visible);
		}
	}

	public void RenderResults(){
		// The series labels come from the current career event and are upper-cased.
		GameCareerEvent evt = GameCareers.Current.GetCurrentEvent();
		string sponsor = evt.sponsor.ToUpper();
		string venue = evt.GetDisplayName(evt.environmentName, evt.name).ToUpper();

		
		if(raceResultSeriesLabel1 != null){
			raceResultSeriesLabel1.Text = sponsor.ToUpper();
		}
		if(raceResultSeriesLabel2 != null){
			raceResultSeriesLabel2.Text = venue.ToUpper();
		}
		// Existing rows are cleared before rebuilding, so calling this again does not stack rows.
		resultsList.ClearList(true);

		List<GameRaceResultPlayer> players = GameDatas.Current.raceResultsData.players;
		List<string> aiLoadedNames = LoadAINames();
		int index = 0;
		foreach(GameRaceResultPlayer player in players){
			string time = FormatUtil.GetFormattedTimeMinutesSecondsMs(player.totalTime);
			IUIListObject item;
			string playerName = "--";
			// AI names are chosen by finishing place: place 1 takes the first name, place 6 the
			// sixth, and place 7 or later keeps "--".
			if(aiLoadedNames.Count > player.place - 1){
				playerName = aiLoadedNames[player.place - 1];
			}
			// The human row replaces the name with the profile username and records the time for
			// sharing. That time is captured before any DNF override below, so it stays the
			// formatted time even after a quit.
			if(player.isHuman){
				item = resultsList.CreateItem(listItemLocalPlayerPrefab, string.Empty);
				playerTime = time;
				playerName = GameProfiles.Current.username;
			}else{
				item = resultsList.CreateItem(listItemOpponentPlayerPrefab, string.Empty);
			}
			item.Data = new Dictionary<string, object>();
			// Rows are indexed in the order of the results list, not by finishing place.
			item.Index = index++;
			SpriteText[] sprites = item.gameObject.GetComponentsInChildren<SpriteText>();
			foreach(SpriteText sprite in sprites){
				// Labels are matched by child object name, so a row prefab must have children
				// named LabelPosition, LabelName and LabelTime for them to be filled.
				if(sprite.name == "LabelPosition"){
					string place = GameCareers.Current.GetPrettyPlace(player.place);
					// After a quit, every row shows "--" for its place and a DNF note for its
					// time.
					if(GameDatas.Current.lastRaceQuit){
						place = "--";					
					}
					sprite.Text = place;
				}else if(sprite.name == "LabelName"){
					sprite.Text = playerName;
				}else if(sprite.name == "LabelTime"){
					if(GameDatas.Current.lastRaceQuit){
						time = "(DNF) Did not finish";
					}
					sprite.Text = time;
				}
			}
		}
	}
	
	/// <summary>
	/// Builds a fresh list of six fixed names on each call.
	/// </summary>
	public List<string> LoadAINames()
	{
		List<string> names = new List<string>();
		names.Add("Hollister");
		names.Add("Brandvik");
		names.Add("Marlowe");
		names.Add("Quenby");
		names.Add("Delacourt");
		names.Add("Varnell");
		return names;
	}
	
	public void PostFacebookStatus(){
		// Posting happens only once RenderResults has found a human player and recorded a time.
		if(string.IsNullOrEmpty(playerTime) == false){
			string name = "Beat me at MisaZoCross!";
			string link = "http://www.racegame.example/";
			string caption = "MisaZoCross by MisaZoGames";
			string picture = "http://i.imgur.com/njiOz.png";
			string description = "Check out the race time I got on MisaZoCross! I just got " + playerTime + ".";
			// The text fields are passed to the social network helper on the global game instance,
			// which either logs in or posts the message.
			GameGlobal.Instance.socialNetworks.ShowFacebookLoginOrPostMessage(name, link, caption, picture, description);
		}
	}
	
	public void PostTwitterStatus(){
		if(string.IsNullOrEmpty(playerTime) == false){
			string message = "I just got a race time of " + playerTime + " on MisaZoCross!. Beat that! http://www.racegame.example/";
			// The whole message, including the player's time, goes to the same helper's Twitter
			// call.
			GameGlobal.Instance.socialNetworks.ShowTwitterLoginOrPostMessage(message);
		}
	}
}
