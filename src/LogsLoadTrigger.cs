/*
 * Counts logs in a cart trigger. Each distinct Tree or Cargo object that enters plays a quiet fall
 * sound and adds one LogInCart item to the task controller, and a Tree that leaves takes one away.
 */
using System.Collections.Generic;
using UnityEngine;

public class LogsLoadTrigger : MonoBehaviour {

	public AudioClip fallSound;

    private List<GameObject> logsInCart;
	private AudioSource source;

	// Use this for initialization
	void Start () {
		source = gameObject.AddComponent<AudioSource>();
		logsInCart = new List<GameObject>();
    }

	private void OnTriggerEnter(Collider other){
		if(other.tag == "Tree" || other.tag == "Cargo"){
			// The list stops one object from being counted twice, for example when it has several
			// colliders or enters again while still listed.
			if(!logsInCart.Contains(other.gameObject)){
				source.PlayOneShot(fallSound, 0.1f);
                    logsInCart.Add(other.gameObject);
					GameManager.instance.taskController.IncrementItem(ItemType.LogInCart, 1);
			}
		}
    }

	private void OnTriggerExit(Collider other){
		// Only Tree objects are removed on exit, so Cargo stays listed and counted after it
		// leaves.
		if(other.tag == "Tree" ){
			if(logsInCart.Contains(other.gameObject)){
					logsInCart.Remove(other.gameObject);
					GameManager.instance.taskController.IncrementItem(ItemType.LogInCart, -1);
			}
        }
    }

	void OnDisable(){
		
	}
}
