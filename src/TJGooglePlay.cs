/*
 * Bridges to the Java class com.tj.sdk.TJGooglePlay through AndroidJavaClass static calls. Awake
 * creates the class handle only on Android and Start then calls Init, so each static member needs
 * Android and a completed Awake. Connect parks the caller's CallbackInfo in CallbackManager and
 * keeps its key. TJGooglePlay_OnConnectResult later receives the outcome as a string and runs 成功
 * or 失败 on that stored callback.
 */
using UnityEngine;

public class TJGooglePlay : MonoBehaviour
{
	/// <summary>
	/// Null on every platform except Android; the static methods use it without a null check.
	/// </summary>
	static AndroidJavaClass AJC = null;
	/// <summary>
	/// Only one pending connect is tracked; a second Connect replaces the key of the first.
	/// </summary>
	static string ConnectCBK;
	
	void Awake ()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				AJC = new AndroidJavaClass ("com.tj.sdk.TJGooglePlay");
				break;
		}
	}
	
	void Start ()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				Debug.Log ("TJGooglePlay");
				AJC.CallStatic ("Init");
				Debug.Log ("TJGooglePlay");
				break;
		}
	}
	
	public static bool IsConnected
	{
		get
		{
			return AJC.CallStatic<bool> ("IsConnected");
		}
	}
	
	public static void Connect (VELMENEX.DevKit.CallbackInfo cbi)
	{
		if (cbi == null)
		{
			cbi = new VELMENEX.DevKit.CallbackInfo ();
		}
		ConnectCBK = VELMENEX.DevKit.CallbackManager.Set (cbi);
		AJC.CallStatic ("Connect");
	}
	
	public static void SubmitScore (string id, long score)
	{
		AJC.CallStatic ("SubmitScore", id, score);
	}
	
	public static void ShowLeaderboards (string id)
	{
		AJC.CallStatic ("ShowLeaderboards", id);
	}
	
	public static void ShowAchievements ()
	{
		AJC.CallStatic ("ShowAchievements");
	}
	
	public static void AchievementUnlock (string id)
	{
		AJC.CallStatic ("AchievementUnlock", id);
	}
	
	public static void AchievementIncrement (string id, int progress)
	{
		AJC.CallStatic ("AchievementIncrement", id, progress);
	}
	
	/// <summary>
	/// Expects a '|'-separated string and reads its second field, e.g. "x|onConnected" runs 成功.
	/// Suspended and failed both run 失败, other values do nothing, and a string with no '|' throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void TJGooglePlay_OnConnectResult (string param)
	{
		Debug.Log ("TJGooglePlay_OnConnectResult = " + param);
		var pa = param.Split ('|');
		switch (pa [1])
		{
			case "onConnected":
				VELMENEX.DevKit.CallbackManager.Get (ConnectCBK).Run (VELMENEX.DevKit.EventType.成功);
				break;
			case "onConnectionSuspended":
				VELMENEX.DevKit.CallbackManager.Get (ConnectCBK).Run (VELMENEX.DevKit.EventType.失败);
				break;
			case "onConnectionFailed":
				VELMENEX.DevKit.CallbackManager.Get (ConnectCBK).Run (VELMENEX.DevKit.EventType.失败);
				break;
		}
	}
}
