using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fits the cell grid of a loop scroll view to the view before the list starts: at the end of
/// the frame, when the view has its final size, the content is made as wide as the view (as
/// high, for a horizontal list) so the cells span it, and then the loop scroll is enabled.
/// </summary>
public class GridSizeFitter : MonoBehaviour
{
    LoopScrollRect scroll;

    /// <summary>
    /// Called by LoopScrollManager.Start instead of enabling the scroll rect.
    /// </summary>
    public void StartFit()
    {
        scroll = GetComponent<LoopScrollRect>();
        if (gameObject.activeInHierarchy)
        {
            StopCoroutine("IEFit");
            StartCoroutine("IEFit");
        }
        else
        {
            Fit();
        }
    }

    IEnumerator IEFit()
    {
        yield return new WaitForEndOfFrame();
        Fit();
    }

    void Fit()
    {
        RectTransform _content = scroll.content;
        RectTransform _view = (RectTransform)transform;
        Vector2 _size = _content.sizeDelta;
        Vector3 _scale = _content.localScale;
        if (scroll is LoopHorizontalScrollRect)
        {
            if (_scale.y != 0)
            {
                _size.y = _view.rect.height / _scale.y;
            }
        }
        else if (_scale.x != 0)
        {
            _size.x = _view.rect.width / _scale.x;
        }
        _content.sizeDelta = _size;
        scroll.enabled = true;
    }
}
