/*
 * Wraps Unity's Social API for Game Center: it signs in automatically on iPhone at start-up and
 * reports the outcome through a CallbackInfo. Score reporting and the leaderboard UI run only when
 * the local user is signed in.
 */
using UnityEngine;

public class TJGameCenter : MonoBehaviour
{
	public static bool IsConnected
	{
		get
		{
			return Social.localUser.authenticated;
		}
	}
	
	void Start ()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
				Connect (null);
				break;
		}
	}
	
	public static void Connect (VELMENEX.DevKit.CallbackInfo cbi)
	{
		// A null cbi is replaced with an empty one, so the authenticate callback can always call
		// Run.
		if (cbi == null)
		{
			cbi = new VELMENEX.DevKit.CallbackInfo ();
		}
		Social.localUser.Authenticate (success => {
			if (success)
			{
				cbi.Run(VELMENEX.DevKit.EventType.成功);
			}
			else
			{
				cbi.Run(VELMENEX.DevKit.EventType.失败);
			}
		});
	}
	
	public static void ReportScore (string leaderboardId, long score)
	{
		// When not signed in, the score is dropped without error; TJGame keeps a copy in
		// PlayerPrefs for that case.
		if (Social.localUser.authenticated)
		{
			Social.ReportScore (score, leaderboardId, success => {});
		}
	}
	
	public static void ShowLeaderboard ()
	{
		if (Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI ();
		}
	}
}
