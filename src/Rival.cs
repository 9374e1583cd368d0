/*
 * Describes one rival's drive between two Locations: the car object to spawn, an alternative car,
 * a start point, and the ordered waypoints it follows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Rival
{
    [Tooltip("It's a point where opponent starts")]
    public PlayerData.Location fromPoint;
    [Tooltip("It's a point where opponent finishes")]
    public PlayerData.Location toPoint;
    [Tooltip("Rival instance")]
    public GameObject rivalCar;
    [Tooltip("Alternative Rival instance")]
    public GameObject alternativeRivalCar;
    [Tooltip("Rival starts at this position")]
    public Transform startPosition;
    [Tooltip("Waypoints your rival will drive on")]
    public List<Transform> rivalWaypoints;

    /// <summary>
    /// Needed so serialization and the inspector can build an empty rival.
    /// </summary>
    public Rival() { }

    public Rival(PlayerData.Location _from, PlayerData.Location _to, List<Transform> _listPoints)
    {
        fromPoint = _from;
        toPoint = _to;
        rivalWaypoints = _listPoints;
        // Takes the start from the first waypoint, so an empty list throws
        // ArgumentOutOfRangeException.
        startPosition = rivalWaypoints[0];
    }
}
