/*
 * Names of the race messages broadcast through Messenger.
 */
public class GameMessages
{
    /// <summary>
    /// These fields are static but neither const nor readonly, so code can reassign one; every
    /// later read, by senders and listeners alike, then gets the new string.
    /// </summary>
    public static string EventRacePrepare = "event-race-prepare";
    public static string EventRaceCountdown = "event-race-countdown";
    public static string EventRaceStart = "event-race-start";
    public static string EventRaceFinish = "event-race-finish";
    public static string EventRaceLapEvent = "event-race-lap";
    public static string EventRaceVehicleCollision = "event-race-vehicle-collision";
    public static string EventRaceVehiclePass = "event-race-vehicle-pass";
    public static string EventRaceVehiclePassed = "event-race-vehicle-passed";
    public static string EventRaceVehicleBoost = "event-race-vehicle-boost";
    public static string EventRaceVehicleReset = "event-race-vehicle-reset";
}
