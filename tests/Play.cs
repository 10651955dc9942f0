// Runs the game as play joins it: the scene builders, the player loop and typed commands, with the
// profile in a temporary folder and the game's static state cleared between tests.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>Boots a new game on an empty profile and runs it (by default to the main menu).</summary>
	public static string Start(int frames = 300)
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		return Restart(frames);
	}

	/// <summary>Boots again on the same saved profile, as a new start of play does.</summary>
	public static string Restart(int frames = 300)
	{
		PlayerLoop.Reset();
		GameCareers.Current = null;
		GameProfiles.Current = null;
		GamePlayerProgress.Instance = null;
		GameLevels.Current = null;
		AlertDialog.IsActive = false;
		ProductPurchase.Instance = null;
		typeof(GameDatas).GetField("current", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Host.Boot();
		return Run("frames " + frames);
	}

	/// <summary>Runs commands and returns all they printed.</summary>
	public static string Run(params string[] lines)
	{
		string all = "";
		foreach (string line in lines) all += Host.Execute(line) + "\n";
		return all;
	}

	/// <summary>Runs code in the game and returns what it printed.</summary>
	public static string Output(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(old); }
		return output.ToString();
	}

	/// <summary>The scene's object of that name, active or not (the K-th with name#K).</summary>
	public static GameObject Find(string name)
	{
		int k = 1;
		int hash = name.IndexOf('#');
		if (hash > 0) { k = int.Parse(name.Substring(hash + 1)); name = name.Substring(0, hash); }
		foreach (GameObject go in PlayerLoop.SceneObjects())
			if (go.name == name && --k == 0) return go;
		return null;
	}

	public static T Get<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	public static string Text(string name)
	{
		return Get<SpriteText>(name).Text;
	}

	/// <summary>The saved profile, read back from its file.</summary>
	public static GameProfile Saved
	{
		get { return LitJson.JsonMapper.ToObject<GameProfile>(File.ReadAllText(GameState.Instance.ProfilePath)); }
	}

	/// <summary>From the main menu to the results of the race for career event K (1..16).</summary>
	public static string RaceEvent(int k)
	{
		return Run("tap ButtonRace", "frames 20", "tap ButtonEvent#" + k, "frames 2400");
	}
}
