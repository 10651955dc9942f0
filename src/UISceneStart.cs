/*
 * Start scene: Start fades in the loading overlay and, after two seconds or on any click, loads
 * the splash scene.
 */
using UnityEngine;

public class UISceneStart : UIScene
{
	public UISceneStart() {
	}
	
	public override void Awake () {
		base.Awake();
	}
	
	public void Start () {
		GameLoadingObject.FadeIn();
		Invoke("LoadNextScene", 2f);
	}
	
	public override void InitScene()
	{
		base.InitScene();
		
		if (logoObject != null)
		{
			logoObject.ScaleFrom(new Vector3(0.9f, 0.9f, 0.9f), 0.4f, 0.0f, EaseType.easeOutCubic);
			logoObject.ScaleTo(new Vector3(1.1f, 1.1f, 1.1f), 2f, 0.6f, EaseType.easeOutCubic);	
		}
		
		Invoke("LoadNextScene", 4);
	}
	
	void LoadNextScene() {
		LoadScene("UISceneSplash");	
	}
	
	void Update()
	{
		// Touch To Continue
		if (Input.GetMouseButtonDown(0))
		{
			LoadNextScene();
		}
	}
}
