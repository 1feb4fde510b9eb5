/*
 * Plays the chapter-one story between levels. When a level ends, it types captions letter by
 * letter under a blinking cursor, changes colours, rain and theme, then advances progress and
 * builds the next level. T1, T2 and T3 chain one after another, and the supplied action runs once
 * after the last non-empty caption. CheckChapter moves GameScene.CurrentLevel forward and saves
 * the highest level reached per chapter. Skip jumps straight to level 2_1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class GameGuide : MonoBehaviour
{
	public Text t1,t2,t3;
	public GuangBiao guangBiao;
	public GameObject Background;
	public ParticleSystem rain;
	public GameObject skipBtn;
	void Start ()
	{
	}

	public void OnLevel1Over()
	{
		// From chapter 3 on, unless Bo_NoAdv is set, the levelClear_int insert config is checked
		// and may show.
		if(ChapterScene.CurrentChapter>=3 && !GameManager.Bo_NoAdv){
			HolaAbtConfig<InsertAbt>.Get("levelClear_int").CheckAndShow("LevelClear_inAD",null);
		}
		
		// Once chapter 1 progress is past 4, levels advance without any captions.
		if (PlayerPrefs.GetInt ("Chapter1", 0) > 4)
		{
			CheckChapter ();
			GameScene.instance.Build (GameScene.CurrentLevel);
			return;
		}

		TJGA.T0A (GameScene.CurrentLevel + "Complete");

		// Only 1_1 to 1_4 have story steps; for any other level this branch builds nothing.
		switch (GameScene.CurrentLevel)
		{
			case "1_1":
				Clear ();
				StartCoroutine (T1 ("THE DOOR IS OPEN.", "LET HERE BE:",null,()=>
					{
						CheckChapter ();
						GameScene.instance.Build (GameScene.CurrentLevel);
						skipBtn.SetActive(true);
					}));
				break;
			case "1_2":
				Clear ();
				// Level 1_2 fades the panel to white, so the finger line, cursor, skip label and
				// captions switch to black.
				GetComponent<Image> ().DOColor (Color.white, 0.5f);
				GameScene.LR_Finger.SetColors (Color.black, Color.black);
				guangBiao.GetComponent<Image> ().color = Color.black;
				skipBtn.GetComponent<Text>().color = Color.black;
				t1.color = Color.black;
				t2.color = Color.black;
				t3.color = Color.black;
				StartCoroutine (T1 ("HERE WAS LIGHT.", "TRY SOMETHING HARDER:",null,()=>
					{
						CheckChapter ();
						GameScene.instance.Build (GameScene.CurrentLevel);
						skipBtn.SetActive(true);
					}));
				break;
			case "1_3":
				Clear ();
				var temp = 10;
				rain.gameObject.SetActive (true);
				// Ramps rain emission from 10 to 2000 over half a second; the tween writes an int
				// that OnUpdate copies into the particle system.
				DOTween.To (() => temp
					, (x) => temp = x, 2000, 0.5f).OnUpdate (() => rain.emissionRate = temp);
				StartCoroutine (T1 ("RAIN.", "SEPARATED FROM THE AIR.", "GATHER TOGETHER:",()=>
					{
						CheckChapter ();
						GameScene.instance.Build (GameScene.CurrentLevel);
						skipBtn.SetActive(true);
					}));
				break;
			
			case "1_4":
				Clear ();
				gameObject.GetComponent<Image> ().DOFade(0,0.5f);
				var temp2 = 10;
				// The tween runs from 10 to 10, so emission is set back to 10 while the panel
				// fades and theme 1 is chosen.
				DOTween.To (() => temp2
					, (x) => temp2 = x, 10, 0.5f).OnUpdate (() => rain.emissionRate = temp2);
				GameManager.ThemeID = 1;
				t1.color = Color.white;
				t2.color = Color.white;
				t3.color = Color.white;
				guangBiao.GetComponent<Image> ().color = Color.white;
				StartCoroutine (T1 ("YOUR WORDS MAY CREATE A WORLD", "GO AHEAD!", null, () =>
					{
						// Light blue for the finger line: RGB 23, 134, 220, each divided by 255.
						Color color = new Color (23f / 255f, 134f / 255f, 220f / 255f);
						GameScene.LR_Finger.SetColors (color,color);
						Background.SetActive(true);
						CheckChapter ();
						GameScene.instance.Build (GameScene.CurrentLevel);

						// After the backdrop and level are shown, the guide fades out and then
						// deactivates itself.
						gameObject.GetComponent<CanvasGroup>().DOFade(0,0.5f).OnComplete(()=>{
							gameObject.SetActive(false);
						});
					}));
				break;
			
		}
	

	}

	void Clear ()
	{
		// Empties all three captions and moves the cursor back to the first one.
		t1.text = t2.text = t3.text = "";
		t1.gameObject.SetActive (false);
		t2.gameObject.SetActive (false);
		t3.gameObject.SetActive (false);
		t1.gameObject.SetActive (true);
		t2.gameObject.SetActive (true);
		t3.gameObject.SetActive (true);

		guangBiao.SetTarget (t1.transform);
	}

	/// <summary>
	/// Waits 0.5 s, then types _t1 at 0.05 s per character, so "RAIN." takes 0.5 + 5 × 0.05 = 0.75
	/// s. A non-empty _t2 hands off to T2; otherwise overAction runs after 0.2 s.
	/// </summary>
	IEnumerator T1 (string _t1, string _t2, string _t3, System.Action overAction)
	{
		
		yield return new WaitForSeconds (0.5f);
		string t1s = _t1;
		for (int i = 0; i < t1s.Length; i++)
		{
			t1.text += t1s [i];
			yield return new WaitForSeconds (0.05f);
		}
		if(!string.IsNullOrEmpty(_t2)){
			StartCoroutine (T2 (_t2, _t3, overAction));
		}
		else{
			yield return new WaitForSeconds (0.2f);
			overAction();

		}
	}

	IEnumerator T2 (string _t2, string _t3, System.Action overAction)
	{
		guangBiao.SetTarget (t2.transform);
		yield return new WaitForSeconds (0.3f);
		string t2s = _t2;
		for (int i = 0; i < t2s.Length; i++)
		{
			t2.text += t2s [i];
			yield return new WaitForSeconds (0.05f);
		}
		if(!string.IsNullOrEmpty(_t3)){
			StartCoroutine (T3 (_t3,overAction));
		}
		else{
			yield return new WaitForSeconds (0.2f);
			overAction();
		}
	}

	IEnumerator T3 (string _t3, System.Action overAction)
	{
		guangBiao.SetTarget (t3.transform);
		yield return new WaitForSeconds (0.3f);
		string t3s = _t3;
		for (int i = 0; i < t3s.Length; i++)
		{
			t3.text += t3s [i];
			yield return new WaitForSeconds (0.05f);

		}
		yield return new WaitForSeconds (0.2f);
		overAction();
	}

	void Update ()
	{
	
	}

	/// <summary>
	/// Example: from "1_4" the next level is 1_5, and Chapter1 is raised to 5 if lower. If chapter
	/// 1 has 4 levels, this rolls over to 2_1; Chapter2 becomes at least 1 and CurrentChapter at
	/// least 2.
	/// </summary>
	void CheckChapter ()
	{

		var nextLvSplit = GameScene.CurrentLevel.Split ('_');
		int outChapter = int.Parse (nextLvSplit [0]), outLevel = int.Parse (nextLvSplit [1]);
		outLevel++;
		if (PlayerPrefs.GetInt ("Chapter" + outChapter, 0) < outLevel)
		{
			PlayerPrefs.SetInt ("Chapter" + outChapter, outLevel);
		}
		if (outLevel > ChapterScene.instance.LvCount [outChapter - 1])
		{
			outChapter++;
			outLevel = 1;
			if (PlayerPrefs.GetInt ("Chapter" + outChapter, 0) < outLevel)
			{
				PlayerPrefs.SetInt ("Chapter" + outChapter, outLevel);
			}

			// Past the last chapter it returns without changing CurrentLevel, but the next
			// chapter's key has already been written.
			if (outChapter > ChapterScene.instance.LvCount.Length)
			{
				return;
			}
			if (ChapterScene.CurrentChapter < outChapter)
			{
				ChapterScene.CurrentChapter = outChapter;
			}

		}
		GameScene.CurrentLevel = string.Format ("{0}_{1}", outChapter, outLevel);
	}

	/// <summary>
	/// Follows the end of 1_4 but sets progress directly instead of calling CheckChapter, and keeps
	/// the finger line white.
	/// </summary>
	public void Skip ()
	{
		t1.color = Color.white;
		t2.color = Color.white;
		t3.color = Color.white;
		guangBiao.GetComponent<Image> ().color = Color.white;
		skipBtn.SetActive(false);
		Clear ();
		gameObject.GetComponent<Image> ().DOFade(0,0.5f);
		var temp2 = 10;
		DOTween.To (() => temp2
			, (x) => temp2 = x, 10, 0.5f).OnUpdate (() => rain.emissionRate = temp2);
		GameManager.ThemeID = 1;
		// Sets chapter 1 progress past 4 so later completions skip the story, and opens chapter 2
		// as finishing 1_4 does.
		PlayerPrefs.SetInt ("Chapter1", 5);
		PlayerPrefs.SetInt ("Chapter2", 1);
		ChapterScene.CurrentChapter = 2;
		GameScene.CurrentLevel = "2_1";
		StartCoroutine (T1 ("YOUR WORDS MAY CREATE A WORLD", "GO AHEAD!", null, () =>
			{
				
				GameScene.LR_Finger.SetColors (Color.white,Color.white);
				Background.SetActive(true);
				GameScene.instance.Build (GameScene.CurrentLevel);
				gameObject.GetComponent<CanvasGroup>().DOFade(0,0.5f).OnComplete(()=>{
					gameObject.SetActive(false);
				});
			}));
	}
}
