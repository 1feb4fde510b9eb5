using System;
using UnityEngine;

/// <summary>
/// Receives the app's life-cycle messages and passes them on to whoever listens.
/// </summary>
public class TJAppReceiver : MonoBehaviour
{
    public static Action ApplicationDidEnterBackground;

    void OnApplicationPause(bool paused)
    {
        if (paused && ApplicationDidEnterBackground != null)
        {
            ApplicationDidEnterBackground();
        }
    }
}
