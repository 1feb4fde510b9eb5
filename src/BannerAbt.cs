using UnityEngine;

/// <summary>
/// Config of the banner placement; no banner shows with no ads.
/// </summary>
[System.Serializable]
public class BannerAbt : HolaAbtConfig<BannerAbt>
{
    [SerializeField] bool top;

    public void CheckAndShow()
    {
        if (GameManager.Bo_NoAdv)
        {
            return;
        }
        TJAvidly.ShowBanner(true, id, top);
    }

    /// <summary>
    /// Removes the banner shown last; does nothing when none is shown.
    /// </summary>
    public static void Close()
    {
        TJAvidly.ShowBanner(false);
    }
}
