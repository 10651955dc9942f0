using UnityEngine;

public class GameManager : MonoBehaviour 
{
    public static GameManager Instance;
    public VehicleBehaviourScript PlayerBike;
    public GameObject LeftButton;
    public GameObject RightButton;

    void Awake()
    {
        if(Instance != null && this != Instance)
        {
            Destroy(this);
            return;
        }

        Instance = this;
    }

	// Use this for initialization
	void Start () 
    {
        GameObject gameSettingsGameObject = GameObject.Find("GameSettings");
        GameSettings gameSettings = gameSettingsGameObject.GetComponent<GameSettings>();
        if (gameSettings.TiltControlEnabled)
        {
            LeftButton.SetActiveRecursively(false);
            RightButton.SetActiveRecursively(false);
        }
	}

    private void LeftButtonHit()
    {
        Debug.Log("Left");
        PlayerBike.HudInputLeft();
    }

    private void RightButtonHit()
    {
        Debug.Log("Right");
        PlayerBike.HudInputRight();
    }
}
