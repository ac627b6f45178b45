/*
 * Groups two enums, monster kinds and the screen side of a ghost waypoint, in a component class.
 */
using UnityEngine;

public class Enums : MonoBehaviour
{
    public enum MonsterType 
    {
        snail,
        ghost,
        caramel,
        pumpkin,
        fly
    }

    public enum GhostWaypointScreenSide
    {
        Left,
        Right
    }
}
