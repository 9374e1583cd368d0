using UnityEngine;

/// Use on any child of the terrain to set it on it's surface

public class PointTerrainer : MonoBehaviour {

	/// <summary>
	/// Children are found recursively, so every descendant is dropped, not just direct children.
	/// </summary>
	[ContextMenu ("Put all childes on terrain")]
	public void PutAllChildesOnTerrain ()
	{
		Transform[] children = transform.GetComponentsInChildren <Transform>(); // First item of all children will be this object itself, so the loop starts after it.
		float maxHeight = Terrain.activeTerrain.SampleHeight (transform.position) + 10000;
		
		for (int i = 1; i < children.Length; i++) {
			children [i] = PutPointOnTerrain (children [i]);
		}
	}
		
	[ContextMenu ("Put point on terrain")]
	public void PutPointOnTerrain ()
	{
		RaycastHit hit;
		if (Physics.Raycast (transform.position, Vector3.down, out hit, 9000))
			transform.position = hit.point;
	}

	/// <summary>
	/// Casts straight down up to 9000 units and moves the transform to the first hit; with no hit it
	/// stays put.
	/// </summary>
	public Transform PutPointOnTerrain (Transform tr)
	{
		RaycastHit hit;
		if (Physics.Raycast (tr.position, Vector3.down, out hit, 9000))
			tr.position = hit.point;
		return tr;
	}

}
