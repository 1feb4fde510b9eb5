/*
 * Wraps the PolyBaseApi ad SDK for banners, interstitials, rewarded ads, an A/B config lookup and
 * a privacy-consent gate. Start registers an SDK-initialising callback with GDPR. CheckGDPR then
 * reads the stored consent status and either settles it at once through RunResult or asks
 * isEuropeanUnionUser and shows a GDPRDialog. Both paths end in GDPR.RunCallback. Interstitial and
 * reward shows bind the SDK's static event delegates to the caller's CallbackInfo just before
 * showing, so SDK events are turned into VELMENEX.DevKit event types.
 */
using UnityEngine;
using System;
using Polymer;
using UPConstant = Polymer.UPConstant;


public class TJAvidly : MonoBehaviour {

	/// <summary>
	/// Id of the last banner shown; overwritten on each show.
	/// </summary>
	private static string _id;
	/// <summary>
	/// Hides whichever banner was shown last; null means nothing is recorded, which makes a hide
	/// call a no-op.
	/// </summary>
	private static Action closeLastBanner = null;

	void Start () {
		// The SDK and the A/B config are initialised whenever GDPR.RunCallback fires, whatever the
		// consent answer, since the yes value is not read here.
		GDPR.AddCallback (yes => {
			PolyBaseApi.initPolyAdSDK(0);
			int noAdv = 0;
			// The no-ads flag goes to the SDK as an int: 1 when GameManager.Bo_NoAdv is set, else
			// 0.
			if (GameManager.Bo_NoAdv) noAdv = 1;
			PolyBaseApi.initAbtConfigJson(TJGA.PlayerId, true, noAdv, string.Empty, string.Empty, -1, null);
		});

		// Runs after the callback is registered, so an immediate RunResult on an already-known
		// status still reaches it.
		CheckGDPR ();
	}
		
	/// <summary>
	/// With show true, shows a banner at the top or bottom edge; with show false, hides the last
	/// one shown. A second show overwrites the stored remover, so only the edge of the most recent
	/// banner is hidden.
	/// </summary>
	public static void ShowBanner (bool show, string id = "", bool top = false) {
		if (show) {
			if (top) {
				PolyBaseApi.showBannerAdAtTop (id);
			} else {
				PolyBaseApi.showBannerAdAtBottom (id);
			}

			_id = id;
			// One remover at a time, for the edge the banner was shown at.
			closeLastBanner = top ? (Action)PolyBaseApi.hideBannerAdAtTop : RemoveBannerAdAt;
			Debug.Log ("showBanner = " + id);
		} else {
			if (closeLastBanner != null) {
				closeLastBanner ();
				closeLastBanner = null;
				Debug.Log ("removeBanner = " + id);
			}
		}
	}
	
	/// <summary>
	/// Wrapper so the bottom hide can be stored in the same Action field as the top hide.
	/// </summary>
	static void RemoveBannerAdAt ()
	{
		PolyBaseApi.hideBannerAdAtBottom ();
	}
    public static bool IsInterstitialReady(string id)
    {
        return PolyBaseApi.isInterstitialReady(id);
    }
	/// <summary>
	/// Reports 没有广告 at once when no interstitial is ready. Otherwise the SDK's show and close
	/// callbacks are rebound to cbi, replacing any left from an earlier call, before the ad is
	/// shown.
	/// </summary>
	public static void ShowInterstitial (VELMENEX.DevKit.CallbackInfo cbi, string id = "") {

		Debug.Log ("TJAvidly ShowInterstitial = " + id);

		if (PolyBaseApi.isInterstitialReady (id)) 
		{

			Debug.Log ("isInterstitialReady");
			
			PolyADSDK.AvidlyInterstitialDidShowCallback = (String placeId, String msg) => {
				Debug.Log ("placeId = " + placeId + " msg = " + msg);
				cbi.Run(VELMENEX.DevKit.EventType.曝光);
			};
			
			PolyADSDK.AvidlyInterstitialDidCloseCallback = (String placeId, String msg) => {
				Debug.Log ("placeId = " + placeId + " msg = " + msg);
				cbi.Run(VELMENEX.DevKit.EventType.关闭);
			};
			
			PolyBaseApi.showIntersitialAd(id);
		}
		else 
		{
			Debug.Log ("not isInterstitialReady");
			cbi.Run(VELMENEX.DevKit.EventType.没有广告);
		}
	}

