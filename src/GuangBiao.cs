/*
 * A cursor image that toggles its visibility every 0.2 s while enabled and can be moved onto any
 * text element.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GuangBiao : MonoBehaviour
{
	public Transform target;
	private Image image;

	void OnEnable ()
	{
		image = GetComponent<Image> ();
		StartCoroutine (shin ());
	}

	IEnumerator shin ()
	{
		while (true)
		{
			yield return new WaitForSeconds (0.2f);
			image.enabled = !image.enabled;
		}

	}

	void Update ()
	{
	
	}

	public void SetTarget (Transform _target)
	{
		target = _target;
		// Becomes a child of the target and sits at offset (8, 2.6) from its anchor.
		transform.SetParent (target);
		((RectTransform)transform).anchoredPosition3D = new Vector3 (8f, 2.6f);
	}
}
