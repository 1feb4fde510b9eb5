using UnityEngine;

/// <summary>
/// Screen-shape factors for the UI. Boards are designed for a 9:16 portrait screen; on a
/// narrower (taller) screen they are scaled down by size so they still fit its width.
/// </summary>
public static class ScreenHelper
{
    /// <summary>
    /// Width over height of the design screen.
    /// </summary>
    const float DesignAspect = 9f / 16f;

    /// <summary>
    /// Scale for popup boards and fitted items: 1 on 9:16 or wider screens, less on narrower ones.
    /// </summary>
    public static Vector3 size
    {
        get
        {
            float _aspect = (float)Screen.width / Screen.height;
            float _s = Mathf.Min(1f, _aspect / DesignAspect);
            return new Vector3(_s, _s, 1);
        }
    }

    /// <summary>
    /// An iPhone with a notch: an iOS screen at least twice as tall as it is wide (19.5:9).
    /// </summary>
    public static bool isIphoneX
    {
        get
        {
            return Application.platform == RuntimePlatform.IPhonePlayer && (float)Screen.height / Screen.width >= 2f;
        }
    }
}
