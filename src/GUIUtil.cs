/*
 * Small helpers for EZGUI controls.
 */
public class GUIUtil
{
    public static void UIButtonEnable(UIButton button, bool enabled)
    {
        if (button != null)
        {
            button.controlIsEnabled = enabled;
        }
    }
}
