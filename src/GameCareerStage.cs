/// <summary>
/// Stage of a career event; every event is a qualifier.
/// </summary>
public enum GameCareerStage
{
    QUALIFIER
}
