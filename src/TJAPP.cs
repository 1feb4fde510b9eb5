using UnityEngine;

/// <summary>
/// The app's own services: the store page for a review, and short messages from the system.
/// </summary>
public static class TJAPP
{
    const string PackageName = "com.example.wordgame";

    /// <summary>
    /// Opens the game's page in the platform's store.
    /// </summary>
    public static void ReviewApp()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                Application.OpenURL("market://details?id=" + PackageName);
                break;
            case RuntimePlatform.IPhonePlayer:
                Application.OpenURL("itms-apps://itunes.apple.com/app/" + PackageName + "?action=write-review");
                break;
            default:
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + PackageName);
                break;
        }
    }

    /// <summary>
    /// A toast on Android; elsewhere the message is only logged.
    /// </summary>
    public static void ShowMessage(string message)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                new AndroidJavaClass("com.tj.sdk.TJAPP").CallStatic("ShowMessage", message);
                break;
        }
        Debug.Log("TJAPP ShowMessage = " + message);
    }
}
