/*
 * Serializable enum choosing top, bottom or centered vertical placement.
 */
using System;


[Serializable]
public enum MarginVertical
{
    Top,
    Bottom,
    Center
}
