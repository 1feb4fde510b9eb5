using UnityEngine;
using UnityEngine.UI;

// Draws a horizontal line of underscores under a horizontal text label.
// This only works when text is left justified, and vertical alignment is not supported :(

public class Underline : MonoBehaviour {
	
	void Start ()
	{
		var originalText = GetComponent<Text>();
		var underlineText = new GameObject("Underline").AddComponent<Text>();
		underlineText.transform.SetParent(transform, false);
		underlineText.rectTransform.anchorMax = Vector2.one;
		underlineText.rectTransform.anchorMin = Vector2.zero;
		underlineText.rectTransform.offsetMax = Vector2.zero;
		underlineText.rectTransform.offsetMin = Vector2.zero;
		underlineText.fontSize = originalText.fontSize;
		underlineText.font = originalText.font;
		underlineText.color = originalText.color;
		underlineText.alignment = originalText.alignment;
		underlineText.horizontalOverflow = originalText.horizontalOverflow;
		underlineText.verticalOverflow = originalText.verticalOverflow;

		// Calculate how many underscores are needed to cover the label.
		underlineText.text = "_";
		// For example, a label 100 wide by 30 high with an underscore 10 by 30 gives 1 row of 10
		// underscores.
		int rows = Mathf.CeilToInt(originalText.preferredHeight / underlineText.preferredHeight);
		int columns = Mathf.CeilToInt(originalText.preferredWidth / underlineText.preferredWidth);

		underlineText.text = "";
		// All underscores go into one string, so several rows only appear if the text wraps.
		for (int i = 0; i < rows; i++)
		{
			for (int j = 0; j < columns; j++)
			{
				underlineText.text += "_";
			}
		}
	}
}
