/*
 * Turns this object each frame to face away from target about the vertical axis, and does nothing
 * while target is unset.
 */
using UnityEngine;

public class TargetArrow : MonoBehaviour {

	public Transform target; 

	// Update is called once per frame
	void Update () {

        if (target == null)
        {
            return;
        }

		Quaternion rot = Quaternion.LookRotation(transform.position - target.position, Vector3.down);

		// Zeroing the quaternion's x and z keeps only y and w, so only a turn about y is left.
		rot.x = 0f;
		rot.z = 0f;

		transform.rotation = rot;

	}
}
