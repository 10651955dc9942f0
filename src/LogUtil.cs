/*
 * The game's log: one line per message on the engine's debug log.
 */
using UnityEngine;

public class LogUtil
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }
}
