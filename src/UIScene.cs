/*
 * Base for menu scenes. Awake builds the UI only when GameGlobal.Instance exists; otherwise it
 * reloads level 0. Setup resets the scene context, finds GameSettings, wires whichever back and
 * next buttons are assigned, hides unassigned ones found by name, and fades in. Each frame both
 * buttons are disabled while an alert dialog is active. Scene changes go through LoadScene, which
 * fades out, waits 0.3 seconds and then hands the name to SceneLoader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
				
/// <summary>
/// Each UI Scene (UISceneOptions) can have a UIScene
/// By making a new UIScene when in a new scene which has already loaded,
/// it ensures that all the UI elements exist when wanting to manipulate them.
/// </summary>
public class UIScene : MonoBehaviour {
	
	public UIButton nextButton;	
	public UIButton backButton;

	private GameObject nextButtonObject;
	private GameObject backButtonObject;

	private GameObject brandOverlayObject;
	private GameObject overlayFadeObject;

	public GameObject headerObject;
	public GameObject logoObject;
	public GameObject contentObject;
	public GameObject footerObject;

	private GameObject gameSettings;
	private GameSettings settingsScript;

    /// <summary>
    /// Readiness rests only on GameGlobal having an instance.
    /// </summary>
    public bool IsUIReady {
        get{
       		if ( GameGlobal.Instance == null ){
        		return false;
			}
			return true;
		}
	}
	
	public virtual void Awake () {
        if(IsUIReady){
			SceneLoader.Instance.ResetSceneContext();
            InitObjects();
        } else if(!IsUIReady) {
            // Without GameGlobal no UI is built; loading level 0 replaces this scene instead.
            Application.LoadLevel(0);
        }
    }
	
	public virtual void InitObjects() {
        if(IsUIReady){
			InitScene();
		}
    }
	
	/// <summary>
	/// Lookup is lazy: while no active object named GameSettings exists, every call searches again
	/// and returns null.
	/// </summary>
	public GameSettings GetGameSettings() {
		if(settingsScript == null){
			FindGameSettings();
		}
		return settingsScript;
	}

    public GameSettings FindGameSettings() {
		gameSettings = GameObject.Find("GameSettings");
		if(gameSettings != null){
			settingsScript = gameSettings.GetComponent<GameSettings>();
		}	
		return settingsScript;
	}
	
	public virtual void InitScene () {        
		
		// init testflight for statistical purposes
        TestFlight.LogSceneEnter();
		
		FindGameSettings();
		
		nextButtonObject = GameObject.Find("ButtonNext");
		// An assigned nextButton takes priority and is activated and wired; only when none is
		// assigned is an object named ButtonNext hidden.
		if(nextButton!=null)
		{
			nextButton.gameObject.SetActiveRecursively(true);
			// This delegate only plays the click sound; subclasses set their own delegate
			// afterward to add navigation.
			nextButton.SetInputDelegate(NextButtonDelegate);			
		}else if(nextButtonObject!=null)
		{			
			nextButtonObject.SetActiveRecursively(false);
		}
		
		GameLoadingObject.FadeIn();
		
		backButtonObject = GameObject.Find("ButtonBack");
		// The back button follows the same rule as next: an assigned button is activated,
		// otherwise an object named ButtonBack is hidden.
		if(backButton!=null)
		{
			backButton.gameObject.SetActiveRecursively(true);
			backButton.SetInputDelegate(BackButtonDelegate);
			
		}else if(backButtonObject!=null)
		{			
			backButtonObject.SetActiveRecursively(false);
		}
		
		// init any animations that should happen when the scene loads				
		AnimateIn();
    }
	
	public void AnimateIn(){
		GameLoadingObject.FadeIn();
	}

	/// <summary>
	/// iTween MoveFrom starts the object at the given vector and animates it to where it stands
	/// after the delay; a null object is ignored.
	/// </summary>
	public void SlideObject(GameObject obj, float distanceX, float distanceY, float distanceZ, float time, float delay){
		if(obj!=null)
		{
			obj.MoveFrom(new Vector3(distanceX, distanceY, distanceZ), time, delay);
		}
	}
	
	public void AnimateOut(){
		GameLoadingObject.FadeOut();
	}
	
	/// <summary>
	/// Polling every frame re-enables the buttons as soon as the alert closes.
	/// </summary>
	private void Update(){
		if(backButton != null){
			if ( AlertDialog.IsActive ){
				GUIUtil.UIButtonEnable( backButton, false );
			} else {
				GUIUtil.UIButtonEnable( backButton, true );
			}
		}
		if(nextButton != null){
			if ( AlertDialog.IsActive ){
				GUIUtil.UIButtonEnable( nextButton, false );
			} else {
				GUIUtil.UIButtonEnable( nextButton, true );
			}
		}
	}
		
	public void LoadScene(string sceneName) {
        StartCoroutine(LoadSceneRoutine(sceneName));
    }
	
	public IEnumerator LoadSceneRoutine(string sceneName) {
		AnimateOut();		
		// The 0.3-second wait gives the fade-out time to play before SceneLoader switches scenes.
		yield return new WaitForSeconds(0.3f);		
		SceneLoader.Instance.LoadScene(sceneName);
    }
	
	public void LoadSceneMain() {
		// pass to scene loader
		LoadScene("UISceneMain");
    }
	
	public void LoadSceneHelp() {
		// pass to scene loader
        LoadScene("UISceneHelp");
    }
	
	public void LoadSceneProfile() {
		LoadScene("UISceneProfile");
    }
	
	public void LoadSceneRecords() {
		LoadScene("UISceneRecords");
    }
	
	public void LoadSceneCredits() {
		LoadScene("UISceneCredits");
    }
	
	public void LoadSceneOptions() {
		LoadScene("UISceneOptions");
    }
	
	public void LoadSceneInfo() {
		LoadScene("UISceneInfo");
    }
	
	public void LoadSceneRaceSelect() {
		LoadScene("UISceneRaceSelect");
    }
	
	public void LoadSceneRaceStart() {
		LoadScene("UISceneRaceStart");
    }
	
	/// <summary>
	/// Only when a GameLoadingObject instance exists does this clear readyToPlay, show the loading
	/// background and tips, and load race setup; otherwise nothing happens.
	/// </summary>
	public void LoadSceneRaceSetup() {
		if(GameLoadingObject.Instance!=null)
		{
			GameLoadingObject.Instance.readyToPlay = false;
			GameLoadingObject.Instance.ShowBackground();
			GameLoadingObject.Instance.ShowHelpTips();
    		GameLoadingObject.Instance.ShowLoadingHelp();	
			LoadScene("UISceneRaceSetup");
		}			
    }
	
	public void LoadSceneRaceResults() {
		LoadScene("UISceneRaceResults");			
    }
	
	/// <summary>
	/// Static, so it reads no scene state; a tap only plays the button sound.
	/// </summary>
	static void NextButtonDelegate(ref POINTER_INFO info)
	{		
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
		}
	}
	
	
	static void BackButtonDelegate(ref POINTER_INFO info)
	{
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
		}
    }
}
