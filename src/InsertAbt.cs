using System;
using UnityEngine;
using VELMENEX.DevKit;

/// <summary>
/// Config of one interstitial placement, with a daily cap of shows.
/// </summary>
[Serializable]
public class InsertAbt : HolaAbtConfig<InsertAbt>
{
    [SerializeField] int maxTimes = 10;

    /// <summary>
    /// Shows an interstitial unless ads are off or today's cap is reached. onClose runs when it
    /// closes, or at once when none is shown.
    /// </summary>
    public void CheckAndShow(string placement, Action onClose)
    {
        if (GameManager.Bo_NoAdv || ShownToday >= maxTimes)
        {
            if (onClose != null)
            {
                onClose();
            }
            return;
        }
        CallbackInfo cbi = new CallbackInfo();
        cbi.Add(EventType.曝光, CountShow);
        cbi.Add(EventType.关闭, onClose);
        cbi.Add(EventType.没有广告, onClose);
        TJAvidly.ShowInterstitial(cbi, placement);
    }
}
