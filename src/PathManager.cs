/*
 * Collects every PathRoot under this object into the list and has each one rebuild its point
 * positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathManager : MonoBehaviour
{
    public List<PathRoot> listPaths;
    
    public void SetPaths()
    {
        listPaths = new List<PathRoot>();
        listPaths.AddRange(GetComponentsInChildren<PathRoot>());
        for (int i = 0; i < listPaths.Count; i++)
        {
            listPaths[i].SetPoints();
        }
    }
    
   
}
