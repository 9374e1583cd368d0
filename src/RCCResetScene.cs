/*
 * Reloads the currently loaded scene whenever the R key is released.
 */
using UnityEngine;

public class RCCResetScene : MonoBehaviour {
	
	void Update () {
	
		if(Input.GetKeyUp(KeyCode.R))
			Application.LoadLevel(Application.loadedLevel);
	
	}
}
