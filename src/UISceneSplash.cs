/*
 * Splash scene: Start plays the logo music at the profile's effects volume and animates the logo;
 * five seconds later, or on a click, ambience starts and the main scene loads.
 */
using UnityEngine;

public class UISceneSplash : UIScene
{
	public UISceneSplash() {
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
        // The volume setting is divided by 10, so a setting of 7 plays at 0.7.
        GameAudio.PlayEffect(GameAudioEffects.audio_loop_logo_music, (float)GameProfiles.Current.GetAudioEffectsVolume() / 10f);
		if (logoObject != null)
		{
			logoObject.ScaleFrom(new Vector3(0.5f, 0.5f, 0.5f), 0.4f, 0.1f, EaseType.easeInOutQuad);
			logoObject.ScaleTo(new Vector3(1.2f, 1.2f, 1.2f), 2f, 0.6f, EaseType.easeInOutQuad);	
		}
		
		Invoke("LoadNextScene", 5);
	}
	
	void LoadNextScene() {
        GameAudio.StartAmbience();
		LoadScene("UISceneMain");	
	}
	
	void Update()
	{
		// Touch To Continue
		if (!AlertDialog.IsActive && Input.GetMouseButtonDown(0))
		{
			GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
			LoadNextScene();
		}
	}
}
