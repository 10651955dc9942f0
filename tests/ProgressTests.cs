// The profile's save and load, and GamePlayerProgress's statistics and achievement rules.
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Checks saving and loading of the profile, and the statistic and achievement rules of
/// GamePlayerProgress, by booting a game with Play.Start and reading results back from
/// GameProfiles.Current. Every test starts on its own empty profile folder, so values set in one
/// test never reach another. The round-trip test saves through GameState.Instance.SaveProfile and
/// then calls Play.Restart, which clears the static singletons but keeps the profile path, so
/// anything read after it must come from the file. The race-result test loads Level1 first and then
/// feeds built GameRaceResults through the Result helper.
/// </summary>
public class ProgressTests
{
	[Fact]
	public void TheProfileSurvivesASaveAndANewStart()
	{
		Play.Start();
		GameProfile profile = GameProfiles.Current;
		// A new profile starts with music at half volume and touch control on; checking these
		// before any change shows that the later asserts read saved values, not defaults.
		Assert.Equal(0.5, profile.GetAudioMusicVolume());
		Assert.True(profile.GetControlTouch());
		profile.username = "Ace";
		profile.SetStatisticValue(GameStatistics.STAT_MILES_DRIVEN, 2.25f);
		profile.SetStatisticValue(GameStatistics.STAT_TOTAL_WINS, 3);
		profile.SetAchievementValue(GameAchievements.ACHIEVE_WIN, true);
		profile.SetAudioEffectsVolume(0.25);
		profile.SetControlTouch(false);
		// The save must come before Restart, because Restart sets GameProfiles.Current and the
		// other singletons to null and boots again on the same persistentDataPath, so unsaved
		// changes would be lost.
		GameState.Instance.SaveProfile();
		Play.Restart();
		profile = GameProfiles.Current;
		Assert.Equal("Ace", profile.username);
		Assert.Equal(2.25, profile.GetStatisticValue(GameStatistics.STAT_MILES_DRIVEN));
		Assert.Equal(3, profile.GetStatisticValue(GameStatistics.STAT_TOTAL_WINS));
		// A statistic that was never set is expected to read back as 0, and an achievement that
		// was never set as false.
		Assert.Equal(0, profile.GetStatisticValue(GameStatistics.STAT_MUD));
		Assert.True(profile.GetAchievementValue(GameAchievements.ACHIEVE_WIN));
		Assert.False(profile.GetAchievementValue(GameAchievements.ACHIEVE_LOSS));
		Assert.Equal(0.25, profile.GetAudioEffectsVolume());
		Assert.False(profile.GetControlTouch());
		Assert.False(profile.IsThirdPartyNetworkUser());
	}

	[Fact]
	public void StatisticsAccumulateAndKeepTheirHighAndLowPointsPerTrack()
	{
		Play.Start();
		GamePlayerProgress progress = GamePlayerProgress.Instance;
		GameProfile profile = GameProfiles.Current;
		// The low point stays at 30. The value 35 is higher, and 0.05 is lower but is expected to
		// be ignored rather than taken as a new low.
		progress.SetStatLowPoint(GameStatistics.STAT_FASTEST_LAP, 30f);
		progress.SetStatLowPoint(GameStatistics.STAT_FASTEST_LAP, 35f);
		progress.SetStatLowPoint(GameStatistics.STAT_FASTEST_LAP, 0.05f);
		Assert.Equal(30, profile.GetStatisticValue(GameStatistics.STAT_FASTEST_LAP));
		// The same low point is also expected under the key with the "-all" suffix.
		Assert.Equal(30, profile.GetStatisticValue(GameStatistics.STAT_FASTEST_LAP + "-all"));
		// The high point keeps 5, because the later 4 is lower.
		progress.SetStatHighPoint(GameStatistics.STAT_TIME_LEADING, 5f);
		progress.SetStatHighPoint(GameStatistics.STAT_TIME_LEADING, 4f);
		Assert.Equal(5, profile.GetStatisticValue(GameStatistics.STAT_TIME_LEADING));
		// Accumulating adds each value: 2 + 0 + 1 = 3.
		progress.SetStatAccumulate(GameStatistics.STAT_MUD, 2);
		progress.SetStatAccumulate(GameStatistics.STAT_MUD, 0);
		progress.SetStatAccumulate(GameStatistics.STAT_MUD, 1);
		Assert.Equal(3, profile.GetStatisticValue(GameStatistics.STAT_MUD));
	}

