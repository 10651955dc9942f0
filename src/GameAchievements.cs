/*
 * Defines the achievement codes as string constants and loads the achievement entries from the
 * achievements JSON resource through one lazily created shared instance. The resource is read on
 * the first GetAll call, and later calls hand back the same cached list without reading it again.
 * Nothing in this class ties the constants to the loaded entries. GameProfile keeps earned flags
 * in a dictionary keyed by strings, where a key that was never set reads as false.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Achievement codes kept in the profile, and their data from Resources/achievements.json, in the
/// order the records screen lists them under its section headers.
/// </summary>
public class GameAchievements
{
    /// <summary>
    /// Where these strings are used as profile keys, changing one here leaves flags already saved
    /// under the old string unread, and GetAchievementValue then reports false for the new one.
    /// </summary>
    public const string ACHIEVE_FIRST_RACE = "achieve-first-race";
    public const string ACHIEVE_FIRST_CAREER_SPONSORED_EVENT = "achieve-first-career-sponsored-event";
    public const string ACHIEVE_COMPLETE_A_CAREER = "achieve-complete-a-career";
    public const string ACHIEVE_COMPLETE_AMATEUR_CAREER = "achieve-complete-amateur-career";
    public const string ACHIEVE_COMPLETE_SEMIPRO_CAREER = "achieve-complete-semipro-career";
    public const string ACHIEVE_COMPLETE_PRO_CAREER = "achieve-complete-pro-career";
    public const string ACHIEVE_COMPLETE_STAR_CAREER = "achieve-complete-star-career";
    public const string ACHIEVE_COMPLETE_CAREER = "achieve-complete-career";
    /// <summary>
    /// No code here reads a number out of these names; the numeric suffix is only part of the key
    /// string.
    /// </summary>
    public const string ACHIEVE_HOUR_1 = "achieve-hour-1";
    public const string ACHIEVE_HOUR_2 = "achieve-hour-2";
    public const string ACHIEVE_HOUR_5 = "achieve-hour-5";
    public const string ACHIEVE_HOUR_10 = "achieve-hour-10";
    public const string ACHIEVE_WIN = "achieve-win";
    public const string ACHIEVE_WIN_10 = "achieve-win-10";
    public const string ACHIEVE_WIN_25 = "achieve-win-25";
    public const string ACHIEVE_WIN_50 = "achieve-win-50";
    public const string ACHIEVE_WIN_100 = "achieve-win-100";
    public const string ACHIEVE_WIN_250 = "achieve-win-250";
    public const string ACHIEVE_WIN_500 = "achieve-win-500";
    public const string ACHIEVE_WIN_1000 = "achieve-win-1000";
    public const string ACHIEVE_LOSS = "achieve-loss";
    public const string ACHIEVE_LOSS_10 = "achieve-loss-10";
    public const string ACHIEVE_LOSS_25 = "achieve-loss-25";
    public const string ACHIEVE_LOSS_50 = "achieve-loss-50";
    public const string ACHIEVE_LOSS_100 = "achieve-loss-100";
    /// <summary>
    /// The consecutive codes are keys separate from the plain win and loss codes; GameStatistics
    /// declares matching STAT_CONSECUTIVE_WINS and STAT_CONSECUTIVE_LOSSES names.
    /// </summary>
    public const string ACHIEVE_CONSECUTIVE_WINS_3 = "achieve-consecutive-wins-3";
    public const string ACHIEVE_CONSECUTIVE_WINS_5 = "achieve-consecutive-wins-5";
    public const string ACHIEVE_CONSECUTIVE_WINS_10 = "achieve-consecutive-wins-10";
    public const string ACHIEVE_CONSECUTIVE_LOSSES_3 = "achieve-consecutive-losses-3";
    public const string ACHIEVE_CONSECUTIVE_LOSSES_10 = "achieve-consecutive-losses-10";
    /// <summary>
    /// The PASS and PASSED groups differ by one word but are distinct keys, just as GameStatistics
    /// has separate STAT_PASS and STAT_PASSED and GameMessages has separate pass and passed event
    /// names.
    /// </summary>
    public const string ACHIEVE_PASS_0 = "achieve-pass-0";
    public const string ACHIEVE_PASS_5 = "achieve-pass-5";
    public const string ACHIEVE_PASS_10 = "achieve-pass-10";
    public const string ACHIEVE_PASS_25 = "achieve-pass-25";
    public const string ACHIEVE_PASS_50 = "achieve-pass-50";
    public const string ACHIEVE_PASS_100 = "achieve-pass-100";
    public const string ACHIEVE_PASS_250 = "achieve-pass-250";
    public const string ACHIEVE_PASS_500 = "achieve-pass-500";
    public const string ACHIEVE_PASS_1000 = "achieve-pass-1000";
    public const string ACHIEVE_PASS_2500 = "achieve-pass-2500";
    public const string ACHIEVE_PASS_5000 = "achieve-pass-5000";
    public const string ACHIEVE_PASSED_0 = "achieve-passed-0";
    public const string ACHIEVE_PASSED_5 = "achieve-passed-5";
    public const string ACHIEVE_PASSED_10 = "achieve-passed-10";
    public const string ACHIEVE_PASSED_25 = "achieve-passed-25";
    public const string ACHIEVE_PASSED_50 = "achieve-passed-50";
    public const string ACHIEVE_PASSED_100 = "achieve-passed-100";
    public const string ACHIEVE_PASSED_250 = "achieve-passed-250";
    public const string ACHIEVE_PASSED_500 = "achieve-passed-500";
    public const string ACHIEVE_PASSED_1000 = "achieve-passed-1000";
    /// <summary>
    /// ACHIEVE_LEAD_LAP has no number and is declared between the -0 and -5 codes; declaration
    /// order here has no effect, since the list GetAll returns follows the array order of the JSON
    /// file.
    /// </summary>
    public const string ACHIEVE_LEAD_LAP_0 = "achieve-lead-lap-0";
    public const string ACHIEVE_LEAD_LAP = "achieve-lead-lap";
    public const string ACHIEVE_LEAD_LAP_5 = "achieve-lead-lap-5";
    public const string ACHIEVE_LEAD_LAP_10 = "achieve-lead-lap-10";
    public const string ACHIEVE_LEAD_LAP_25 = "achieve-lead-lap-25";
    public const string ACHIEVE_LEAD_LAP_50 = "achieve-lead-lap-50";
    public const string ACHIEVE_LEAD_LAP_100 = "achieve-lead-lap-100";
    public const string ACHIEVE_LEAD_LAP_250 = "achieve-lead-lap-250";
    public const string ACHIEVE_LEAD_LAP_500 = "achieve-lead-lap-500";
    public const string ACHIEVE_LEAD_LAP_1000 = "achieve-lead-lap-1000";
    public const string ACHIEVE_LEAD_LAP_2500 = "achieve-lead-lap-2500";
    public const string ACHIEVE_LEAD_LAP_5000 = "achieve-lead-lap-5000";
    public const string ACHIEVE_LAPS_10 = "achieve-laps-10";
    public const string ACHIEVE_LAPS_25 = "achieve-laps-25";
    public const string ACHIEVE_LAPS_50 = "achieve-laps-50";
    public const string ACHIEVE_LAPS_100 = "achieve-laps-100";
    public const string ACHIEVE_LAPS_250 = "achieve-laps-250";
    public const string ACHIEVE_LAPS_500 = "achieve-laps-500";
    public const string ACHIEVE_LAPS_1000 = "achieve-laps-1000";
    public const string ACHIEVE_LAPS_2500 = "achieve-laps-2500";
    public const string ACHIEVE_LAPS_5000 = "achieve-laps-5000";
    public const string ACHIEVE_MILES_1 = "achieve-miles-1";
    public const string ACHIEVE_MILES_5 = "achieve-miles-5";
    public const string ACHIEVE_MILES_10 = "achieve-miles-10";
    public const string ACHIEVE_MILES_25 = "achieve-miles-25";
    public const string ACHIEVE_MILES_50 = "achieve-miles-50";
    public const string ACHIEVE_MILES_100 = "achieve-miles-100";
    public const string ACHIEVE_MILES_250 = "achieve-miles-250";
    public const string ACHIEVE_MILES_500 = "achieve-miles-500";
    public const string ACHIEVE_MILES_1000 = "achieve-miles-1000";
    public const string ACHIEVE_MILES_2500 = "achieve-miles-2500";
    public const string ACHIEVE_MILES_5000 = "achieve-miles-5000";
    public const string ACHIEVE_BOOST = "achieve-boost";
    public const string ACHIEVE_BOOST_10 = "achieve-boost-10";
    public const string ACHIEVE_BOOST_25 = "achieve-boost-25";
    public const string ACHIEVE_BOOST_50 = "achieve-boost-50";
    public const string ACHIEVE_BOOST_100 = "achieve-boost-100";
    public const string ACHIEVE_BOOST_250 = "achieve-boost-250";
    public const string ACHIEVE_BOOST_500 = "achieve-boost-500";
    public const string ACHIEVE_BOOST_1000 = "achieve-boost-1000";
    public const string ACHIEVE_BOOST_2500 = "achieve-boost-2500";
    public const string ACHIEVE_BOOST_5000 = "achieve-boost-5000";
    public const string ACHIEVE_BOOST_10000 = "achieve-boost-10000";
    /// <summary>
    /// As in the pass, passed, lead-lap and hits groups, the -0 code is a key separate from any
    /// unsuffixed one such as ACHIEVE_MUD.
    /// </summary>
    public const string ACHIEVE_MUD_0 = "achieve-mud-0";
    public const string ACHIEVE_MUD = "achieve-mud";
    public const string ACHIEVE_MUD_5 = "achieve-mud-5";
    public const string ACHIEVE_MUD_10 = "achieve-mud-10";
    public const string ACHIEVE_MUD_25 = "achieve-mud-25";
    public const string ACHIEVE_MUD_50 = "achieve-mud-50";
    public const string ACHIEVE_MUD_100 = "achieve-mud-100";
    public const string ACHIEVE_MUD_250 = "achieve-mud-250";
    public const string ACHIEVE_MUD_500 = "achieve-mud-500";
    public const string ACHIEVE_MUD_1000 = "achieve-mud-1000";
    /// <summary>
    /// The two UI codes carry no number and belong to no counted group.
    /// </summary>
    public const string ACHIEVE_UI_HELP = "achieve-ui-help";
    public const string ACHIEVE_UI_CREDITS = "achieve-ui-credits";
    /// <summary>
    /// Hits and bumps are separate groups with separate keys, as are STAT_HIT and STAT_BUMP in
    /// GameStatistics.
    /// </summary>
    public const string ACHIEVE_HITS_0 = "achieve-hits-0";
    public const string ACHIEVE_HITS_1 = "achieve-hits-1";
    public const string ACHIEVE_HITS_5 = "achieve-hits-5";
    public const string ACHIEVE_HITS_10 = "achieve-hits-10";
    public const string ACHIEVE_HITS_50 = "achieve-hits-50";
    public const string ACHIEVE_HITS_100 = "achieve-hits-100";
    public const string ACHIEVE_HITS_250 = "achieve-hits-250";
    public const string ACHIEVE_HITS_500 = "achieve-hits-500";
    public const string ACHIEVE_HITS_1000 = "achieve-hits-1000";
    public const string ACHIEVE_HITS_2500 = "achieve-hits-2500";
    public const string ACHIEVE_HITS_5000 = "achieve-hits-5000";
    public const string ACHIEVE_BUMPS_1 = "achieve-bumps-1";
    public const string ACHIEVE_BUMPS_5 = "achieve-bumps-5";
    public const string ACHIEVE_BUMPS_10 = "achieve-bumps-10";
    public const string ACHIEVE_BUMPS_50 = "achieve-bumps-50";
    public const string ACHIEVE_BUMPS_100 = "achieve-bumps-100";
    public const string ACHIEVE_BUMPS_250 = "achieve-bumps-250";
    public const string ACHIEVE_BUMPS_500 = "achieve-bumps-500";
    public const string ACHIEVE_BUMPS_1000 = "achieve-bumps-1000";
    public const string ACHIEVE_BUMPS_2500 = "achieve-bumps-2500";
    public const string ACHIEVE_BUMPS_5000 = "achieve-bumps-5000";

    /// <summary>
    /// Created on the first read of Instance and kept for the rest of the run.
    /// </summary>
    private static GameAchievements instance;
    /// <summary>
    /// Null until the first GetAll call; once it holds a list, later calls skip loading.
    /// </summary>
    private List<GameAchievement> items;

    /// <summary>
    /// No constructor is declared, so creating the instance loads nothing; the JSON is read only in
    /// GetAll.
    /// </summary>
    public static GameAchievements Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameAchievements();
            }
            return instance;
        }
    }

    public List<GameAchievement> GetAll()
    {
        if (items == null)
        {
            // Set to an empty list before loading, so a missing resource gives callers an empty
            // list instead of null and no later call tries again; the same holds if parsing
            // throws, because the empty list is already in place.
            items = new List<GameAchievement>();
            // Resources.Load finds an asset named achievements in a Resources folder, without
            // extension; the as-cast gives null when the asset is absent or is not a TextAsset.
            TextAsset textAsset = Resources.Load("achievements", typeof(TextAsset)) as TextAsset;
            if (textAsset != null)
            {
                // LitJson maps the file's top-level JSON array into GameAchievement objects in
                // array order, replacing the empty list.
                items = JsonMapper.ToObject<List<GameAchievement>>(textAsset.text);
            }
        }
        // The cached list itself is returned, not a copy, so a caller that adds or removes entries
        // changes what every later caller sees.
        return items;
    }
}
