/*
 * Shows or hides every listed object to match the toggle, applying its initial state in Start
 * before listening for changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class ToggleShow : MonoBehaviour 
{
	public GameObject[] gos;

	void Start()
	{
		var toggle = GetComponent<Toggle>();
		OnValueChanged(toggle.isOn);
		toggle.onValueChanged.AddListener(OnValueChanged);
	}

	public void OnValueChanged(bool show)
	{
		if (gos != null)
		{
			foreach (var go in gos)
				go.SetActive(show);
		}
	}

}
