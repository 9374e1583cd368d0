/*
 * Hides this object's mesh once a collider whose name contains "hand" enters its trigger.
 */
using UnityEngine;

public class HighlightTree : MonoBehaviour {

	MeshRenderer mesh;

	// Use this for initialization
 void OnEnable ()
    {
        mesh = gameObject.GetComponent<MeshRenderer>();

    }

    void Start ()
    {
		
	}
	
	void OnTriggerEnter(Collider other)
    {
		if(other.name.Contains("hand"))
        {
            mesh.enabled = false;
		}

	}
}
