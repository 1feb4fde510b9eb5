/*
 * Routes leaderboard and achievement calls by Application.platform: enum values map to store ids
 * for iOS Game Center or Android Google Play, and calls go to TJGameCenter or TJGooglePlay. Scores
 * are also saved in PlayerPrefs. When the user is not signed in, showing a leaderboard connects
 * first and, on success, re-submits the saved score before opening the UI. On other platforms most
 * calls only log, and unmapped ids come back empty.
 */
using UnityEngine;

public class TJGame : MonoBehaviour
{
	public enum LeaderboardType : int
	{
		Score_Ranking, //总排行
	}

	public enum AchievementType : int
	{
		Amateur,
		Expert,
		Master,
		Brick_Breaker,
		ONE_MORE_BRICK,
		Challenger,
		Challenge_Accepted,
		Collector,
	}

	/// <summary>
	/// iOS uses the enum name as the Game Center id and Android uses the Play Games id; any other
	/// platform gets an empty string.
	/// </summary>
	public static string GetLID (LeaderboardType lt)
	{
		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
				switch (lt)
				{
					case LeaderboardType.Score_Ranking:
						return "Score_Ranking";
				}
				break;
			case RuntimePlatform.Android:
				switch (lt)
				{
					case LeaderboardType.Score_Ranking:
						return "CgkI4IOq0dcMEAIQAQ";
				}
				break;
		}
		return string.Empty;
	}

	static void SetScore (LeaderboardType lt, int value)
	{
		// The key is built from the enum name, e.g. "TJGame.Score.Score_Ranking"; each report
		// overwrites the stored value, higher or not.
		PlayerPrefs.SetInt ("TJGame.Score." + lt, value);
	}

	static int GetScore (LeaderboardType lt)
	{
		// Returns 0 if nothing was ever saved.
		return PlayerPrefs.GetInt ("TJGame.Score." + lt);
	}

	public static void ReportScore (LeaderboardType lt, int score)
	{
		// Saved before submitting so the score can be re-sent after a later sign-in.
		SetScore (lt, score);
		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
				TJGameCenter.ReportScore (GetLID (lt), score);
				break;
			case RuntimePlatform.Android:
				TJGooglePlay.SubmitScore (GetLID (lt), score);
				break;
		}
		Debug.Log ("ReportScore = " + score);
	}

	public static void ShowLeaderboard (LeaderboardType lt)
	{
		// A fresh CallbackInfo is made on each call; it is only filled and used on the
		// not-signed-in paths.
		var cbi = new VELMENEX.DevKit.CallbackInfo ();

		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
				if (TJGameCenter.IsConnected)
				{
					TJGameCenter.ShowLeaderboard ();
				}
				else
				{
					// On sign-in the saved score is reported first, so the board opened next
					// includes it.
					cbi.Add (VELMENEX.DevKit.EventType.成功, () => {
						ReportScore (lt, GetScore (lt));
						TJGameCenter.ShowLeaderboard ();
					});
					cbi.Add (VELMENEX.DevKit.EventType.失败, () => {
						TJAPP.ShowMessage ("Please Sign in to Game Center");
					});
					TJGameCenter.Connect (cbi);
				}
				break;
			case RuntimePlatform.Android:
				if (TJGooglePlay.IsConnected)
				{
					TJGooglePlay.ShowLeaderboards (GetLID (lt));
				}
				else
				{
					cbi.Add (VELMENEX.DevKit.EventType.成功, () => {
						ReportScore (lt, GetScore (lt));
						TJGooglePlay.ShowLeaderboards (GetLID (lt));
					});
					cbi.Add (VELMENEX.DevKit.EventType.失败, () => {
						TJAPP.ShowMessage ("Please Sign in to Google Play");
					});
					TJGooglePlay.Connect (cbi);
				}
				break;
		}
	}

	/// <summary>
	/// Achievements are handled only on Android; iOS and other platforms do nothing.
	/// </summary>
	public static void ShowAchievements ()
	{
		var cbi = new VELMENEX.DevKit.CallbackInfo ();

		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				if (TJGooglePlay.IsConnected)
				{
					TJGooglePlay.ShowAchievements ();
				}
				else
				{
					cbi.Add (VELMENEX.DevKit.EventType.成功, () => {
						TJGooglePlay.ShowAchievements ();
					});
					cbi.Add (VELMENEX.DevKit.EventType.失败, () => {
						TJAPP.ShowMessage ("Please Sign in to Google Play");
					});
					TJGooglePlay.Connect (cbi);
				}
				break;
		}
	}

	public static void AchievementUnlock (AchievementType at)
	{
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				TJGooglePlay.AchievementUnlock (GetAID (at));
				break;
		}
		Debug.Log ("AchievementUnlock = " + at);
	}

	public static void AchievementIncrement (AchievementType at, int progress)
	{
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				TJGooglePlay.AchievementIncrement (GetAID (at), progress);
				break;
		}
		Debug.Log ("AchievementIncrement = " + at);
	}

	/// <summary>
	/// Every iOS case breaks, so iOS and other platforms get an empty id; only Android maps each
	/// achievement to a Play Games id.
	/// </summary>
	public static string GetAID (AchievementType at)
	{
		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
				switch (at)
				{
					case AchievementType.Amateur:
					case AchievementType.Expert:
					case AchievementType.Master:
					case AchievementType.Brick_Breaker:
					case AchievementType.ONE_MORE_BRICK:
					case AchievementType.Challenger:
					case AchievementType.Challenge_Accepted:
					case AchievementType.Collector:
						break;
				}
				break;
			case RuntimePlatform.Android:
				switch (at)
				{
					case AchievementType.Amateur:
						return "CgkI4IOq0dcMEAIQAg";
					case AchievementType.Expert:
						return "CgkI4IOq0dcMEAIQAw";
					case AchievementType.Master:
						return "CgkI4IOq0dcMEAIQBA";
					case AchievementType.Brick_Breaker:
						return "CgkI4IOq0dcMEAIQBQ";
					case AchievementType.ONE_MORE_BRICK:
						return "CgkI4IOq0dcMEAIQBg";
					case AchievementType.Challenger:
						return "CgkI4IOq0dcMEAIQBw";
					case AchievementType.Challenge_Accepted:
						return "CgkI4IOq0dcMEAIQCA";
					case AchievementType.Collector:
						return "CgkI4IOq0dcMEAIQCQ";
				}
				break;
		}
		return string.Empty;
	}
	
}
