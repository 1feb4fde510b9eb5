/*
 * Popup with the same scale-and-fade animation as the other popups. Its Go button opens the
 * no-sale theme purchase popup and then closes itself through SceneManager, and Close plays the
 * common click sound.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TryOutOfDateScene : SceneCtrl
{
    public Transform Tran_Board;

    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;

        // DOKill stops a running close fade, so its OnComplete cannot hide the popup that was just
        // reopened.
        CG.DOKill();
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

    private void OnEnable()
    {
        
    }

    public void Close()
    {
        AudioManager.PlaySound(AudioType.Common);
        SceneManager.instance.CloseScene(SceneManager.SceneName.TryOutOfDate);
    }

    public void Go()
    {
        SceneManager.instance.OpenScene(SceneManager.SceneName.ThemeBuyTipNoSale);
        Close();
    }
}
