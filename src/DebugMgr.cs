using UnityEngine;

/// <summary>
/// Log output of the data loaders.
/// </summary>
public static class DebugMgr
{
    /// <summary>
    /// Writes the message to the log.
    /// </summary>
    public static void LogMessage(string msg)
    {
        Debug.Log(msg);
    }
}
