/*
 * Base for UI panels. A panel shows by fading its CanvasGroup in over 0.2 seconds of unscaled
 * time, and hides by fading it out and then deactivating. The raycast filter accepts clicks only
 * when alpha is exactly 1, so a panel ignores input during either fade.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class SceneCtrl : MonoBehaviour, ICanvasRaycastFilter
{

    [HideInInspector]
    public CanvasGroup cg;

    public virtual void OpenScene()
    {
        DOTween.Kill(CG);
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
    }

    public virtual void CloseScene()
    {
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return CG.alpha == 1;
    }

    public CanvasGroup CG
    {
        get
        {
            // The CanvasGroup is cached and is only fetched or added when missing, so CG does not
            // return null.
            if (cg == null)
            {
                cg = GetComponent<CanvasGroup>();
            }

            if (cg == null)
            {
                cg = gameObject.AddComponent<CanvasGroup>();
            }
            return cg;
        }
    }
}
