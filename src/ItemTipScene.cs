/*
 * Shows a popup that previews a copy of a given object with a line of text, then on close either
 * dismisses it at once or lets the copy fly to a target CanvasGroup's position before closing.
 * SetInfo must run before Close, because Close uses the clone and the target it stores. After
 * closing, some levels chain into another screen: the GoldReward panel in daily mode, home, or the
 * daily challenge.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemTipScene : SceneCtrl
{
    public static ItemTipScene ins;
    public Transform Tran_Board;

    public GameObject scaleRoot;
    public Text text;
    /// <summary>
    /// Set by each SetInfo call; decides whether Close animates the clone to canvasGroup.
    /// </summary>
    private bool needFly;
    /// <summary>
    /// Clone created by SetInfo; Close destroys it.
    /// </summary>
    GameObject delobj;
    CanvasGroup canvasGroup;

    public override void OpenScene()
    {
        // Unscaled-time tweens let the popup appear even while Time.timeScale is 0.
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);

        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        if (GameScene.CurrentLevel.Equals("5_1"))
        {
            AudioManager.MusicSwitch = false;
            AudioManager.MusicSwitch = true;
        }

    }
    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => { gameObject.SetActive(false); });

    }

    private void OnEnable()
    {
    }

    public void Close()
    {
        // The panel fades first; then the target is toggled off and on, which re-runs its enable
        // callbacks, and the clone travels to it over 0.6 s before being destroyed and the popup
        // closed. The toggle repeats after arrival.
        if (needFly)
        {
            CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => {
                canvasGroup.gameObject.SetActive(false);
                canvasGroup.gameObject.SetActive(true);
                delobj.transform.DOMove(canvasGroup.transform.position, 0.6f).OnComplete(() => {
                    canvasGroup.alpha = 1;
                    Destroy(delobj);
                    AudioManager.PlaySound(AudioEnum.Sound.ScoreUp);
                    SceneManager.instance.CloseScene(SceneManager.SceneName.ItemTip);
                    GameScene.instance.gameMask.SetActive(false);
                    canvasGroup.gameObject.SetActive(false);
                    canvasGroup.gameObject.SetActive(true);
                });
            });
        }
        else
        {
            Destroy(delobj);
            AudioManager.PlaySound(AudioEnum.Sound.ScoreUp);
            SceneManager.instance.CloseScene(SceneManager.SceneName.ItemTip);
        }

        // These follow-ups run as soon as Close starts, not after the fly animation. isDaily is
        // set before opening so GoldReward's OnEnable shows the daily view.
        if (GameScene.CurrentLevel.Equals("8_3"))
        {       
            GoldReward.isDaily = true;
            SceneManager.instance.OpenScene(SceneManager.SceneName.GoldReward);
        }
        if (GameScene.CurrentLevel.Equals("6_4"))
        {
            SceneManager.instance.ChangeTo(SceneManager.SceneName.Home);
        }

        if (GameScene.CurrentLevel.Equals("9_5"))
        {
            SceneManager.instance.ChangeTo(SceneManager.SceneName.Daily);
        }
    }


    public void SetInfo(string _text,float scale, GameObject obj, CanvasGroup _canvasGroup, bool _needFly)
    { //前预览
        canvasGroup = _canvasGroup;
        text.text = _text;
        needFly = _needFly;

        {
            //清除原obj的监听
            ThemeCtrl themeCtrl = obj.GetComponent<ThemeCtrl>();
            // Instantiate copies each component's enabled state, so disabling these scripts on the
            // source first gives a clone whose copies stay disabled; the source gets them back
            // below.
            if (themeCtrl != null) themeCtrl.enabled = false;

            ThemeCtrlWithBanner _themeCtrlWithBanner = obj.GetComponent<ThemeCtrlWithBanner>();
            if (_themeCtrlWithBanner != null) _themeCtrlWithBanner.enabled = false;

            ItemLimit itemLimit = obj.GetComponent<ItemLimit>();
            if (itemLimit != null) itemLimit.enabled = false;


            delobj = Instantiate(obj, scaleRoot.transform);
            // Keeps the source name instead of Unity's (Clone) suffix.
            delobj.name = obj.name;
            delobj.transform.localPosition = Vector3.zero;
            delobj.GetComponent<CanvasGroup>().alpha = 1;
            // Both obj and scaleRoot need a CanvasGroup. With needFly, scaleRoot ignores parent
            // groups, so the clone stays visible while the panel's CG fades out in Close.
            delobj.transform.parent.GetComponent<CanvasGroup>().ignoreParentGroups = _needFly;



            scaleRoot.transform.localScale = Vector3.one * scale;
            // The clone's Animator is turned off so it does not animate while shown.
            Animator animator = delobj.GetComponent<Animator>();
            if (animator != null)
                animator.enabled = false;


            //恢复原obj的监听
            if (themeCtrl != null) themeCtrl.enabled = true;
            if (_themeCtrlWithBanner != null) _themeCtrlWithBanner.enabled = true;
            if (itemLimit != null) itemLimit.enabled = true;
        }
    }

    public void Go()
    {
    }



}
