/*
 * Marks a ghost path end and records its screen side.
 */
using UnityEngine;

public class GhostWaypoint : MonoBehaviour
{
    public Enums.GhostWaypointScreenSide side;
}
