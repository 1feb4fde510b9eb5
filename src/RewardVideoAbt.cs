using System;
using UnityEngine;
using VELMENEX.DevKit;

/// <summary>
/// Config of one rewarded-video placement: what its video pays and how often a day it may be
/// watched. A finished video pays through the screen that asked for it.
/// </summary>
[Serializable]
public class RewardVideoAbt : HolaAbtConfig<RewardVideoAbt>
{
    /// <summary>Coins a free-coin video pays (FreeGoldTip).</summary>
    public int randomCoins = 25;

    /// <summary>Coins the download video pays (ClickGoldTip).</summary>
    public int dwnldFreeCoins = 50;

    /// <summary>Videos to watch for the theme trial.</summary>
    public int needCount = 3;

    [SerializeField] int maxTimes = 5;
    [SerializeField] int dwnldMaxTimes = 3;
    [SerializeField] bool dwnld;

    /// <summary>
    /// True while today's videos of this placement are under the cap.
    /// </summary>
    public bool CheckTime()
    {
        return ShownToday < maxTimes;
    }

    /// <summary>
    /// True while the shuffle's coin offer may still come today.
    /// </summary>
    public bool CheckdwnldMaxTimes()
    {
        return ShownToday < dwnldMaxTimes;
    }

    /// <summary>
    /// Which offer the shuffle brings: the download video (ClickGoldTip) or the plain one.
    /// </summary>
    public bool Checkdwnld()
    {
        return dwnld;
    }

    /// <summary>
    /// Free coins (FreeGoldTip) or, for "freeHint_video", a free hint (FreeTipTip).
    /// </summary>
    public void CheckAndShow(string placement)
    {
        if (id == "freeHint_video")
        {
            Show(placement, () => FreeTipTipScene.instance.ADCallBack(), "No more free hints today.");
        }
        else
        {
            Show(placement, () => FreeGoldTipScene.instance.ADCallBack(randomCoins), "No more free coins today.");
        }
    }

    public void CheckAndShowClickAD(string placement)
    {
        Show(placement, () => ClickGoldTipScene.instance.ADCallBack(dwnldFreeCoins), "No more free coins today.");
    }

    /// <summary>
    /// Double coins: onReward if given, else FreeGoldTip pays its doubled amount.
    /// </summary>
    public void CheckAndShowSpinDouble(string placement, Action onReward)
    {
        if (onReward == null)
        {
            onReward = () => FreeGoldTipScene.instance.ADCallBack(FreeGoldTipScene.instance.doubleCoin);
        }
        Show(placement, onReward, "No more free coins today.");
    }

    /// <summary>
    /// Theme trial videos have no daily cap; onReward runs after each finished video.
    /// </summary>
    public void CheckAndShowTryTheme(string placement, Action onReward)
    {
        Show(placement, onReward, null);
    }

    /// <summary>
    /// Shows the video (capTip when today's cap is reached, none for null) and rewards it when
    /// the SDK reports the reward given. With no video ready the failure tip shows.
    /// </summary>
    void Show(string placement, Action onReward, string capTip)
    {
        if (capTip != null && !CheckTime())
        {
            ShowTip(capTip);
            return;
        }
        CallbackInfo cbi = new CallbackInfo();
        cbi.Add(EventType.发放奖励, () =>
        {
            CountShow();
            if (onReward != null)
            {
                onReward();
            }
        });
        cbi.Add(EventType.没有广告, () => ShowTip("Failed to load videos. Please try it again later."));
        TJAvidly.ShowReward(cbi, placement);
    }
}
