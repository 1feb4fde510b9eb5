/*
 * Theme selection screen. On enable it greys every theme image and shows every lock, then unlocks
 * themes by chapter progress and the ChapterPay1 key. It moves the Choose marker to the current
 * theme at the end of the frame and on each CheckTheme. ChooseTheme applies an unlocked theme and
 * closes this screen and the menu; ChoosePayTheme does the same for theme 5 or opens the purchase
 * popup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ThemeScene : SceneCtrl
{
    public Transform Choose;

    public Transform[] Tran_Theme;

    public Image[] Array_ThemeImg;

    public GameObject[] Array_UnlockTip;

    private void OnEnable()
    {
        StartCoroutine(waitCheck());
        GameManager.CheckTheme += Check;
        foreach (Image img in Array_ThemeImg)
        {
            img.color = new Color32(90, 90, 90, 255);
        }
        foreach (GameObject lockObj in Array_UnlockTip)
        {
            lockObj.SetActive(true);
        }
        // Index 0 is theme 2, so theme 2 opens after chapter 6, theme 3 after 16 and theme 4 after
        // 24; index 3 is the paid theme, whose image is set white unconditionally and whose lock
        // hides once ChapterPay1 is set.
        if (ChapterScene.CurrentChapter > 6)
        {
            Array_ThemeImg[0].color = Color.white;
            Array_UnlockTip[0].SetActive(false);
        }
        if (ChapterScene.CurrentChapter > 16)
        {
            Array_ThemeImg[1].color = Color.white;
            Array_UnlockTip[1].SetActive(false);
        }
        if (ChapterScene.CurrentChapter > 24)
        {
            Array_ThemeImg[2].color = Color.white;
            Array_UnlockTip[2].SetActive(false);
        }
        Array_ThemeImg[3].color = Color.white;

        if (PlayerPrefs.GetInt("ChapterPay1") > 0)
        {
            Array_UnlockTip[3].SetActive(false);
        }
    }

    IEnumerator waitCheck()
    {
        yield return new WaitForEndOfFrame();
        Check();
    }

    private void OnDisable()
    {
        GameManager.CheckTheme -= Check;
    }

    void Check()
    {
        Choose.position = Tran_Theme[GameManager.ThemeID - 1].position;
    }

    public void Close()
    {
        AudioManager.PlaySound(AudioType.Common);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Theme);
    }

    public void ChooseTheme(int _id)
    {
        // Theme 1 has no lock; for other themes the lock at index id minus 2 decides, e.g. id 3
        // checks Array_UnlockTip[1].
        if (_id > 1 && Array_UnlockTip[_id - 2].activeSelf)
        {
            return;
        }

        TJGA.Event("Theme_" + _id);

        AudioManager.PlaySound(AudioType.Purchase);
        GameManager.ThemeID = _id;
        SceneManager.instance.CloseScene(SceneManager.SceneName.Theme);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Menu);
    }

    public void ChoosePayTheme()
    {
        if (PlayerPrefs.GetInt("ChapterPay1") == 0)
        {
            SceneManager.instance.OpenScene(SceneManager.SceneName.ThemeBuyTipNoSale);
        }
        else
        {
            TJGA.Event("Theme_" + 5);
            GameManager.ThemeID = 5;
            SceneManager.instance.CloseScene(SceneManager.SceneName.Theme);
            SceneManager.instance.CloseScene(SceneManager.SceneName.Menu);
        }
    }
}
