// Stand-in for the Curvy 1.x control point component (CurvySplineSegment): its transform is the point.
using UnityEngine;

public class CurvySplineSegment : MonoBehaviour
{
}
