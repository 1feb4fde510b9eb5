/*
 * Thin Facebook SDK bridge: FB.Init runs at start, link sharing reports success or failure through
 * a VELMENEX.DevKit CallbackInfo, and a read-permission login only logs its result.
 */
using UnityEngine;
using Facebook.Unity;
using System;

public class TJFacebook : MonoBehaviour {

	void Start () {
		FB.Init (); //用于初始化FB
	}

	public static void Share (string title, string text, string image, string url, VELMENEX.DevKit.CallbackInfo cbi)
	{
		// An empty url or image becomes a null Uri; a non-empty string that is not an absolute URI
		// makes new Uri throw before ShareLink runs.
		FB.ShareLink (
			url: string.IsNullOrEmpty (url) ? (Uri)null : new Uri (url),
			contentTitle: title,
			contentDescription: text,
			photoURL: string.IsNullOrEmpty (image) ? (Uri)null : new Uri (image),
			callback: (IShareResult result) => {
				if (string.IsNullOrEmpty (result.Error))
				{
					// A cancelled share is reported as 失败, the same as an error.
					if (result.Cancelled)
					{
						cbi.Run(VELMENEX.DevKit.EventType.失败);
					}
					else
					{
						cbi.Run(VELMENEX.DevKit.EventType.成功);
					}
				}
				else
				{
					Debug.Log ("TJFacebook ShareError = " + result.Error);
					cbi.Run(VELMENEX.DevKit.EventType.失败);
				}
			}
		);
	}

	public static void Login ()
	{
		FB.LogInWithReadPermissions (callback: delegate (ILoginResult result) {
			Debug.Log ("Error = " + result.Error);
			Debug.Log ("RawResult = " + result.RawResult);
			});
	}

}
