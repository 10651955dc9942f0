/*
 * Shows one career race event as a list entry and opens race setup for it when tapped.
 * LoadCareerEventData fills the labels, registers the tap handler, then shows one indicator: a
 * lock when the stage cannot be played, a trophy for an earned first, second or third place, or
 * the required place otherwise.
 */
using UnityEngine;

public class ButtonSeriesItem : MonoBehaviour
{
    public UIButton		iconTrophyFirst;
    public UIButton		iconTrophySecond;
    public UIButton		iconTrophyThird;
    public UIButton		iconLocked;
    public UIButton		buttonOverlay;
    public UIButton		buttonBack;
    public SpriteText	labelName;
    public SpriteText	labelInfo;
    public SpriteText	labelLaps;
    public SpriteText	labelRequired;
	public GameObject 	requiredObject;
	public GameObject 	lapsObject;

	public float height = 100f;
	public float width = 546f;

	void Awake() {
		LoadControls();
	}

	private void LoadControls() {

	}

	/// <summary>
	/// A null event leaves the entry untouched.
	/// </summary>
	public void LoadCareerEventData(GameCareerEvent careerEvent) {
		
		if(careerEvent != null) {
			
			if(buttonBack != null) {
				buttonBack.SetInputDelegate(
					delegate(ref POINTER_INFO info) {
						if(info.evt == POINTER_INFO.INPUT_EVENT.TAP) {
							 // On tap, this captured event is stored as the next one, then the
							 // object named Code is found and its race-select scene opens race
							 // setup, in that order.
							 GameDatas.Instance.PrepareNextCareerEvent(careerEvent);
							 GameObject go = GameObject.Find("Code");
							 if(go != null) {
							 	UISceneRaceSelectTest raceSelect = go.GetComponent<UISceneRaceSelectTest>();
							 	if(raceSelect != null) {
							 		raceSelect.LoadSceneRaceSetup();
							 	}
							 }
						}						
					}
				)	;
			}
			
			if(labelName != null) {
				labelName.Text = careerEvent.GetDisplayName(careerEvent.environmentName, careerEvent.name);
			}
			
			if(labelLaps != null) {
				labelLaps.Text = "3";
			}
			if(labelRequired != null) {
				// The event's minimum score is turned into the place it equals and shown in
				// GetPrettyPlace's text form.
				int placeRequired = GameCareers.Current.GetPlaceByPoints(careerEvent.minimumScore);
				string prettyPlace = GameCareers.Current.GetPrettyPlace(placeRequired);
				
				labelRequired.Text = prettyPlace;
			}
			if(labelInfo != null) {
				labelInfo.Text = string.Empty;
			}			
			
			// The player's own score becomes the earned place, which picks the indicator below.
			var playerScore = System.Convert.ToInt32(careerEvent.playerScore);
			var obtainedPlace = GameCareers.Current.GetPlaceByPoints(playerScore);
			
			if(lapsObject.IsReady()) {
				lapsObject.Hide();
			}
			
			// Indicators change only when all five are ready; otherwise they keep their earlier
			// visibility.
			if(
				iconTrophyFirst.IsReady() && 
				iconTrophySecond.IsReady() &&
				iconTrophyThird.IsReady() &&
				iconLocked.IsReady() &&				
				requiredObject.IsReady()
			) {
				

				// Everything is hidden first, so only the one indicator chosen below ends up
				// visible.
				iconTrophyFirst.gameObject.Hide();
				iconTrophySecond.gameObject.Hide();
				iconTrophyThird.gameObject.Hide();
				iconLocked.gameObject.Hide();
				requiredObject.Hide();
				
				
								
				// The lock is checked first and also disables tapping, even if a trophy was
				// earned. Example: place 2 on a playable stage shows the second trophy, and place
				// 4 shows the required place.
				if(!GameCareers.Current.CheckIfCanPlayStage(careerEvent.eventType, careerEvent.difficulty, careerEvent.stage)) {
					iconLocked.gameObject.Show();
					buttonBack.controlIsEnabled = false;
				} else if (obtainedPlace == 1) {
					iconTrophyFirst.gameObject.Show();
				} else if (obtainedPlace == 2) {
					iconTrophySecond.gameObject.Show();
				}  else if (obtainedPlace == 3) {
					iconTrophyThird.gameObject.Show();
				} else {
					requiredObject.Show();
				}
			}
		}
	}
}
