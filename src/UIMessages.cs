/// <summary>
/// Holds shared string names for UI events such as level loaded.
/// </summary>
public class UIMessages {

	public static string EventLevelLoaded = "EventLevelLoaded";
	public static string EventLevelLoaded2 = "EventLevelLoaded";
}
