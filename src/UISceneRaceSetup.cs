/*
 * Sets up the race scene on start by stopping ambience audio, resetting the scene loader's context
 * and asking GameLoadingObject to prepare the current level.
 */
using UnityEngine;

public class UISceneRaceSetup : MonoBehaviour
{
    public void Awake()
    {
    }

    public void Start()
    {
        InitScene();
    }

    public void InitScene()
    {
		InitEvents();

        if (SceneLoader.Instance != null)
        {
            SceneLoader.Instance.ResetSceneContext();
        }
        
		if (SceneLoader.Instance != null)
		{
			GameLoadingObject.Instance.PrepareCurrentLevel();
		}
    }

	public void InitEvents()
	{
		GameAudio.StopAmbience();
	}
}
