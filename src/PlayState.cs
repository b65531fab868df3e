/*
 * Serializable enum listing the game's states, from menu through driving to crash.
 */
using System;


[Serializable]
public enum PlayState
{
    Menu,
    Garage,
    TrafficLight,
    Driving,
    Rolling,
    Crashed,
    OutOfFuel,
    NewCarEvent,
    Options
}
