/// <summary>
/// Achievement type whose construction always runs Reset through its AchievementMeta base.
/// </summary>
public class GameAchievement : AchievementMeta
{
    public GameAchievement()
    {
        this.Reset();
    }

    public override void Reset()
    {
        base.Reset();
    }
}
