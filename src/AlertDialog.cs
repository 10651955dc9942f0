/*
 * The clear-data alert on Globals. Its yes and no buttons broadcast the answer; the listener
 * hides the dialog.
 */
using UnityEngine;

public class AlertDialog : MonoBehaviour
{
    /// <summary>
    /// A static flag set by ShowAlertClearData and cleared by HideAlert; it is shared by all
    /// instances.
    /// </summary>
    public static bool IsActive = false;
    public static AlertDialog Instance;

    public GameObject dialogObject;
    public SpriteText labelMessage;
    public UIButton buttonYes;
    public UIButton buttonNo;

    public void Awake()
    {
        // The dialog is hidden before the singleton check, so even a duplicate hides its dialog
        // before removing itself.
        dialogObject.Hide();

        if (Instance != null && this != Instance)
        {
            // Only the duplicate component is destroyed; its GameObject stays.
            Destroy(this);
            return;
        }

        Instance = this;

        // Each delegate is set only if its button is linked.
        if (buttonYes != null)
        {
            buttonYes.SetInputDelegate(ButtonYesDelegate);
        }
        if (buttonNo != null)
        {
            buttonNo.SetInputDelegate(ButtonNoDelegate);
        }
    }

    public void ShowAlertClearData()
    {
        if (labelMessage != null)
        {
            labelMessage.Text = "Clear all career data?";
        }
        dialogObject.Show();
        IsActive = true;
    }

    public void HideAlert()
    {
        dialogObject.Hide();
        IsActive = false;
    }

    private void ButtonYesDelegate(ref POINTER_INFO info)
    {
        // Only TAP events act; every other pointer event on the button is ignored.
        if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
            // Yes and No broadcast the same message name and differ only in the result string.
            Messenger<string>.Broadcast(AlertDialogMessages.DIALOG_CLEAR_DATA, AlertDialogResultMessages.DIALOG_RESULT_YES);
        }
    }

    private void ButtonNoDelegate(ref POINTER_INFO info)
    {
        if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
            Messenger<string>.Broadcast(AlertDialogMessages.DIALOG_CLEAR_DATA, AlertDialogResultMessages.DIALOG_RESULT_NO);
        }
    }
}
