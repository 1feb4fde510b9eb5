/*
 * Runs the popup offering theme 5 either as a purchase or as a trial unlocked by watching rewarded
 * videos. The TryTime key marks a trial as started: it hides the watch button, stops Watch, and is
 * removed again when the theme is bought. RefreshText lays out the buttons and shows how many
 * views remain from the config's needCount and the saved watchCount.
 */
using DG.Tweening;
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.UI;

public class ThemeBuyTipNoSaleScene : SceneCtrl
{
    public Transform Tran_Board;
    public Text videoTip;
    public RectTransform btnbuy;
    public RectTransform btnwatch;

    public override void OpenScene()
    {
        RefreshText();
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill(false);
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Event Button
    /// </summary>
    public void Close()
    {
        AudioManager.PlaySound(SoundID.ButtonClick, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeBuyTipNoSale);
    }

    public void Go()
    {
        AudioManager.PlaySound(SoundID.FullscreenPopup, false);//添加撑大的音效

        CallbackInfo callbackInfo = new CallbackInfo();
        callbackInfo.Add(EventType.成功,() =>
        {
            // On purchase success theme 5 is unlocked and selected, the theme screens and this
            // popup are closed, and any trial marker is removed.
            PlayerPrefs.SetInt("ChapterPay1", 1);
            TJGA.Event("Theme_" + 5);
            GameManager.ThemeID = 5;
            SceneManager.instance.CloseScene(SceneManager.SceneName.Theme);
            SceneManager.instance.CloseScene(SceneManager.SceneName.Menu);
            SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeBuyTipNoSale);
            HomeScene.instance.themeBuyTip.SetActive(false);
            PlayerPrefs.DeleteKey("TryTime");
        });
        TJIAP.Purchase(TJIAP.PurchaseType.theme5nosale, callbackInfo);
    }

    public void Watch()
    {
        // A stored TryTime means the trial has already started, so no more videos are offered.
        if (PlayerPrefs.HasKey("TryTime"))
        {
            return;
        }

        CallbackInfo callbackInfo = new CallbackInfo();
        HolaAbtConfig<RewardVideoAbt>.Get("skinSteamPunk_video").CheckAndShowTryTheme("SkinSteamPunkVideo", () =>
        {
            // Each rewarded view adds one to watchCount; on reaching needCount, e.g. the third
            // view when needCount is 3, the trial start is saved as ticks and the previous theme
            // in beforeChapter.
            int num = PlayerPrefs.GetInt("watchCount", 0);
            num++;
            PlayerPrefs.SetInt("watchCount", num);
            if (num >= HolaAbtConfig<RewardVideoAbt>.Get("skinSteamPunk_video").needCount)
            {
                PlayerPrefs.SetString("TryTime", System.DateTime.Now.Ticks.ToString());
                PlayerPrefs.SetInt("beforeChapter", GameManager.ThemeID);
                PlayerPrefs.SetInt("ChapterPay1", 1);
                TJGA.Event("Theme_" + 5);
                GameManager.ThemeID = 5;
                Close();
            }
            RefreshText();
        });
    }

    private void RefreshText()
    {
        // During a trial the watch button is hidden and the buy button is centred.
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
        // Shows the views still needed: needCount 3 with 1 watched reads "Watch 2".
        int num = PlayerPrefs.GetInt("watchCount", 0);
        videoTip.text = "Watch " + "<color=green>" + (HolaAbtConfig<RewardVideoAbt>.Get("skinSteamPunk_video").needCount - num) + "</color> Video to try it free in 3 days";
    }
}
