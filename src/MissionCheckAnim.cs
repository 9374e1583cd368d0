/*
 * Caches this object's renderer material in mat at Start; Update does nothing.
 */
using UnityEngine;

public class MissionCheckAnim : MonoBehaviour {
	public Material mat;
	void Start () {
		mat = GetComponent <Renderer>().material;
	}
	
	void Update () {
	
	}
}
