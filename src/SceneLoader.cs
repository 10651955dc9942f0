/*
 * Switches scenes through the engine's level loading; a new scene starts with UI input unlocked.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour
{
    public static SceneLoader Instance;

    public void Awake()
    {
        if (Instance != null && this != Instance)
        {
            Destroy(this);
            return;
        }

        Instance = this;
    }

    public void LoadScene(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }

    public void ResetSceneContext()
    {
        if (UIManager.instance != null && UIManager.instance.blockInput)
        {
            UIManager.instance.UnlockInput();
        }
    }
}
