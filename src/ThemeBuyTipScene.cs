/*
 * Popup selling theme 5, or granting a trial after enough reward videos. OpenScene animates in and
 * starts a per-second countdown to GameManager.ThemeBuyTime, which CloseScene stops. Go purchases
 * and unlocks the theme, Watch counts videos in PlayerPrefs, and RefreshText arranges the buttons
 * by whether a trial, marked by the TryTime key, exists.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ThemeBuyTipScene : SceneCtrl
{
    public Transform Tran_Board;
    public Text timeText;

    public Text videoTip;
    public RectTransform btnbuy;
    public RectTransform btnwatch;

    public override void OpenScene()
    {
        RefreshText();
        
        Tran_Board.localScale = Vector3.zero;

        // Killing running tweens first stops a pending close fade, whose OnComplete would
        // otherwise deactivate the popup right after it reopens.
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        // SetUpdate(true) runs the tweens on unscaled time, so they still play when Time.timeScale
        // is zero.
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);

        // Only the Hours, Minutes and Seconds parts are shown, each padded to two digits, e.g. 1 h
        // 5 min 9 s gives 01:05:09.
        var time = GameManager.ThemeBuyTime - DateTime.Now;
        timeText.text = time.Hours.ToString("00") + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
        TimerManager.AddTimerRepeat("Daojishi", 1, args =>
        {
            time = GameManager.ThemeBuyTime - DateTime.Now;
            timeText.text = time.Hours.ToString("00") + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
        });
    }

    public override void CloseScene()
    {
        TimerManager.Destroy("Daojishi");
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase( Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    private void OnEnable()
    {
        
    }

    public void Close()
    {
        AudioManager.PlaySound(AudioType.Common);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeBuyTip);
    }

    public void Go()
    {
        AudioManager.PlaySound(AudioType.IapBuy);
        var call = new VELMENEX.DevKit.CallbackInfo();
        call.Add(VELMENEX.DevKit.EventType.成功, () =>
        {
            // ChapterPay1 marks theme 5 as unlocked; ThemeScene reads the same key to hide its
            // lock and skip the purchase popup.
            PlayerPrefs.SetInt("ChapterPay1", 1);
            TJGA.Event("Theme_" + 5);
            GameManager.ThemeID = 5;
            SceneManager.instance.CloseScene(SceneManager.SceneName.Theme);
            SceneManager.instance.CloseScene(SceneManager.SceneName.Menu);
            SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeBuyTip);
            HomeScene.instance.themeBuyTip.SetActive(false);
            // After the banner is closed, the SDK's banner-removed callback is invoked by hand so
            // listeners such as ThemeCtrlWithBanner switch back to their no-banner positions.
            GameManager.Bo_NoAdv = true;
            BannerAbt.Close();
            if (Polymer.PolyADSDK.AvidlyBannerDidRemoveCallback != null)
            {
                Polymer.PolyADSDK.AvidlyBannerDidRemoveCallback.Invoke("empty", null);
            }
            PlayerPrefs.DeleteKey("TryTime");
        });

        TJIAP.Purchase(TJIAP.PurchaseType.theme5, call);
    }

    public void Watch()
    {
        // Once a trial has started, TryTime exists and further watches are ignored.
        if(PlayerPrefs.HasKey("TryTime"))
            return;
        var call = new VELMENEX.DevKit.CallbackInfo();
        
        HolaAbtConfig<RewardVideoAbt>.Get("skinSteamPunk_video").CheckAndShowTryTheme("SkinSteamPunkVideo", () =>
        {
            // watchCount persists in PlayerPrefs, so with needCount 3 the third completed video,
            // in any session, starts the trial.
            var count = PlayerPrefs.GetInt("watchCount", 0);
            count++;
            PlayerPrefs.SetInt("watchCount", count);

            if (count >= HolaAbtConfig<RewardVideoAbt>.Get("skinSteamPunk_video").needCount)
            {
                // TryTime stores the trial start as DateTime ticks, and beforeChapter keeps the
                // theme that was in use before the switch.
                PlayerPrefs.SetString("TryTime", DateTime.Now.Ticks.ToString());
                PlayerPrefs.SetInt("beforeChapter", GameManager.ThemeID);
                PlayerPrefs.SetInt("ChapterPay1", 1);
                TJGA.Event("Theme_" + 5);
                GameManager.ThemeID = 5;
                Close();
            }


            RefreshText();
        });
    }

    void RefreshText()
    {
        if (PlayerPrefs.HasKey("TryTime"))
        {
            btnbuy.anchoredPosition = new Vector3(0, -3.34f, 0);
            btnwatch.gameObject.SetActive(false);
        }
        else
        {
            btnbuy.anchoredPosition = new Vector3(-1.5f, -3.34f, 0);
            btnwatch.anchoredPosition = new Vector3(1.5f, -3.34f, 0);
            btnwatch.gameObject.SetActive(true);
        }
        videoTip.transform.parent.gameObject.SetActive(!PlayerPrefs.HasKey("TryTime"));
        var count = PlayerPrefs.GetInt("watchCount", 0);
        // The remaining count is needCount minus watchCount, e.g. 3 needed and 1 watched shows 2.
        videoTip.text = "Watch <color=green>" + (HolaAbtConfig<RewardVideoAbt>.Get("skinSteamPunk_video").needCount - count) + "</color> Video to try it free in 3 days";
    }
}
