/// <summary>
/// A career event's saved result, kept in the profile's careerResults by the event's uuid.
/// </summary>
public class GameCareerEventResult
{
    public double points;
    public bool completed;
    public bool win;
    public int tries;
}
