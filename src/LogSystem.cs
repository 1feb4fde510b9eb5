using UnityEngine;

/// <summary>
/// Log front end of the scroll-view code.
/// </summary>
public static class LogSystem
{
    public static void LogError(string message)
    {
        Debug.LogError(message);
    }
}
