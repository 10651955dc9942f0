/// <summary>
/// Holds the current GameData and prepares a career event for racing.
/// </summary>
public class GameDatas
{
    private static GameDatas instance;
    private static GameData current;

    public static GameDatas Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameDatas();
            }
            return instance;
        }
    }

    public static GameData Current
    {
        get
        {
            if (current == null)
            {
                current = new GameData();
            }
            return current;
        }
    }

    /// <summary>
    /// Makes evt the career's current event, sets its level and its series' difficulty
    /// (EASY noob .. INTENSE star), and clears the last race's quit flag and results.
    /// </summary>
    public void PrepareNextCareerEvent(GameCareerEvent evt)
    {
        GameCareers.Current.SetCurrentEvent(evt);
        if (GameGlobal.Instance != null)
        {
            GameGlobal.Instance.currentLevel = evt.environmentName;
        }
        Current.SetDifficultyValueByType((GameDifficultyType)evt.difficulty);
        Current.lastRaceQuit = false;
        Current.raceResultsData = new GameRaceResults();
    }
}
