/*
 * Keeps a logo moving for as long as it exists: Start launches endlessly looping shakes of its
 * anchored position, scale and rotation, and pulses fadeImage's alpha toward 0.7 and back.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LogoEffect : MonoBehaviour {
 
	public Image fadeImage;
	public float ShakeAnchorStrength = 0.03f;
	public int ShakeAnchorVibroto = 2;
	public float ShakeScale = 0.02f;
	public int ShakeScaleVibroto = 2;

	// Use this for initialization
	void Start () {
		((RectTransform)transform).DOShakeAnchorPos (4f, ShakeAnchorStrength, ShakeAnchorVibroto).SetLoops (-1);
		transform.DOShakeScale (4f, ShakeScale, ShakeScaleVibroto).SetLoops (-1);
		transform.DOShakeRotation (2f, 4, 2).SetLoops (-1);
		fadeImage.DOFade (0.7f, 1f).SetLoops (-1,LoopType.Yoyo);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
