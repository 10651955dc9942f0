/// <summary>
/// An achievement's data as listed in Resources/achievements.json.
/// </summary>
public class AchievementMeta
{
    public string code;
    public string display_name;
    public string description;
    public int points;

    public virtual void Reset()
    {
        code = string.Empty;
        display_name = string.Empty;
        description = string.Empty;
        points = 0;
    }
}
