using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A letter of the Success title. The little bubbles that leave the answer slots fly to it, and
/// each one that arrives fills it a little more and makes it pulse.
/// </summary>
public class SuccessLetter : MonoBehaviour
{
    /// <summary>
    /// The bubbles that fly to this letter (each has this letter as its target).
    /// </summary>
    public LittleBubble[] bubbles;
    /// <summary>
    /// Filled in proportion to the bubbles that have arrived (optional).
    /// </summary>
    public Image Img_Fill;

    int count;
    Vector3 oriScale;
    bool inited;

    /// <summary>
    /// Empties the letter when the Success screen opens. It can run before this object's own
    /// Awake, so the original scale is taken here.
    /// </summary>
    public void Init()
    {
        if (!inited)
        {
            oriScale = transform.localScale;
            inited = true;
        }
        count = 0;
        transform.DOKill();
        transform.localScale = oriScale;
        SetFill();
    }

    /// <summary>
    /// One bubble has arrived.
    /// </summary>
    public void AddBubble()
    {
        if (!inited)
        {
            Init();
        }
        count++;
        SetFill();
        transform.DOKill();
        transform.localScale = oriScale;
        transform.DOScale(oriScale * 1.2f, 0.08f).OnComplete(() =>
        {
            transform.DOScale(oriScale, 0.12f);
        });
    }

    void SetFill()
    {
        if (Img_Fill == null)
        {
            return;
        }
        int _full = bubbles == null ? 0 : bubbles.Length;
        Img_Fill.fillAmount = _full > 0 ? Mathf.Clamp01((float)count / _full) : 1;
    }
}
