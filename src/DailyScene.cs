/*
 * Drives the daily-challenge calendar: choosing a day, paging back up to three months, lighting
 * monthly medals from a star count, and launching that day's puzzle. Progress for each calendar
 * day is kept in PlayerPrefs under keys built from the static CalendarYear, CalendarMonth and
 * ChooseDay, so those must be set before StarNum or DailyLv is read. Each day has five levels, and
 * the DailyLv setter turns a level count into stars and adds any gain to MonthStarCount. Filling
 * the grid is left to whatever subscribes to CheckCalendar, which must be assigned before Start
 * invokes it.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyScene : SceneCtrl
{
    public static bool Bo_DailyChallenge;
    public static DailyScene instance = null;
    public DailyData DD;
    public Transform Tran_Choose;
    public Transform Tran_MedalTip;
    public Text Text_Month;
    public Text Text_MedalTip;
    public Image Img_LR;
    public Image Img_RR;
    public Image[] Img_Medals;
    public static CalendarDate CD;
    public static int CalendarYear;
    public static int CalendarMonth;
    public static int ChooseDay;
    public static int StarNum
    {
        // Month and day are padded to two digits, so month 1 with day 12 and month 11 with day 2
        // keep apart.
        get { return PlayerPrefs.GetInt("DailyStarNum" + CalendarYear.ToString() + CalendarMonth.ToString("00") + ChooseDay.ToString("00"), 0); }
        set { PlayerPrefs.SetInt("DailyStarNum" + CalendarYear.ToString() + CalendarMonth.ToString("00") + ChooseDay.ToString("00"), value); }
    }

    public static int DailyLv
    {
        get { return PlayerPrefs.GetInt("DailyLv" + CalendarYear.ToString() + CalendarMonth.ToString("00") + ChooseDay.ToString("00"), 0); }
        set
        {
            PlayerPrefs.SetInt("DailyLv" + CalendarYear.ToString() + CalendarMonth.ToString("00") + ChooseDay.ToString("00"), value);
            // The gain is worked out against the old StarNum before it is overwritten: going from
            // level 2 (1 star) to 3 gives (3+1)/2 = 2 stars and adds 1 to MonthStarCount, while a
            // lower value never subtracts.
            if ((value + 1) / 2 > StarNum)
                MonthStarCount += (value + 1) / 2 - StarNum;
            StarNum = (value + 1) / 2;
        }
    }

    public static int DailyTargetScore
    {
        get
        {
            // Target score for the next level to play; from DailyLv 5 on, when all five are done,
            // it is 0.
            switch (DailyLv)
            {
                case 0: return 45;
                case 1: return 60;
                case 2: return 80;
                case 3: return 100;
                case 4: return 120;
                default: return 0;
            }
        }
    }
    public static Action<int, int, int, bool> CheckCalendar;
    int FourNum = 852;
    int FiveNum = 775;
    int SixNum = 471;

    public GameObject Btn_Play;
    public GameObject Btn_Solved;
    public Sprite Sp_Play;

    public static int DailyScore;
    public static int MonthStarCount;

    public static DateTime CurrentDT;
    int Page = 0;


    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        CheckCalendarData(DateTime.Now);
        if (!PlayerPrefs.HasKey("DailyHelp"))
        {
            Help();
            PlayerPrefs.SetInt("DailyHelp", 0);
        }
    }
    void OnEnable()
    {
        if (CD != null)
        {
            CD.CheckStar();
            CheckChooseDay(CD);
        }

    }
    void OnDisable()
    {
        Tran_MedalTip.DOKill();
        Tran_MedalTip.localScale = Vector3.zero;
    }

    void CheckCalendarData(DateTime _dt)
    {
        CurrentDT = _dt;
        CalendarYear = _dt.Year;
        CalendarMonth = _dt.Month;

        DateTime MonthDT = new DateTime(CalendarYear, CalendarMonth, 1);

        // DayOfWeek counts Sunday as 0 and 7 is added, so a month starting on a Wednesday gives
        // startIndex 10, and a 31-day month gives endIndex 41; CheckCalendar gets both plus the
        // day of _dt.
        int startIndex = (int)(MonthDT.DayOfWeek) + 7;
        int endIndex = startIndex + DateTime.DaysInMonth(CalendarYear, CalendarMonth);
        Text_Month.text = ((Ab_Month)CalendarMonth).ToString();
        // The star total starts from zero for the shown month; CheckMedal reads it right after
        // CheckCalendar.
        MonthStarCount = 0;
        CheckCalendar(startIndex, endIndex, _dt.Day, true);
        CheckMedal();

        DateSetting.SetImageA(Img_RR, 1f);
        DateSetting.SetImageA(Img_LR, 1f);
        // Page is 0 on the current month and -3 three months back, and the arrow that cannot move
        // further is dimmed to half alpha.
        if (Page == 0)
        {

            DateSetting.SetImageA(Img_RR, 0.5f);
        }
        else if (Page == -3)
        {

            DateSetting.SetImageA(Img_LR, 0.5f);
        }
    }

    void CheckMedal()
    {
        DateSetting.SetImageA(Img_Medals[0], 0.5f);
        DateSetting.SetImageA(Img_Medals[1], 0.5f);
        DateSetting.SetImageA(Img_Medals[2], 0.5f);
        // All three medals are dimmed first and then lit at 25, 50 and 80 stars, so 60 stars
        // lights bronze and silver.
        if (MonthStarCount >= 25)
        {
            DateSetting.SetImageA(Img_Medals[0], 1f);
        }
        if (MonthStarCount >= 50)
        {
            DateSetting.SetImageA(Img_Medals[1], 1f);
        }
        if (MonthStarCount >= 80)
        {
            DateSetting.SetImageA(Img_Medals[2], 1f);
        }
    }

    public void CheckChooseDay(CalendarDate _CD)
    {
        // The previous day's cell gets its normal text back before the new day becomes CD.
        if (CD != null)
            CD.ResumeText();
        CD = _CD;
        ChooseDay = _CD.Day;

        Btn_Play.SetActive(DailyLv < 5);
        Btn_Solved.SetActive(DailyLv >= 5);
        // Play stays visible only for an unfinished day that is today's date in the current month,
        // so an unsolved past day shows neither button.
        if (Btn_Play.activeSelf)
            if (ChooseDay == DateTime.Now.Day)
            {
                if (CurrentDT.Month == DateTime.Now.Month)
                {
                    Btn_Play.SetActive(true);
                }
                else
                {
                    Btn_Play.SetActive(false);
                }

            }
            else
            {
                Btn_Play.SetActive(false);
            }
        Tran_Choose.SetParent(_CD.transform);
        // The first sibling draws first in UI order, so the highlight sits behind the cell's own
        // content.
        Tran_Choose.SetAsFirstSibling();
        Tran_Choose.position = _CD.transform.position;
        CD.SetRedText();
        DD.Check();
    }

    public void BuildDailyGame()
    {
        // Levels 0 and 1 use the 4_ prefix, 2 and 3 the 5_ prefix, and 4 the 6_ prefix, each with
        // its stored random ID.
        switch (DailyLv)
        {
            case 0: GameScene.instance.Build("4_" + Lv1ID); break;
            case 1: GameScene.instance.Build("4_" + Lv2ID); break;
            case 2: GameScene.instance.Build("5_" + Lv3ID); break;
            case 3: GameScene.instance.Build("5_" + Lv4ID); break;
            case 4: GameScene.instance.Build("6_" + Lv5ID); break;
        }
    }

    int Lv1ID
    {
        get
        {
            // Random.Range with ints excludes the upper bound, so the first read picks 1 to 851
            // and stores it; later reads return the stored value instead of drawing again.
            PlayerPrefs.SetInt("DailyLv1", PlayerPrefs.GetInt("DailyLv1", UnityEngine.Random.Range(1, FourNum)));
            return PlayerPrefs.GetInt("DailyLv1");
        }
    }
    int Lv2ID
    {
        get
        {
            PlayerPrefs.SetInt("DailyLv2", PlayerPrefs.GetInt("DailyLv2", UnityEngine.Random.Range(1, FourNum)));
            return PlayerPrefs.GetInt("DailyLv2");
        }
    }
    int Lv3ID
    {
        get
        {
            PlayerPrefs.SetInt("DailyLv3", PlayerPrefs.GetInt("DailyLv3", UnityEngine.Random.Range(1, FiveNum)));
            return PlayerPrefs.GetInt("DailyLv3");
        }
    }
    int Lv4ID
    {
        get
        {
            PlayerPrefs.SetInt("DailyLv4", PlayerPrefs.GetInt("DailyLv4", UnityEngine.Random.Range(1, FiveNum)));
            return PlayerPrefs.GetInt("DailyLv4");
        }
    }
    int Lv5ID
    {
        get
        {
            PlayerPrefs.SetInt("DailyLv5", PlayerPrefs.GetInt("DailyLv5", UnityEngine.Random.Range(1, SixNum)));
            return PlayerPrefs.GetInt("DailyLv5");
        }
    }

    public void Close()
    {
        TJGA.Event("Challenge_CloseX");
        AudioManager.PlaySound(1, false);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Home, null);
    }

    public void Play()
    {
        // Repeats the button's rule so a stale click cannot start a finished day or one that is
        // not today.
        if (DailyLv > 4 || ChooseDay != DateTime.Now.Day || CurrentDT.Month != DateTime.Now.Month) return;
        TJGA.Event("Challenge_Play");
        AudioManager.PlaySound(0);
        Bo_DailyChallenge = true;
        Btn_Play.SetActive(false);


        SceneManager.instance.ChangeTo(SceneManager.SceneName.Game, () => { BuildDailyGame(); });
    }

    public void LeftArrow()
    {
        // Page counts months back from the current one and is kept between -3 and 0.
        if (Page == -3) return;
        TJGA.Event("Challenge_PreMonth");
        AudioManager.PlaySound(0);
        Page -= 1;
        CurrentDT = CurrentDT.AddMonths(-1);
        CheckCalendarData(CurrentDT);

    }

    public void RightArrow()
    {
        if (Page == 0) return;
        TJGA.Event("Challenge_FollMonth");
        AudioManager.PlaySound(0);
        Page += 1;
        CurrentDT = CurrentDT.AddMonths(1);
        CheckCalendarData(CurrentDT);
    }

    public void Help()
    {
        TJGA.Event("Challenge_Help");
        AudioManager.PlaySound(5, false);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Explanation);
    }

    public void ClickMedal(int _lv)
    {
        
         AudioManager.PlaySound(0);
        // Killing running tweens and resetting the scale lets a second click restart the pop-in
        // from zero.
        Tran_MedalTip.DOKill();
        Tran_MedalTip.localScale = Vector3.zero;
        DateSetting.SetPositionX(Tran_MedalTip, Img_Medals[_lv - 1].transform.position.x);
        switch (_lv)
        {
            // Progress is capped at each goal, so with 30 stars bronze shows 25/25 and silver
            // 30/50.
            case 1: TJGA.Event("Challenge_BrozenBadge"); Text_MedalTip.text = Math.Min(25, MonthStarCount) + "/25"; break;
            case 2: TJGA.Event("Challenge_SilverBadge"); Text_MedalTip.text = Math.Min(50, MonthStarCount) + "/50"; break;
            case 3: TJGA.Event("Challenge_GoldBadge"); Text_MedalTip.text = Math.Min(80, MonthStarCount) + "/80"; break;
        }
        // Pops in over 0.2 s, then after a 0.5 s hold shrinks away again.
        Tran_MedalTip.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack)
            .OnComplete(() => { Tran_MedalTip.DOScale(Vector3.zero, 0.2f).SetDelay(0.5f).SetEase(Ease.InBack); });
    }

    public enum Ab_Month
    {
        /// <summary>
        /// The placeholder at 0 lets a month number 1 to 12 cast straight to its name, as
        /// CheckCalendarData does.
        /// </summary>
        none,
        January,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }

    public enum Ab_Week
    {
        Sun,
        Mon,
        Tue,
        Wed,
        Thu,
        Fri,
        Sat
    }
}
