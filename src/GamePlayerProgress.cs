/*
 * Turns a finished race into saved profile statistics and unlocked achievements. ProcessRaceResult
 * reads the race manager and the race results data. When the human finished a full round, it adds
 * counters, best times and win/loss streaks through the SetStat* helpers, and each of those writes
 * both a global key and a per-track key that ends in the prepared track name. It then runs the
 * threshold ladders in the two HandleInGame* methods, saves, checks win, loss, time, streak and
 * career thresholds, and saves again through GameGlobal. Every achievement here goes through
 * SetAchievement, which reports and queues it only on its first unlock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayerProgress
{
    /// <summary>
    /// Comparison selector for the double overload of CheckStatSetAchievement, with the statistic
    /// on the left of the comparison and checkValue on the right.
    /// </summary>
    public enum StatEqualityType
    {
        STAT_GREATER_THAN_OR_EQUAL_TO = 0,
        STAT_LESS_THAN_OR_EQUAL_TO,
        STAT_GREATER_THAN,
        STAT_LESS_THAN,
        EQUAL_TO
    }
    
    /// <summary>
    /// Backing field for the lazily created singleton. It is volatile so that the unlocked first
    /// null check in Instance reads a fully published reference.
    /// </summary>
    private static volatile GamePlayerProgress instance; 

    public RaceManagerScript race = null;
    public double currentMilesDriven = -0.5;

    /// <summary>
    /// Vehicle counters for the human racer. ProcessRaceResult() reads this field without checking
    /// it, so it has to be set first, normally through the overload that takes VehicleStats.
    /// </summary>
    public VehicleStats humanVehicleStats = null;
    /// <summary>
    /// Refreshed on every ProcessRaceResult call that runs while a race manager exists, together
    /// with playerResults, race, profile and humanPlace.
    /// </summary>
    public GameRaceResultPlayer humanPlayerResult = null;
    public List<GameRaceResultPlayer> playerResults = null;
	public List<AchievementMeta> achievementMetaList = new List<AchievementMeta>();
    /// <summary>
    /// The profile that the statistic-reading CheckStatSetAchievement overloads use. It is null
    /// until ProcessRaceResult assigns GameProfiles.Current to it.
    /// </summary>
    public GameProfile profile = null;
    public GameGlobal glob = null;

    /// <summary>
    /// Lock object that serializes the first creation of the singleton, so two threads that both
    /// see a null instance still build only one object.
    /// </summary>
    private static object syncRoot = new object();

    public List<string> gameCenterLeaderboards = new List<string>();


    /// <summary>
    /// Per-run flag that Reset clears.
    /// </summary>
    public bool hasSetMPHAchievementThisRun = false;
    /// <summary>
    /// didWin comes from the result's isWinner. finishedFullRound is true only when more than two
    /// lap times were recorded, and both are recomputed on each processed race.
    /// </summary>
    public bool didWin = false;
    public bool finishedFullRound = false;
    
    public string lastTrackName = "";
    public int humanPlace = 0;

    /// <summary>
    /// Double-checked lazy singleton: the lock is taken only while the instance is null, and the
    /// second check stops a waiting thread from creating a second object.
    /// </summary>
    public static GamePlayerProgress Instance
    {
        get
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new GamePlayerProgress();
                    }
                }
            }

            return instance;
        }
        // The setter assigns without the lock. Assigning null makes the next get build a new
        // instance.
        set
        {
            instance = value;
        }
    }
    

    /// <summary>
    /// Resolves the globals object when the instance is built and defaults the last track name to
    /// the all-environments level constant.
    /// </summary>
    public GamePlayerProgress()
    {
        glob = FindGlobals();

        lastTrackName = GameLevels.ENV_ALL;

        OnEnable();
    }

    private void OnEnable()
    {
    }
    private void OnDisable()
    {
    }

    /// <summary>
    /// Clears only the per-run MPH flag. Race statistics and achievements live in the profile and
    /// are not affected.
    /// </summary>
    public void Reset()
    {
        hasSetMPHAchievementThisRun = false;
    }

    /// <summary>
    /// Stores the stats first because the parameterless ProcessRaceResult reads them from the
    /// humanVehicleStats field rather than taking a parameter.
    /// </summary>
    public void ProcessRaceResult(VehicleStats vehicleStats)
    {
        humanVehicleStats = vehicleStats;
        ProcessRaceResult();
    }

    /// <summary>
    /// Checks the lead-lap and lap-count ladders. The base is the stored profile total. When
    /// endOfRace is false, the live counters of the race in progress are added to it. When it is
    /// true, ProcessRaceResult has already added this race into the stored totals, so adding the
    /// counters again would count the race twice.
    /// </summary>
    public void HandleInGameLapAchievements(VehicleStats humanVehicleStats, int lap, bool endOfRace)
    {
        // The whole method is gated on the implicit bool conversion of VehicleStats, so nothing is
        // awarded when that conversion is false.
        if (humanVehicleStats)
        {
            double lapsInFirstPlace = 0;
        

            if (endOfRace)
            {
                // This award depends only on this race's CleanLaps count, not on any stored total,
                // so it is checked only at the end of a race.
                if (humanVehicleStats.CleanLaps > 0)
                {
                    SetAchievement(GameAchievements.ACHIEVE_HITS_0, true);
                }
            }
            
            lapsInFirstPlace = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_LEAD_LAPS);
            // Mid-race example: a stored total of 8 with 2 live laps in first place gives 10,
            // which unlocks the 1, 5 and 10 tiers before the race ends.
            if (!endOfRace)
                lapsInFirstPlace += humanVehicleStats.LapsInFirstPlace;

          

            if (endOfRace)
            {
                // Awarded when the finished race had no laps in first place. It is checked only at
                // the end because a running race could still gain a lead lap.
                if (humanVehicleStats.LapsInFirstPlace == 0)
                {
                    SetAchievement(GameAchievements.ACHIEVE_LEAD_LAP_0, true);
                }                
            }

            // The thresholds are not exclusive. A total of 30 passes the 1, 5, 10 and 25 checks,
            // and the tiers already held are no-ops inside SetAchievement.
            if (lapsInFirstPlace >= 1)
            {
                SetAchievement(GameAchievements.ACHIEVE_LEAD_LAP, true);
            }
            if (lapsInFirstPlace >= 5)
            {
                SetAchievement(GameAchievements.ACHIEVE_LEAD_LAP_5, true);
            }
            if (lapsInFirstPlace >= 10)
            {
                SetAchievement(GameAchievements.ACHIEVE_LEAD_LAP_10, true);
            }
            if (lapsInFirstPlace >= 25)
            {
                SetAchievement(GameAchievements.ACHIEVE_LEAD_LAP_25, true);
            }
            if (lapsInFirstPlace >= 50)
            {
                SetAchievement(GameAchievements.ACHIEVE_LEAD_LAP_50, true);
            }
            if (lapsInFirstPlace >= 100)
            {
                SetAchievement(GameAchievements.ACHIEVE_LEAD_LAP_100, true);
            }
            if (lapsInFirstPlace >= 250)
            {
                SetAchievement(GameAchievements.ACHIEVE_LEAD_LAP_250, true);
            }
            if (lapsInFirstPlace >= 500)
            {
                SetAchievement(GameAchievements.ACHIEVE_LEAD_LAP_500, true);
            }
            if (lapsInFirstPlace >= 1000)
            {
                SetAchievement(GameAchievements.ACHIEVE_LEAD_LAP_1000, true);
            }
            if (lapsInFirstPlace >= 2500)
            {
                SetAchievement(GameAchievements.ACHIEVE_LEAD_LAP_2500, true);
            }
            if (lapsInFirstPlace >= 5000)
            {
                SetAchievement(GameAchievements.ACHIEVE_LEAD_LAP_5000, true);
            }

            // Completed laps come from the profile's lap statistic. The lap argument is added only
            // mid-race, so the value ProcessRaceResult passes at the end is not used.
            double laps = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_LAPS);
            if (!endOfRace)
                laps += lap;

            
            if (laps >= 10)
            {
                SetAchievement(GameAchievements.ACHIEVE_LAPS_10, true);
            }
            if (laps >= 25)
            {
                SetAchievement(GameAchievements.ACHIEVE_LAPS_25, true);
            }
            if (laps >= 50)
            {
                SetAchievement(GameAchievements.ACHIEVE_LAPS_50, true);
            }
            if (laps >= 100)
            {
                SetAchievement(GameAchievements.ACHIEVE_LAPS_100, true);
            }
            if (laps >= 250)
            {
                SetAchievement(GameAchievements.ACHIEVE_LAPS_250, true);
            }
            if (laps >= 500)
            {
                SetAchievement(GameAchievements.ACHIEVE_LAPS_500, true);
            }
            if (laps >= 1000)
            {
                SetAchievement(GameAchievements.ACHIEVE_LAPS_1000, true);
            }
            if (laps >= 2500)
            {
                SetAchievement(GameAchievements.ACHIEVE_LAPS_2500, true);
            }
            if (laps >= 5000)
            {
                SetAchievement(GameAchievements.ACHIEVE_LAPS_5000, true);
            }
        }
    }

    /// <summary>
    /// Runs seven cumulative ladders on the same pattern: hits, bumps, boosts, mud, passes made,
    /// times passed and miles. Each ladder starts from the stored profile statistic and adds the
    /// matching live counter only when endOfRace is false, because at the end of a race those
    /// counters are already accumulated.
    /// </summary>
    public void HandleInGameAchievements(VehicleStats humanVehicleStats, bool endOfRace)
    {
        if(humanVehicleStats)
        {
            double total = 0;


            ///////HITS////
            total = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_HIT);
            // Hits count collisions received from other bikes, which matches how ProcessRaceResult
            // feeds STAT_HIT.
            if (!endOfRace)
                total += humanVehicleStats.CollisionsFromOtherBikes;
           
            if (total >= 1)
            {
                SetAchievement(GameAchievements.ACHIEVE_HITS_1, true);
            }
            if (total >= 5)
            {
                SetAchievement(GameAchievements.ACHIEVE_HITS_5, true);
            }
            if (total >= 10)
            {
                SetAchievement(GameAchievements.ACHIEVE_HITS_10, true);
            }
            if (total >= 50)
            {
                SetAchievement(GameAchievements.ACHIEVE_HITS_50, true);
            }
            if (total >= 100)
            {
                SetAchievement(GameAchievements.ACHIEVE_HITS_100, true);
            }
            if (total >= 250)
            {
                SetAchievement(GameAchievements.ACHIEVE_HITS_250, true);
            }
            if (total >= 500)
            {
                SetAchievement(GameAchievements.ACHIEVE_HITS_500, true);
            }
            if (total >= 1000)
            {
                SetAchievement(GameAchievements.ACHIEVE_HITS_1000, true);
            }
            if (total >= 2500)
            {
                SetAchievement(GameAchievements.ACHIEVE_HITS_2500, true);
            }

            if (total >= 5000)
            {
                SetAchievement(GameAchievements.ACHIEVE_HITS_5000, true);
            }

            ///////BUMPS////
            total = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_BUMP);
            // Bumps count collisions this bike caused, which is the same counter ProcessRaceResult
            // adds to STAT_BUMP.
            if (!endOfRace)
                total += humanVehicleStats.CollisionsOnOtherBikes;
            
            if (total >= 1)
            {
                SetAchievement(GameAchievements.ACHIEVE_BUMPS_1, true);
            }
            if (total >= 5)
            {
                SetAchievement(GameAchievements.ACHIEVE_BUMPS_5, true);
            }
            if (total >= 10)
            {
                SetAchievement(GameAchievements.ACHIEVE_BUMPS_10, true);
            }
            if (total >= 50)
            {
                SetAchievement(GameAchievements.ACHIEVE_BUMPS_50, true);
            }
            if (total >= 100)
            {
                SetAchievement(GameAchievements.ACHIEVE_BUMPS_100, true);
            }
            if (total >= 250)
            {
                SetAchievement(GameAchievements.ACHIEVE_BUMPS_250, true);
            }
            if (total >= 500)
            {
                SetAchievement(GameAchievements.ACHIEVE_BUMPS_500, true);
            }
            if (total >= 1000)
            {
                SetAchievement(GameAchievements.ACHIEVE_BUMPS_1000, true);
            }
            if (total >= 2500)
            {
                SetAchievement(GameAchievements.ACHIEVE_BUMPS_2500, true);
            }
            if (total >= 5000)
            {
                SetAchievement(GameAchievements.ACHIEVE_BUMPS_5000, true);
            }

            //////BOOSTS/////////
            total = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_BOOST);
            // The boost ladder goes one tier higher than the others, up to 10000.
            if (!endOfRace)
                total += humanVehicleStats.BoostsHit;
            

            if (total >= 1)
            {
                SetAchievement(GameAchievements.ACHIEVE_BOOST, true);
            }
            if (total >= 10)
            {
                SetAchievement(GameAchievements.ACHIEVE_BOOST_10, true);
            }
            if (total >= 25)
            {
                SetAchievement(GameAchievements.ACHIEVE_BOOST_25, true);
            }
            if (total >= 50)
            {
                SetAchievement(GameAchievements.ACHIEVE_BOOST_50, true);
            }
            if (total >= 100)
            {
                SetAchievement(GameAchievements.ACHIEVE_BOOST_100, true);
            }
            if (total >= 250)
            {
                SetAchievement(GameAchievements.ACHIEVE_BOOST_250, true);
            }
            if (total >= 500)
            {
                SetAchievement(GameAchievements.ACHIEVE_BOOST_500, true);
            }
            if (total >= 1000)
            {
                SetAchievement(GameAchievements.ACHIEVE_BOOST_1000, true);
            }
            if (total >= 2500)
            {
                SetAchievement(GameAchievements.ACHIEVE_BOOST_2500, true);
            }
            if (total >= 5000)
            {
                SetAchievement(GameAchievements.ACHIEVE_BOOST_5000, true);
            }
            if (total >= 10000)
            {
                SetAchievement(GameAchievements.ACHIEVE_BOOST_10000, true);
            }
            ////////////MUD///////
            total = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_MUD);
            if (!endOfRace)
                total += humanVehicleStats.MudPuddlesHit;
            
            // The zero-mud award checks only this race's counter, so an end-of-race run with no
            // puddles unlocks it whatever the lifetime total is.
            if (endOfRace && humanVehicleStats.MudPuddlesHit == 0)
                SetAchievement(GameAchievements.ACHIEVE_MUD_0, true);

            if (total >= 1)
            {
                SetAchievement(GameAchievements.ACHIEVE_MUD, true);
            }
            if (total >= 5)
            {
                SetAchievement(GameAchievements.ACHIEVE_MUD_5, true);
            }
            if (total >= 10)
            {
                SetAchievement(GameAchievements.ACHIEVE_MUD_10, true);
            }
            if (total >= 25)
            {
                SetAchievement(GameAchievements.ACHIEVE_MUD_25, true);
            }
            if (total >= 50)
            {
                SetAchievement(GameAchievements.ACHIEVE_MUD_50, true);
            }
            if (total >= 100)
            {
                SetAchievement(GameAchievements.ACHIEVE_MUD_100, true);
            }
            if (total >= 250)
            {
                SetAchievement(GameAchievements.ACHIEVE_MUD_250, true);
            }
            if (total >= 500)
            {
                SetAchievement(GameAchievements.ACHIEVE_MUD_500, true);
            }
            if (total >= 1000)
            {
                SetAchievement(GameAchievements.ACHIEVE_MUD_1000, true);
            }
            ///PASS
            total = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_PASS);
            if (!endOfRace)
                total += humanVehicleStats.TimesIPassedSomeone;

            // As with mud, the zero award uses only this race's counter. The pass ladder that
            // follows starts at 5 and has no tier at 1.
            if (endOfRace && humanVehicleStats.TimesIPassedSomeone == 0)
                SetAchievement(GameAchievements.ACHIEVE_PASS_0, true);

            if (total >= 5)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASS_5, true);
            }
            if (total >= 10)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASS_10, true);
            }
            if (total >= 25)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASS_25, true);
            }
            if (total >= 50)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASS_50, true);
            }
            if (total >= 100)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASS_100, true);
            }
            if (total >= 250)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASS_250, true);
            }
            if (total >= 500)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASS_500, true);
            }
            if (total >= 1000)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASS_1000, true);
            }
            if (total >= 2500)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASS_2500, true);
            }
            if (total >= 5000)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASS_5000, true);
            }

            ///Passed
            total = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_PASSED);
            if (!endOfRace)
                total += humanVehicleStats.TimesPassed;

            // The zero award for never being passed also depends only on the finished race's
            // counter.
            if(endOfRace && humanVehicleStats.TimesPassed == 0)
                SetAchievement(GameAchievements.ACHIEVE_PASSED_0, true);

            if (total >= 5)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASSED_5, true);
            }
            if (total >= 10)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASSED_10, true);
            }
            if (total >= 25)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASSED_25, true);
            }
            if (total >= 50)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASSED_50, true);
            }
            if (total >= 100)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASSED_100, true);
            }
            if (total >= 250)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASSED_250, true);
            }
            if (total >= 500)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASSED_500, true);
            }
            if (total >= 1000)
            {
                SetAchievement(GameAchievements.ACHIEVE_PASSED_1000, true);
            }

            //Miles Driven
            total = GameProfiles.Current.GetStatisticValue(GameStatistics.STAT_MILES_DRIVEN);
            // Miles are fractional. For example, 4.6 stored plus 0.5 live gives 5.1, which unlocks
            // both the 1-mile and 5-mile tiers mid-race.
            if (!endOfRace)
                total += humanVehicleStats.MilesDriven;
            
            
            if (total >= 1)
            {
                SetAchievement(GameAchievements.ACHIEVE_MILES_1, true);
            }
            if (total >= 5)
            {
                SetAchievement(GameAchievements.ACHIEVE_MILES_5, true);
            }
            if (total >= 10)
            {
                SetAchievement(GameAchievements.ACHIEVE_MILES_10, true);
            }
            if (total >= 25)
            {
                SetAchievement(GameAchievements.ACHIEVE_MILES_25, true);
            }
            if (total >= 50)
            {
                SetAchievement(GameAchievements.ACHIEVE_MILES_50, true);
            }
            if (total >= 100)
            {
                SetAchievement(GameAchievements.ACHIEVE_MILES_100, true);
            }
            if (total >= 250)
            {
                SetAchievement(GameAchievements.ACHIEVE_MILES_250, true);
            }
            if (total >= 500)
            {
                SetAchievement(GameAchievements.ACHIEVE_MILES_500, true);
            }
            if (total >= 1000)
            {
                SetAchievement(GameAchievements.ACHIEVE_MILES_1000, true);
            }
            if (total >= 2500)
            {
                SetAchievement(GameAchievements.ACHIEVE_MILES_2500, true);
            }
            if (total >= 5000)
            {
                SetAchievement(GameAchievements.ACHIEVE_MILES_5000, true);
            }
        }
    }
    
    /// <summary>
    /// Does nothing unless a race manager exists. It assumes the results data has a human player
    /// and that a current career event exists. Statistics and achievements are updated only for
    /// full rounds, but the final save runs for every race that reaches this point.
    /// </summary>
    public void ProcessRaceResult()
    {        
        if(RaceManagerScript.Instance != null)
        {
            race = RaceManagerScript.Instance;
            playerResults = GameDatas.Current.raceResultsData.players;
            // humanPlace drives the finish-position counters further down. The result's lapTimes
            // list decides whether the race counts at all.
            humanPlayerResult = GameDatas.Current.raceResultsData.GetHumanPlayer();
            humanPlace = humanPlayerResult.place;

            // career results        
            GameCareerEvent currentCareerEvent = GameCareers.Current.GetCurrentEvent();
            float raceTime = race.TotalRaceTime;

            profile = GameProfiles.Current;

            didWin = humanPlayerResult.isWinner;
            finishedFullRound = false;
            // More than two recorded lap times means three or more. Shorter runs skip the whole
            // statistics and achievement block below.
            if (humanPlayerResult.lapTimes.Count > 2)     // completed full round
                finishedFullRound = true;
            
            if (finishedFullRound)
            {
                SetStatAccumulate(GameStatistics.STAT_TOTAL_TIMES_PLAYED, 1);
                // The race time is added to total play time. The hour thresholds further down
                // compare that total against 3600 per hour, which makes it a count of seconds.
                SetStatAccumulate(GameStatistics.STAT_TOTAL_TIME_PLAYED, raceTime);                
                SetStatAccumulate(GameStatistics.STAT_TOTAL_CAREER_EVENTS_PLAYED, 1);
                if (didWin)
                {
                    SetStatAccumulate(GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON, 1);
                }

                // Amateur difficulty
                if (currentCareerEvent.difficulty == GameCareerDifficulty.EASY)
                {
                    SetStatAccumulate(GameStatistics.STAT_TOTAL_CAREER_EVENTS_PLAYED_AMATEUR, 1);
                    if (didWin)
                    {
                        SetStatAccumulate(GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON_AMATEUR, 1);
                    }
                }
                // semi pro difficulty
                else if (currentCareerEvent.difficulty == GameCareerDifficulty.MEDIUM)
                {
                    SetStatAccumulate(GameStatistics.STAT_TOTAL_CAREER_EVENTS_PLAYED_SEMI, 1);
                    if (didWin)
                    {
                        SetStatAccumulate(GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON_SEMI, 1);
                    }
                }
                // pro difficulty
                else if (currentCareerEvent.difficulty == GameCareerDifficulty.HARD)
                {
                    SetStatAccumulate(GameStatistics.STAT_TOTAL_CAREER_EVENTS_PLAYED_PRO, 1);
                    if (didWin)
                    {
                        SetStatAccumulate(GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON_PRO, 1);
                    }
                }
                // star difficulty
                else if (currentCareerEvent.difficulty == GameCareerDifficulty.INTENSE)
                {
                    SetStatAccumulate(GameStatistics.STAT_TOTAL_CAREER_EVENTS_PLAYED_STAR, 1);
                    if (didWin)
                    {
                        SetStatAccumulate(GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON_STAR, 1);
                    }
                }
            
                // Only places 1 to 4 have a counter, so any later finish adds to none of them.
                switch(humanPlace)
                {
                    case 1:
                    SetStatAccumulate(GameStatistics.STAT_FINISHES_FIRST, 1);
                        break; 
                    case 2:
                    SetStatAccumulate(GameStatistics.STAT_FINISHES_SECOND, 1);
                        break; 
                    case 3:
                    SetStatAccumulate(GameStatistics.STAT_FINISHES_THIRD, 1);
                        break; 
                    case 4:
                    SetStatAccumulate(GameStatistics.STAT_FINISHES_FOURTH, 1);
                        break; 
                }
            
                // Streaks are kept as a pair. A win extends the win streak and zeroes the loss
                // streak, and a loss does the reverse. SetStatAbsolute is needed for the reset
                // because SetStatAccumulate ignores values of 0.1 or less and so could never write
                // a zero.
                if (didWin)
                {
                    SetStatAccumulate(GameStatistics.STAT_TOTAL_WINS, 1);
                    SetStatAccumulate(GameStatistics.STAT_CONSECUTIVE_WINS, 1);
                    SetStatAbsolute(GameStatistics.STAT_CONSECUTIVE_LOSSES, 0);
                }
                else
                {
                    SetStatAccumulate(GameStatistics.STAT_TOTAL_LOSSES, 1);
                    SetStatAccumulate(GameStatistics.STAT_CONSECUTIVE_LOSSES, 1);
                    SetStatAbsolute(GameStatistics.STAT_CONSECUTIVE_WINS, 0);
                }

                // Keeps a running minimum lap time, and inside the loop offers it to
                // SetStatLowPoint, which keeps only lower values. For example, laps of 45.2, 43.8
                // and 44.1 offer 45.2, then 43.8, then 43.8 again.
                float fastestLapTime = float.MaxValue;
                foreach(float lapTime in humanPlayerResult.lapTimes)
                {
                    if (lapTime < fastestLapTime)
                    {
                        fastestLapTime = lapTime;
                    }
                    if (fastestLapTime > 10 && fastestLapTime < float.MaxValue)
                    {
                        SetStatLowPoint(GameStatistics.STAT_FASTEST_LAP, fastestLapTime);
                    }
                }
                // The whole race time is recorded as a best only when the fastest lap passed the
                // same gate of more than 10 and below float.MaxValue.
                if (fastestLapTime > 10 && fastestLapTime < float.MaxValue)
                {
                    SetStatLowPoint(GameStatistics.STAT_FASTEST_RACE, race.TotalRaceTime);
                }

                // Adds this race's counters into the lifetime totals. The bool flags become 1 or
                // 0, and a 0 adds nothing because the accumulate helper ignores values of 0.1 or
                // less.
                SetStatAccumulate(GameStatistics.STAT_BUMP, humanVehicleStats.CollisionsOnOtherBikes);
                SetStatAccumulate(GameStatistics.STAT_BOOST, humanVehicleStats.BoostsHit);
                SetStatAccumulate(GameStatistics.STAT_HIT, humanVehicleStats.CollisionsFromOtherBikes);
                SetStatAccumulate(GameStatistics.STAT_MUD, humanVehicleStats.MudPuddlesHit);
                SetStatAccumulate(GameStatistics.STAT_HOLE_SHOT, humanVehicleStats.GotHoleShot? 1: 0);
                SetStatAccumulate(GameStatistics.STAT_FAIL_START, humanVehicleStats.PrematureStart ? 1 : 0);
                SetStatAccumulate(GameStatistics.STAT_MILES_DRIVEN, humanVehicleStats.MilesDriven);
                SetStatAccumulate(GameStatistics.STAT_LEAD_LAPS, humanVehicleStats.LapsInFirstPlace);
                // The number of recorded lap times is what counts as laps completed for the lap
                // ladder.
                SetStatAccumulate(GameStatistics.STAT_LAPS, humanPlayerResult.lapTimes.Count);
                SetStatAccumulate(GameStatistics.STAT_TIME_LEADING, humanVehicleStats.TimeInFirstPlace);

                SetStatAccumulate(GameStatistics.STAT_PASS, humanVehicleStats.TimesIPassedSomeone);
                SetStatAccumulate(GameStatistics.STAT_PASSED, humanVehicleStats.TimesPassed);

                // These calls must come after the accumulation above. Here endOfRace is
                // finishedFullRound, which is true, so both handlers read only the stored totals
                // that now include this race.
                HandleInGameAchievements(humanVehicleStats, finishedFullRound);
                HandleInGameLapAchievements(humanVehicleStats, GameDatas.Current.currentTotalLaps, finishedFullRound);

                // Saves once before the threshold checks. The save at the end of the method also
                // writes the achievements set after this point.
                GameState.Instance.SaveProfile();

                // Any full round unlocks the first-race award, and SetAchievement ignores it after
                // the first time.
                SetAchievement(GameAchievements.ACHIEVE_FIRST_RACE, true);


                // These checks read the totals updated above through the profile field assigned
                // earlier in this method. Each one unlocks when the total is at or above its
                // threshold.
                CheckStatSetAchievement(GameAchievements.ACHIEVE_WIN_100, GameStatistics.STAT_TOTAL_WINS, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 100);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_LOSS_100, GameStatistics.STAT_TOTAL_LOSSES, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 100);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_WIN_100, GameStatistics.STAT_TOTAL_WINS, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 100);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_LOSS_10, GameStatistics.STAT_TOTAL_LOSSES, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 10);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_WIN_10, GameStatistics.STAT_TOTAL_WINS, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 10);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_LOSS_25, GameStatistics.STAT_TOTAL_LOSSES, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 25);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_WIN_25, GameStatistics.STAT_TOTAL_WINS, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 25);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_LOSS_50, GameStatistics.STAT_TOTAL_LOSSES, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 50);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_WIN_50, GameStatistics.STAT_TOTAL_WINS, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 50);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_WIN_250, GameStatistics.STAT_TOTAL_WINS, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 250);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_WIN_500, GameStatistics.STAT_TOTAL_WINS, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 500);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_WIN_1000, GameStatistics.STAT_TOTAL_WINS, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 1000);
                // Play-time tiers in seconds: 3600, 7200, 18000 and 36000 are 1, 2, 5 and 10
                // hours.
                CheckStatSetAchievement(GameAchievements.ACHIEVE_HOUR_1, GameStatistics.STAT_TOTAL_TIME_PLAYED, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 3600);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_HOUR_2, GameStatistics.STAT_TOTAL_TIME_PLAYED, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 7200);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_HOUR_5, GameStatistics.STAT_TOTAL_TIME_PLAYED, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 18000);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_HOUR_10, GameStatistics.STAT_TOTAL_TIME_PLAYED, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 36000);
                // Streak tiers read the consecutive counters that were just extended or reset, so
                // a loss after two wins leaves the win streak at 0.
                CheckStatSetAchievement(GameAchievements.ACHIEVE_CONSECUTIVE_LOSSES_3, GameStatistics.STAT_CONSECUTIVE_LOSSES, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 3);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_CONSECUTIVE_WINS_3, GameStatistics.STAT_CONSECUTIVE_WINS, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 3);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_CONSECUTIVE_LOSSES_10, GameStatistics.STAT_CONSECUTIVE_LOSSES, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 10);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_CONSECUTIVE_WINS_10, GameStatistics.STAT_CONSECUTIVE_WINS, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 10);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_LOSS_50, GameStatistics.STAT_TOTAL_LOSSES, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 50);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_WIN_50, GameStatistics.STAT_TOTAL_WINS, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 50);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_CONSECUTIVE_LOSSES_3, GameStatistics.STAT_CONSECUTIVE_LOSSES, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 3);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_CONSECUTIVE_WINS_5, GameStatistics.STAT_CONSECUTIVE_WINS, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 5);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_LOSS, GameStatistics.STAT_TOTAL_LOSSES, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 1);
                CheckStatSetAchievement(GameAchievements.ACHIEVE_WIN, GameStatistics.STAT_TOTAL_WINS, StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 1);

            //career achievements
                bool isEasyCareerCompleted = GameCareers.Current.CheckCompletedByDifficulty(GameCareerDifficulty.EASY);
                bool isMediumCareerCompleted = GameCareers.Current.CheckCompletedByDifficulty(GameCareerDifficulty.MEDIUM);
                bool isHardCareerCompleted = GameCareers.Current.CheckCompletedByDifficulty(GameCareerDifficulty.HARD);
                bool isIntenseCareerCompleted = GameCareers.Current.CheckCompletedByDifficulty(GameCareerDifficulty.INTENSE);

                // Each difficulty's finished career unlocks its own award. The two checks below
                // award any single finished career and all four finished.
                if (isEasyCareerCompleted)
                {
                    SetAchievement(GameAchievements.ACHIEVE_COMPLETE_AMATEUR_CAREER, true);
                }
                if (isMediumCareerCompleted)
                {
                    
                    SetAchievement(GameAchievements.ACHIEVE_COMPLETE_SEMIPRO_CAREER, true);
                }
                if (isHardCareerCompleted)
                {
                    SetAchievement(GameAchievements.ACHIEVE_COMPLETE_PRO_CAREER, true);
                }
                if (isIntenseCareerCompleted)
                {
                    SetAchievement(GameAchievements.ACHIEVE_COMPLETE_STAR_CAREER, true);
                }
                if (isEasyCareerCompleted || isMediumCareerCompleted || isHardCareerCompleted || isIntenseCareerCompleted)
                {
                    SetAchievement(GameAchievements.ACHIEVE_COMPLETE_A_CAREER, true);
                }
                if (isEasyCareerCompleted && isMediumCareerCompleted && isHardCareerCompleted && isIntenseCareerCompleted)
                {
                    SetAchievement(GameAchievements.ACHIEVE_COMPLETE_CAREER, true);
                }

                // Builds the codes "event1" to "event4" and checks each code in all four
                // difficulties. Completing any of them in any difficulty unlocks the
                // sponsored-event award, and repeated unlocks are no-ops.
                for (int i = 0; i < 4; i++)
                {
                    var careerCode = "event" + (i + 1);
                    if (GameCareers.Current.CheckCompletedByDifficultyAndType(GameCareerDifficulty.EASY, careerCode) ||
                        GameCareers.Current.CheckCompletedByDifficultyAndType(GameCareerDifficulty.MEDIUM, careerCode) ||
                        GameCareers.Current.CheckCompletedByDifficultyAndType(GameCareerDifficulty.HARD, careerCode) ||
                        GameCareers.Current.CheckCompletedByDifficultyAndType(GameCareerDifficulty.INTENSE, careerCode))
                    {
                        SetAchievement(GameAchievements.ACHIEVE_FIRST_CAREER_SPONSORED_EVENT, true);
                    }
                }  
            }
          
			//force save
            if (GameGlobal.Instance != null)
            {
                // Forces a second save through the global state. It runs for every race with a
                // race manager, including runs that did not finish a full round.
                LogUtil.Log("GamePlayerProgress::ProcessRaceResults Saving Profile");
                GameGlobal.Instance.state.SaveProfile();
            }
            else
            {
                LogUtil.Log("GamePlayerProgress::ProcessRaceResults glob is NULL");
            }
        }
    }

    /// <summary>
    /// Reads the statistic from the profile field, which ProcessRaceResult assigns. Calling this
    /// before that field is set would dereference null.
    /// </summary>
    public void CheckStatSetAchievement(string achievementKey, string statKey, StatEqualityType equalType, float checkValue)
    {
        double statValue = profile.GetStatisticValue(statKey);
        CheckStatSetAchievement(achievementKey, statValue, equalType, checkValue);
    }

    /// <summary>
    /// Compares the sum of two statistics. For example, 3 and 4 give 7, which passes a
    /// greater-or-equal check against 5.
    /// </summary>
    public void CheckStatSetAchievement(string achievementKey, string statKey, string statKey2, StatEqualityType equalType, float checkValue)
    {
        double statValue = profile.GetStatisticValue(statKey);
        double statValue2 = profile.GetStatisticValue(statKey2);

        CheckStatSetAchievement(achievementKey, statValue + statValue2, equalType, checkValue);
    }

    /// <summary>
    /// Applies the chosen comparison with checkValue widened to double. An equalType outside the
    /// five handled values sets nothing.
    /// </summary>
    public void CheckStatSetAchievement(string achievementKey, double statValue, StatEqualityType equalType, float checkValue)
    {
        if (equalType == StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO)
        {
            if (statValue >= checkValue)
            {
                SetAchievement(achievementKey, true);
            }
        }
        else if (equalType == StatEqualityType.STAT_GREATER_THAN)
        {
            if (statValue > checkValue)
            {
                SetAchievement(achievementKey, true);
            }
        }
        else if (equalType == StatEqualityType.STAT_LESS_THAN_OR_EQUAL_TO)
        {
            if (statValue <= checkValue)
            {
                SetAchievement(achievementKey, true);
            }
        }
        else if (equalType == StatEqualityType.STAT_LESS_THAN)
        {
            if (statValue < checkValue)
            {
                SetAchievement(achievementKey, true);
            }
        }
        else if (equalType == StatEqualityType.EQUAL_TO)
        {
            if (statValue == checkValue)
            {
                SetAchievement(achievementKey, true);
            }
        }
    }

    //achievements
    public bool GetAchievement(string key)
    {
        // Reads the completion flag straight from the current profile.
        return GameProfiles.Current.GetAchievementValue(key);
    }

    /// <summary>
    /// Acts only on a change from not completed to completed. Passing false, or re-setting an
    /// achievement already held, does nothing, so this never clears an achievement and never
    /// reports one twice.
    /// </summary>
    public void SetAchievement(string key, bool completed = true)
    {
        bool oldCompleted = GameProfiles.Current.GetAchievementValue(key);
        if (!oldCompleted && completed)
        {
            GameProfiles.Current.SetAchievementValue(key, completed);
            // Network reporting and the UI queue are each skipped when their singleton is missing,
            // but the profile flag is written either way.
            if (GameNetworks.Instance != null)
            {
                GameNetworks.Instance.ReportAchievement(key, true);
            }

            if (UIGameAchievement.Instance != null)
            {
                UIGameAchievement.Instance.QueueAchievement(key);
            }
        }
    }

    /// <summary>
    /// Writes one value to the current profile and skips null values. It receives a boxed float
    /// from the absolute helper and a boxed double from the accumulate helper.
    /// </summary>
    public void SetStatisticValue(bool sendToAltanix, string key, object keyValue)
    {
        if (keyValue != null)
        {
            LogUtil.Log("SetStatisticValue:" + key + " :" + keyValue);
            GameProfiles.Current.SetStatisticValue(key, keyValue);
            LogUtil.Log("SetStatisticValue gameCenterEnabled:" + GameNetworks.gameCenterEnabled);
        }
    }

    /// <summary>
    /// Turns a statistic key into a leaderboard key. Dashes become underscores, and the two
    /// fastest-time keys get the current level code as a suffix and are lowercased. For example,
    /// "fastest-lap" on level "Canyon-Run" becomes "fastest_lap_canyon_run", and any key containing
    /// "career_events" has that part replaced with "series".
    /// </summary>
    public string FilterThirdpartyNetworkLeaderboard(string key)
    {
        LogUtil.Log("GameCenter FilterGameCenterLeaderboard1:" + key);
        key = key.Replace("-", "_");
        LogUtil.Log("GameCenter FilterGameCenterLeaderboard2:" + key);
        if (key == "fastest_lap" || key == "fastest_race")
        {
            string currentLevelCode = GameLevels.Current.code;
            if (!string.IsNullOrEmpty(currentLevelCode))
            {
                currentLevelCode = currentLevelCode.Replace("-", "_");
                key += "_" + currentLevelCode;
                key = key.Replace("-", "_");
                key = key.ToLower();
            }
        }

        if (key.IndexOf("career_events") > -1)
        {
            key = key.Replace("career_events", "series");
        }
        LogUtil.Log("GameCenter FilterGameCenterLeaderboard3:" + key);
        return key;
    }


    /// <summary>
    /// Matches the key against every known leaderboard code without regard to case, and returns
    /// false when none matches.
    /// </summary>
    public bool IsGameCenterLeaderboard(string key)
    {
        List<GameLeaderboard> leaderboards = GameLeaderboards.Instance.GetAll();
        foreach (GameLeaderboard board in leaderboards)
        {
            if (board.code.ToLower() == key.ToLower())
            {   
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the current level code in prepared form. A null or empty code is returned unchanged,
    /// so a per-track key then ends in a bare dash.
    /// </summary>
    public string GetTrackName()
    {//track-name

        string trackName = GameLevels.Current.code;
        if (!string.IsNullOrEmpty(trackName))
        {
            trackName = PrepareTrackName(trackName);
        }
        return trackName;
    }

    /// <summary>
    /// Lowercases the name, turns spaces into dashes and removes both kinds of quote. For example,
    /// "King's Hill" becomes "kings-hill".
    /// </summary>
    public string PrepareTrackName(string trackName)
    {
        //track - name
        trackName = trackName.ToLower();
        trackName = trackName.Replace(" ", "-");
        trackName = trackName.Replace("'", string.Empty);
        trackName = trackName.Replace("\"", string.Empty);

        return trackName;
    }

    /// <summary>
    /// The per-track variants append "-" and the prepared track name to the key. For example,
    /// "laps" on "kings-hill" is stored as "laps-kings-hill" under the same filtering rules as the
    /// global key.
    /// </summary>
    public void SetStatAbsoluteLevel(string key, float keyValue)
    {
        string trackName = GetTrackName();
        key = key + "-" + trackName;
        SetStatAbsoluteData(true, key, keyValue);
    }

    public void SetStatAccumulateLevel(string key, float keyValue)
    {
        string trackName = GetTrackName();
        key = key + "-" + trackName;
        SetStatAccumulateData(true, key, keyValue);
    }

    public void SetStatHighPointLevel(string key, float keyValue)
    {
        string trackName = GetTrackName();
        key = key + "-" + trackName;
        SetStatHighPointData(true, key, keyValue);
    }
    public void SetStatLowPointLevel(string key, float keyValue)
    {
        string trackName = GetTrackName();
        key = key + "-" + trackName;
        SetStatLowPointData(true, key, keyValue);
    }
    /// <summary>
    /// Each public SetStat* call writes the global key first and then the per-track key, so one
    /// race result updates both lifetime and per-track totals.
    /// </summary>
    public void SetStatAbsolute(string key, float keyValue)
    {
        SetStatAbsoluteData(false, key, keyValue);
        SetStatAbsoluteLevel(key, keyValue);
    }
    public void SetStatAccumulate(string key, float keyValue)
    {
        SetStatAccumulateData(false, key, keyValue);
        SetStatAccumulateLevel(key, keyValue);
    }

    /// Statistics that are recorded in High values, or highest amounts
    public void SetStatHighPoint(string key, float keyValue)
    {
        SetStatHighPointData(false, key, keyValue);
        SetStatHighPointLevel(key, keyValue);
    }

    /// Statistics that are recorded in Low values, or in minimums, or in seconds.
    public void SetStatLowPoint(string key, float keyValue)
    {
        SetStatLowPointData(false, key, keyValue);
        SetStatLowPointLevel(key, keyValue);
    }

    /// <summary>
    /// Overwrites the stored value for any non-negative input, so zero is accepted, which is what
    /// allows streak counters to be reset. Negative values are ignored.
    /// </summary>
    public void SetStatAbsoluteData(bool sendToAltanix, string key, float keyValue)
    {
        if (keyValue >= 0f)
        {
            SetStatisticValue(sendToAltanix, key, keyValue);
        }
    }

    /// <summary>
    /// Adds to the stored total, but only for values above 0.1. For example, 0.08 miles in a short
    /// race is dropped, while 2.4 added to a stored 10 gives 12.4.
    /// </summary>
    public void SetStatAccumulateData(bool sendToAltanix, string key, float keyValue)
    {
        if (keyValue > 0.1f)
        {
            double existing = GameProfiles.Current.GetStatisticValue(key);
            SetStatisticValue(sendToAltanix, key, existing + keyValue);
        }
    }

    /// <summary>
    /// Replaces the stored value when the new value is above 0.1 and at least as large as the
    /// existing one. Ties are rewritten.
    /// </summary>
    public void SetStatHighPointData(bool sendToAltanix, string key, float keyValue)
    {
        if (keyValue > 0.1f)
        {
            double existing = GameProfiles.Current.GetStatisticValue(key);
            if (keyValue >= existing)
            {
                SetStatisticValue(sendToAltanix, key, keyValue);
            }
        }
    }

    /// <summary>
    /// A stored 0 counts as no record yet. From 0, a value of 52.3 is stored; then 49.9 replaces it
    /// and 55 does not. Values of 0.1 or less are ignored.
    /// </summary>
    public void SetStatLowPointData(bool sendToAltanix, string key, float keyValue)
    {
        if (keyValue > 0.1f)
        {
            double existing = GameProfiles.Current.GetStatisticValue(key);
            if (keyValue <= existing || existing == 0)
            {
                SetStatisticValue(sendToAltanix, key, keyValue);
            }
        }
    }

    /// <summary>
    /// Prefers the GameGlobal singleton and otherwise looks for a scene object named "Globals". The
    /// glob field is assigned only in that fallback, and the method returns glob, which stays null
    /// when neither is found.
    /// </summary>
    private GameGlobal FindGlobals()
    {
        if (GameGlobal.Instance != null)
            return GameGlobal.Instance;

        GameObject go = GameObject.Find("Globals");
        if (go != null)
        {
            glob = go.GetComponent<GameGlobal>();
        }

        return glob;
    }
}
