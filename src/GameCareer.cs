/*
 * Holds career-mode state: a lazily created shared registry and current career, plus plain data
 * classes for event containers and single events. Reading Current creates the career under a
 * shared lock on first use, then calls LoadEvents whenever its event list is empty. Containers
 * group events under one sponsor and difficulty. Each event builds its display name from a level
 * lookup and a name template.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCareers
{

    public const string CAREER_TYPE_BIKE = "mxbike";

    /// <summary>
    /// Both fields are volatile so the unlocked null checks below see writes made inside the lock
    /// by other threads.
    /// </summary>
    private static volatile GameCareer	current;
    private static volatile GameCareers  instance;
    private static object      syncRoot = new System.Object();

    public static GameCareers Instance
    {
        get
        {
            if (instance == null)
            {
                // The second null test inside the lock stops two threads that both passed the
                // first test from each creating an instance.
                lock(syncRoot)
                {
                    if (instance == null)
                        instance = new GameCareers();
                }
            }
            return instance;
        }
    }
    public static GameCareer Current
    {
        get
        {
            if (current == null)
            {
                lock (syncRoot)
                {
                    if (current == null)
                    {
                        current = new GameCareer();
                    }
                }
            }
            // This test runs on every read, not only after creation, so a career assigned through
            // the setter with no events also gets LoadEvents on its next access.
            if (current.events.Count == 0)
            {
                current.LoadEvents();
            }
            return current;
        }
        set
        {
            // Assigning null makes the next read create a fresh career.
            current = value;
        }
    }

}

public class GameCareerEventContainer
{

    public string name;
    public string type;
    public string sponsor;

    public GameCareerDifficulty difficulty;
    public GameDifficultyType difficultyType;

    public List<GameCareerEvent> events;
    public int index;
    public Vector2 placement;

    public GameCareerEventContainer()
    {
        this.Reset();
    }

    public void Reset()
    {
        name = string.Empty;
        type = string.Empty;
        sponsor = string.Empty;

        // Reset makes a new empty list rather than clearing the old one, so references held
        // elsewhere keep the previous events.
        events = new List<GameCareerEvent>();
        difficulty = GameCareerDifficulty.EASY;
        difficultyType = GameDifficultyType.DIFFICULTY_NOOB;

        placement = new Vector2(0, 0);
    }

}

public class GameCareerEvent
{

    public GameCareerDifficulty difficulty;
    public GameCareerStage stage;
    public string eventType;
    public string uuid;
    public string code;
    public string name;
    public string environmentName;
    public string sponsor;
    public int minimumScore;
    public bool completed;
    public double playerScore;
    public List<double> opponentScores;
    public double probability;
    public bool requiredWin;
    public string opponentName;
    public bool win;
    public int sort;
    public int tries;
    public Dictionary<string, string> attributes;

    public GameCareerEvent()
    {
        this.Reset();
    }

    public void Reset()
    {
        this.uuid = string.Empty;
        this.code = string.Empty;
        this.name = string.Empty;
        this.environmentName = string.Empty;
        this.sponsor = string.Empty;
        this.minimumScore = 0;
        this.completed = false;
        this.probability = 0.0;
        this.playerScore = 0.0;
        // By default an event must be won; eventType and stage default to the bike type and the
        // qualifier.
        this.requiredWin = true;
        this.opponentName = string.Empty;
        this.sort = 0;
        this.opponentScores = new List<double>();
        this.attributes = new Dictionary<string, string>();
        this.win = false;
        this.tries = 0;
        this.eventType = GameCareers.CAREER_TYPE_BIKE;
        this.difficulty = GameCareerDifficulty.EASY;
        this.stage = GameCareerStage.QUALIFIER;
    }
    public string GetDisplayName(string levelId, string template)
    {
        // Returns the raw levelId when no level matches; otherwise every %environmentName% in the
        // template is replaced, e.g. template "%environmentName% Open" with display_name "Dunes"
        // gives "Dunes Open".
        string result = levelId;

        GameLevel l = GameLevels.Instance.GetLevelById(levelId);
        if (l != null)
        {
            result = template.Replace("%environmentName%", l.display_name);
        }

        return result;
    }
}
