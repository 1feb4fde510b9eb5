using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the daily-challenge calendar grid. The cells are siblings in order: the first
/// row (index 0-6) names the weekdays from Sunday, and from index 7 on a cell shows a day of
/// the month when DailyScene's range covers its index, with that day's stars.
/// </summary>
public class CalendarDate : MonoBehaviour
{
    /// <summary>
    /// Day of the month shown by this cell; 0 when it shows none.
    /// </summary>
    public int Day;
    public Text Text_Day;
    /// <summary>
    /// Star pictures in order; the first n show for n stars (0-3).
    /// </summary>
    public GameObject[] Stars;

    Color normalColor;
    bool colorSaved;

    /// <summary>
    /// Subscribed on wake, which comes before DailyScene.Start fills the first month.
    /// </summary>
    void Awake()
    {
        DailyScene.CheckCalendar += OnCheckCalendar;
    }

    void OnDestroy()
    {
        DailyScene.CheckCalendar -= OnCheckCalendar;
    }

    /// <summary>
    /// Days of the month sit at indices startIndex to endIndex - 1. Each day adds its stars to
    /// DailyScene.MonthStarCount, and with choose the cell of day today is chosen.
    /// </summary>
    void OnCheckCalendar(int startIndex, int endIndex, int today, bool choose)
    {
        int _index = transform.GetSiblingIndex();
        if (_index < 7)
        {
            Day = 0;
            SetText(((DailyScene.Ab_Week)_index).ToString());
            ShowStars(0);
            return;
        }
        if (_index < startIndex || _index >= endIndex)
        {
            Day = 0;
            SetText(string.Empty);
            ShowStars(0);
            ResumeText();
            return;
        }

        Day = _index - startIndex + 1;
        SetText(Day.ToString());
        int _stars = StarCount;
        ShowStars(_stars);
        DailyScene.MonthStarCount += _stars;
        if (choose && Day == today)
        {
            DailyScene.instance.CheckChooseDay(this);
        }
        else
        {
            ResumeText();
        }
    }

    /// <summary>
    /// Stars saved for this cell's day in the month the calendar shows.
    /// </summary>
    int StarCount
    {
        get
        {
            if (Day <= 0)
            {
                return 0;
            }
            return PlayerPrefs.GetInt("DailyStarNum" + DailyScene.CalendarYear.ToString() + DailyScene.CalendarMonth.ToString("00") + Day.ToString("00"), 0);
        }
    }

    /// <summary>
    /// Redraws the stars, for example after a daily level was played on this day.
    /// </summary>
    public void CheckStar()
    {
        ShowStars(StarCount);
    }

    /// <summary>
    /// Marks the day text as the chosen one, in red.
    /// </summary>
    public void SetRedText()
    {
        SaveColor();
        Text_Day.color = Color.red;
    }

    /// <summary>
    /// Gives the day text back its own colour when another day is chosen.
    /// </summary>
    public void ResumeText()
    {
        SaveColor();
        Text_Day.color = normalColor;
    }

    void SaveColor()
    {
        if (!colorSaved)
        {
            normalColor = Text_Day.color;
            colorSaved = true;
        }
    }

    void SetText(string _s)
    {
        Text_Day.text = _s;
    }

    void ShowStars(int _n)
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(i < _n);
        }
    }
}
