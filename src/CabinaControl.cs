/*
 * Hide and Show toggle this object's active state, only while RCCCamManager's cameraChangeCount
 * equals 4.
 */
using UnityEngine;

public class CabinaControl : MonoBehaviour {
	public void Hide()
	{
		if(RCCCamManager.Instance.cameraChangeCount == 4)
		{
			gameObject.SetActive(false);
		}
	}
	
	public void Show()
	{
		if(RCCCamManager.Instance.cameraChangeCount == 4)
		{
			gameObject.SetActive(true);
		}
	}
}
