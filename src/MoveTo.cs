/*
 * Holds a movedObject reference and a serializable list of transform-and-offset entries that can
 * be edited in the inspector. No logic runs here.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveTo : MonoBehaviour {

	public Transform movedObject;
	public List<MoveToItem> list = new List<MoveToItem>();
	
	[System.Serializable]
	public struct MoveToItem
	{
		public Transform transform;
		public Vector3 offset;
	}
}
