/*
 * Opening sequence that types three fixed lines at 0.1 s per character, moving the blinking cursor
 * to each line in turn. After a final 1.5 s pause, it switches to the game scene and builds the
 * current level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class GuideText : MonoBehaviour
{
	public Text t1, t2, t3;
	public GuangBiao guangBiao;

	void Start ()
	{
		StartCoroutine (T1 ());

	}

	/// <summary>
	/// "NULL" takes 4 × 0.1 = 0.4 s after the first 0.5 s wait, then another half second passes
	/// before T2 starts.
	/// </summary>
	IEnumerator T1 ()
	{
		yield return new WaitForSeconds (0.5f);
		string t1s = "NULL";
		for (int i = 0; i < t1s.Length; i++)
		{
			t1.text += t1s [i];
			yield return new WaitForSeconds (0.1f);
		}
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (T2 ());
	}

	IEnumerator T2 ()
	{
		guangBiao.SetTarget (t2.transform);
		yield return new WaitForSeconds (0.5f);
		string t2s = "CHAOS";
		for (int i = 0; i < t2s.Length; i++)
		{
			t2.text += t2s [i];
			yield return new WaitForSeconds (0.1f);
		}
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (T3 ());
	}

	IEnumerator T3 ()
	{
		guangBiao.SetTarget (t3.transform);
		yield return new WaitForSeconds (0.5f);
		string t3s = "NEED SOMETHING TO OPEN IT...";
		for (int i = 0; i < t3s.Length; i++)
		{
			t3.text += t3s [i];
			yield return new WaitForSeconds (0.1f);
		}
		yield return new WaitForSeconds (1.5f);
		// The level is built in the scene-change callback; Bo_DailyChallenge is cleared right
		// after the change is requested.
		SceneManager.instance.ChangeTo (SceneManager.SceneName.Game, () =>
			{
				GameScene.instance.Build (GameScene.CurrentLevel);
			});
		DailyScene.Bo_DailyChallenge = false;
	}

	void Update ()
	{
	
	}
}
