/*
 * Drives the main menu: it caps the frame rate, loads game data, offers play, daily challenge,
 * shop, settings and package entries, and shows short fading tips. A timed reward egg becomes
 * available at the next 12:00 or 18:00 local slot; its due time is stored as ticks in PlayerPrefs
 * under efftime, and opening it launches the GoldReward panel, stores the next slot and schedules
 * a push for it. Awake also ends an expired theme trial by restoring the previous theme. The
 * static instance and the string helpers are reachable from any code.
 */
using DG.Tweening;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HomeScene : SceneCtrl
{
    /// <summary>
    /// Set in Awake; other scenes reach the menu through it.
    /// </summary>
    public static HomeScene instance;
    public Transform Tran_Light;
    public GameObject Btn_Package;
    public GameObject RedTipObj;
    public Text timeText;
    public Button boxegg;
    public CanvasGroup gameBtns;
    public GameObject loading;
    public GameManager GameManager;
    public Text result;
    public Button dailyBtn;
    public GameObject lockText;
    public GameObject themeBtn;
    public GameObject themeBuyTip;
    public GameObject guideText;
    public GameObject startBtn;
    public GameObject waterobj;
    public RotateSelf[] rotateSelfs;
    public GameObject sale;
    public GameObject notSale;

    /// <summary>
    /// Time after which the egg can be opened; loaded or created by CheckEggs and advanced by
    /// OpenBox.
    /// </summary>
    private DateTime openBox;

    private void Awake()
    {
        Application.targetFrameRate = 30;
        instance = this;
        GameManager.InitGameData();

        SetGiftState(false);

        StartCoroutine(MyFunction.DelayDo(() => { waterobj.SetActive(true); }, 0.5f));

        // TryTime holds DateTime ticks as text; a trial flagged by ChapterPay1 expires after three
        // days, restoring the theme saved under beforeChapter, clearing the flag and showing
        // TryOutOfDate. A non-numeric value makes long.Parse throw.
        string tryTime = PlayerPrefs.GetString("TryTime");
        if (!string.IsNullOrEmpty(tryTime) && PlayerPrefs.GetInt("ChapterPay1") == 1)
        {
            DateTime beforeTime = new DateTime(long.Parse(tryTime));
            if ((DateTime.Now - beforeTime).TotalDays >= 3)
            {
                GameManager.ThemeID = PlayerPrefs.GetInt("beforeChapter");
                PlayerPrefs.SetInt("ChapterPay1", 0);
                SceneManager.instance.OpenScene(SceneManager.SceneName.TryOutOfDate);
            }
        }
    }

    /// <summary>
    /// Turns the rotation scripts and the sale badge on or off together; when on, the badge pulses
    /// between its scale and 1.2 forever.
    /// </summary>
    private void SetGiftState(bool isopen)
    {
        for (int i = 0; i < rotateSelfs.Length; i++)
        {
            rotateSelfs[i].enabled = isopen;
        }
        sale.gameObject.SetActive(isopen);
        notSale.gameObject.SetActive(!isopen);
        if (isopen)
        {
            sale.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.5f).SetLoops(-1, LoopType.Yoyo);
        }
    }

    private void Start()
    {
        AudioManager.PlayMusic(AudioEnum.Music.Main);
    }

    private void OnEnable()
    {
        startBtn.SetActive(true);
        dailyBtn.gameObject.SetActive(true);
        // The guide text shows only while ThemeID is 0.
        guideText.SetActive(GameManager.ThemeID == 0);
        CheckEggs();
        SetBoxState();
        // Cancels any tip fade still running from a previous visit and hides the tip.
        Tran_Tip.GetComponent<CanvasGroup>().DOKill();
        Tran_Tip.GetComponent<CanvasGroup>().alpha = 0;
        BannerAbt.Close();
        Btn_Package.SetActive(GameManager.Bo_ShowPackage);
        if (PlayerPrefs.GetInt("Chapter8", 0) >= 1)
        {
            // Key is built from padded date parts, for example DailyLv20240105; the red dot stays
            // while that day's count is 4 or less.
            RedTipObj.SetActive(PlayerPrefs.GetInt("DailyLv" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00"), 0) <= 4);
        }
        else
        {
            RedTipObj.SetActive(false);
        }
        // lockText also serves as the lock state: ToDailyScene refuses to open the daily challenge
        // while it is visible.
        if (PlayerPrefs.GetInt("Chapter8", 0) < 1)
        {
            lockText.SetActive(true);
        }
        else
        {
            lockText.SetActive(false);
        }
    }

    void Update()
    {
        // Scaling by deltaTime spins the light 45 degrees per second at any frame rate.
        Tran_Light.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
        if (gameObject.activeInHierarchy)
            SetBoxState();
    }

    public void SetBoxState()
    {
    }

    public void Play()
    {
        startBtn.SetActive(false);
        dailyBtn.gameObject.SetActive(false);
        TJGA.Event("Home_Play");
        TJGA.T06("Home_Play");
        AudioManager.PlaySound(AudioEnum.Sound.Click);
        HolaAbtConfig<BannerAbt>.Get("menu_banner").CheckAndShow();
        // The level is built in the callback handed to ChangeTo, using GameScene.CurrentLevel at
        // that moment.
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Game, () =>
        {
            GameScene.instance.Build(GameScene.CurrentLevel);
        });

        DailyScene.Bo_DailyChallenge = false;
    }

    public void ToDailyScene()
    {
        if (lockText.activeSelf)
        {
            ShowTip("UNLOCK AT LEVEL 36");
            return;
        }
        TJGA.Event("Home_Daily_challenge");
        TJGA.T06("Home_Daily_challenge");
        startBtn.SetActive(false);
        dailyBtn.gameObject.SetActive(false);
        AudioManager.PlaySound(AudioEnum.Sound.Click);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Daily);
    }

    public void OpenShop()
    {
        TJGA.Event("Home_Shop");
        TJGA.T0C("Home_Shop");
        AudioManager.PlaySound(AudioEnum.Sound.Open);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Shop);
    }

    public void OpenSettings()
    {
        TJGA.Event("Home_Set");
        TJGA.T06("Home_Set");
        AudioManager.PlaySound(AudioEnum.Sound.Open);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Settings);
    }

    public void OpenPackage()
    {
        TJGA.Event("Home_Sale");
        TJGA.T06("Home_Sale");
        AudioManager.PlaySound(AudioEnum.Sound.Open);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Package);
    }

    /// <summary>
    /// With no stored time, the first due time is the next slot rather than now, so a fresh install
    /// waits until then; the push delay is the seconds until that time.
    /// </summary>
    public void CheckEggs()
    { //计时器
        string t = PlayerPrefs.GetString("efftime", string.Empty);
        if (string.IsNullOrEmpty(t))
        {
            openBox = CheckNectTime();
            TJPush.Push((long)(openBox - System.DateTime.Now).TotalSeconds);
            PlayerPrefs.SetString("efftime", openBox.Ticks.ToString());
        }
        else
        {
            openBox = new DateTime(long.Parse(t));
        }
    }

    public void OpenBox()
    {
        // A tap before the due time only shows a tip. After it, the panel opens and the next slot
        // is stored: opened at 13:30 the next due time is 18:00 the same day, at 19:00 it is 12:00
        // the next day.
        if (DateTime.Now > openBox)
        {
            TJGA.Event("OpenEgg");
            SceneManager.instance.OpenScene(SceneManager.SceneName.GoldReward);
            openBox = CheckNectTime();
            TJPush.Push((long)(openBox - System.DateTime.Now).TotalSeconds);
            //设置下次开蛋时间
            PlayerPrefs.SetString("efftime", openBox.Ticks.ToString());
        }
        else
        {
            ShowTip("Daily Rewards preparing");
        }
    }

    /// <summary>
    /// Returns the next of the two daily slots after now, in local time: at 09:00 it gives 12:00
    /// today, at 15:00 it gives 18:00 today, and from 18:00 on it gives noon tomorrow.
    /// </summary>
    public DateTime CheckNectTime()
    {
        DateTime time1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 12, 0, 0);
        if (DateTime.Now < time1)
        { //返回时间12点
            return time1;
        }
        DateTime time2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 18, 0, 0);
        if (DateTime.Now < time2)
        { //返回时间18点
            return time2;
        }
        else
        { //返回 明天 的 time1
            DateTime time3 = DateTime.Now.AddDays(1);
            return new DateTime(time3.Year, time3.Month, time3.Day, 12, 0, 0);
        }
    }

    /// <summary>
    /// One builder reused by StringBuilder so calls don't allocate a new one; each call clears what
    /// the previous call built.
    /// </summary>
    static StringBuilder mstrbuilder = new StringBuilder();
    //time过滤方法
    public static string TimeFormat(long sceond)
    {
        // Adds the seconds to the zero DateTime and reads hour, minute and second, so whole days
        // are dropped: 3725 gives 01:02:05, 125 gives 02:05 with the hour left out, and 90061
        // gives 01:01:01. Negative input throws from AddSeconds.
        var dateTime = new DateTime();
        var TimeSpan = dateTime.AddSeconds(sceond);
        if(TimeSpan.Hour == 0)
        {
            return StringBuilder(TimeSpan.Minute.ToString("00"), ":", TimeSpan.Second.ToString("00"));
        }
        return StringBuilder(TimeSpan.Hour.ToString("00"), ":", TimeSpan.Minute.ToString("00"), ":", TimeSpan.Second.ToString("00"));
    }

    public static string StringBuilder(params object[] args)
    {
        // Clears the shared buffer first; a null array gives an empty string and null elements
        // append nothing. ToString returns a new string, so later calls do not change it.
        mstrbuilder.Remove(0, mstrbuilder.Length);
        if (args != null)
        {
            int lenth = args.Length;
            for (int i = 0; i < lenth; i++)
            {
                mstrbuilder.Append(args[i]);
            }
        }

        return mstrbuilder.ToString();
    }

    public void Go()
    {
        AudioManager.PlaySound(AudioEnum.Sound.Click);
        SceneManager.instance.OpenScene(SceneManager.SceneName.ThemeBuyTipNoSale);
    }


    public GameObject Tran_Tip;
    [HideInInspector]
    public Text Text_Tip;

    public void ShowTip( string _str)
    {
        // Killing running tweens first lets a new tip restart cleanly: fade in over 0.5 s, hold
        // 0.8 s, fade out over 0.5 s.
        Tran_Tip.GetComponent<CanvasGroup>().DOKill();
        Tran_Tip.GetComponent<CanvasGroup>().alpha = 0;
        Text_Tip.text = _str;
        Tran_Tip.GetComponent<CanvasGroup>().DOFade(1, 0.5f).OnComplete(() => {
            Tran_Tip.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetDelay(0.8f);
        });
    }


    static Action hq;
}
