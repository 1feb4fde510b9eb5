/*
 * Static analytics facade backed by TJHolaAnalysis: Event counts a named event, and the T0x
 * methods build key/value dictionaries of game state and log them under their own event names. The
 * shared M, G, S and U values come from properties that read GameManager, the scene classes,
 * PlayerPrefs and the device id at call time. Each event therefore captures the state at the
 * moment it is sent. Awake stores the scene instance so ChannelId can read its Inspector value,
 * and LastValue is an in-memory key/value cache for callers.
 */
using UnityEngine;
using System.Collections;
using System;

public class TJGA : MonoBehaviour
{

	public static string ChannelId
	{
		get
		{
			// Throws NullReferenceException if read before any TJGA's Awake has set Instance.
			return Instance.channelId;
		}
	}
	
	public static string PlayerId
	{
		get
		{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}
	
	public static string HolaOpenId
	{
		get
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android:
					// Only Android has an open id; every other platform gets an empty string.
					return TJHolaAnalysis.GetOpenId;
			}
			
			return string.Empty;
		}
	}
	
	public string channelId;
	
	private static TJGA Instance = null;
	
	/// <summary>
	/// In-memory only and lost on restart; keys are built as key1|key2.
	/// </summary>
	static Hashtable LastValue = new Hashtable();
	
	void Awake ()
	{
		Instance = this;
	}
	
	public static void Event (string id)
	{
		TJHolaAnalysis.Count (id);
		Debug.Log ("TJGA Event = " + id);
	}
	public static void PageBegin (string id)
	{
	}
	
	public static void PageEnd (string id)
	{
	}
	
	public static void StartLevel (string id)
	{
	}
	
	public static void FinishLevel (string id)
	{
	}
	
	public static void FailLevel (string id, string cause = null)
	{
	}
	
	public static void SetUserLevel (int lv)
	{
	}
	
	public static void Use (string id, float price, int num = 1)
	{
	}
	
	public static void Bonus (string id, float price, int num = 1)
	{
	}

	/// <summary>
	/// The key is key1 + "|" + key2, e.g. ("coin", "shop") becomes "coin|shop". A missing key or a
	/// stored null returns a boxed int 0, so callers casting to another type must handle an int.
	/// </summary>
	public static object GetLastValue (string key1, string key2)
	{
		var _k = key1 + "|" + key2;
		return LastValue[_k] == null ? 0 : LastValue[_k];
	}
	
	public static void SetLastValue (string key1, string key2, object value)
	{
		var _k = key1 + "|" + key2;
		LastValue[_k] = value;
	}

	#region 热云

	public static string _M
	{
		get
		{
			return GameManager.ThemeID.ToString ();
		}
	}
	public static string _G
	{
		get
		{
			// Daily challenge levels are labelled by their built level id and normal ones by the
			// current level number, e.g. "Level 7".
			if (DailyScene.Bo_DailyChallenge)
			{
				return "DailyLevel " + GameScene.BuildLvid;
			}
			
			return "Level " + GameScene.CurrentLevel;
		}
	}
	public static string _s;

	public static string _S
	{
		get
		{
			// An unset or empty value falls back to "Unknow".
			if (String.IsNullOrEmpty(_s)) return "Unknow";
			return _s;
		}
		set
		{
			_s = value;
		}
	}

	public static string _U
	{
		get
		{
			return PlayerId;
		}
	}
	public static int UnLockLevelCount
	{
		get
		{
			var chapter = ChapterScene.CurrentChapter;
			// Counts five levels for each chapter before the current one, plus the count saved
			// under "Chapter"+n; e.g. chapter 3 with Chapter3 = 2 gives 2*5+2 = 12.
			return (chapter - 1) * 5 + PlayerPrefs.GetInt ("Chapter" + chapter, 0);
		}
	}
	public static int GameCount
	{
		get
		{
			return PlayerPrefs.GetInt ("GameCount", 0);
		}
		set
		{
			PlayerPrefs.SetInt ("GameCount", value);
		}
	}
	public static int TipCount
	{
		get
		{
			return PlayerPrefs.GetInt ("TipCount", 0);
		}
		set
		{
			PlayerPrefs.SetInt ("TipCount", value);
		}
	}
	
	public static float _D;
	public static int _R
	{
		get
		{
			// Only daily challenges have a value. DailyLv is shifted by one, so DailyLv 0 maps to
			// 20 and DailyLv 4 to 80; anything beyond that, or a normal level, gives 0.
			if (DailyScene.Bo_DailyChallenge)
			{
				var level = DailyScene.DailyLv + 1;
				switch (level)
				{
					case 1:
						return 20;
					case 2:
						return 30;
					case 3:
						return 40;
					case 4:
						return 60;
					case 5:
						return 80;
					default:
						return 0;
				}
			}
			
			return 0;
		}
	}
	public static int _C;
	
	public static void T0C (string s)
	{
		// Stores s so later T0C1, T0D and T0E events carry the same S value.
		_S = s;
		var data = new System.Collections.Generic.Dictionary<string, object> ();
		data.Add ("M", _M); //game theme id
		data.Add ("G", _G);
		data.Add ("S", s);
		TJHolaAnalysis.Log ("T0C", data);
	}
	
	public static void T0C1 (int t)
	{
		var data = new System.Collections.Generic.Dictionary<string, object> ();
		data.Add ("M", _M);
		data.Add ("G", _G);
		data.Add ("S", _S);
		data.Add ("T", t);
		TJHolaAnalysis.Log ("T0C1", data);
	}
	
	public static void T0D (string i)
	{
		var data = new System.Collections.Generic.Dictionary<string, object> ();
		data.Add ("M", _M);
		data.Add ("G", _G);
		data.Add ("S", _S);
		data.Add ("I", i);
		TJHolaAnalysis.Log ("T0D", data);
	}
	
	public static void T0E (string i)
	{
		var data = new System.Collections.Generic.Dictionary<string, object> ();
		data.Add ("U", _U);
		data.Add ("M", _M);
		data.Add ("G", _G);
		data.Add ("S", _S);
		data.Add ("I", i);
		data.Add ("L", 0);
		data.Add ("V", 0);
		data.Add ("A", GameManager.Gold);
		data.Add ("B", 0);
		data.Add ("C", UnLockLevelCount);
		data.Add ("D", GameCount);
		TJHolaAnalysis.Log ("T0E", data);
	}
	
	public static void T0F ()
	{
		var data = new System.Collections.Generic.Dictionary<string, object> ();
		data.Add ("U", _U);
		data.Add ("A", GameManager.Gold);
		data.Add ("C", UnLockLevelCount);
		data.Add ("D", GameCount);
		data.Add ("E", TipCount);
		TJHolaAnalysis.Log ("T0F", data);
	}
	
	public static void T06 (string id)
	{
		TJHolaAnalysis.Log ("T06", id);
	}
	
	public static void T08 ()
	{
		var data = new System.Collections.Generic.Dictionary<string, object> ();
		data.Add ("U", _U);
		data.Add ("M", _M);
		data.Add ("G", _G);
		TJHolaAnalysis.Log ("T08", data);
	}
	
	public static void T09 ()
	{
		var data = new System.Collections.Generic.Dictionary<string, object> ();
		// The float is truncated, not rounded: 12.9 is sent as 12.
		int _d = (int)_D;
		data.Add ("U", _U);
		data.Add ("M", _M);
		data.Add ("G", _G);
		data.Add ("D", _d);
		data.Add ("L", 0);
		data.Add ("R", _R);
		data.Add ("C", _C);
		data.Add ("P", 1);
		data.Add ("S", 0);
		TJHolaAnalysis.Log ("T09", data);
	}
	
	public static void T0A (string id)
	{
		TJHolaAnalysis.Log ("T0A", id);
	}
	
	public static void T0G (string e, int c, int o)
	{
		var data = new System.Collections.Generic.Dictionary<string, object> ();
		data.Add ("U", _U);
		data.Add ("M", _M);
		data.Add ("G", _G);
		data.Add ("E", e);
		data.Add ("I", "Coins");
		data.Add ("C", c);
		data.Add ("A", GameManager.Gold);
		data.Add ("O", o);
		TJHolaAnalysis.Log ("T0G", data);
	}
	
	public static void T0O (string i, int r)
	{
		var data = new System.Collections.Generic.Dictionary<string, object> ();
		data.Add ("I", i);
		data.Add ("R", r);
		data.Add ("S", 0);
		TJHolaAnalysis.Log ("T0O", data);
	}
	
	public static void T0R (string i, int r, string e)
	{
		var data = new System.Collections.Generic.Dictionary<string, object> ();
		data.Add ("I", i);
		data.Add ("R", r);
		data.Add ("E", e);
		data.Add ("S", 0);
		TJHolaAnalysis.Log ("T0R", data);
	}
	
	public static void T0S (string i, int r, string e)
	{
		var data = new System.Collections.Generic.Dictionary<string, object> ();
		data.Add ("I", i);
		data.Add ("R", r);
		data.Add ("E", e);
		TJHolaAnalysis.Log ("T0S", data);
	}
	
	public static void T0U (string g, string i)
	{
		var data = new System.Collections.Generic.Dictionary<string, object> ();
		data.Add ("G", g);
		data.Add ("I", i);
		TJHolaAnalysis.Log ("T0U", data);
	}
	#endregion
}
