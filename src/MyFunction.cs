using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Small shared helpers for MonoBehaviours.
/// </summary>
public static class MyFunction
{
    /// <summary>
    /// Run with StartCoroutine: waits delay seconds of game time, then calls action once. The
    /// wait stops with the coroutine's owner, so the action never runs on a disabled object.
    /// </summary>
    public static IEnumerator DelayDo(Action action, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        action();
    }
}
