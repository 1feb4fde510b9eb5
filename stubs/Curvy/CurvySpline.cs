// Stand-in for the Curvy 1.x spline component (CurvySpline): control points are its child segments in sibling order.
using System.Collections.Generic;
using UnityEngine;

public class CurvySpline : MonoBehaviour
{
    // Approximation points per segment (between two control points); the spline is open and Catmull-Rom.
    const int Granularity = 10;

    // The live control points: child segments in sibling order, without destroyed ones.
    public List<CurvySplineSegment> ControlPoints
    {
        get
        {
            List<CurvySplineSegment> points = new List<CurvySplineSegment>();
            for (int i = 0; i < transform.childCount; i++)
            {
                CurvySplineSegment segment = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                if (segment != null && segment.gameObject.activeSelf)
                {
                    points.Add(segment);
                }
            }
            return points;
        }
    }

    // Appends a new control point (a child GameObject), placed at the last point or at the spline.
    public CurvySplineSegment Add()
    {
        List<CurvySplineSegment> points = ControlPoints;
        GameObject go = new GameObject("CP" + points.Count.ToString("0000"));
        go.transform.SetParent(transform, false);
        go.transform.position = points.Count > 0 ? points[points.Count - 1].transform.position : transform.position;
        return go.AddComponent<CurvySplineSegment>();
    }

    // Removes every control point at once (detached now, destroyed at the end of the frame).
    public void Clear()
    {
        foreach (CurvySplineSegment segment in ControlPoints)
        {
            segment.transform.SetParent(null, true);
            Destroy(segment.gameObject);
        }
    }

    // The approximation is computed on demand, so there is nothing to rebuild.
    public void Refresh()
    {
    }

    // Points along the control points in world space: each control point, plus Granularity-1
    // Catmull-Rom points between neighbours.
    public Vector3[] GetApproximation()
    {
        List<Vector3> cp = new List<Vector3>();
        foreach (CurvySplineSegment segment in ControlPoints)
        {
            cp.Add(segment.transform.position);
        }
        if (cp.Count < 2)
        {
            return cp.ToArray();
        }
        List<Vector3> result = new List<Vector3>();
        for (int i = 0; i < cp.Count - 1; i++)
        {
            Vector3 p0 = cp[Mathf.Max(i - 1, 0)], p1 = cp[i], p2 = cp[i + 1], p3 = cp[Mathf.Min(i + 2, cp.Count - 1)];
            for (int s = 0; s < Granularity; s++)
            {
                result.Add(CatmullRom(p0, p1, p2, p3, (float)s / Granularity));
            }
        }
        result.Add(cp[cp.Count - 1]);
        return result.ToArray();
    }

    static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        float t2 = t * t, t3 = t2 * t;
        return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
    }
}
