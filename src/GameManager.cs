/*
 * Holds persistent player state in PlayerPrefs, such as gold, theme and ad flags, raises static
 * events when gold or theme change, and runs startup. Awake sets input and frame rate. Start binds
 * scene components found through SceneManager, writes first-launch keys and opens the home scene.
 * InitGameData loads level data, clears daily keys when the stored day differs from Today, and
 * indexes extra words over several frames.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using System;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
	public enum DataType{Gold
    }

    public static Action CheckTheme;
    public static Action<DataType> CheckDataEvent;

    public static int ThemeID
    {
        get
        {
            return PlayerPrefs.GetInt("ThemeID", 0);
        }
        set
        {
            PlayerPrefs.SetInt("ThemeID", value);
            // Subscribers are notified after the new id is saved, so they read the updated value.
            if(CheckTheme != null)
                CheckTheme();
        }
    }
    public static DateTime ThemeBuyTime
    {
        get
        {
            string _s = PlayerPrefs.GetString("ThemeBuyTime");
            // A stored time still in the future is returned unchanged; a missing or past one is
            // replaced by now plus three hours and saved, so the first read after expiry starts a
            // new three-hour window.
            DateTime _d = string.IsNullOrEmpty(_s)? DateTime.Now : new DateTime(long.Parse(_s));
            if (_s == null || _d <= DateTime.Now)
            {
                _d = DateTime.Now.AddHours(3);
                PlayerPrefs.SetString("ThemeBuyTime", _d.Ticks.ToString());
            }
            return _d;
        }
    }
    public static bool Bo_ShowPackage
    {
        get
        {
            return !PlayerPrefs.HasKey("Package");
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("Package", 1);
        }
    }
    public static int Gold
    {
        get
        {
            return PlayerPrefs.GetInt("Gold", 500);
        }
        set
        {
            PlayerPrefs.SetInt("Gold", value);
            if (CheckDataEvent != null)
                CheckDataEvent(DataType.Gold);
        }
    }

    public static bool Bo_NoAdv
    {
        get
        {
            // Only the key's presence matters: the stored 0 is never read, and assigning false
            // does nothing, so the flag cannot be cleared here.
            return PlayerPrefs.HasKey("Bo_NoAdv");
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("Bo_NoAdv", 0);
                AudioManager.VideoADs = false;
                // Needs GameScene.instance, which Start assigns.
                GameScene.instance.CheckFreeCoin();
            }
        }
    }

    void Awake()
    {
        PoolManagerUtils.Init();

        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 60;
    }

    public void InitGameData()
    {
        // Must run before CheckExtraWords, which reads DataManager.Arry_ExtraWords.
        DataManager.Init();

        // The whole date is stored, so a return on the same day of a later month is a new day.
        if (PlayerPrefs.GetInt("CheckDay",0) != Today)
        {
            PlayerPrefs.SetInt("CheckDay", Today);
            CheckDailyData();
        }

        StartCoroutine(CheckExtraWords());

        if (Today != PlayerPrefs.GetInt("NewDay", 0))
        {
            NewDay();
        }
    }

    void Start()
    {
        // Relies on SceneManager.Awake having filled Scenes.
        GameScene.instance = SceneManager.instance.Scenes[(int)SceneManager.SceneName.Game].GetComponent<GameScene>();
        if(!PlayerPrefs.HasKey("First"))
        {
            FirstEnter();
            GameStart();
        }
        else
        {
            GameStart();
            // NewDay deletes DailyReward on each new date, so at launch the reward scene opens
            // whenever that key is absent and Chapter10 is above 4.
            if(!PlayerPrefs.HasKey("DailyReward") && PlayerPrefs.GetInt("Chapter10") > 4)
                SceneManager.instance.OpenScene(SceneManager.SceneName.GoldReward);
        }

        
        StartCoroutine(MyFunction.DelayDo(()=> {
            TJGA.T0F();
        }, 0.1f));
    }

    void CheckDailyData()
    {
        PlayerPrefs.DeleteKey("DailyLv1");
    }
    IEnumerator CheckExtraWords()
    {
        int _n = DataManager.Arry_ExtraWords.Length;
        if (_n == PlayerPrefs.GetInt("ExtraWordsCount", 0))
            yield break;
        // Starts at the count saved by the last full pass, so only entries added since then are
        // written; for example, a saved 30 with 45 entries writes entries 30 to 44.
        for (int i= PlayerPrefs.GetInt("ExtraWordsCount", 0); i < _n; i++)
        {
            if (!string.IsNullOrEmpty(DataManager.Arry_ExtraWords[i]))
            {
                string _s = "Extra" + DataManager.Arry_ExtraWords[i].TrimEnd('\r').ToLower();
                PlayerPrefs.SetInt(_s, 0);
            }
            // Yields after every tenth entry; a plain value like 5 makes Unity wait one frame,
            // which spreads the PlayerPrefs writes out.
            if ((i+1) % 10 == 0)
                yield return 5;
        }
        // Saved only after the loop, so an interrupted pass starts again from the old count next
        // time.
        PlayerPrefs.SetInt("ExtraWordsCount", _n);
    }
    void FirstEnter()
    {
        PlayerPrefs.SetInt("Chapter1", 1);
        PlayerPrefs.SetInt("First", 1);
    }

    void GameStart()
    {
        ChapterScene.instance = SceneManager.instance.Scenes[(int)SceneManager.SceneName.Chapter].GetComponent<ChapterScene>();
        SuccessScene.instance = SceneManager.instance.Scenes[(int)SceneManager.SceneName.Success].GetComponent<SuccessScene>();
        ItemTipScene.ins = SceneManager.instance.Scenes[(int)SceneManager.SceneName.ItemTip].GetComponent<ItemTipScene>();
        SuccessScene.instance.InitlittleBubbles();
        // Both branches open Home; with theme 0 the current level is also set to 1_1 first.
        if (ThemeID == 0)
        {
            GameScene.CurrentLevel = "1_1";
            SceneManager.instance.OpenScene(SceneManager.SceneName.Home);
        }
        else
            SceneManager.instance.OpenScene(SceneManager.SceneName.Home);
    }

    void NewDay()
    {
        // Clears the per-day counters and daily level keys, then stores Today so this runs once
        // per date.
        PlayerPrefs.SetInt("NeedCheck", 0);
        PlayerPrefs.DeleteKey("DailyReward");
        PlayerPrefs.DeleteKey("levelClear_intcount");
        PlayerPrefs.DeleteKey("wakeUp_intcount");
        PlayerPrefs.DeleteKey("freeCoin_videocount");
        PlayerPrefs.DeleteKey("dwnldFreeCoin_videocount");
        PlayerPrefs.DeleteKey("doubleCoin_videocount");
        PlayerPrefs.DeleteKey("dailyDouble_videocount");
        PlayerPrefs.DeleteKey("freeHint_videocount");
        PlayerPrefs.DeleteKey("challengeDouble_videocount");
        PlayerPrefs.DeleteKey("DailyLv1");
        PlayerPrefs.DeleteKey("DailyLv2");
        PlayerPrefs.DeleteKey("DailyLv3");
        PlayerPrefs.DeleteKey("DailyLv4");
        PlayerPrefs.DeleteKey("DailyLv5");
        PlayerPrefs.SetInt("NewDay", Today);
    }

    /// <summary>
    /// Today's date as yyyymmdd.
    /// </summary>
    static int Today
    {
        // Year * 10000 + Month * 100 + Day gives months and days two digits each, so a larger
        // value is a later date.
        get { return DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day; }
    }
}
