/// <summary>
/// Difficulty of a career series and its events, easiest first. Stored as a number in careerEvents.json.
/// </summary>
public enum GameCareerDifficulty
{
    EASY,
    MEDIUM,
    HARD,
    INTENSE
}
