using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The levels from Resources/levels.json: "all" plus one per level scene, codes in lower case
/// (statistics are keyed by them). Current is the level being raced, "all" until one is set.
/// </summary>
public class GameLevels
{
    public const string ENV_ALL = "all";

    private static GameLevels instance;
    private static GameLevel current;

    public List<GameLevel> items = new List<GameLevel>();

    public static GameLevels Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameLevels();
            }
            return instance;
        }
    }

    public static GameLevel Current
    {
        get
        {
            if (current == null)
            {
                return Instance.GetLevelById(ENV_ALL);
            }
            return current;
        }
        set
        {
            current = value;
        }
    }

    public GameLevels()
    {
        TextAsset textAsset = Resources.Load("levels", typeof(TextAsset)) as TextAsset;
        if (textAsset != null)
        {
            items = JsonMapper.ToObject<List<GameLevel>>(textAsset.text);
        }
    }

    /// <summary>
    /// The level whose code matches id, ignoring case (a scene name such as Level3 finds level3);
    /// null when none does.
    /// </summary>
    public GameLevel GetLevelById(string id)
    {
        foreach (GameLevel level in items)
        {
            if (string.Equals(level.code, id, System.StringComparison.OrdinalIgnoreCase))
            {
                return level;
            }
        }
        return null;
    }
}

public class GameLevel
{
    public string code;
    public string display_name;
}
