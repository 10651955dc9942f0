/*
 * Settings scene: Start runs InitScene, which hooks the back button so that a tap plays the button
 * sound and loads the main scene.
 */
using UnityEngine;

public class UISceneSettings : UIScene
{
	public UISceneSettings() {
	}
	public override void Awake () {
		base.Awake();
	}
	public void Start () {
		InitScene();
	}
	public override void InitScene()
	{
		base.InitScene();
		
		InitEvents();
	}
	
	public void InitEvents()
	{
		// Events
		if (backButton != null)
		{
			backButton.SetInputDelegate(HandleBackButton);
		}
	}
	
	void HandleBackButton (ref POINTER_INFO info)
	{
		// Other pointer events, such as press or release, are ignored.
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP) 
		{
			GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
			LoadSceneMain();
		}
	}	
	
}
