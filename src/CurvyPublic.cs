using UnityEngine;
using System;

/// <summary>
/// Interpolation method used
/// </summary>
public enum CurvyInterpolation
{
    /// <summary>
    /// Linear interpolation
    /// </summary>
    Linear,
    /// <summary>
    /// Catmul-Rom interpolation
    /// </summary>
    CatmulRom,
    /// <summary>
    /// Catmul-Rom TCB interpolation (regarding tension, continuity, bias)
    /// </summary>
    TCB,
    /// <summary>
    /// Bezier interpolation
    /// </summary>
    Bezier,
}

/// <summary>
/// Determines how the position is behind the last or ahead the first control point
/// </summary>
public enum CurvyClamping
{
    /// <summary>
    /// Stop moving
    /// </summary>
    Clamp,
    /// <summary>
    /// Restart from the first control point
    /// </summary>
    Loop,
    /// <summary>
    /// Go backward
    /// </summary>
    PingPong
}

/// <summary>
/// Determines the up vector for the initial rotation
/// </summary>
public enum CurvyInitialUpDefinition
{
    /// <summary>
    /// Up vector is the rotation of the first ControlPoint
    /// </summary>
    ControlPoint,
    /// <summary>
    /// Up vector is the last axis with minimum value of the start tangent's rotation
    /// </summary>
    MinAxis
}

/// <summary>
/// Orientation settings
/// </summary>
public enum CurvyOrientation
{
    /// <summary>
    /// Don't calculate an orientation
    /// </summary>
    None,
    /// <summary>
    /// Orientation defined by the tangent direction (Z-axis) and up vector (Y-axis)
    /// </summary>
    Tangent,
    /// <summary>
    /// Orientaiton defined by three ControlPoints
    /// </summary>
    ControlPoints  
}

/// <summary>
/// Orientation Swirl settings
/// </summary>
public enum CurvyOrientationSwirl
{
    /// <summary>
    /// No swirl.
    /// </summary>
    None,
    /// <summary>
    /// Swirling affects each individual SplineSegment
    /// </summary>
    Segment,
    /// <summary>
    /// Swirling for the whole spline
    /// </summary>
    Spline
}

/// <summary>
/// SplineGizmo settings
/// </summary>
[Flags]
public enum CurvySplineGizmos
{
    /// <summary>
    /// Values are bit flags; All sets the low 16 bits.
    /// </summary>
    None=0,
    /// <summary>
    /// Draws the spline curve
    /// </summary>
    Curve =2,
    /// <summary>
    /// Draw the polyline approximation
    /// </summary>
    Approximation = 4,
    /// <summary>
    /// Draw the tangent directions
    /// </summary>
    Tangents = 8,
    /// <summary>
    /// Draw the orientation forward direction
    /// </summary>
    Orientation = 16,
    /// <summary>
    /// Show spline type, position and tangent labels
    /// </summary>
    Labels=32,
    /// <summary>
    /// Show user values
    /// </summary>
    UserValues=64,
    /// <summary>
    /// Show Network connections
    /// </summary>
    Network=128,
    /// <summary>
    /// Everything on
    /// </summary>
    All=0xFFFF
}
