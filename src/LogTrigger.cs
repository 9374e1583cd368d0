/*
 * While a collider tagged Cargo is inside this trigger, it is parented to this object so it moves
 * along with it. On exit it is moved under the player's parent transform from GameManager.
 */
using UnityEngine;

public class LogTrigger : MonoBehaviour {

    private void OnTriggerEnter(Collider other) { 
        if (other.tag == "Cargo") {
            other.transform.parent = transform;
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.tag == "Cargo") {
            other.transform.parent = GameManager.instance.playerTransform.parent;
        }
    }
}
