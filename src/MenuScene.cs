/*
 * In-game menu panel that tweens in and out and sends each button to another scene, logging a TJGA
 * event and playing a sound first. OpenScene resets the fade and board scale before animating them
 * in, and locks the daily button based on a saved progress value. OnEnable runs when
 * gameObject.SetActive(true) turns the panel on, and chooses which buttons show from the static
 * DailyScene.Bo_DailyChallenge flag. Most handlers pick their event name from that same flag, then
 * ask SceneManager.instance to close this panel, open another, or change scene.
 */
using DG.Tweening;
using MyBox;
using Polymer;
using VELMENEX;
using VELMENEX.DevKit;
using VELMENEX.DevKit.PlayerSetting;
using UnityEngine;

public class MenuScene : SceneCtrl
{
    public GameObject Btn_Chapter;
    public GameObject Btn_Daily;
    public GameObject RecommendObj;
    public Transform Tran_Board;

    public UnityEngine.UI.Button dailyBtn;
    public GameObject locked;

    public override void OpenScene()
    {
        // Scale and alpha are reset before activation so both tweens start from zero.
        // DOTween.Kill(CG) stops a close fade that may still be running; without it, that fade's
        // OnComplete could deactivate the panel just after it reopens.
        Tran_Board.localScale = Vector3.zero;
        DOTween.Kill(CG);
        CG.alpha = 0;
        gameObject.SetActive(true);

        // SetUpdate(true) runs the tweens on unscaled time, so they still play while
        // Time.timeScale is 0.
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        // The board grows to ScreenHelper.size rather than to one, and OutBack overshoots slightly
        // before it settles.
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        // A missing Chapter9 key reads as 0. A stored 3 shows the lock and disables the daily
        // button, while 5 or more hides the lock and enables it.
        if(PlayerPrefs.GetInt("Chapter9", 0) < 5)
        {
            locked.gameObject.SetActive(true);
            dailyBtn.interactable = false;
        }
        else
        {
            locked.gameObject.SetActive(false);
            dailyBtn.interactable = true;
        }
    }

    public override void CloseScene()
    {
        // The panel is only deactivated once the 0.2 second fade finishes. It stops taking clicks
        // as soon as alpha drops below 1, because of the base class raycast filter.
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    void OnEnable()
    {
        // Exactly one of the chapter and daily buttons is shown, and the recommendation object
        // follows the chapter button.
        Btn_Chapter.SetActive(!DailyScene.Bo_DailyChallenge);
        Btn_Daily.SetActive(DailyScene.Bo_DailyChallenge);
        RecommendObj.SetActive(!DailyScene.Bo_DailyChallenge);
    }

    /// <summary>
    /// Close and Resume both just close this panel; they differ only in event name and sound index.
    /// </summary>
    public void Close()
    {
        if (DailyScene.Bo_DailyChallenge)
        {
            TJGA.Event("ChallengePlayCL_TapToContinue");
        }
        else
        {
            TJGA.Event("ChallengePause_CloseX");
        }
        AudioManager.PlaySound(1);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Menu);
    }

    public void Resume()
    {
        if (DailyScene.Bo_DailyChallenge)
        {
            TJGA.Event("ChallengePause_Resume");
        }
        else
        {
            TJGA.Event("LevelPause_Resume");
        }

        AudioManager.PlaySound(0);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Menu);
    }

    public void Home()
    {
        if(DailyScene.Bo_DailyChallenge)
        {
            TJGA.Event("ChallengePause_Home");
        }
        else
        {
            TJGA.Event("LevelPause_Home");
        }
        AudioManager.PlaySound(0);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Home);
    }

    public void OpenChapter()
    {
        // No branch is needed here, because OnEnable shows the chapter button only when no daily
        // challenge is running.
        TJGA.Event("LevelPause_Chapters");
        AudioManager.PlaySound(0);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Chapter);
    }

    public void ChangeToDaily()
    {
        if (DailyScene.Bo_DailyChallenge)
        {
            TJGA.Event("ChallengePause_ToChallenge");
        }
        else
        {
            TJGA.Event("LevelPause_DailyChallenge");
        }
        AudioManager.PlaySound(0);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Daily);

    }

    public void OpenTheme()
    {
        if (DailyScene.Bo_DailyChallenge)
        {
            TJGA.Event("ChallengePause_Themes");
        }
        else
        {
            TJGA.Event("LevelPause_Themes");
        }
        AudioManager.PlaySound(0);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Theme);
    }

    public void OpenSettings()
    {
        if (DailyScene.Bo_DailyChallenge)
        {
            TJGA.Event("ChallengePause_Settings");
        }
        else
        {
            TJGA.Event("LevelPause_Settings");
        }
        AudioManager.PlaySound(5);
        // Unlike OpenTheme, this closes the menu before opening settings.
        SceneManager.instance.CloseScene(SceneManager.SceneName.Menu);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Settings);
    }
}
