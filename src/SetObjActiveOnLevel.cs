/*
 * On start, reads the saved mission level and uses it as an index into both arrays. It turns on
 * one object and turns off a group of objects.
 */
using UnityEngine;

public class SetObjActiveOnLevel : MonoBehaviour {
    public GameObject[] setActiveObj;
    public InactiveObjects[] setInactiveObj;


    void Start()
    {        
        // Each array needs at least missionLevel + 1 entries, or this index throws.
        if (setActiveObj[PlayerData.missionLevel] != null)
        {
            setActiveObj[PlayerData.missionLevel].SetActive(true);
        }

        if(setInactiveObj[PlayerData.missionLevel] != null)
        {
            foreach (GameObject go in setInactiveObj[PlayerData.missionLevel].objects)
            {
                go.SetActive(false);
            }
        }
    }

    [System.Serializable]
    public class InactiveObjects
    {
        public GameObject[] objects;
    }
}
