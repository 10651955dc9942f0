/*
 * A records screen line for an achievement, with whether it is earned.
 */
public class DisplayRecordAchievement : DisplayRecord
{
    public bool completedState = false;

    public DisplayRecordAchievement(string index, string name, string description, string value, bool completedState)
        : base(index, name, description, value)
    {
        this.completedState = completedState;
    }

    public DisplayRecordAchievement(string index, string name, bool isHeader)
        : base(index, name, isHeader)
    {
    }
}
