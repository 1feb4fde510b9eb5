// Stand-in for the devkit's store query component (VELMENEX.DevKit.AQueryAll): finds nothing unless a test switched the store to paid.
using System.Collections.Generic;
using UnityEngine;
using VELMENEX.DevKit.PlayerSetting.IAP;

namespace VELMENEX.DevKit
{
    public class AQueryAll : MonoBehaviour
    {
        // Runs 结束 with the products found: none when unpaid; with APurchase.AnswerPaid, the ones in
        // APurchase.Owned (consumed products were used up when bought, so consume changes nothing).
        public void QueryAll(Param param)
        {
            List<Data> found = new List<Data>();
            if (APurchase.AnswerPaid)
            {
                found.AddRange(APurchase.Owned);
            }
            Debug.Log("AQueryAll found " + found.Count);
            param.cbi.Run(EventType.结束, found);
        }
    }
}
