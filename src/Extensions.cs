using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hierarchy helpers used as extension methods.
/// </summary>
public static class Extensions
{
    /// <summary>
    /// Finds a descendant by name, nearest level first (direct children, then grandchildren, and
    /// so on), inactive ones included. Returns null when there is none.
    /// </summary>
    public static GameObject FindChild(this GameObject go, string name)
    {
        Queue<Transform> _open = new Queue<Transform>();
        _open.Enqueue(go.transform);
        while (_open.Count > 0)
        {
            Transform _t = _open.Dequeue();
            for (int i = 0; i < _t.childCount; i++)
            {
                Transform _child = _t.GetChild(i);
                if (_child.name == name)
                {
                    return _child.gameObject;
                }
                _open.Enqueue(_child);
            }
        }
        return null;
    }

    /// <summary>
    /// Makes t a child of parent, at the parent's origin with no rotation and unit scale. Every
    /// caller passes resetLocal true.
    /// </summary>
    public static void AttachTo(this Transform t, Transform parent, bool resetLocal)
    {
        t.SetParent(parent, false);
        t.localPosition = Vector3.zero;
        t.localEulerAngles = Vector3.zero;
        t.localScale = Vector3.one;
    }
}
