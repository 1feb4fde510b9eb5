/*
 * Sends this bubble from a source transform to a target along five chained DOTween moves with
 * random offsets and durations. It then hides itself and calls AddBubble on the target's
 * SuccessLetter. SetFrom is the entry point, and each leg starts only in the previous leg's
 * OnComplete, so the legs run strictly in order.
 */
using UnityEngine;
using DG.Tweening;

public class LittleBubble : MonoBehaviour {

	public Transform from;
	public Transform target;


	public void SetFrom(Transform _from){
		// If the saved Chapter5 value is below 3, the call does nothing and the bubble is neither
		// moved nor shown.
		if (PlayerPrefs.GetInt("Chapter5", 0) > 2) {
			from = _from;
			var pos = from.transform.position;
			pos.z = transform.parent.position.z;
			transform.position = pos;
			Tween ();
		}
	}

	void Tween(){
		gameObject.SetActive (true);
		Vector3 offset = new Vector3 (Random.Range (-0.5f, 0.5f), Random.Range (0, 1f));
		RectTransform rt = GetComponent<RectTransform> ();

		Vector3 tempTarget2 = rt.anchoredPosition3D + offset;
		// Mirrors the x of the second waypoint across zero, so the path swings to the other side.
		tempTarget2.x *= -1;
		tempTarget2 += new Vector3 (Random.Range (-0.1f, 0.1f), Random.Range (-1f, 0));

		Vector3 tempTarget3 = target.transform.position;
		tempTarget3 += new Vector3 (Random.Range (-0.1f, 0.1f), Random.Range (-0.5f, 0.5f));

		Vector3 tempTarget4 = tempTarget3;
		tempTarget4.x *= -1;
		tempTarget4 += new Vector3 (Random.Range (-0.1f, 0.1f), Random.Range (0, 1f));

		rt.DOLocalMove (rt.anchoredPosition3D + offset, Random.Range (0.1f, 0.2f)).SetEase (Ease.InCubic).OnComplete (() => {
			rt.DOLocalMove (tempTarget2, Random.Range (0.1f, 0.2f)).SetEase (Ease.InCubic).OnComplete (() => {
				transform.DOMove (tempTarget3, Random.Range (0.1f, 0.3f)).OnComplete (() => {
					transform.DOMove (tempTarget4, Random.Range (0.1f, 0.3f)).OnComplete (() => {
						transform.DOMove (target.transform.position, Random.Range (0.1f, 0.3f)).OnComplete (() => {
							gameObject.SetActive (false);
							target.GetComponent <SuccessLetter>().AddBubble();
						});
					});
				});
			});
		});
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
