/*
 * Holds a path between two locations as child transforms plus a matching list of world positions
 * lifted to terrain height plus an offset. Awake falls back to the active terrain and builds the
 * points; SetPoints can be called again to rebuild them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathRoot : MonoBehaviour
{
    [Header("Debug")]
    public bool drawGizmos;
    public bool fixPositionOnTerrain;
    public Terrain terrain;

    [Header("Main")]
    public PlayerData.Location locationFrom;
    public PlayerData.Location locationTo;

    public List<Transform> listPoints = new List<Transform>();

    [HideInInspector]
    public List<Vector3> listPointsV3 = new List<Vector3>();

    public float offsetTerrain = 2;
    Vector3 offsetText = Vector3.up;

    public void SetPoints()
    {
        listPoints = new List<Transform>();
        listPoints.AddRange(GetComponentsInChildren<Transform>());

        // GetComponentsInChildren includes the root's own transform, so it is dropped to keep only
        // the children as points.
        if (listPoints.Contains(transform))
            listPoints.Remove(transform);


        listPointsV3 = new List<Vector3>();
         
        for (int i = 0; i < listPoints.Count; i++)
        {

            if (fixPositionOnTerrain) 
                listPoints[i].position = MoveToTerrain(listPoints[i].position);

            listPointsV3.Add(MoveToTerrain(listPoints[i].position));
        }
    }


    Vector3 MoveToTerrain(Vector3 _pos)
    {
        // Without a terrain the height is left unchanged; e.g. a sampled height of 10 on a terrain
        // at y 5 with offset 2 gives y 17.
        _pos.y =  terrain? terrain.SampleHeight(_pos) + terrain.transform.position.y + offsetTerrain : _pos.y;
        return _pos;
    }



    void Awake()
    {
        if (terrain == null) terrain = Terrain.activeTerrain;

        SetPoints();
    }

}
