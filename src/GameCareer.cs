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

/// <summary>
/// The career: the series (containers) and events from Resources/careerEvents.json with the
/// player's saved results, the event being raced, and the place-to-points table.
/// </summary>
public class GameCareer
{
    // Points for places 1st..4th; fewer points than 4th's is no place (5).
    public static int[] placePoints = { 25, 22, 20, 18 };

    public List<GameCareerEvent> events = new List<GameCareerEvent>();
    public List<GameCareerEventContainer> containers = new List<GameCareerEventContainer>();
    public GameCareerEvent currentEvent;

    /// <summary>
    /// Loads the series, gives each event its series' difficulty, sponsor and type, applies the
    /// profile's saved results, and sorts the events.
    /// </summary>
    public void LoadEvents()
    {
        TextAsset textAsset = Resources.Load("careerEvents", typeof(TextAsset)) as TextAsset;
        if (textAsset == null)
        {
            return;
        }
        containers = JsonMapper.ToObject<List<GameCareerEventContainer>>(textAsset.text);
        events.Clear();
        for (int i = 0; i < containers.Count; i++)
        {
            GameCareerEventContainer container = containers[i];
            container.index = i;
            foreach (GameCareerEvent evt in container.events)
            {
                evt.difficulty = container.difficulty;
                evt.sponsor = container.sponsor;
                evt.eventType = container.type;
                GameCareerEventResult result;
                if (GameProfiles.Current.careerResults.TryGetValue(evt.uuid, out result))
                {
                    evt.playerScore = result.points;
                    evt.completed = result.completed;
                    evt.win = result.win;
                    evt.tries = result.tries;
                }
                events.Add(evt);
            }
        }
        events.Sort((a, b) => a.sort.CompareTo(b.sort));
    }

    public List<GameCareerEvent> GetAllEvents()
    {
        return events;
    }

    public List<GameCareerEventContainer> GetAllEventsFiltered()
    {
        return containers.FindAll(c => c.type == GameCareers.CAREER_TYPE_BIKE);
    }

    public GameCareerEvent GetCurrentEvent()
    {
        if (currentEvent == null && events.Count > 0)
        {
            currentEvent = events[0];
        }
        return currentEvent;
    }

    public void SetCurrentEvent(GameCareerEvent evt)
    {
        currentEvent = evt;
    }

    /// <summary>
    /// Moves to the event after the current one (the last stays last) and returns it.
    /// </summary>
    public GameCareerEvent LoadNextEvent()
    {
        int index = events.IndexOf(GetCurrentEvent());
        if (index + 1 < events.Count)
        {
            currentEvent = events[index + 1];
        }
        return currentEvent;
    }

    /// <summary>
    /// The best place the points earn: 25 and more 1st, 22 2nd, 20 3rd, 18 4th, fewer 5.
    /// </summary>
    public int GetPlaceByPoints(int points)
    {
        for (int i = 0; i < placePoints.Length; i++)
        {
            if (points >= placePoints[i])
            {
                return i + 1;
            }
        }
        return placePoints.Length + 1;
    }

    public int GetPointsByPlace(int place)
    {
        if (place >= 1 && place <= placePoints.Length)
        {
            return placePoints[place - 1];
        }
        return 0;
    }

    public string GetPrettyPlace(int place)
    {
        if (place == 1) return "1st";
        if (place == 2) return "2nd";
        if (place == 3) return "3rd";
        return place + "th";
    }

    /// <summary>
    /// EASY series are always open; a harder one once the series below it is completed.
    /// </summary>
    public bool CheckIfCanPlayStage(string type, GameCareerDifficulty difficulty, GameCareerStage stage)
    {
        return difficulty == GameCareerDifficulty.EASY || CheckCompletedByDifficulty(difficulty - 1);
    }

    public bool CheckCompletedByDifficulty(GameCareerDifficulty difficulty)
    {
        List<GameCareerEvent> series = events.FindAll(e => e.difficulty == difficulty);
        return series.Count > 0 && series.TrueForAll(e => e.completed);
    }

    public bool CheckCompletedByDifficultyAndType(GameCareerDifficulty difficulty, string code)
    {
        return events.Exists(e => e.difficulty == difficulty && e.code == code && e.completed);
    }

    /// <summary>
    /// Clears every event's result and the saved ones.
    /// </summary>
    public void ResetEvents()
    {
        foreach (GameCareerEvent evt in events)
        {
            evt.playerScore = 0;
            evt.completed = false;
            evt.win = false;
            evt.tries = 0;
        }
        GameProfiles.Current.careerResults.Clear();
        GameState.Instance.SaveProfile();
    }

    /// <summary>
    /// Records a race's place on the current event: best points kept, completed once they reach
    /// the event's minimumScore, win for 1st, one more try; saved in the profile.
    /// </summary>
    public void SetCurrentEventResult(int place)
    {
        GameCareerEvent evt = GetCurrentEvent();
        evt.playerScore = System.Math.Max(evt.playerScore, GetPointsByPlace(place));
        evt.completed = evt.completed || evt.playerScore >= evt.minimumScore;
        evt.win = evt.win || place == 1;
        evt.tries++;

        GameCareerEventResult result = new GameCareerEventResult();
        result.points = evt.playerScore;
        result.completed = evt.completed;
        result.win = evt.win;
        result.tries = evt.tries;
        GameProfiles.Current.careerResults[evt.uuid] = result;
        GameState.Instance.SaveProfile();
    }
}
