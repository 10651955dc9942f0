/// <summary>
/// Race difficulty picked on race select; its number is the series index (0 noob .. 3 star).
/// </summary>
public enum GameDifficultyType
{
    DIFFICULTY_NOOB,
    DIFFICULTY_SEMI,
    DIFFICULTY_PRO,
    DIFFICULTY_STAR
}
