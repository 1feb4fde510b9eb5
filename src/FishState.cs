/*
 * Animates a fish image with a looping shake and fin swings, and picks its sprite from the saved
 * count of collected extra words.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DG;

public class FishState : MonoBehaviour
{
	public Sprite[] sprites;
	public Vector3[] leftR;
	public Vector3[] rightR;
	public RectTransform leftF;
	public RectTransform rightF;
	public GameObject light;
	public GameObject light2;
	public RectTransform aniRoot;

	void Start ()
	{
		aniRoot.DOShakeAnchorPos(4, 0.05f, 1, 90, false, false).SetLoops(-1);
		leftF.DORotate(new Vector3(0, 0, 10), 1f, RotateMode.Fast).SetLoops(-1, LoopType.Yoyo);
		rightF.DORotate(new Vector3(0, 0, -10), 1f, RotateMode.Fast).SetLoops(-1, LoopType.Yoyo);
		SetFishState ();
	}
	
	void Update ()
	{
	
	}

	public void SetFishState()
	{
		int collectedWords = PlayerPrefs.GetInt ("ExtraWordsCollect", 0);
		// Every two words advance one stage. A count of 0 gives (-2)/2 = -1 and 1 gives (-1)/2 =
		// 0, both ending as 0. A count of 6 gives 2, and 10 or more is capped at 4.
		int index = (collectedWords - 2) / 2;
		SetIndex (index);
	}

	void SetIndex(int index)
	{
		if (index < 0)
		{
			index = 0;
		}
		if (index > 4)
		{
			index = 4;
		}
		// Only the top stage shows the pulsing second light, and the sprites array needs at least
		// five entries.
		if (index == 4)
		{
			light.SetActive (false);
			light2.SetActive (true);
			light2.GetComponent <Image> ().DOFade (0.7f,.5f).SetLoops(-1,LoopType.Yoyo);
		}
		else
		{
			light.SetActive (false);
			light2.SetActive (false);
		}
		GetComponent<Image> ().sprite = sprites [index];
	}

}
