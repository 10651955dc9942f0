/*
 * Holds a race's rider entries; GetHumanPlayer scans them in list order and returns the first one
 * marked human, or null when none is, including when the list is empty.
 */
using System.Collections.Generic;

/// <summary>
/// The last race's riders, filled when the human finishes.
/// </summary>
public class GameRaceResults
{
    public List<GameRaceResultPlayer> players = new List<GameRaceResultPlayer>();

    public GameRaceResultPlayer GetHumanPlayer()
    {
        foreach (GameRaceResultPlayer player in players)
        {
            if (player.isHuman)
            {
                return player;
            }
        }
        return null;
    }
}

public class GameRaceResultPlayer
{
    public int place;
    public bool isWinner;
    public bool isHuman;
    public List<float> lapTimes = new List<float>();
    public float totalTime;
}
