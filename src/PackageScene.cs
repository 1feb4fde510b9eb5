/*
 * Offer panel for a one-time purchase; it tweens in and out like the other panels and spins a
 * light graphic every frame. Buy starts a TJIAP purchase with a callback registered only for the
 * success event. That callback grants gold, saves the Package flag, hides the home screen's
 * package button, reports the sale and closes this panel.
 */
using DG.Tweening;
using VELMENEX;
using VELMENEX.DevKit;
using UnityEngine;

public class PackageScene : SceneCtrl
{
    public Transform Tran_Board;
    public Transform Tran_Light;
    static System.Action hy;

    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        DOTween.Kill(CG);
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

    void Update()
    {
        // The light turns 45 degrees per second around Z using scaled deltaTime, so it stops while
        // Time.timeScale is 0, unlike the unscaled open and close tweens.
        Tran_Light.transform.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
    }

    public void Buy()
    {
        AudioManager.PlaySound(0);
        TJGA.Event("Sale_Buy");
        // Only the success event gets a handler, so on any other outcome this method changes
        // nothing and the panel stays open.
        CallbackInfo right = new CallbackInfo();
        TJIAP.PurchaseType purchaseType = TJIAP.PurchaseType.noADs;
        purchaseType = TJIAP.PurchaseType.礼包;
        right.Add(VELMENEX.DevKit.EventType.成功, delegate
        {
            TJGA.T0E("Shop_Sale");
            // The 960 added here is the same amount reported to TJGA.T0G below; change both
            // together.
            GameManager.Gold += 960;
            PlayerPrefs.SetInt("Package", 1);
            HomeScene.instance.Btn_Package.SetActive(false);
            AudioManager.PlaySound(6);
            TJGA.T0G("Shop_Sale", 960, 0);
            SceneManager.instance.CloseScene(SceneManager.SceneName.Package);
        });
        TJIAP.Purchase(purchaseType, right);
    }

    public void Close()
    {
        TJGA.Event("Sale_CloseX");
        AudioManager.PlaySound(1);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Package);
    }
}
