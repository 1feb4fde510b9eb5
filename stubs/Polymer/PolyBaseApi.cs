// Stand-in for the Polymer ad SDK API (Polymer.PolyBaseApi): no network; ads always ready and watched to the end.
using System;
using Polymer.UPConstant;
using UnityEngine;

namespace Polymer
{
    public static class PolyBaseApi
    {
        // Switch for the tests (the SDK itself has no such member).
        public static bool RewardReady = true;
        // Recorded state: SDK started, banner shown, interstitials shown so far.
        public static bool Initialized;
        public static bool BannerShown;
        public static bool BannerTop;
        public static string BannerPlaceId;
        public static int InterstitialShows;
        // The SDK keeps the consent on the device: here in PlayerPrefs.
        public const string PrivacyKey = "Polymer.AccessPrivacyInfoStatus";

        public static void initPolyAdSDK(int zone)
        {
            Initialized = true;
        }

        public static void initAbtConfigJson(string playerId, bool complete, int noAdvFlag, string channel, string version, int age, object tags)
        {
        }

        // The A/B config has no values, so the game's defaults apply.
        public static string getAbtConfig(string placeId)
        {
            return null;
        }

        public static void showBannerAdAtTop(string placeId)
        {
            ShowBanner(placeId, true);
        }

        public static void showBannerAdAtBottom(string placeId)
        {
            ShowBanner(placeId, false);
        }

        static void ShowBanner(string placeId, bool top)
        {
            BannerShown = true;
            BannerTop = top;
            BannerPlaceId = placeId;
            Report(PolyADSDK.AvidlyBannerDidShowCallback, placeId, "banner shown");
        }

        public static void hideBannerAdAtTop()
        {
            HideBanner(true);
        }

        public static void hideBannerAdAtBottom()
        {
            HideBanner(false);
        }

        // Each hide removes only a banner shown at its own edge.
        static void HideBanner(bool top)
        {
            if (BannerShown && BannerTop == top)
            {
                BannerShown = false;
                Report(PolyADSDK.AvidlyBannerDidRemoveCallback, BannerPlaceId, "banner removed");
            }
        }

        public static bool isInterstitialReady(string placeId)
        {
            return true;
        }

        // Opened, then closed, reported at once through the PolyADSDK fields.
        public static void showIntersitialAd(string placeId)
        {
            InterstitialShows++;
            Report(PolyADSDK.AvidlyInterstitialDidShowCallback, placeId, "interstitial shown");
            Report(PolyADSDK.AvidlyInterstitialDidCloseCallback, placeId, "interstitial closed");
        }

        public static bool isRewardReady()
        {
            return RewardReady;
        }

        // Opened, watched to the end (reward given), then closed, reported at once.
        public static void showRewardAd(string placeId)
        {
            Report(PolyADSDK.AvidlyRewardDidOpenCallback, placeId, "reward opened");
            Report(PolyADSDK.AvidlyRewardDidGivenCallback, placeId, "reward given");
            Report(PolyADSDK.AvidlyRewardDidCloseCallback, placeId, "reward closed");
        }

        public static UPAccessPrivacyInfoStatusEnum getAccessPrivacyInfoStatus()
        {
            return (UPAccessPrivacyInfoStatusEnum)PlayerPrefs.GetInt(PrivacyKey, (int)UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusUnkown);
        }

        public static void updateAccessPrivacyInfoStatus(UPAccessPrivacyInfoStatusEnum status)
        {
            PlayerPrefs.SetInt(PrivacyKey, (int)status);
        }

        public static void isEuropeanUnionUser(Action<bool, string> callback)
        {
            if (callback != null)
            {
                callback(false, string.Empty);
            }
        }

        // Each handler is read when the event happens, as the SDK's native callbacks do.
        static void Report(Action<string, string> callback, string placeId, string msg)
        {
            if (callback != null)
            {
                callback(placeId, msg);
            }
        }
    }
}
