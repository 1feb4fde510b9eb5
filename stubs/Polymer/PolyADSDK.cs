// Stand-in for the Polymer ad SDK callbacks (Polymer.PolyADSDK): plain static fields the game assigns; PolyBaseApi raises them.
using System;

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
    }
}
