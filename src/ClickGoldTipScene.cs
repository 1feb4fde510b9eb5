/*
 * Runs the free-coins popup: it scales and fades in, offers a rewarded video, and once ADCallBack
 * runs it pays the coins with an animation and closes itself. Before the video, SetDowble can swap
 * in a fixed coin amount and its own caption; CloseScene calls Reset to undo that. Hiding
 * Btn_Watch during the payout also makes Close ignore the player until OnEnable shows the button
 * again.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClickGoldTipScene : SceneCtrl
{
    public static ClickGoldTipScene instance;
    public RewardEffect RE;
    public Transform Tran_Board;
    public Transform Tran_Light;
    public GameObject Btn_Watch;
    public GameObject doubleText;
    public GameObject normalText;
    public Text coinText;
    public int doubleCoin = 0;
    bool isdaily;
    void Awake()
    {
        instance = this;
    }

    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0f;
        gameObject.SetActive(true);
        // SetUpdate(true) runs both tweens on unscaled time, so they play even while
        // Time.timeScale is 0.
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        coinText.text = HolaAbtConfig<RewardVideoAbt>.Get("dwnldFreeCoin_video").dwnldFreeCoins.ToString();

    }

    void OnEnable()
    {
        Btn_Watch.SetActive(true);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0f, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => { gameObject.SetActive(false); });
        Reset();
    }

    void Update()
    {
        // Turns the light 45 degrees per second regardless of frame rate.
        Tran_Light.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
    }

    public void ADCallBack(int _gold)
    {
        StartCoroutine(IE_GetReward(_gold));
    }

    IEnumerator IE_GetReward(int _gold)
    {
        AudioManager.PlaySound(27, false);
                AudioManager.PlaySound(6, false);
        Btn_Watch.SetActive(false);
        // A nonzero doubleCoin from SetDowble replaces the amount passed in; Reset sets it back to
        // 0 on close.
        if (doubleCoin != 0)
        {
            _gold = doubleCoin;
        }
        TJGA.T0G("FreeCoins", _gold, 0);
        // ShowAnim runs before the gold is added, so its counter starts from the old total and
        // counts up to the new one.
        RE.ShowAnim(_gold);
        GameManager.Gold += _gold;

        yield return new WaitForSeconds(1.5f);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ClickGoldTip);
    }

    public void Watch()
    {
        if (!TJAvidly.IsRewardReady())
        {
            // Whichever of the game or home screen is active shows the failure tip, and the popup
            // closes either way.
            if (GameScene.instance.gameObject.activeSelf)
            {
               GameScene.instance.ShowTip("Failed to load videos. Please try it again later.");
            }
            else if (HomeScene.instance.gameObject.activeSelf)
            {
                HomeScene.instance.ShowTip("Failed to load videos. Please try it again later.");
            }
            SceneManager.instance.CloseScene(SceneManager.SceneName.ClickGoldTip);
            return;
        }
        TJGA.Event("FreeHints_Watch");
        AudioManager.PlaySound(0);

        string startString = "Game_Watch";
        HolaAbtConfig<RewardVideoAbt>.Get("dwnldFreeCoin_video").CheckAndShowClickAD(startString);
    }

    public void Close()
    {
        if (!Btn_Watch.activeSelf) return;
        TJGA.Event("FreeHints_CloseX");
        AudioManager.PlaySound(1, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ClickGoldTip);
    }


    public void SetDowble(int gold ,bool _isdaily)
    {
        isdaily=_isdaily;
        doubleCoin = gold;
        normalText.SetActive(false);
      
        doubleText.GetComponent<Text>().text="Watch a video to get more " +doubleCoin +" coins ";
        doubleText.SetActive(true);
    }

    void Reset()
    {
        doubleCoin = 0;
        normalText.SetActive(true);
        doubleText.SetActive(false);

    }

}
