/*
 * Serializable enum naming one of two sides, left or right.
 */
using System;


[Serializable]
public enum Margin
{
    Left,
    Right
}
