/*
 * Settings panel with four toggles, a purchase restore, a privacy link and a contact route. Each
 * toggle handler flips its static AudioManager flag and then calls Check, which repaints all four
 * switches from those flags. A switch that is on is white with its knob at local x 0.31; one that
 * is off is gray at -0.31. OnEnable also runs Check, so the switches match the stored flags
 * whenever the panel appears, and it hides the tip. Restore asks TJIAP for past purchases and, for
 * each recognised product, reapplies its effect and flashes the tip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Polymer;
using VELMENEX;
using VELMENEX.DevKit;
using VELMENEX.DevKit.PlayerSetting;
using IAP = VELMENEX.DevKit.PlayerSetting.IAP;
using DG.Tweening;

public class SettingsScene : SceneCtrl
{
    public Transform Tran_SoundSwitch;
    public Transform Tran_MusicSwitch;
    public Transform Tran_Notification;
    public Transform Tran_VideoADs;
    public Transform Tran_Board;

    public UnityEngine.UI.Button restoreBtn;

    public CanvasGroup tip;
    /// <summary>
    /// Holds the RateUsScene whose o3 board ConnectUs opens.
    /// </summary>
    public RateUsScene settingsScene;
    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        DOTween.Kill(CG);
        CG.alpha = 0;
        gameObject.SetActive(true);

        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    void OnEnable()
    {
        Check();
        // Hides the tip and kills any leftover restore fade, so reopening the panel does not show
        // an old message.
        tip.alpha = 0;
        tip.DOKill();
    }

    void Check()
    {
        if (AudioManager.MusicSwitch)
        {
            Tran_MusicSwitch.GetComponent<Image>().color = Color.white;
            Tran_MusicSwitch.SetLocalPositionX(0.31f);
        }
        else
        {
            Tran_MusicSwitch.GetComponent<Image>().color = Color.gray;
            Tran_MusicSwitch.SetLocalPositionX(-0.31f);
        }

        if (AudioManager.SoundSwitch)
        {
            Tran_SoundSwitch.GetComponent<Image>().color = Color.white;
            Tran_SoundSwitch.SetLocalPositionX(0.31f);
        }
        else
        {
            Tran_SoundSwitch.GetComponent<Image>().color = Color.gray;
            Tran_SoundSwitch.SetLocalPositionX(-0.31f);
        }

        if (AudioManager.Notification)
        {
            Tran_Notification.GetComponent<Image>().color = Color.white;
            Tran_Notification.SetLocalPositionX(0.31f);
        }
        else
        {
            Tran_Notification.GetComponent<Image>().color = Color.gray;
            Tran_Notification.SetLocalPositionX(-0.31f);
        }

        if (AudioManager.VideoADs)
        {
            Tran_VideoADs.GetComponent<Image>().color = Color.white;
            Tran_VideoADs.SetLocalPositionX(0.31f);
        }
        else
        {
            Tran_VideoADs.GetComponent<Image>().color = Color.gray;
            Tran_VideoADs.SetLocalPositionX(-0.31f);
        }
    }

    public void Close()
    {
        TJGA.Event("Setting_CloseX");
        AudioManager.PlaySound(1);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Settings);
    }

    public void OpenExplanation()
    {
        TJGA.Event("Setting_HowToPlay");
        AudioManager.PlaySound(5);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Explanation);
    }

    public void SoundSwitch()
    {
        TJGA.Event("Setting_Sound");
        AudioManager.PlaySound(0);
        AudioManager.SoundSwitch = !AudioManager.SoundSwitch;
        Check();
    }

    public void MusicSwitch()
    {
        TJGA.Event("Setting_Music");
        AudioManager.PlaySound(0);
        AudioManager.MusicSwitch = !AudioManager.MusicSwitch;
        Check();
    }

    public void NotificationSwitch()
    {
        TJGA.Event("Setting_Notification");
        AudioManager.PlaySound(0);
        AudioManager.Notification = !AudioManager.Notification;
        Check();
    }

    public void VideoADsSwitch()
    {
        TJGA.Event("Setting_VideoADs");
        AudioManager.PlaySound(0);
        AudioManager.VideoADs = !AudioManager.VideoADs;
        Check();
        // GameScene.instance.CheckFreeCoin is called so the game scene can react to the new flag.
        // The instance has to exist at this point.
        GameScene.instance.CheckFreeCoin();
    }

    public void Restore()
    {
        TJGA.Event("Setting_RestoreBuy");
        AudioManager.PlaySound(0);
        CallbackInfo right = new CallbackInfo();
        // The handler runs on the end event with the list of restored products. Each check is
        // separate, so a list holding both ad removal and the gift applies both, and an empty list
        // changes nothing.
        right.Add<List<IAP.Data>>(VELMENEX.DevKit.EventType.结束, delegate (List<IAP.Data> list)
        {
            Debug.Log("list = " + list);
            foreach (IAP.Data data in list)
            {
                Debug.Log(data);
                if (data.name == VELMENEX.DataManager.Product._Remove_Ads.name)
                {
                    // Sets Bo_NoAdv, closes the banner, and fires the banner-removed callback if
                    // one is assigned.
                    GameManager.Bo_NoAdv = true;
                    BannerAbt.Close();
                    if (PolyADSDK.AvidlyBannerDidRemoveCallback != null)
                    {
                        PolyADSDK.AvidlyBannerDidRemoveCallback("empty", null);
                    }
                    tip.alpha = 0;
                    tip.DOKill();
                    // The tip fades in over 0.5 seconds, waits 0.8 seconds, then fades out over
                    // 0.5 seconds. Killing it first restarts the flash when several products
                    // match.
                    tip.DOFade(1, 0.5f).OnComplete(() =>
                    {
                        tip.DOFade(0, 0.5f).SetDelay(0.8f);
                    });
                }
                if (data.name == VELMENEX.DataManager.Product._theme_gift.name)
                {
                    // This product both removes ads and sets ChapterPay1.
                    GameManager.Bo_NoAdv = true;
                    BannerAbt.Close();
                    if (PolyADSDK.AvidlyBannerDidRemoveCallback != null)
                    {
                        PolyADSDK.AvidlyBannerDidRemoveCallback("empty", null);
                    }

                    PlayerPrefs.SetInt("ChapterPay1", 1);
                    tip.alpha = 0;
                    tip.DOKill();
                    tip.DOFade(1, 0.5f).OnComplete(() =>
                    {
                        tip.DOFade(0, 0.5f).SetDelay(0.8f);
                    });
                }
                if (data.name == VELMENEX.DataManager.Product._theme_steam_punk.name)
                {
                    // This product only sets ChapterPay1 and leaves ads untouched.
                    PlayerPrefs.SetInt("ChapterPay1", 1);
                    tip.alpha = 0;
                    tip.DOKill();
                    tip.DOFade(1, 0.5f).OnComplete(() =>
                    {
                        tip.DOFade(0, 0.5f).SetDelay(0.8f);
                    });
                }
            }
        });

        TJIAP.Restore(right);
    }

    public void PrivacyPolicy()
    {
        // Opens a page chosen by platform; on any other platform, the editor included, nothing
        // happens.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                Application.OpenURL("https://policy.example/policy/policy-AS-ios.html");
                break;
            case RuntimePlatform.Android:
                Application.OpenURL("https://policy.example/policy/policy-GP-android.html");
                break;
            default:
        break;
        }
    }

    public void ConnectUs()
    {
        // This panel fades out first. SetEmail then switches the RateUs panel to its o3 board,
        // skipping the star picker. It has to come after the open request so it replaces the o1
        // board that RateUsScene.OpenScene shows.
        Close();
        SceneManager.instance.OpenScene(SceneManager.SceneName.RateUs);
        settingsScene.SetEmail();
    }
}
