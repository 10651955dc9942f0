/*
 * Runs the options screen: music and effects volume sliders and a tilt/touch radio pair.
 * InitEvents loads the saved values from the current profile into the working fields, copies them
 * into the "last" snapshot, and then pushes them onto the controls. Slider changes and radio taps
 * update the fields and call CheckIfSaveNeeded. That method compares the fields with the snapshot
 * and, when anything differs, writes them through SaveSettings to the audio system, the profile
 * and the game settings. Update also runs the same check about once per interval.
 */
using UnityEngine;
public class UISceneOptions : UIScene
{
	public UIRadioBtn radioTiltInput;
	public UIRadioBtn radioTouchInput;
	public RadioBtnGroup radioGroup;	
	public UIButton profileButton;
	public UISlider musicSlider;
	public UISlider effectsSlider;
	
	/// <summary>
	/// Working values shown on the controls; these defaults stay in use only if no global game
	/// instance exists when InitEvents runs.
	/// </summary>
	private double musicSliderValue = 0.5d;
	private double effectsSliderValue = 0.5d;
	private bool useTouchControls = true;
	
	private float currentTimeBlock = 0f;
	/// <summary>
	/// Snapshot of the last checked values. InitEvents sets it equal to the loaded values, so
	/// nothing is saved until the user changes something.
	/// </summary>
	private double lastMusicSliderValue = 0.1d;
	private double lastEffectsSliderValue = 0.1d;
	private bool lastUseTouchControls = true;
	/// <summary>
	/// Seconds between the polled checks in Update.
	/// </summary>
	private float saveInterval = 1f;
	
	// Use this for initialization
	public override void Awake () {
		base.Awake();

	} 	

	public void Start () {
		InitScene();
	}
	
	public override void InitScene () {
		base.InitScene();
		InitEvents();
	}
	
	
	public void InitEvents(){
		if(backButton != null){
			backButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){			
					GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
					LoadSceneMain();
				}
			});
		}
		
		if(GameGlobal.Instance != null){
			musicSliderValue = GameProfiles.Current.GetAudioMusicVolume();
			LogUtil.Log("Loaded musicSliderValue:" + musicSliderValue);
			
			effectsSliderValue = GameProfiles.Current.GetAudioEffectsVolume();
			LogUtil.Log("Loaded effectsSliderValue:" + effectsSliderValue);
			
			useTouchControls = GameProfiles.Current.GetControlTouch();
			lastMusicSliderValue = musicSliderValue;
			lastEffectsSliderValue = effectsSliderValue;
			lastUseTouchControls = useTouchControls;
		}
		
		if(radioTiltInput != null){
			radioTiltInput.SetInputDelegate(InputDelegate);
			// Tilt is shown as selected exactly when touch controls are off.
			radioTiltInput.Value = !useTouchControls;
		}
		
		if(radioTouchInput != null){
			radioTouchInput.SetInputDelegate(InputDelegate);
			radioTouchInput.Value = useTouchControls;
		}
		
		if(musicSlider != null){
			musicSlider.SetInputDelegate(InputDelegate);
			musicSlider.SetValueChangedDelegate(ValueChangedDelegate);
			musicSlider.Value = (float)musicSliderValue;
		}		
		
		if(effectsSlider != null){
			effectsSlider.SetInputDelegate(InputDelegate);
			effectsSlider.SetValueChangedDelegate(ValueChangedDelegate);
			effectsSlider.Value = (float)effectsSliderValue;
		}
	}
		
	private void ValueChangedDelegate(IUIObject obj){
		// The exact type must match, so a subclass of UISlider would be ignored here.
		if(obj.GetType() == typeof(UISlider)){
			UISlider slider = (UISlider)obj;
			if(slider == effectsSlider){
				effectsSliderValue = slider.Value;
			}else if(slider == musicSlider){
				musicSliderValue = slider.Value;
			}
			CheckIfSaveNeeded();
		}
	}

	private void InputDelegate(ref POINTER_INFO ptr){
		// Tapping the radio button that is already on changes nothing. Tapping the other one flips
		// both buttons and the control mode. The check runs in both cases and finds a change only
		// in the second.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && ptr.targetObj.GetType() == typeof(UIRadioBtn)){
			GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
			UIRadioBtn radioBtn = (UIRadioBtn)ptr.targetObj;
			if(radioBtn == radioTiltInput){
				if(!radioBtn.Value){
					radioTiltInput.Value = true;
					radioTouchInput.Value = false;
					useTouchControls = false;
				}
			}else if(radioBtn == radioTouchInput){
				if(!radioBtn.Value){
					radioTouchInput.Value = true;
					radioTiltInput.Value = false;
					useTouchControls = true;
				}
			}	
			CheckIfSaveNeeded();
		}
		// Lifting the pointer off a slider only plays a sound; the slider's value arrives through
		// ValueChangedDelegate.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF && ptr.targetObj.GetType() == typeof(UISlider)){
			UISlider slider = (UISlider)ptr.targetObj;
			if(slider == effectsSlider){
				GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
			}else if(slider == musicSlider){
				GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
			}
		}
	}
	

	
	private void SaveSettings(){
		if(GameGlobal.Instance != null){
			AudioSystem.Instance.SetAmbienceVolume(musicSliderValue);
			AudioSystem.Instance.SetEffectsVolume(effectsSliderValue);
			GameProfiles.Current.SetAudioMusicVolume(musicSliderValue);
			GameProfiles.Current.SetAudioEffectsVolume(effectsSliderValue);
			GameProfiles.Current.SetControlTouch(useTouchControls);
			GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
			// Tilt control is stored as the inverse of the touch flag.
			GameGlobal.Instance.gameSettings.TiltControlEnabled = !useTouchControls;
			GameState.Instance.SaveProfile();
		}
	}
	
	private void CheckIfSaveNeeded(){
		bool saveSettings = false;
		// Doubles are compared exactly, so any slider movement, however small, counts as a change.
		if(lastMusicSliderValue != musicSliderValue){
			saveSettings = true;
		}
		if(lastEffectsSliderValue != effectsSliderValue){
			saveSettings = true;
			// A change to the effects volume plays the sound here as well as inside SaveSettings.
			GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
		}
		if(lastUseTouchControls != useTouchControls){
			saveSettings = true;
		}
		if(saveSettings){
			SaveSettings();
			LogUtil.Log("SAVING OPTIONS...");
		}
		// The snapshot is refreshed whether or not a save ran, so the next check only sees later
		// changes.
		lastMusicSliderValue = musicSliderValue;
		lastEffectsSliderValue = effectsSliderValue;
		lastUseTouchControls = useTouchControls;
	}
	
	void Update () {
		currentTimeBlock += Time.deltaTime;
		if(currentTimeBlock > saveInterval){
			// Resets to zero instead of subtracting the interval, so any overshoot is dropped; for
			// example, 1.02 s goes back to 0.
			currentTimeBlock = 0;
			CheckIfSaveNeeded();
		}
	}
}
