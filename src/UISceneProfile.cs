/*
 * Runs the profile screen: a player-name field, a back button, and a clear-career-data button
 * guarded by a confirm dialog. InitScene wires the handlers and then hides the dialog immediately.
 * Committing the name field stores the trimmed text in the current profile and saves it. Tapping
 * clear fades the dialog in; confirm resets the career events and fades it out, while cancel only
 * fades it out.
 */
using UnityEngine;
using System;

public class UISceneProfile : UIScene
{
	public GameObject objectDialog;
	public GameObject objectDialogBackground;
	public UITextField labelPlayerNameInput;
	public UIButton buttonClearCareerData;
	public UIButton buttonClearCareerDataConfirm;
	public UIButton buttonClearCareerDataCancel;
	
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
		// A zero-length fade to transparent, so the dialog is invisible from the start.
		if(objectDialog.IsReady()){
			Tweens.Instance.FadeToObject(objectDialog, 0f, 0f, 0f);
		}
	}
	
	private void LabelPlayerNameInputEvent(IKeyFocusable field){
		string content = field.Content.Trim();
		// Blank or whitespace-only input is rejected by putting the stored name back into the
		// field. Otherwise surrounding spaces are dropped, so "  abc " is saved as "abc".
		if(content.Length == 0){
			labelPlayerNameInput.Text = GameProfiles.Current.username;
		}else{
			LogUtil.Log("Profile name saved: " + content);
			GameProfiles.Current.username = content;
			GameState.Instance.SaveProfile();
		}
	}
	
	public void ShowProfileDataDialog(){
		if(objectDialog.IsReady()){
			Tweens.Instance.FadeToObject(objectDialog, 1f, 0.3f, 0f);
			LogUtil.Log("ShowProfileDataDialog");
		}
		if(objectDialogBackground.IsReady()){
			// The background fades only to 0.8, not to full opacity like the dialog itself.
			Tweens.Instance.FadeToObject(objectDialogBackground, 0.8f, 0.3f, 0.02f);
		}
	}
	
	public void HideProfileDataDialog(){
		if(objectDialog.IsReady()){
			Tweens.Instance.FadeToObject(objectDialog, 0f, 0.5f, 0f);
			LogUtil.Log("HideProfileDataDialog");
		}	
		if(objectDialogBackground.IsReady()){
			Tweens.Instance.FadeToObject(objectDialogBackground, 0f, 0.5f, 0f);
		}
	}
	
	public void InitEvents(){
		if(labelPlayerNameInput != null){
			labelPlayerNameInput.SetCommitDelegate(LabelPlayerNameInputEvent);
			// The field shows the current name before any edit.
			labelPlayerNameInput.Text = GameProfiles.Current.username;
		}
				
		if(backButton != null){
			backButton.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){
					GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
					LoadSceneMain();
				}
			});
		}
		
		if(buttonClearCareerData != null){
			buttonClearCareerData.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){
					GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
					ShowProfileDataDialog();
				}
			});
		}
		
		if(buttonClearCareerDataConfirm != null){
			buttonClearCareerDataConfirm.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){
					GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
					// Career events are reset only from this confirm handler, after which the
					// dialog fades out.
					GameCareers.Current.ResetEvents();
					HideProfileDataDialog();
				}
			});
		}
		
		if(buttonClearCareerDataCancel != null){
			buttonClearCareerDataCancel.SetInputDelegate ( delegate(ref POINTER_INFO info){
				if(info.evt == POINTER_INFO.INPUT_EVENT.TAP){
					GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
					HideProfileDataDialog();
				}
			});
		}
	}
}
