using DG.Tweening;
using UnityEngine;

/// <summary>
/// A letter of the Success title. The little bubbles that leave the answer slots fly to it, and
/// each one that arrives makes it pulse.
/// </summary>
public class SuccessLetter : MonoBehaviour
{
    /// <summary>
    /// The bubbles that fly to this letter (each has this letter as its target).
    /// </summary>
    public LittleBubble[] bubbles;

    Vector3 oriScale;
    bool inited;

    /// <summary>
    /// Resets the letter's scale when the Success screen opens. It can run before this object's own
    /// Awake, so the original scale is taken here.
    /// </summary>
    public void Init()
    {
        if (!inited)
        {
            oriScale = transform.localScale;
            inited = true;
        }
        transform.DOKill();
        transform.localScale = oriScale;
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
        transform.DOKill();
        transform.localScale = oriScale;
        transform.DOScale(oriScale * 1.2f, 0.08f).OnComplete(() =>
        {
            transform.DOScale(oriScale, 0.12f);
        });
    }
}
