/*
 * Popup announcing a newly reached theme. It opens and closes with the same scale-and-fade
 * animation as the other popups and picks its icon from the current chapter on enable. Its Go
 * button closes the popup and opens the theme selection screen.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ThemeTipScene : SceneCtrl
{
    public Transform Tran_Board;
    public Image ThemeIcon;

    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;

        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size,  0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase( Ease.InBack);
        // Deactivation waits for the fade to finish so the close animation stays visible.
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    private void OnEnable()
    {
        // Chapters 7, 17 and 25 are the first chapters past ThemeScene's unlock thresholds of 6,
        // 16 and 24; any other chapter keeps the icon that was last set.
        if (ChapterScene.CurrentChapter == 7)
        {
            ThemeIcon.sprite = SpriteManager.Load("Theme2/Icon.png");
        }
        else if (ChapterScene.CurrentChapter == 17)
        {
            ThemeIcon.sprite = SpriteManager.Load("Theme3/Icon.png");
        }
        else if (ChapterScene.CurrentChapter == 25)
        {
            ThemeIcon.sprite = SpriteManager.Load("Theme4/Icon.png");
        }
    }

    public void Close()
    {
        AudioManager.PlaySound(AudioType.Common);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeTip);
    }

    public void Go()
    {
        AudioManager.PlaySound(AudioType.IapBuy);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeTip);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Theme);
    }
}
