/*
 * Two obsolete named choices, ControlPoint and MinAxis, valued zero and one.
 */
using System;

[Obsolete]
public enum CurvyInitialUpDefinition
{
    ControlPoint = 0,
    MinAxis = 1
}
