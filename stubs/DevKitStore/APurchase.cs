// Stand-in for the devkit's store purchase component (VELMENEX.DevKit.APurchase): answers unpaid unless a test switches it.
using System.Collections.Generic;
using UnityEngine;
using VELMENEX.DevKit.PlayerSetting.IAP;

namespace VELMENEX.DevKit
{
    public class APurchase : MonoBehaviour
    {
        // Test-only switch: false (the store answers unpaid) unless a test sets it.
        public static bool AnswerPaid = false;
        // Products the store knows as owned: paid purchases of non-consumed products (param.consume
        // false) add to it; tests may add to it too.
        public static readonly List<Data> Owned = new List<Data>();

        // Paid: 成功 then 结束 (a consumed product is used up at once). Unpaid (or no product): 失败 then 结束.
        public void Purchase(Param param)
        {
            bool paid = AnswerPaid && param.data != null;
            if (paid && !param.consume && !Owned.Contains(param.data))
            {
                Owned.Add(param.data);
            }
            Debug.Log("APurchase " + (param.data != null ? param.data.name : "(none)") + (paid ? ": paid" : ": not paid"));
            param.cbi.Run(paid ? EventType.成功 : EventType.失败);
            param.cbi.Run(EventType.结束);
        }
    }
}
