/*
 * The fade overlay and the loading screen objects on Globals. PrepareCurrentLevel loads the chosen
 * level's scene; once its RaceManagerScript is there the loading objects hide and the race is enabled.
 */
using System.Collections;
using UnityEngine;

public class GameLoadingObject : MonoBehaviour
{
    public static GameLoadingObject Instance;

    public bool readyToPlay = false;

    public GameObject overlayObject;
    public GameObject backgroundObject;
    public GameObject helpTipsObject;
    public GameObject loadingHelpObject;

    public void Awake()
    {
        // This runs before the duplicate check, so even a copy about to be destroyed hides its own
        // loading objects; Hide ignores fields left unset.
        HideLoadingObjects();

        if (Instance != null && this != Instance)
        {
            Destroy(this);
            return;
        }

        Instance = this;
    }

    /// <summary>
    /// FadeIn and FadeOut do nothing when no instance is registered or its overlay is unset.
    /// </summary>
    public static void FadeIn()
    {
        if (Instance != null && Instance.overlayObject != null)
        {
            Tweens.Instance.FadeToObject(Instance.overlayObject, 0f, 0.5f);
        }
    }

    public static void FadeOut()
    {
        if (Instance != null && Instance.overlayObject != null)
        {
            Tweens.Instance.FadeToObject(Instance.overlayObject, 1f, 0.3f);
        }
    }

    public void ShowBackground()
    {
        backgroundObject.Show();
    }

    public void ShowHelpTips()
    {
        helpTipsObject.Show();
    }

    public void ShowLoadingHelp()
    {
        loadingHelpObject.Show();
    }

    /// <summary>
    /// Through the Show and Hide extensions, any of the three objects may be unassigned without
    /// error.
    /// </summary>
    public void HideLoadingObjects()
    {
        backgroundObject.Hide();
        helpTipsObject.Hide();
        loadingHelpObject.Hide();
    }

    public void PrepareCurrentLevel()
    {
        // Cleared first, so anything polling readyToPlay sees false for the whole load.
        readyToPlay = false;

        string levelName = GameGlobal.Instance.currentLevel;
        GameLevel level = GameLevels.Instance.GetLevelById(levelName);
        // GameLevels.Current changes only when the level name matches a level code, ignoring case;
        // otherwise it keeps its earlier value while the scene still loads by that name.
        if (level != null)
        {
            GameLevels.Current = level;
        }

        SceneLoader.Instance.LoadScene(levelName);
        StartCoroutine(WaitForLevelRoutine());
    }

    private IEnumerator WaitForLevelRoutine()
    {
        // Checks once per frame; if the loaded scene never sets RaceManagerScript.Instance, this
        // keeps waiting and the race is never enabled.
        while (RaceManagerScript.Instance == null)
        {
            yield return null;
        }

        HideLoadingObjects();
        FadeIn();
        readyToPlay = true;
        RaceManagerScript.Instance.raceEnabled = true;
        LogUtil.Log("GameLoadingObject: level ready, race enabled");
    }
}
