/*
 * Runs the shop popup, where each price button calls Buy with a dollar amount and grants coins,
 * the sale pack or ad removal once the purchase succeeds. OpenScene and CloseScene fade and scale
 * the board in and out, and OpenScene resets haveBuy. Every success callback sets haveBuy, and
 * CloseScene reads it: closing without a purchase may lead on to the FreeTipTip offer. While the
 * panel is enabled, a timer counts the seconds since it appeared, and Close reports that count if
 * the player leaves within three seconds.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.UI;

public class ShopScene : SceneCtrl
{
    public GameObject PackageObj;
    public GameObject adObj;
    public Transform Tran_Board;
    public RewardEffect RE;
    /// <summary>
    /// Set by every successful purchase callback and cleared on each OpenScene; CloseScene reads it
    /// to decide whether to follow up with the free-tip offer.
    /// </summary>
    bool haveBuy;
    public GameObject home;
    /// <summary>
    /// Indexed by Buy: element 0 for the sale pack, 1 through 6 for the coin packs from 240 to
    /// 18000, so it needs at least seven entries.
    /// </summary>
    public GameObject[] facs;
    /// <summary>
    /// Seconds since the panel was last enabled; Update stops adding once it passes 3, and Close
    /// reports it only while it is still 3 or less.
    /// </summary>
    float _t;

    public override void OpenScene()
    {
        // The board starts at zero scale so the OutBack tween grows it to ScreenHelper.size;
        // SetUpdate(true) makes both tweens ignore Time.timeScale, so they play even while the
        // game is paused.
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill(false);
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);

        // Reset on each opening so CloseScene only sees purchases made during this visit.
        haveBuy = false;
        adObj.SetActive(!GameManager.Bo_NoAdv);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => {
            gameObject.SetActive(false);
        });

        // Only when the panel closes without a purchase and the game's tip flag is set; the flag
        // is cleared first so this runs once, and FreeTipTip opens only if the freeHint_video time
        // check passes and video ads are enabled.
        if (!haveBuy && GameScene.instance.b_TipOpen)
        {
            GameScene.instance.b_TipOpen = false;
            if (HolaAbtConfig<RewardVideoAbt>.Get("freeHint_video").CheckTime() && AudioManager.VideoADs)
            {
                SceneManager.instance.OpenScene(SceneManager.SceneName.FreeTipTip);
            }
        }
    }

    private void OnEnable()
    {
        _t = 0;
    }

    private void OnDisable()
    {
        TJGA._S = string.Empty;
    }

    private void Update()
    {
        // Once _t exceeds 3 it stops growing, e.g. it may settle at 3.01, which keeps Close from
        // reporting it.
        if(_t <= 3)
        {
            _t += Time.deltaTime;
        }
    }

    private void CheckPackage()
    {
        PackageObj.SetActive(GameManager.Bo_ShowPackage);
        adObj.SetActive(!GameManager.Bo_NoAdv);

        if (GameManager.Bo_ShowPackage)
        {
            // Taller board (11.65 against 9.3) to make room for the package entry when it is
            // shown.
            Tran_Board.GetComponent<RectTransform>().sizeDelta = new Vector2(7.2f, 11.65f);
        }
        else
        {
            Tran_Board.GetComponent<RectTransform>().sizeDelta = new Vector2(7.2f, 9.3f);
        }
    }

    /// <summary>
    /// Event Button
    /// </summary>
    public void Close()
    {
        // Truncated to whole seconds: closing after 2.7 seconds reports 2.
        if (_t <= 3)
        {
            TJGA.T0C1((int)_t);
        }
        TJGA.Event("Shop_CloseX");
        AudioManager.PlaySound(SoundID.ButtonClick, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Shop);
    }

    public void Buy(float _dollar)
    {
        AudioManager.PlaySound(SoundID.Buy, false);
        CallbackInfo callbackInfo = new CallbackInfo();
        TJIAP.PurchaseType buy = TJIAP.PurchaseType.noADs;

        // The price becomes whole cents to pick the product: 0.99 gives 99 and the 240-coin pack,
        // 4.99 gives 499 and 1320 coins, -1 gives -100 and no-ads. An amount with no case leaves
        // buy at noADs with no success handler added.
        switch (Mathf.RoundToInt(_dollar * 100))
        {
            case -100:
                TJGA.Event("Shop_NoADs");
                TJGA.T0D("Shop_NoADs");
                buy = TJIAP.PurchaseType.noADs;
                // Runs only when TJIAP raises EventType.成功; it sets the no-ads flag, closes the
                // banner, hides adObj and notifies any subscriber of
                // PolyADSDK.AvidlyBannerDidRemoveCallback.
                callbackInfo.Add(EventType.成功, () =>
                {
                    TJGA.T0E("Shop_NoADs");
                    RE.SetOri();
                    AudioManager.PlaySound(SoundID.CoinFly, false);
                    TJGA.T0G("Shop_NoADs", 0, 0);
                    GameManager.Bo_NoAdv = true;
                    BannerAbt.Close();
                    haveBuy = true;
                    adObj.SetActive(!GameManager.Bo_NoAdv);
                    GameScene.instance.ShowTip("Remove ads succes!");
                    if (Polymer.PolyADSDK.AvidlyBannerDidRemoveCallback != null)
                    {
                        Polymer.PolyADSDK.AvidlyBannerDidRemoveCallback("empty", null);
                    }
                });
                break;

            case 99:
                TJGA.Event("Shop_Coin240");
                TJGA.T0D("Shop_Coin240");
                buy = TJIAP.PurchaseType._240coins;
                // Each coin-pack handler follows the same order: reset RE, hand it the pack's facs
                // entry, animate the amount, add that amount to GameManager.Gold and mark haveBuy.
                callbackInfo.Add(EventType.成功, () =>
                {
                    TJGA.T0E("Shop_Coin240");
                    RE.SetOri();
                    RE.SetCoinFac(facs[1]);
                    RE.ShowAnim(240);
                    GameManager.Gold += 240;
                    AudioManager.PlaySound(SoundID.CoinFly, false);
                    TJGA.T0G("Shop_Coin240", 240, 0);
                    haveBuy = true;
                });
                break;

            case 199:
                TJGA.Event("Shop_Sale");
                TJGA.T0D("Shop_Sale");
                buy = TJIAP.PurchaseType.礼包;
                callbackInfo.Add(EventType.成功, () =>
                {
                    TJGA.T0E("Shop_Sale");
                    RE.SetOri();
                    RE.SetCoinFac(facs[0]);
                    RE.ShowAnim(960);
                    GameManager.Gold += 960;
                    // Stores the Package key and hides the home screen's package button, so the
                    // sale pack is no longer offered from there.
                    PlayerPrefs.SetInt("Package", 1);
                    HomeScene.instance.Btn_Package.SetActive(false);
                    AudioManager.PlaySound(SoundID.CoinFly, false);
                    TJGA.T0G("Shop_Sale", 960, 0);
                    haveBuy = true;
                });
                break;

            case 299:
                TJGA.Event("Shop_Coin720");
                TJGA.T0D("Shop_Coin720");
                buy = TJIAP.PurchaseType._720coins;
                callbackInfo.Add(EventType.成功, () =>
                {
                    TJGA.T0E("Shop_Coin720");
                    RE.SetOri();
                    RE.SetCoinFac(facs[2]);
                    RE.ShowAnim(720);
                    GameManager.Gold += 720;
                    AudioManager.PlaySound(SoundID.CoinFly, false);
                    TJGA.T0G("Shop_Coin720", 720, 0);
                    haveBuy = true;
                });
                break;

            case 499:
                TJGA.Event("Shop_Coin1320");
                TJGA.T0D("Shop_Coin1320");
                buy = TJIAP.PurchaseType._1320coins;
                callbackInfo.Add(EventType.成功, () =>
                {
                    TJGA.T0E("Shop_Coin1320");
                    RE.SetOri();
                    RE.SetCoinFac(facs[3]);
                    RE.ShowAnim(1320);
                    GameManager.Gold += 1320;
                    AudioManager.PlaySound(SoundID.CoinFly, false);
                    TJGA.T0G("Shop_Coin1320", 1320, 0);
                    haveBuy = true;
                });
                break;

            case 999:
                TJGA.Event("Shop_Coin2880");
                TJGA.T0D("Shop_Coin2880");
                buy = TJIAP.PurchaseType._2880coins;
                callbackInfo.Add(EventType.成功, () =>
                {
                    TJGA.T0E("Shop_Coin2880");
                    RE.SetOri();
                    RE.SetCoinFac(facs[4]);
                    RE.ShowAnim(2880);
                    GameManager.Gold += 2880;
                    AudioManager.PlaySound(SoundID.CoinFly, false);
                    TJGA.T0G("Shop_Coin2880", 2880, 0);
                    haveBuy = true;
                });
                break;

            case 1999:
                TJGA.Event("Shop_Coin6240");
                TJGA.T0D("Shop_Coin6240");
                buy = TJIAP.PurchaseType._6240coins;
                callbackInfo.Add(EventType.成功, () =>
                {
                    TJGA.T0E("Shop_Coin6240");
                    RE.SetOri();
                    RE.SetCoinFac(facs[5]);
                    RE.ShowAnim(6240);
                    GameManager.Gold += 6240;
                    AudioManager.PlaySound(SoundID.CoinFly, false);
                    TJGA.T0G("Shop_Coin6240", 6240, 0);
                    haveBuy = true;
                });
                break;

            case 4999:
                TJGA.Event("Shop_Coin18000");
                TJGA.T0D("Shop_Coin18000");
                buy = TJIAP.PurchaseType._18000coins;
                callbackInfo.Add(EventType.成功, () =>
                {
                    TJGA.T0E("Shop_Coin18000");
                    RE.SetOri();
                    RE.SetCoinFac(facs[6]);
                    RE.ShowAnim(18000);
                    GameManager.Gold += 18000;
                    AudioManager.PlaySound(SoundID.CoinFly, false);
                    TJGA.T0G("Shop_Coin18000", 18000, 0);
                    haveBuy = true;
                });
                break;
        }
        // Purchase starts after the switch so it gets the product and callbacks chosen above; gold
        // and flags change only inside those callbacks.
        TJIAP.Purchase(buy, callbackInfo);
    }
}
