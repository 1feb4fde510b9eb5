/*
 * Sample calls into the purchase layer. Purchase fills a Param with one product and registers
 * logging callbacks for success, failure and end, then passes the Param to the APurchase component
 * from TJDK. QueryAll sets the consume flag and logs the name of every product in the list that
 * AQueryAll hands to its end callback.
 */
using System.Collections.Generic;
using VELMENEX.DataManager;
using VELMENEX.DevKit;
using VELMENEX.DevKit.PlayerSetting.IAP;
using UnityEngine;

public class test : MonoBehaviour
{
    public void Purchase(bool restore)
    {
        Param param = new Param();
       
        if (restore)
        {
            param.data = Product._Remove_Ads;
        }
        else
        {
            param.data = Product._Package_Coins_A;
        }
        param.cbi.Add(VELMENEX.DevKit.EventType.成功, () => { Debug.Log("成功 = " + param.data.name); });
        param.cbi.Add(VELMENEX.DevKit.EventType.失败, () => { Debug.Log("失败 = " + param.data.name); });
        param.cbi.Add(VELMENEX.DevKit.EventType.结束, () => { Debug.Log("结束 = " + param.data.name); });

        TJDK.GetComponent<APurchase>().Purchase(param);
    }

    public void QueryAll(bool consume)
    {
        Param param = new Param();
        param.consume = consume;
        param.cbi.Add(VELMENEX.DevKit.EventType.结束, (List<Data> list) => {
            foreach(var item in list)
            {
                Debug.Log("Query = " + item.name);
            }    
        });
        TJDK.GetComponent<AQueryAll>().QueryAll(param);
        
    }
}
