/*
 * Runs the main menu. Start triggers the base scene setup and then attaches a tap handler to each
 * assigned button. A tap plays the shared button sound and switches to the records, profile,
 * options, info or race-select scene, or loads the "StartPage" level. Every button is optional,
 * and unassigned ones are skipped. Each frame, Update disables the continue, logo and trophy
 * buttons while an alert dialog is showing and enables them again once it closes.
 */
using UnityEngine;
public class UISceneMain : UIScene
{
	public UIButton infoButton;
	public UIButton optionsButton;
	public UIButton raceButton;
	public UIButton legacyButton;
	public UIButton logoButton;
	public UIButton continueButton;
	public UIButton trophyButton;
	public UIButton profileButton;
	/// <summary>
	/// Optional label; when assigned, InitEvents sets it pulsing.
	/// </summary>
	public GameObject continueTextObject;

	public UISceneMain(){
	}
	
	// Use this for initialization
	public override void Awake () {
		base.Awake();
	} 	

	public void Start () {
		InitScene();
	}
	
	/// <summary>
	/// The base setup runs before the handlers are attached. Start calls this once the component is
	/// live.
	/// </summary>
	public override void InitScene () {
		base.InitScene();
		InitEvents();
	}
	
	public void InitEvents(){
		if(trophyButton != null){
			// Handlers react only to TAP, so press, release and other pointer events do nothing
			// here.
			trophyButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){			
					GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
					LoadSceneRecords();
				}
			});
		}
	
		if(profileButton != null){
			profileButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){			
					GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
					LoadSceneProfile();
				}
			});
		}
		
		if(optionsButton != null){
			optionsButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){			
					GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
					LoadSceneOptions();
				}
			});
		}
		if(infoButton != null){
			infoButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){			
					GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
					LoadSceneInfo();
				}
			});
		}
		if(raceButton != null){
			raceButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){			
					GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
					LoadSceneRaceSelect();
				}
			});
		}
		if(legacyButton != null){
			legacyButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){			
					GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
					// Loads a level by name instead of using a base scene helper, so the name must
					// match a scene in the build.
					Application.LoadLevel("StartPage");
				}
			});
		}
		if(continueButton != null){
			continueButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){			
					GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
					// The continue button leads to the same race-select scene as the race button.
					LoadSceneRaceSelect();
				}
			});
		}
		if(logoButton != null){
			logoButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){			
					// Unlike the other buttons, the logo switches scenes without playing the
					// button sound.
					LoadSceneRaceSelect();
				}
			});
		}
		if(continueTextObject != null){
			// Starts a repeating back-and-forth fade on the label, which keeps running on its own
			// after this call.
			Tweens.Instance.FadeToObjectPingPong(continueTextObject, 0.1f, 1.5f, 0.0f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(continueButton != null){
			if(AlertDialog.IsActive){
				GUIUtil.UIButtonEnable(continueButton, false);
			}else{
				GUIUtil.UIButtonEnable(continueButton, true);
			}
		}
		if(logoButton != null){
			if(AlertDialog.IsActive){
				GUIUtil.UIButtonEnable(logoButton, false);
			}else{
				GUIUtil.UIButtonEnable(logoButton, true);
			}
		}
		if(trophyButton != null){
			if(AlertDialog.IsActive){
				GUIUtil.UIButtonEnable(trophyButton, false);
			}else{
				GUIUtil.UIButtonEnable(trophyButton, true);
			}
		}
	}
}
