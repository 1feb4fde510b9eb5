using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level of the chapter map on the Success screen: its number, a mark for a finished level
/// and, on the chapter's last level, the shell.
/// </summary>
public class LevelItem : MonoBehaviour
{
    public Text Text_Level;
    /// <summary>
    /// Shown when the level is finished.
    /// </summary>
    public GameObject avtiveObj;
    /// <summary>
    /// The chapter-end shell; its first child carries the shell's particles.
    /// </summary>
    public GameObject shell;

    public void SetLevel(int level)
    {
        Text_Level.text = level.ToString();
    }

    /// <summary>
    /// Marks the level just finished: its mark pops in after the map has appeared.
    /// </summary>
    public void PlayAni()
    {
        Transform _t = avtiveObj.transform;
        Vector3 _scale = _t.localScale;
        _t.DOKill();
        _t.localScale = Vector3.zero;
        _t.DOScale(_scale, 0.4f).SetEase(Ease.OutBack).SetDelay(0.3f);
    }
}
