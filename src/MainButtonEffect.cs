using UnityEngine;
using DG.Tweening;

public class MainButtonEffect : MonoBehaviour {

	bool click;
	Vector3 oriScale;
	public Transform button;
	public BubbleEffect bubbleEffect;

	// Use this for initialization
	void Start () {
		oriScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		// The flag pairs each press with one release, so a stray mouse-up is ignored.
		if (click) {
			return;
		}
		click = true;
		// Killing first stops an unfinished scale tween from fighting the new one.
		button.DOKill ();
		button.DOScale (oriScale * 0.9f, 0.2f);
		bubbleEffect.transform.DOScale (oriScale * 0.9f, 0.4f).OnComplete (()=>{
			bubbleEffect.Stop();
		});
	}

	void OnMouseUp(){
		if (!click) {
			return;
		}
		click = false;
		button.DOKill ();
		// The press tween still running would stop the bubbles after the release restarts them.
		bubbleEffect.transform.DOKill ();
		button.DOScale (oriScale * 1.05f, 0.16f).OnComplete (()=>{
			button.DOScale (oriScale * 1f, 0.04f);
		});
		// Overshoots to 105% in 0.16 s, settles in 0.04 s, then bubbles restart.
		bubbleEffect.transform.DOScale (oriScale * 1.05f, 0.16f).OnComplete (()=>{
			bubbleEffect.transform.DOScale (oriScale * 1f, 0.04f).OnComplete (()=>{
				bubbleEffect.Play();
			});
		});
	}
}
