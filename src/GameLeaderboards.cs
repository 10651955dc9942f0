/*
 * Loads the leaderboard entries, each carrying only a code, from the leaderboards JSON resource on
 * the first GetAll call on the shared instance, and caches the list. Later calls return that same
 * list object without reading the resource again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The network leaderboards from Resources/leaderboards.json, by the codes
/// GamePlayerProgress.FilterThirdpartyNetworkLeaderboard makes of statistic codes.
/// </summary>
public class GameLeaderboards
{
    private static GameLeaderboards instance;
    private List<GameLeaderboard> items;

    public static GameLeaderboards Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameLeaderboards();
            }
            return instance;
        }
    }

    public List<GameLeaderboard> GetAll()
    {
        if (items == null)
        {
            // The empty list is set first, so a missing resource yields an empty list that is
            // never reloaded.
            items = new List<GameLeaderboard>();
            TextAsset textAsset = Resources.Load("leaderboards", typeof(TextAsset)) as TextAsset;
            if (textAsset != null)
            {
                items = JsonMapper.ToObject<List<GameLeaderboard>>(textAsset.text);
            }
        }
        return items;
    }
}

public class GameLeaderboard
{
    public string code;
}
