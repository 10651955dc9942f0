/*
 * Declares the statistic codes as string constants and lazily loads the statistic descriptions
 * from the statistics JSON resource through one shared instance. GetAll parses the resource on its
 * first call and caches the list, returning that same object afterwards. GameProfile stores values
 * by these strings with GetStatisticValue and SetStatisticValue, where a code never set reads as
 * 0. Nothing here checks that each constant has an entry in the file.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Statistic codes kept in the profile, and their display data from Resources/statistics.json,
/// in the order the records screen lists and groups them.
/// </summary>
public class GameStatistics
{
    /// <summary>
    /// A changed string here leaves numbers already saved under the old key unread, so they show as
    /// 0 under the new one.
    /// </summary>
    public const string STAT_TOTAL_TIMES_PLAYED = "total-times-played";
    public const string STAT_TOTAL_WINS = "total-wins";
    public const string STAT_TOTAL_LOSSES = "total-losses";
    public const string STAT_TOTAL_TIME_PLAYED = "total-time-played";
    public const string STAT_FINISHES_FIRST = "finishes-first";
    public const string STAT_FINISHES_SECOND = "finishes-second";
    public const string STAT_FINISHES_THIRD = "finishes-third";
    public const string STAT_FINISHES_FOURTH = "finishes-fourth";
    public const string STAT_CONSECUTIVE_WINS = "consecutive-wins";
    public const string STAT_CONSECUTIVE_LOSSES = "consecutive-losses";
    public const string STAT_LAPS = "laps";
    public const string STAT_LEAD_LAPS = "lead-laps";
    public const string STAT_TIME_LEADING = "time-leading";
    public const string STAT_HOLE_SHOT = "hole-shot";
    public const string STAT_FAIL_START = "fail-start";
    public const string STAT_PASS = "pass";
    public const string STAT_PASSED = "passed";
    public const string STAT_BUMP = "bump";
    public const string STAT_HIT = "hit";
    public const string STAT_BOOST = "boost";
    public const string STAT_MUD = "mud";
    public const string STAT_MILES_DRIVEN = "miles-driven";
    /// <summary>
    /// Career events come as won and played pairs: one overall pair and one pair for each of
    /// amateur, semi, pro and star.
    /// </summary>
    public const string STAT_TOTAL_CAREER_EVENTS_WON = "total-career-events-won";
    public const string STAT_TOTAL_CAREER_EVENTS_PLAYED = "total-career-events-played";
    public const string STAT_TOTAL_CAREER_EVENTS_WON_AMATEUR = "total-career-events-won-amateur";
    public const string STAT_TOTAL_CAREER_EVENTS_PLAYED_AMATEUR = "total-career-events-played-amateur";
    public const string STAT_TOTAL_CAREER_EVENTS_WON_SEMI = "total-career-events-won-semi";
    public const string STAT_TOTAL_CAREER_EVENTS_PLAYED_SEMI = "total-career-events-played-semi";
    public const string STAT_TOTAL_CAREER_EVENTS_WON_PRO = "total-career-events-won-pro";
    public const string STAT_TOTAL_CAREER_EVENTS_PLAYED_PRO = "total-career-events-played-pro";
    public const string STAT_TOTAL_CAREER_EVENTS_WON_STAR = "total-career-events-won-star";
    public const string STAT_TOTAL_CAREER_EVENTS_PLAYED_STAR = "total-career-events-played-star";
    /// <summary>
    /// Race times in seconds suit FormatUtil's time formatters, which take seconds as a double.
    /// </summary>
    public const string STAT_FASTEST_LAP = "fastest-lap";
    public const string STAT_FASTEST_RACE = "fastest-race";

    private static GameStatistics instance;
    private List<GameStatistic> items;

    public static GameStatistics Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameStatistics();
            }
            return instance;
        }
    }

    public List<GameStatistic> GetAll()
    {
        if (items == null)
        {
            // An empty list is set first, so a missing resource gives an empty list that later
            // calls return without trying to load again.
            items = new List<GameStatistic>();
            TextAsset textAsset = Resources.Load("statistics", typeof(TextAsset)) as TextAsset;
            if (textAsset != null)
            {
                items = JsonMapper.ToObject<List<GameStatistic>>(textAsset.text);
            }
        }
        // The cached list is shared; changes a caller makes to it are seen by every later GetAll
        // caller.
        return items;
    }
}

/// <summary>
/// LitJson creates these from the JSON entries by their public field names; a field missing from an
/// entry stays null.
/// </summary>
public class GameStatistic
{
    public string code;
    public string display_name;
    public string description;
    // "int", "time" (seconds), "float" or "decimal"
    public string type;
}
