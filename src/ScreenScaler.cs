/*
 * Letterboxes or pillarboxes the camera so its view keeps the aspect of originalSize, with black
 * filling the rest. Outside the editor it applies once on the first Update and then disables
 * itself unless realtime is set. In the editor it keeps updating. Scale reports the camera's pixel
 * size relative to originalSize.
 */
#region

using UnityEngine;

#endregion

[ExecuteInEditMode]
public class ScreenScaler : MonoBehaviour
{
    public bool realtime;
    public Vector2 originalSize = new Vector2(960, 640);
    public bool broadcast = true;

    public Vector2 Scale
    {
        get
        {
            return new Vector2(
                camera.pixelRect.width / originalSize.x,
                camera.pixelRect.height / originalSize.y
                );
        }
    }

    private void Update()
    {
        UpdateViewport();

        if (!Application.isEditor && !realtime)
        {
            enabled = false;
        }
    }

    private void UpdateViewport()
    {
        var desiredAspect = originalSize.x/originalSize.y;
        var actualAspect = Screen.width/(float) Screen.height;

        var inset = new Rect();
        var width = 0.0f;
        var height = 0.0f;

        // On a wider screen, for example 1280x720 (1.78 against 1.5), width is 720*1.5=1080, so
        // the inset width is 0.84375 and x is 0.078.
        if (actualAspect > desiredAspect)
        {
            width = Screen.height*desiredAspect;
            inset.height = 1.0f;
            inset.width = width/Screen.width;
            inset.y = 0.0f;
            inset.x = (1.0f - inset.width)/2.0f;
        }
        else
        {
            // On a narrower screen, for example 1024x768, height is 1024/1.5=682.7, so the inset
            // height is 0.889 and y is 0.056.
            height = Screen.width/desiredAspect;
            inset.width = 1.0f;
            inset.height = height/Screen.height;
            inset.x = 0.0f;
            inset.y = (1.0f - inset.height)/2.0f;
        }

        camera.rect = inset;
        camera.backgroundColor = Color.black;
    }
}
