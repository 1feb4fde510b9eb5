/*
 * Slides a panel in from the left and then fades it out, while lang bobs up and down forever.
 * Start stores the resting local position and parks the panel one width plus offset to the left of
 * it. Play depends on those values: it slides the panel back in over 0.5s and fades the
 * CanvasGroup out 0.3s later.
 */
using DG.Tweening;
using UnityEngine;

public class WaterAni : MonoBehaviour
{
    public RectTransform lang;
    public float offset;
    // Use this for initialization
    Vector3 startPos;
    Vector3 fromPos;
    RectTransform rectTransform;

    public CanvasGroup canvasGroup;
    void Start()
    {
        lang.DOMoveY(0.47f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        rectTransform = transform as RectTransform;
        startPos = rectTransform.localPosition;
        fromPos = startPos;
        fromPos.x -= rectTransform.rect.width + offset;
        rectTransform.localPosition = fromPos;
    }

    public void Play()
    {
        rectTransform.localPosition = fromPos;
        canvasGroup.alpha = 1;
        transform.DOLocalMove(startPos, 0.5f).OnComplete(() =>
        {
            canvasGroup.DOFade(0, 0.2f).SetDelay(0.3f);
        });
    }

    // Update is called once per frame
    void Update()
    {
    }
}
