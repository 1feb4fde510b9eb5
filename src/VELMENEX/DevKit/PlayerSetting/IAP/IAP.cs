/*
 * Product record and request parameters for in-app purchases; Param extends TJDK.Param with an
 * optional product and a consume flag.
 */
using UnityEngine;
using UnityEngine.Events;

namespace VELMENEX.DevKit.PlayerSetting.IAP
{
    public class Data
    {
        #region 数据
        public string id;
        public string name;
        public string original;
        public int priority = 0;
        #endregion
    }

    public class Param : TJDK.Param
    {
        #region 参数
        [Optional]
        public Data data = null;

        [Optional]
        public bool consume = false;
        #endregion
    }
}
