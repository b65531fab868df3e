/*
 * Serializable enum choosing left, right or centered horizontal placement.
 */
using System;


[Serializable]
public enum MarginHorizontal
{
    Left,
    Right,
    Center
}
