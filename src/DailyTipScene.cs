/*
 * Popup that scales and fades in on unscaled time and closes with the reverse tween; Go closes it
 * and asks the linked MenuScene to switch to the daily challenge.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DailyTipScene : SceneCtrl
{
    public Transform Tran_Board;
    public MenuScene ms;

    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0f;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        // The object is deactivated only once the fade-out finishes, so the closing tween stays
        // visible.
        CG.DOFade(0f, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => { gameObject.SetActive(false); });
    }

    void OnEnable()
    {

    }

    public void Close()
    {
        AudioManager.PlaySound(1, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.DailyTip);
    }
    public void Go()
    {
        AudioManager.PlaySound(5, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.DailyTip);
        ms.ChangeToDaily();
    }
}
