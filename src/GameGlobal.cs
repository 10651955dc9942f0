/*
 * Root component of the boot scene's Globals object, kept across scenes. Awake loads the saved
 * profile and marks the globals ready; the GameSettings object is looked up by name when needed.
 */
using UnityEngine;

public class GameGlobal : MonoBehaviour
{
    public static GameGlobal Instance;
    public static bool isReady = false;

    public GameState state;
    public SocialNetworks socialNetworks;
    public string currentLevel = "Level1";

    private GameSettings settings;

    public GameSettings gameSettings
    {
        get
        {
            if (settings == null)
            {
                FindGameSettings();
            }
            return settings;
        }
        set
        {
            settings = value;
        }
    }

    public void Awake()
    {
        if (Instance != null && this != Instance)
        {
            Destroy(this);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);

        state = GameState.Instance;
        state.LoadProfile();
        socialNetworks = new SocialNetworks();
        isReady = true;
    }

    public void Start()
    {
        FindGameSettings();
    }

    public void OnDestroy()
    {
        if (this == Instance)
        {
            isReady = false;
        }
    }

    private void FindGameSettings()
    {
        GameObject go = GameObject.Find("GameSettings");
        if (go != null)
        {
            settings = go.GetComponent<GameSettings>();
        }
    }
}
