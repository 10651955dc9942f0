/// <summary>
/// Settings of the race being prepared and the results of the last one.
/// </summary>
public class GameData
{
    // AI difficulty (0..100) per GameDifficultyType, noob first.
    public static int[] aiDifficulties = { 50, 65, 80, 95 };

    public int currentTotalLaps = 3;
    public int currentAIDifficulty = 50;
    public double currentDifficultyValue = 0.5;
    public int currentSeriesSetIndex = 0;
    public bool lastRaceQuit = false;
    public GameRaceResults raceResultsData = new GameRaceResults();

    public void SetDifficultyValueByType(GameDifficultyType type)
    {
        currentSeriesSetIndex = (int)type;
        currentAIDifficulty = aiDifficulties[currentSeriesSetIndex];
        currentDifficultyValue = currentAIDifficulty / 100.0;
    }
}
