/*
 * Extensions on engine objects: IsReady follows the engine's null rules; Show and Hide
 * activate or deactivate a GameObject (a missing one is ignored).
 */
using UnityEngine;

public static class GameObjectExtensions
{
    public static bool IsReady(this UnityEngine.Object obj)
    {
        return obj != null;
    }

    public static void Show(this GameObject go)
    {
        if (go != null)
        {
            go.SetActive(true);
        }
    }

    public static void Hide(this GameObject go)
    {
        if (go != null)
        {
            go.SetActive(false);
        }
    }
}
