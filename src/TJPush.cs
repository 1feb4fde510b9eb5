using UnityEngine;

/// <summary>
/// Local notifications: the "gift ready" push, scheduled only while the player allows
/// notifications (the Settings switch).
/// </summary>
public static class TJPush
{
    const string Message = "Your daily rewards are ready!";

    public static void Push(long seconds)
    {
        if (!AudioManager.Notification)
        {
            Debug.Log("TJPush off, not scheduled");
            return;
        }
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                new AndroidJavaClass("com.tj.sdk.TJPush").CallStatic("Push", seconds, Message);
                break;
        }
        Debug.Log("TJPush at " + System.DateTime.Now.AddSeconds(seconds) + " = " + Message);
    }
}
