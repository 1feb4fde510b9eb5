using UnityEngine;
using VELMENEX.DevKit;
using IAP = VELMENEX.DevKit.PlayerSetting.IAP;
using Product = VELMENEX.DataManager.Product;

/// <summary>
/// In-app purchases through the devkit's store. The store answers on the caller's CallbackInfo:
/// 成功 when paid, and for Restore 结束 with the list of products it found.
/// </summary>
public static class TJIAP
{
    public enum PurchaseType
    {
        noADs,
        礼包,
        _240coins,
        _720coins,
        _1320coins,
        _2880coins,
        _6240coins,
        _18000coins,
        theme5,
        theme5nosale,
    }

    public static void Purchase(PurchaseType type, CallbackInfo cbi)
    {
        IAP.Param param = new IAP.Param();
        param.data = Products[(int)type];
        // Coins can be bought again; no ads and the themes are owned for good.
        param.consume = type != PurchaseType.noADs && type != PurchaseType.theme5 && type != PurchaseType.theme5nosale;
        param.cbi = cbi;
        Debug.Log("TJIAP Purchase = " + type + " (" + param.data.id + ")");
        TJDK.GetComponent<APurchase>().Purchase(param);
    }

    /// <summary>
    /// Asks the store for everything already bought; owned products are kept, not consumed.
    /// </summary>
    public static void Restore(CallbackInfo cbi)
    {
        IAP.Param param = new IAP.Param();
        param.consume = false;
        param.cbi = cbi;
        Debug.Log("TJIAP Restore");
        TJDK.GetComponent<AQueryAll>().QueryAll(param);
    }

    // The product of each PurchaseType, in the enum's order.
    static IAP.Data[] Products =
    {
        Product._Remove_Ads, Product._Sale_Package, Product._Package_Coins_A, Product._Package_Coins_B,
        Product._Package_Coins_C, Product._Package_Coins_D, Product._Package_Coins_E, Product._Package_Coins_F,
        Product._theme_gift, Product._theme_steam_punk,
    };
}
