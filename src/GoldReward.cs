/*
 * Shows a reward panel that grants gold in one of two ways: a slot-style spin whose three result
 * reels land on the digits of a randomly chosen amount, or tapping a shell that reveals a fixed or
 * random coin amount. OnEnable resets the reels, coins, shell animators and the daily or chapter
 * view each time the panel appears. Spin or OpenShell then picks the amount, plays the animation
 * through chained DOTween callbacks, adds the amount to GameManager.Gold, closes the panel and may
 * open FreeGoldTip. Other scenes can set the static isDaily flag before opening to force the daily
 * view, and CloseScene clears it.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoldReward : SceneCtrl
{
    public Transform[] Tran_Reward;
    public Text[] Text_Reward;
    public Image Img_Title;
    public Sprite Sp_Daily;
    public GameObject Btn_Spin;
    public GameObject DaiylTip;
    public GameObject ChapterTip;
    public Transform Tran_Board;
    /// <summary>
    /// Set while the reels spin; the coin bob loops check it at each half-cycle and settle once it
    /// turns false.
    /// </summary>
    private bool Bo_Rolling;
    /// <summary>
    /// Seconds for one full reel pass from 1.4 to -1.4; the lead-in and the final drop each take
    /// half of it.
    /// </summary>
    private float RollRate = 0.2f;
    /// <summary>
    /// Digits of the spun amount, ones first: for 87 the array holds 7, 8, 0.
    /// </summary>
    private int[] TargetGold = new int[3];
    public Transform[] Tran_Coins;
    /// <summary>
    /// Static so another scene can request the daily view before opening this panel; OnEnable reads
    /// it and CloseScene resets it to false.
    /// </summary>
    public static bool isDaily = false;
    public RewardEffect RE;
    public FreeGoldTipScene fgt;


    public override void OpenScene()
    {
        // Starts from zero scale and zero alpha so the panel pops in; SetUpdate(true) runs both
        // tweens on unscaled time, so they play even while Time.timeScale is 0.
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
        // The object is deactivated only after the fade ends, so the closing tweens can finish;
        // the next activation runs OnEnable again.
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => { gameObject.SetActive(false); });
        isDaily = false;
    }

    void OnEnable()
    {
        goldText.color = new Color(1, 1, 1, 0);
        opened = false;
        foreach (var item in defaults)
        {
            item.Play("default");
        }
        // Without a preset request the mode follows the home screen: if HomeScene is active, the
        // daily tip and layout show and isDaily becomes true, otherwise the chapter tip and normal
        // layout show.
        if (!isDaily)
        {
            DaiylTip.SetActive(home.gameObject.activeSelf);
            daily.SetActive(home.gameObject.activeSelf);
            ChapterTip.SetActive(!home.gameObject.activeSelf);
            normal.SetActive(!home.gameObject.activeSelf);
            isDaily = home.gameObject.activeSelf;
        }
        else
        {
            DaiylTip.SetActive(true);
            daily.SetActive(true);
            ChapterTip.SetActive(false);
            normal.SetActive(false);
        }


        if (isDaily)
        {
            Img_Title.overrideSprite = Sp_Daily;
        }
        else
        {
            // A null override falls back to the Image's own sprite; SetNativeSize then matches the
            // size to whichever sprite is shown.
            Img_Title.overrideSprite = null;
        }
        Img_Title.SetNativeSize();
        Btn_Spin.SetActive(true);
        // Reels 0 to 2 carry the result digits and start centred showing 0; reels 3 to 5 are
        // decoration placed at 1.4 with random digits.
        for (int i = 0; i < 3; i++)
        {
            DateSetting.SetLocalPositionY(Tran_Reward[i], 0);
            Text_Reward[i].text = "0";
        }
        for (int i = 3; i < 6; i++)
        {
            DateSetting.SetLocalPositionY(Tran_Reward[i], 1.4f);
            Text_Reward[i].text = UnityEngine.Random.Range(0, 10).ToString();
        }

        // Kills any bob loop left from a previous spin before putting each coin back at its
        // resting height.
        foreach (var item in Tran_Coins)
        {
            item.DOKill();         
             DateSetting.SetLocalPositionY(item, 0.6f);
        }
    }

    public void Spin()
    {
        StartCoroutine(IESpin());
    }

    IEnumerator IESpin()
    {
        AudioManager.PlaySound(AudioEnum.Sound.Click);
        AudioManager.PlaySound(AudioEnum.Sound.TO_Count, true);
        Bo_Rolling = true;
        // Each coin jumps to a random height, then bobs up and down forever; at every half-cycle
        // the loop checks Bo_Rolling and, once it is false, stops and drops back to that height if
        // the coin is above it.
        foreach (var item in Tran_Coins)
        {
            Transform _item = item;
            _item.DOLocalMoveY(UnityEngine.Random.Range(1.3f, 1.6f), UnityEngine.Random.Range(0.1f, 0.2f)).OnComplete(() =>
            {
                float _y = _item.localPosition.y;
                float _time = UnityEngine.Random.Range(0.15f, 0.25f);
                _item.DOLocalMoveY(_y + UnityEngine.Random.Range(0.4f, 0.6f), _time).SetLoops(-1, LoopType.Yoyo).OnStepComplete(() =>
                {
                    if (!Bo_Rolling)
                    {
                        _item.DOKill();
                        if (_item.localPosition.y > _y)
                        {
                            _item.DOLocalMoveY(_y, _time);
                        }
                    }
                });
            });
        }

        // Hiding the button prevents a second spin while this coroutine runs.
        Btn_Spin.SetActive(false);

        int gold;
        // Random.Range with ints excludes the maximum, so the home branch gives 70 to 89 when gold
        // is below 120, else 60 to 69; chapter rewards give 40 to 54 or 30 to 39 up to chapter 10,
        // and 40 to 59 or 20 to 39 later. Every branch stays below 100, so the hundreds digit is
        // 0.
        if (home.gameObject.activeSelf)
        {
            TJGA.Event("DailyBonus_Spin");
            gold = GameManager.Gold < 120 ? UnityEngine.Random.Range(70, 90) : UnityEngine.Random.Range(60, 70);
        }
        else
        {
            TJGA.Event("ChapterCL_Spin");
            if (ChapterScene.CurrentChapter <= 10)
            {
                gold = GameManager.Gold < 120 ? UnityEngine.Random.Range(40, 55) : UnityEngine.Random.Range(30, 40);
            }
            else
            {
                gold = GameManager.Gold < 120 ? UnityEngine.Random.Range(40, 60) : UnityEngine.Random.Range(20, 40);
            }
        }

        TargetGold[0] = gold % 10;
        TargetGold[2] = gold / 100;
        TargetGold[1] = (gold / 10) % 10;



        // Each result reel drops out in half a pass, restarts at the top and loops 5, 8 or 11
        // times with a random digit per pass, then shows its target digit and drops back to
        // centre. With RollRate 0.2 the reels finish after 1.2, 1.8 and 2.4 seconds, so they stop
        // left to right.
        for (int i = 0; i < 3; i++)
        {
            Transform _t = Tran_Reward[i];
            Text _text = Text_Reward[i];
            int _i = i;
            _t.DOLocalMoveY(-1.4f, RollRate / 2).SetEase(Ease.Linear).OnComplete(() =>
            {
                DateSetting.SetLocalPositionY(_t, 1.4f);
                _t.DOLocalMoveY(-1.4f, RollRate).SetEase(Ease.Linear).SetLoops(5 + _i * 3).OnStepComplete(() => { _text.text = UnityEngine.Random.Range(0, 10).ToString(); }).OnComplete(() =>
                {//最后一次完成
                    _text.text = TargetGold[_i].ToString();
                    DateSetting.SetLocalPositionY(_t, 1.4f);
                    _t.DOLocalMoveY(0f, RollRate / 2).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        AudioManager.PlaySound(AudioEnum.Sound.TO_Stop);

                        // The last reel stops the counting sound and the coin loops, and plays the
                        // second stop sound half a second later through Invoke, which finds
                        // audiogot by its name, so renaming that method silently drops the sound.
                        if (_i == 2)
                        {
                            AudioManager.Stop(AudioEnum.Sound.TO_Count);
                            Bo_Rolling = false;
                            Invoke("audiogot", 0.5f);
                        }

                    });

                });


            });
        }


        // The decoration reels run 6, 9 and 12 passes (1.2 to 2.4 seconds) with no final digit and
        // stay at -1.4 until OnEnable resets them.
        for (int i = 3; i < 6; i++)
        {
            Transform _t = Tran_Reward[i];
            Text _text = Text_Reward[i];
            _t.DOLocalMoveY(-1.4f, RollRate).SetEase(Ease.Linear).SetLoops(6 + (i - 3) * 3).OnStepComplete(() => { _text.text = UnityEngine.Random.Range(0, 10).ToString(); });

        }

        // Chapter rewards report the amount and update the success screen at once, before the
        // reels finish.
        if (!home.gameObject.activeSelf)
        {
            TJGA.T0G("Chapter_Claer_reward", gold, 0);
            if (SuccessScene.instance != null)
            {
                SuccessScene.instance.GiftObj.SetActive(false);
                SuccessScene.instance.Text_ChapterReward.text = "+" + gold;
            }
        }

        
        // 3.6 seconds covers the 2.4 seconds of the slowest reel plus the coin settle and stop
        // sound; the gold is granted only after this wait.
        yield return new WaitForSeconds(RollRate * 18);

        RE.ShowAnim(gold);
        GameManager.Gold += gold;

        yield return new WaitForSeconds(1.5f);

        // The success screen's gold and tip are updated only when an instance is present.
        if (SuccessScene.instance != null)
        {
            SuccessScene.instance.AddGold(gold);
            SuccessScene.instance.Text_Tip.text = "Tap to continue";
        }
        SceneManager.instance.CloseScene(SceneManager.SceneName.GoldReward);
        // The follow-up panel opens after this one is told to close, from chapter 6 on and only
        // when AudioManager.VideoADs is set.
        if (ChapterScene.CurrentChapter >= 6 && AudioManager.VideoADs)
        {
            SceneManager.instance.OpenScene(SceneManager.SceneName.FreeGoldTip);
            fgt.SetDowble(gold, home.gameObject.activeSelf, false);
        }
    }

    /// <summary>
    /// Called by name through Invoke from the last reel's finish.
    /// </summary>
    void audiogot()
    {
        AudioManager.PlaySound(AudioEnum.Sound.To_Stop);
    }

    Transform shell;
    /// <summary>
    /// Guards OpenShell so only one shell opens per showing; OnEnable clears it.
    /// </summary>
    bool opened;
    /// <summary>
    /// Amount picked by OpenShell and granted by RewordOver.
    /// </summary>
    int coin;
    public HomeScene home;
    public Text goldText;
    public RectTransform[] shells;
    public Animator[] defaults;
    public GameObject normal;
    public GameObject daily;

    public void OpenShell(Transform _shell)
    {
        // Later taps are ignored until the panel is shown again.
        if (opened) return;
        AudioManager.PlaySound(AudioEnum.Sound.Reward);
        shell = _shell;
        opened = true;
        shell.DOShakeScale(0.4f, 0.2f, 10);
        string state = string.Empty;
        float time = 0;
        // The daily view always gives 150 with the open animation. Otherwise the base is 40 to 59
        // with the other animation, and Random.Range(0, 3) == 0, one chance in three, upgrades it
        // to 150 with the open animation.
        if (isDaily)
        {
            state = "OpenShell";
            coin = 150;
            // The 0.5 second delay lets the open animation play before coins appear.
            time = 0.5f;
            AudioManager.PlaySound(AudioEnum.Sound.Prise);
        }
        else
        {
            coin = UnityEngine.Random.Range(40, 60);
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                state = "OpenShell";
                coin = 150;
                time = 0.5f;
                AudioManager.PlaySound(AudioEnum.Sound.Prise);
            }
            else
            {
                state = "NoZhengzhu";
            }
        }
        shell.GetComponent<Animator>().Play(state);
        StartCoroutine(RewordOver(time));
    }
    /// <summary>
    /// Waits the animation delay, spawns coins from the shell's CoinF child, grants the gold and
    /// flashes the +amount text for about a second. The second wait is 1.5 minus time, so both
    /// outcomes close 1.5 seconds after the tap.
    /// </summary>
    IEnumerator RewordOver(float time)
    {
        yield return new WaitForSeconds(time);
        RE.SetCoinFac(Extensions.FindChild(shell.gameObject, "CoinF"));
        RE.ShowAnim(coin);
        GameManager.Gold += coin;
        goldText.text = "+" + coin;
        goldText.DOFade(1, 0.2f);
        goldText.DOFade(0, 0.2f).SetDelay(1);
        yield return new WaitForSeconds(1.5f - time);
        // Opening from the home screen records the daily reward in PlayerPrefs under DailyReward.
        if (home.gameObject.activeSelf)
        {
            PlayerPrefs.SetInt("DailyReward", 1);
        }
        if (SuccessScene.instance != null) SuccessScene.instance.Text_Tip.text = "Tap to continue";
        SceneManager.instance.CloseScene(SceneManager.SceneName.GoldReward);
        // Unlike Spin, the follow-up offer here depends on the doubleCoin_video config check
        // rather than on the chapter number.
        if (HolaAbtConfig<RewardVideoAbt>.Get("doubleCoin_video").CheckTime() && AudioManager.VideoADs)
        {
            SceneManager.instance.OpenScene(SceneManager.SceneName.FreeGoldTip);
            fgt.SetDowble(coin, home.gameObject.activeSelf,false);
        }
    }
}
