/*
 * Fills in the daily challenge summary: Check writes the chosen date, sets the star icons and sets
 * a progress bar from DailyScene state. Stars earned since the last visit on today's date are
 * animated in, and the others are set at once. LastStarNum keeps the count shown last time in
 * PlayerPrefs. On the Daily scene, Check records the current count; on the Success scene for
 * today, the getter returns that saved count, so only newly earned stars animate.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DailyData : MonoBehaviour
{
    public Text Text_ChooseDay;
    public GameObject[] StarObj1;
    public GameObject[] StarObj2;
    public Image DailyLvProgress;

    /// <summary>
    /// Outside the Success scene, or for any other date, the getter falls back to
    /// DailyScene.StarNum. That makes i + 1 &gt; LastStarNum false for every star, so none of them
    /// animate.
    /// </summary>
    public static int LastStarNum
    {
        get
        {
            if (SceneManager.CurrentScene == SceneManager.SceneName.Success)
            {
                if (DailyScene.CalendarMonth == System.DateTime.Now.Month)
                {
                    if (DailyScene.ChooseDay == System.DateTime.Now.Day)
                    {
                        return PlayerPrefs.GetInt("LastStarNum");
                    }
                }                
            }
            return DailyScene.StarNum;
        }
        set
        {
            PlayerPrefs.SetInt("LastStarNum", value);
        }
    }

    public void Check()
    {
        Text_ChooseDay.text = ((DailyScene.Ab_Month)DailyScene.CalendarMonth).ToString() + " " + DailyScene.ChooseDay;

        // Running tweens are killed first so that a repeated Check starts from a known scale, with
        // StarObj1 hidden and StarObj2 shown.
        foreach (var _o in StarObj1)
        {
            _o.transform.DOKill();
            _o.transform.localScale = Vector3.zero;
        }
        foreach (var _o in StarObj2)
        {
            _o.transform.DOKill();
            _o.transform.localScale = Vector3.one;
        }

        // Both StarObj1 and StarObj2 are indexed per star, so each array needs at least StarNum
        // entries.
        for (int i = 0; i < DailyScene.StarNum; i++)
        {
            if (DailyScene.CalendarMonth == System.DateTime.Now.Month)
            {
                // E.g. with LastStarNum 1 and StarNum 3, stars 2 and 3 (i = 1, 2) scale in after
                // 0.5 s and 0.6 s, while star 1 snaps to full size.
                if (DailyScene.ChooseDay == System.DateTime.Now.Day && i + 1 > LastStarNum)
                {
                    StarObj1[i].transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.4f + i * 0.1f);
                    StarObj2[i].transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack).SetDelay(0.3f + i * 0.1f);
                    continue;
                }                
            }
            StarObj1[i].transform.localScale = Vector3.one;
            StarObj2[i].transform.localScale = Vector3.zero;
        }
        // Each daily level adds 0.2 to the fill; a value outside 0 to 5 leaves the fill as it was.
        switch (DailyScene.DailyLv)
        {
            case 0:
                DailyLvProgress.fillAmount = 0;
                break;
            case 1:
                DailyLvProgress.fillAmount = 0.2f;
                break;
            case 2:
                DailyLvProgress.fillAmount = 0.4f;
                break;
            case 3:
                DailyLvProgress.fillAmount = 0.6f;
                break;
            case 4:
                DailyLvProgress.fillAmount = 0.8f;
                break;
            case 5:
                DailyLvProgress.fillAmount = 1;
                break;
        }

        // The count is recorded after drawing, so the next Check on the Success scene compares
        // against this number.
        if (SceneManager.CurrentScene == SceneManager.SceneName.Daily)
        {
            if (DailyScene.CalendarMonth == System.DateTime.Now.Month)
            {
                if (DailyScene.ChooseDay == System.DateTime.Now.Day)
                {
                    LastStarNum = DailyScene.StarNum;
                }
            }
        }
    }
}
