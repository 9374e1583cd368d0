/*
 * Damps sudden velocity jumps of a Rigidbody. Every other physics step it compares the velocity
 * with the value stored one step before and, when they differ by more than RangeLimitChange,
 * replaces it with the old velocity scaled down.
 */
using UnityEngine;
using System.Collections;

public class kostilBody : MonoBehaviour {

	public Rigidbody SelfRigidbody;


	public Vector3 curentVelosVector3 = new Vector3 ();
	public Vector3 oldVelosVector3 = new Vector3 ();

	public float RangeLimitChange = 0.5f;

	public float downChange = 0.9f;

	void OnEnable () {
		// The coroutine loops forever, so OnDisable has to stop it.
		StartCoroutine (DampVelocity ());
	}

	void OnDisable () {
		StopAllCoroutines ();
	}

	IEnumerator DampVelocity() {
		while (true) {
			curentVelosVector3 = SelfRigidbody.velocity;
			yield return new WaitForFixedUpdate ();
			var distanceDelta = Vector3.Distance (oldVelosVector3, curentVelosVector3);
			// A jump between the limit and twice the limit scales the old velocity by downChange
			// once, larger jumps by its square; with 0.5 and 0.9, a change of 0.8 gives 0.9 × old
			// and 1.5 gives 0.81 × old.
			if (distanceDelta > RangeLimitChange) {
                    if (distanceDelta < RangeLimitChange * 2)
                    {
                        SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange, oldVelosVector3.y * downChange, oldVelosVector3.z * downChange);
                    }
                    else
                    {
                        SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange* downChange, oldVelosVector3.y * downChange* downChange, oldVelosVector3.z * downChange* downChange);
                    }
                }
        // Stored after any replacement, so the next comparison starts from the damped velocity.
        oldVelosVector3 = SelfRigidbody.velocity; 
	     yield return new WaitForFixedUpdate ();
		}
	}
}
