// Stand-in for the TestFlight beta-testing SDK: a small working replacement written from the game's callers.
// It logs the scene a screen enters instead of reporting it to a server.
using UnityEngine;

public static class TestFlight
{
	public static void LogSceneEnter()
	{
		Debug.Log("[testflight] scene " + PlayerLoop.CurrentScene);
	}
}