	public static bool IsRewardReady ()
	{
		return PolyBaseApi.isRewardReady ();
	}

	/// <summary>
	/// Follows the same pattern as ShowInterstitial with five reward events. The reward arrives as
	/// 发放奖励 and an abandoned view as 不发奖励, so 关闭 alone does not tell whether it was earned.
	/// </summary>
	public static void ShowReward (VELMENEX.DevKit.CallbackInfo cbi, string id = "") {
		
		Debug.Log ("TJAvidly ShowReward = " + id);

		if (PolyBaseApi.isRewardReady ()) 
		{
			
			Debug.Log ("isRewardReady");
			
			PolyADSDK.AvidlyRewardDidClickCallback = (String placeId, String msg) =>
			{
				Debug.Log("placeId = " + placeId + " msg = " + msg);
				cbi.Run(VELMENEX.DevKit.EventType.点击);
			};
			
			PolyADSDK.AvidlyRewardDidOpenCallback = (String placeId, String msg) =>
			{
				Debug.Log("placeId = " + placeId + " msg = " + msg);
				cbi.Run(VELMENEX.DevKit.EventType.曝光);
			};
			
			PolyADSDK.AvidlyRewardDidCloseCallback = (String placeId, String msg) =>
			{
				Debug.Log("placeId = " + placeId + " msg = " + msg);
				cbi.Run(VELMENEX.DevKit.EventType.关闭);
			};
			
			PolyADSDK.AvidlyRewardDidGivenCallback = (String placeId, String msg) =>
			{
				Debug.Log("placeId = " + placeId + " msg = " + msg);
				cbi.Run(VELMENEX.DevKit.EventType.发放奖励);
			};
			
			PolyADSDK.AvidlyRewardDidAbandonCallback = (String placeId, String msg) =>
			{
				Debug.Log("placeId = " + placeId + " msg = " + msg);
				cbi.Run(VELMENEX.DevKit.EventType.不发奖励);
			};
			
			PolyBaseApi.showRewardAd(id);
		}
		else 
		{
			Debug.Log ("not isRewardReady");
			cbi.Run(VELMENEX.DevKit.EventType.没有广告);
		}
	}

	/// <summary>
	/// Returns the SDK's A/B config value for id; initAbtConfigJson is called only from the GDPR
	/// callback set up in Start.
	/// </summary>
	public static string GetAbtConfig (string id)
	{
		return PolyBaseApi.getAbtConfig (id);
	}


	/// <summary>
	/// Turns the stored privacy status into a yes or no for GDPR.RunCallback: only Accepted counts
	/// as yes, and every other status counts as no.
	/// </summary>
	static void RunResult ()
	{
		var status = PolyBaseApi.getAccessPrivacyInfoStatus ();
		switch (status) {
		case UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusAccepted:
			GDPR.RunCallback(true);
			break;
		default:
			GDPR.RunCallback(false);
			break;
		}
	}

	/// <summary>
	/// Unknown and Failed mean no usable answer is stored, so the user's region is queried
	/// asynchronously; any other status is settled at once.
	/// </summary>
	static void CheckGDPR ()
	{
		var status = PolyBaseApi.getAccessPrivacyInfoStatus ();
		switch (status) {
		case UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusUnkown:
		case UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusFailed:
			PolyBaseApi.isEuropeanUnionUser(isEuropeanUserCallback);
			break;
		default:
			RunResult ();
			break;
		}
	}
	
	static void isEuropeanUserCallback (bool result, string msg)
	{
		result = true;
		if (result) {
			// The GDPRDialog prefab is loaded from Resources and instantiated on each call;
			// GetComponent expects the component on the prefab's root.
			var dialog = UnityEngine.Object.Instantiate<GameObject> (Resources.Load<GameObject> ("GDPRDialog")).GetComponent<GDPRDialog> ();
			// Registered first, this saves the answer to the SDK as Accepted or Defined, so a
			// later CheckGDPR no longer sees Unknown and skips the dialog. The next callback
			// passes the same answer to GDPR.
			dialog.AddCallback (yes => {
				if (yes) {
					PolyBaseApi.updateAccessPrivacyInfoStatus (UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusAccepted);
				} else {
					PolyBaseApi.updateAccessPrivacyInfoStatus(UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusDefined);
				}
			});
			dialog.AddCallback (GDPR.RunCallback);
			dialog.Show();
		} else {
			RunResult();
		}
	}
}