	[Fact]
	public void AchievementsAreEarnedOnceAtTheirThresholds()
	{
		Play.Start();
		GamePlayerProgress progress = GamePlayerProgress.Instance;
		GameProfile profile = GameProfiles.Current;
		VehicleStats stats = new UnityEngine.GameObject("Stats").AddComponent<VehicleStats>();
		// With 8 laps stored, the asserts expect lap argument 1 to stay short of the 10-lap
		// achievement and lap argument 2 to reach it.
		profile.SetStatisticValue(GameStatistics.STAT_LAPS, 8);
		progress.HandleInGameLapAchievements(stats, 1, false);
		Assert.False(profile.GetAchievementValue(GameAchievements.ACHIEVE_LAPS_10));
		progress.HandleInGameLapAchievements(stats, 2, false);
		Assert.True(profile.GetAchievementValue(GameAchievements.ACHIEVE_LAPS_10));
		Assert.False(profile.GetAchievementValue(GameAchievements.ACHIEVE_LEAD_LAP_0));
		// Only this call passes true as the last argument, and it is the one expected to earn
		// LEAD_LAP_0.
		progress.HandleInGameLapAchievements(stats, 3, true);
		Assert.True(profile.GetAchievementValue(GameAchievements.ACHIEVE_LEAD_LAP_0));

		// Five mud puddles earn MUD_5 and nothing else, so neither MUD_10 nor MUD_0 is set.
		stats.MudPuddlesHit = 5;
		progress.HandleInGameAchievements(stats, false);
		Assert.True(profile.GetAchievementValue(GameAchievements.ACHIEVE_MUD_5));
		Assert.False(profile.GetAchievementValue(GameAchievements.ACHIEVE_MUD_10));
		Assert.False(profile.GetAchievementValue(GameAchievements.ACHIEVE_MUD_0));

		// Each call compares the value with the threshold by the given relation. 3599 >= 3600 and
		// 3600 > 3600 are false, so nothing is earned; 1 < 2 and 2 == 2 are true, so those
		// achievements are earned.
		progress.CheckStatSetAchievement(GameAchievements.ACHIEVE_HOUR_1, 3599, GamePlayerProgress.StatEqualityType.STAT_GREATER_THAN_OR_EQUAL_TO, 3600);
		progress.CheckStatSetAchievement(GameAchievements.ACHIEVE_HOUR_2, 3600, GamePlayerProgress.StatEqualityType.STAT_GREATER_THAN, 3600);
		progress.CheckStatSetAchievement(GameAchievements.ACHIEVE_HOUR_5, 1, GamePlayerProgress.StatEqualityType.STAT_LESS_THAN, 2);
		progress.CheckStatSetAchievement(GameAchievements.ACHIEVE_HOUR_10, 2, GamePlayerProgress.StatEqualityType.EQUAL_TO, 2);
		Assert.False(profile.GetAchievementValue(GameAchievements.ACHIEVE_HOUR_1));
		Assert.False(profile.GetAchievementValue(GameAchievements.ACHIEVE_HOUR_2));
		Assert.True(profile.GetAchievementValue(GameAchievements.ACHIEVE_HOUR_5));
		Assert.True(profile.GetAchievementValue(GameAchievements.ACHIEVE_HOUR_10));

		// Setting an achievement that is already earned, or setting one with false, must not add
		// to the network's reported list. Passing false leaves BOOST unearned.
		int reported = GameNetworks.Instance.reportedAchievements.Count;
		progress.SetAchievement(GameAchievements.ACHIEVE_HOUR_10);
		progress.SetAchievement(GameAchievements.ACHIEVE_BOOST, false);
		Assert.Equal(reported, GameNetworks.Instance.reportedAchievements.Count);
		Assert.False(profile.GetAchievementValue(GameAchievements.ACHIEVE_BOOST));
	}

	/// <summary>
	/// Builds results with a single human player, marks it the winner only in place 1, stores the
	/// results in GameDatas.Current and processes them with the scene's VehicleStats, or null if
	/// the scene has none.
	/// </summary>
	static void Result(int place, params float[] laps)
	{
		GameRaceResults results = new GameRaceResults();
		GameRaceResultPlayer human = new GameRaceResultPlayer();
		human.isHuman = true;
		human.place = place;
		human.isWinner = place == 1;
		human.lapTimes = new List<float>(laps);
		results.players.Add(human);
		GameDatas.Current.raceResultsData = results;
		GamePlayerProgress.Instance.ProcessRaceResult(UnityEngine.Object.FindObjectOfType(typeof(VehicleStats)) as VehicleStats);
	}

	[Fact]
	public void ARaceResultCountsOnlyAFullRoundAndRecordsWinsLapsAndFastestLap()
	{
		Play.Start();
		Play.Run("load Level1", "frames 2");
		GameProfile profile = GameProfiles.Current;
		// A two-lap result does not count, so the play count stays at 0.
		Result(1, 12f, 11f);
		Assert.Equal(0, profile.GetStatisticValue(GameStatistics.STAT_TOTAL_TIMES_PLAYED));
		for (int i = 0; i < 3; i++) Result(1, 12f, 11.5f, 13f);
		// Three 3-lap wins and one 3-lap second place count as four plays and 12 laps; the two-lap
		// result after them is ignored again. The asserts expect the fastest lap to be 11.5, so
		// neither the 9 from the second-place race nor the 11 from the two-lap races is taken.
		Result(2, 9f, 14f, 15f);
		Result(1, 12f, 11f);
		Assert.Equal(4, profile.GetStatisticValue(GameStatistics.STAT_TOTAL_TIMES_PLAYED));
		Assert.Equal(3, profile.GetStatisticValue(GameStatistics.STAT_TOTAL_WINS));
		Assert.Equal(1, profile.GetStatisticValue(GameStatistics.STAT_TOTAL_LOSSES));
		Assert.Equal(3, profile.GetStatisticValue(GameStatistics.STAT_FINISHES_FIRST));
		Assert.Equal(1, profile.GetStatisticValue(GameStatistics.STAT_FINISHES_SECOND));
		Assert.Equal(12, profile.GetStatisticValue(GameStatistics.STAT_LAPS));
		Assert.Equal(11.5, profile.GetStatisticValue(GameStatistics.STAT_FASTEST_LAP));
		Assert.Equal(3, profile.GetStatisticValue(GameStatistics.STAT_TOTAL_CAREER_EVENTS_WON_AMATEUR));
		Assert.True(profile.GetAchievementValue(GameAchievements.ACHIEVE_CONSECUTIVE_WINS_3));
		Assert.True(profile.GetAchievementValue(GameAchievements.ACHIEVE_LOSS));
		// Play.Saved reads the profile file, so this shows that processing a result also writes
		// the profile to disk.
		Assert.Equal(4, Play.Saved.GetStatisticValue(GameStatistics.STAT_TOTAL_TIMES_PLAYED));
	}
}
