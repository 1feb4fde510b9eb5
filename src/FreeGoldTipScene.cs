/*
 * Runs a panel that offers gold for watching a rewarded video, paying either a plain free-coin
 * reward or a doubled payout set up by SetDowble. Watch checks that a video is ready and picks
 * which video config to show from doubleCoin, isdaily, isChallengeDouble and the static isdwnld
 * flag. ADCallBack then starts IE_GetReward, which pays the gold, hides the watch button and
 * closes the panel after 1.5 seconds. Closing ends in Reset, which clears the double state and
 * isdwnld, so the next opening starts in the plain free-coin mode.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FreeGoldTipScene : SceneCtrl
{
    /// <summary>
    /// Static, so it can be set before the panel opens; Reset clears it on close.
    /// </summary>
    public static bool isdwnld = false;
    /// <summary>
    /// Assigned in Awake; each new instance replaces the last one.
    /// </summary>
    public static FreeGoldTipScene instance;
    public RewardEffect RE;

    public Transform Tran_Board, Tran_Light;
    public GameObject Btn_Watch;

    public GameObject doubleText;
    public GameObject normalText;
    public Text coinText;
    public GameObject dounleText;

    /// <summary>
    /// Nonzero means double mode, and this amount replaces whatever ADCallBack passes in.
    /// </summary>
    public int doubleCoin;

    public GameObject watchTitle, bonousTitle;

    bool isdaily;
    bool isChallengeDouble;

    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        // SetDowble also writes coinText, so whichever of the two runs last decides the amount
        // shown.
        coinText.text = HolaAbtConfig<RewardVideoAbt>.Get("freeCoin_video").randomCoins.ToString();
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => {
            Reset();
            gameObject.SetActive(false);
        });
    }

    void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        Btn_Watch.SetActive(true);
    }

    private void Update()
    {
        // Spins the light at 45 degrees per second around the z axis, scaled by frame time.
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
        // Hiding the watch button also makes Close return early, so the panel cannot be dismissed
        // while the reward plays.
        Btn_Watch.SetActive(false);

        if (doubleCoin != 0)
        {
            _gold = doubleCoin;
        }
        TJGA.T0G("FreeCoins", _gold, 0);
        RE.ShowAnim(_gold);
        GameManager.Gold += _gold;
        yield return new WaitForSeconds(1.5f);
        // Closes after the reward animation; CloseScene then calls Reset.
        SceneManager.instance.CloseScene(SceneManager.SceneName.FreeGoldTip);
    }

    public void Watch()
    {
        if(!TJAvidly.IsRewardReady())
        {
            // The failure message goes to whichever of GameScene or HomeScene is active, checked
            // in that order.
            if(GameScene.instance.gameObject.activeSelf)
            {
                GameScene.instance.ShowTip("Failed to load videos. Please try it again later.");
            }
            else if(HomeScene.instance.gameObject.activeSelf)
            {
                HomeScene.instance.ShowTip("Failed to load videos. Please try it again later.");
            }

            SceneManager.instance.CloseScene(SceneManager.SceneName.FreeGoldTip);

            return;
        }

        TJGA.Event("FreeHints_Watch");
        AudioManager.PlaySound(0, false);
        string placemntName;
        // The placement name is passed only in the free-coin path below.
        if(DailyScene.Bo_DailyChallenge)
        {
            placemntName = "DailyChallenge_Watch";
        }
        else
        {
            placemntName = "Game_Watch";
        }

        // Example: after SetDowble(60, false, true), doubleCoin is 60, so the free-coin path is
        // skipped and the challenge double video is shown.
        if(doubleCoin==0)
        {
            if (isdwnld)
            {
                HolaAbtConfig<RewardVideoAbt>.Get("dwnldFreeCoin_video").CheckAndShow(placemntName);
            }
            else
            {
                HolaAbtConfig<RewardVideoAbt>.Get("freeCoin_video").CheckAndShow(placemntName);
            }
        }
        else if(isdaily)
        {
            HolaAbtConfig<RewardVideoAbt>.Get("dailyDouble_video").CheckAndShowSpinDouble("DailyDouble", null);
        }
        else if(isChallengeDouble)
        {
            HolaAbtConfig<RewardVideoAbt>.Get("challengeDouble_video").CheckAndShowSpinDouble("ChallengeDouble", null);
        }
        else
        {
            HolaAbtConfig<RewardVideoAbt>.Get("doubleCoin_video").CheckAndShowSpinDouble("SpinDouble", null);
        }
    }

    public void Close()
    {
        // Closing is ignored once the watch button is hidden, which IE_GetReward does while paying
        // out.
        if(!Btn_Watch.activeSelf)
        {
            return;
        }
        TJGA.Event("FreeHints_CloseX");
        AudioManager.PlaySound(1, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.FreeGoldTip);
    }

    public void SetDowble(int gold, bool _isdaily, bool _isChallengeDouble = false)
    {
        // Stores the payout and mode flags, then swaps the titles and texts into their
        // double-reward form.
        isdaily = _isdaily;
        doubleCoin = gold;
        normalText.SetActive(false);
        coinText.gameObject.SetActive(true);
        isChallengeDouble = _isChallengeDouble;
        coinText.text = doubleCoin.ToString();
        doubleText.GetComponent<Text>().text = "We get an opportunity to get a double reward!";
        doubleText.SetActive(true);
        coinText.text = doubleCoin.ToString();
        dounleText.gameObject.SetActive(true);
        watchTitle.SetActive(false);
        bonousTitle.SetActive(true);
    }

    void Reset()
    {
        // isdaily and isChallengeDouble are left as they are. Watch reads them only while
        // doubleCoin is nonzero, and SetDowble sets all three together.
        doubleCoin = 0;
        normalText.SetActive(true);
        doubleText.SetActive(false);
        coinText.gameObject.SetActive(true);
        dounleText.gameObject.SetActive(false);
        isdwnld = false;
        watchTitle.SetActive(true);
        bonousTitle.SetActive(false);
    }
}
