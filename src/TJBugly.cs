/*
 * Picks the Inspector-set app id for iOS or Android at start-up and logs it; on other platforms
 * the id stays null.
 */
using UnityEngine;

public class TJBugly : MonoBehaviour
{
	public string appid_android;
	public string appid_ios;
	
	void Start ()
	{
		string id = null;
		switch (Application.platform)
		{

			case RuntimePlatform.IPhonePlayer:
				id = appid_ios;
				break;
			case RuntimePlatform.Android:
				id = appid_android;
				break;
		}

		Debug.Log("TJBugly init = " + id);
	}

	
}
