/*
 * Holds spline option sets as enums with fixed numeric values and no behaviour, so each name maps
 * to exactly the number shown and any stored number maps back to one name.
 */
using System;

namespace FluffyUnderware.Curvy
{
    public enum ConnectionHeadingEnum
    {
        Minus = -1,
        Sharp = 0,
        Plus = 1,
        Auto = 2
    }

    public enum CurvyBezierModeEnum
    {
        None = 0,
        Direction = 1,
        Length = 2,
        Connections = 4
    }

    public enum CurvyClamping
    {
        Clamp = 0,
        Loop = 1,
        PingPong = 2
    }

    public enum CurvyInterpolation
    {
        Linear = 0,
        CatmullRom = 1,
        TCB = 2,
        Bezier = 3
    }

    public enum CurvyOrientation
    {
        None = 0,
        Dynamic = 1,
        Static = 2
    }

    public enum CurvyOrientationSwirl
    {
        None = 0,
        Segment = 1,
        AnchorGroup = 2,
        AnchorGroupAbs = 3
    }

    public enum CurvyPlane
    {
        XY = 0,
        XZ = 1,
        YZ = 2
    }

    public enum CurvyPositionMode
    {
        Relative = 0,
        WorldUnits = 1
    }

    public enum CurvyRepeatingOrderEnum
    {
        Random = 0,
        Row = 1
    }

    /// <summary>
    /// CurvySplineGizmos is a bit set, so values combine with bitwise OR; All is 65535, the low 16
    /// bits, which covers every listed flag.
    /// </summary>
    [Flags]
    public enum CurvySplineGizmos
    {
        None = 0,
        Curve = 2,
        Approximation = 4,
        Tangents = 8,
        Orientation = 16,
        Labels = 32,
        /// <summary>
        /// UserValues and Metadata share 64, so the obsolete name and its replacement are the same
        /// bit and compare equal.
        /// </summary>
        [Obsolete("Use Metadata instead")]
        UserValues = 64,
        Metadata = 64,
        Bounds = 128,
        All = 65535
    }
}
