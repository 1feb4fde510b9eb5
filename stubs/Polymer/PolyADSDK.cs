// Stand-in for the Polymer ad SDK callbacks (Polymer.PolyADSDK): plain static fields the game assigns; PolyBaseApi raises them.
using System;
using UnityEngine;

namespace Polymer
{
    public static class PolyADSDK
    {
        public static Action<string, string> AvidlyInterstitialDidShowCallback;
        public static Action<string, string> AvidlyInterstitialDidCloseCallback;
        public static Action<string, string> AvidlyRewardDidClickCallback;
        public static Action<string, string> AvidlyRewardDidOpenCallback;
        public static Action<string, string> AvidlyRewardDidCloseCallback;
        public static Action<string, string> AvidlyRewardDidGivenCallback;
        public static Action<string, string> AvidlyRewardDidAbandonCallback;
        public static Action<string, string> AvidlyBannerDidShowCallback;
        public static Action<string, string> AvidlyBannerDidRemoveCallback;

        // Engine.Reset destroys every object, so handlers set by the game are dropped with them.
        static PolyADSDK()
        {
            Engine.Cleared += () =>
            {
                AvidlyInterstitialDidShowCallback = AvidlyInterstitialDidCloseCallback = null;
                AvidlyRewardDidClickCallback = AvidlyRewardDidOpenCallback = AvidlyRewardDidCloseCallback = null;
                AvidlyRewardDidGivenCallback = AvidlyRewardDidAbandonCallback = null;
                AvidlyBannerDidShowCallback = AvidlyBannerDidRemoveCallback = null;
            };
        }
    }
}
