/*
 * Makes each letter transform bob in a loop while enabled. Each letter starts 0.1 below its
 * resting height and moves to 0 and back every 0.6 seconds, staggered by time per index, and the
 * tweens are killed on disable.
 */
using DG.Tweening;
using UnityEngine;

public class FinderAnim : MonoBehaviour
{
    public Transform[] Array_Letter;
    public float time = 0.1f;

    void OnEnable()
    {
        for (int i = 0; i < Array_Letter.Length; i++)
        {
            DateSetting.SetLocalPositionY(Array_Letter[i], -0.1f);
            Array_Letter[i].DOLocalMoveY(0, 0.6f).SetLoops(-1, LoopType.Yoyo).SetDelay(i * time);
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < Array_Letter.Length; i++)
        {
            // DOKill only stops the tweens, so each letter keeps its current height until OnEnable
            // resets it.
            Array_Letter[i].transform.DOKill();
        }
    }
}
