/*
 * At Start, places one log instance and one rope-zone instance under each child of this object
 * except the last, both at the child's position and rotated -90° about X.
 */
using UnityEngine;

public class TreesKostil : MonoBehaviour
{
    public Transform treesContainer;
    public GameObject log;
    public GameObject treeRopeZone;

	void Start ()
	{
	    // The bound childCount - 1 skips the final child. The new instances are parented to the
	    // children, not to this object, so the count stays the same in both loops.
	    for (int i = 0; i < gameObject.transform.childCount - 1; i++)
	    {
	        GameObject empty =  gameObject.transform.GetChild(i).gameObject;
            GameObject staticLog = Instantiate(log, empty.transform.position, Quaternion.Euler(-90, 0, 0));
	        staticLog.transform.SetParent(empty.transform);
	    }

        for (int i = 0; i < gameObject.transform.childCount - 1; i++)
        {
            GameObject empty = gameObject.transform.GetChild(i).gameObject;
            GameObject ropeTrigger = Instantiate(treeRopeZone, empty.transform.position, Quaternion.Euler(-90, 0, 0));
            ropeTrigger.transform.SetParent(empty.transform);
        }
	}
}
