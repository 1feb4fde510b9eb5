using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bubbles rising from a button: while playing, a copy of the bubble template is released every
/// interval, floats up, fades and is removed. Stop lets the bubbles in the air finish.
/// </summary>
public class BubbleEffect : MonoBehaviour
{
    /// <summary>
    /// An inactive child used as the template of each bubble.
    /// </summary>
    public GameObject bubble;
    public float interval = 0.4f;
    /// <summary>
    /// How far a bubble rises, in local units, during its lifetime.
    /// </summary>
    public float rise = 1f;
    public float lifeTime = 1.2f;
    /// <summary>
    /// Bubbles start at a random x within this distance of the centre.
    /// </summary>
    public float width = 0.5f;

    bool playing = true;
    float timer;

    void Awake()
    {
        if (bubble != null)
        {
            bubble.SetActive(false);
        }
    }

    void Update()
    {
        if (!playing || bubble == null)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer < interval)
        {
            return;
        }
        timer = interval > 0 ? timer % interval : 0;
        Emit();
    }

    void Emit()
    {
        GameObject _b = Instantiate(bubble, transform);
        _b.SetActive(true);
        Transform _t = _b.transform;
        _t.localPosition = new Vector3(Random.Range(-width, width), 0, 0);
        _t.localScale = Vector3.one * Random.Range(0.5f, 1f);
        Image _img = _b.GetComponent<Image>();
        if (_img != null)
        {
            _img.DOFade(0, lifeTime);
        }
        _t.DOLocalMoveY(rise, lifeTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(_b);
        });
    }

    public void Play()
    {
        playing = true;
    }

    public void Stop()
    {
        playing = false;
        timer = 0;
    }
}
