/// <summary>
/// Picks one of two record lists: statistics or achievements.
/// </summary>
public enum UISceneRecordsSelected
{
    STATISTICS,
    ACHIEVEMENTS
}
