using UnityEngine;
using UnityEngine.UI;
using Assets.Source.Routine;

/// <summary>
/// Start and Update are empty, so the component has no behaviour.
/// </summary>
public class LocationName : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

    }
}
