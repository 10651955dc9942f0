// The career's rules: places and points, recording results, unlocking series, moving between events.
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Each check goes through Record and Events, so the tests share the current career rather than
/// building their own, except the first, which only needs a fresh GameCareer for its lookups.
/// </summary>
public class CareerTests
{
	/// <summary>
	/// Reads the list from GameCareers.Current on every access, so after Play.Restart it comes from
	/// whatever career is current then.
	/// </summary>
	static List<GameCareerEvent> Events
	{
		get { return GameCareers.Current.GetAllEvents(); }
	}

	/// <summary>
	/// The event is made current first, because SetCurrentEventResult takes only a place and the
	/// result goes to the event made current here.
	/// </summary>
	static void Record(GameCareerEvent evt, int place)
	{
		GameDatas.Instance.PrepareNextCareerEvent(evt);
		GameCareers.Current.SetCurrentEventResult(place);
	}

	[Fact]
	public void PointsGiveTheBestPlaceTheyEarn()
	{
		GameCareer career = new GameCareer();
		// Each points total is paired with its expected place: 30 and 25 give 1st, 24 and 22 give
		// 2nd, 20 gives 3rd, 18 gives 4th, and 17 and even 0 give 5th, so a total between two
		// places takes the lower one.
		Assert.Equal(new[] { 1, 1, 2, 2, 3, 4, 5, 5 }, new[] { 30, 25, 24, 22, 20, 18, 17, 0 }.Select(career.GetPlaceByPoints));
		Assert.Equal(new[] { "1st", "2nd", "3rd", "4th", "5th" }, new[] { 1, 2, 3, 4, 5 }.Select(career.GetPrettyPlace));
	}

	[Fact]
	public void AResultKeepsTheBestPointsAndCompletesAtTheMinimumScore()
	{
		Play.Start();
		GameCareerEvent evt = Events[2];
		Assert.Equal(20, evt.minimumScore);
		// Fourth place earns 18 points, below this event's minimum of 20, so it stays incomplete;
		// a first place then completes it as a win.
		Record(evt, 4);
		Assert.Equal(18, evt.playerScore);
		Assert.False(evt.completed);
		Record(evt, 1);
		Assert.True(evt.completed);
		Assert.True(evt.win);
		// A worse later result keeps the best score, 25 from the win, and the completion, while
		// tries counts all three attempts.
		Record(evt, 4);
		Assert.Equal(25, evt.playerScore);
		Assert.True(evt.completed);
		Assert.Equal(3, evt.tries);
		Record(Events[3], 2);
		Assert.False(Events[3].win);
	}

	[Fact]
	public void ASeriesOpensOnceTheOneBelowIsCompletedAndResultsSurviveARestart()
	{
		Play.Start();
		GameCareer career = GameCareers.Current;
		Assert.True(career.CheckIfCanPlayStage(GameCareers.CAREER_TYPE_BIKE, GameCareerDifficulty.EASY, GameCareerStage.QUALIFIER));
		Assert.False(career.CheckIfCanPlayStage(GameCareers.CAREER_TYPE_BIKE, GameCareerDifficulty.MEDIUM, GameCareerStage.QUALIFIER));
		// Wins in the first three events complete "event2" but not "event4", and not the easy
		// difficulty as a whole.
		for (int i = 0; i < 3; i++) Record(Events[i], 1);
		Assert.True(career.CheckCompletedByDifficultyAndType(GameCareerDifficulty.EASY, "event2"));
		Assert.False(career.CheckCompletedByDifficultyAndType(GameCareerDifficulty.EASY, "event4"));
		Assert.False(career.CheckCompletedByDifficulty(GameCareerDifficulty.EASY));
		// Third place earns 20 points, which completes the easy series here, opening the medium
		// qualifier but not the hard one.
		Record(Events[3], 3);
		Assert.True(career.CheckIfCanPlayStage(GameCareers.CAREER_TYPE_BIKE, GameCareerDifficulty.MEDIUM, GameCareerStage.QUALIFIER));
		Assert.False(career.CheckIfCanPlayStage(GameCareers.CAREER_TYPE_BIKE, GameCareerDifficulty.HARD, GameCareerStage.QUALIFIER));

		// The results come back after a restart; ResetEvents followed by another restart clears
		// the easy completion.
		Play.Restart();
		Assert.True(GameCareers.Current.CheckCompletedByDifficulty(GameCareerDifficulty.EASY));
		Assert.Equal(20, Events[3].playerScore);
		GameCareers.Current.ResetEvents();
		Play.Restart();
		Assert.False(GameCareers.Current.CheckCompletedByDifficulty(GameCareerDifficulty.EASY));
	}

	[Fact]
	public void PreparingAnEventSetsItsLevelAndDifficultyAndNextEventStopsAtTheLast()
	{
		Play.Start();
		// A quit flag and a leftover results entry are planted so the test can check that
		// preparing an event clears both.
		GameDatas.Current.lastRaceQuit = true;
		GameDatas.Current.raceResultsData.players.Add(new GameRaceResultPlayer());
		GameCareerEvent hard = Events.Find(e => e.difficulty == GameCareerDifficulty.HARD);
		GameDatas.Instance.PrepareNextCareerEvent(hard);
		Assert.Same(hard, GameCareers.Current.GetCurrentEvent());
		Assert.Equal(hard.environmentName, GameGlobal.Instance.currentLevel);
		Assert.Equal(2, GameDatas.Current.currentSeriesSetIndex);
		// The AI difficulty for this hard event is expected strictly between 65 and 95 rather than
		// at one fixed value.
		Assert.True(GameDatas.Current.currentAIDifficulty > 65 && GameDatas.Current.currentAIDifficulty < 95);
		Assert.False(GameDatas.Current.lastRaceQuit);
		Assert.Empty(GameDatas.Current.raceResultsData.players);

		// LoadNextEvent returns the event after the current one in the list; at the last event it
		// returns that same event instead of running past the end.
		Assert.Same(Events[Events.IndexOf(hard) + 1], GameCareers.Current.LoadNextEvent());
		GameDatas.Instance.PrepareNextCareerEvent(Events[Events.Count - 1]);
		Assert.Same(Events[Events.Count - 1], GameCareers.Current.LoadNextEvent());
	}
}
