/*
 * Help scene that runs the base setup and then gives the back button a delegate that plays the
 * click sound and returns to the main scene. The base Awake already reaches this InitScene
 * override through InitObjects.
 */
#region

using UnityEngine;
using Object = UnityEngine.Object;

#endregion

public class UISceneHelp : UIScene
{
    public override void Awake()
    {
        base.Awake();
    }

    public void Start()
    {
        InitScene();
    }

   

    public override void InitScene()
    {
        base.InitScene();
        InitEvents();
    }

    public void InitEvents()
    {
        if (backButton != null)
        {
            backButton.SetInputDelegate(BackButtonDelegate);
        }
    }

    /// <summary>
    /// Replaces the base back delegate, adding navigation to the main scene.
    /// </summary>
    private void BackButtonDelegate(ref POINTER_INFO info)
    {
        if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
			LoadSceneMain();
        }
    }
}
