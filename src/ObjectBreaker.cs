/*
 * When a collider tagged Tree enters this trigger, the tree takes its sibling branches as children
 * and gains a Rigidbody of mass 2000 so it falls as one piece. It then clicks the close button and
 * plays the break sound. Five seconds later it removes the Rigidbody and collider.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof (Collider))]
public class ObjectBreaker : MonoBehaviour {

	private const string COLLIDERTAG = "Tree";

	public Button winchButtonClose;

	void OnTriggerEnter (Collider other) {
		if (other.tag == COLLIDERTAG) {
			Rigidbody rb = other.gameObject.GetComponent<Rigidbody>();
			// A tree that already has a Rigidbody has been broken before, so the hit is ignored.
			if(rb != null)
			{
				return;
			}
			other.gameObject.GetComponent<Collider>().enabled = true;

			//Agregar las ramas como hijos dependientes del tronco primario
			int mainBranchIndex = other.gameObject.transform.GetSiblingIndex();
			// Counting down keeps the remaining lower indices valid as children leave the parent.
			for(int i=other.gameObject.transform.parent.GetChildCount() - 1; i>=0; i--)
			{
				if (mainBranchIndex != i) {
					Transform child = other.gameObject.transform.parent.GetChild (i);
					child.SetParent(other.gameObject.transform);
				}
			}
			rb = other.gameObject.AddComponent<Rigidbody>();
			rb.mass = 2000;

			winchButtonClose.onClick.Invoke();

			GameManager.instance.treeBreak.Play();

			StartCoroutine (DestroyDelayed(rb, other.gameObject.GetComponent<Collider>()));
		}
	}

	IEnumerator DestroyDelayed(Rigidbody rb, Collider col)
	{
		yield return new WaitForSeconds (5);
		Destroy(rb);
		Destroy(col);
	}

	void OnTriggerExit (Collider other) {
	}
	
}
