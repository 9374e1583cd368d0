using UnityEngine;

public class LoggingTruckLog : MonoBehaviour {

	private Rigidbody rigid;

	// Use this for initialization
	void Start () {
		rigid = GetComponent<Rigidbody>();
		// A log goes to sleep once its mass-normalized kinetic energy drops below 0.1.
		rigid.sleepThreshold = .1f;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
