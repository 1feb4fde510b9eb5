/*
 * Runs a panel that grants a hint for watching a rewarded video. If no video is ready, Watch
 * closes the panel with a failure tip. Otherwise it shows the "freeHint_video" config and clears
 * GameScene's first-free-tip flag. ADCallBack then applies the hint through
 * GameScene.instance.Tip(true) and closes the panel. Opening and closing animate the board scale
 * and canvas fade with the same tweens as the other panels.
 */
using DG.Tweening;
using UnityEngine;

public class FreeTipTipScene : SceneCtrl
{
    public static FreeTipTipScene instance;

    public Transform Tran_Board, Tran_Light;
    public GameObject Btn_Watch;

    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }

    void Start()
    {
        // Only the first instance to run Awake or Start is kept; later ones leave the static
        // reference unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void OnEnable()
    {
        // Showing the watch button on each enable lets Close work, since Close returns early while
        // the button is hidden.
        Btn_Watch.SetActive(true);
    }

    private void Update()
    {
        Tran_Light.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
    }

    public void ADCallBack()
    {
        // Applies the hint before closing the panel.
        GameScene.instance.Tip(true);
        SceneManager.instance.CloseScene(SceneManager.SceneName.FreeTipTip);
    }

    public void Watch()
    {
        if (!TJAvidly.IsRewardReady())
        {
            if (GameScene.instance.gameObject.activeSelf)
            {
                GameScene.instance.ShowTip("Failed to load videos. Please try it again later.");
            }
            else if (HomeScene.instance.gameObject.activeSelf)
            {
                HomeScene.instance.ShowTip("Failed to load videos. Please try it again later.");
            }

            SceneManager.instance.CloseScene(SceneManager.SceneName.FreeTipTip);

            return;
        }
        TJGA.Event("FreeItem_Watch");
        AudioManager.PlaySound(0, false);
        HolaAbtConfig<RewardVideoAbt>.Get("freeHint_video").CheckAndShow("FreeItem_Watch");
        // The flag is cleared as soon as the video is requested, not when the reward arrives.
        GameScene.instance.b_firstFreeTip = false;
    }

    public void Close()
    {
        if(!Btn_Watch.activeSelf)
        {
            return;
        }
        TJGA.Event("FreeItem_CloseX");
        AudioManager.PlaySound(1, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.FreeTipTip);
    }
}
