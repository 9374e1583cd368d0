/*
 * Turns a UI Scrollbar into a spring-back control for LoggingTruckManipulator. value follows the
 * bar only while a pointer holds it. Enable, disable and pointer release put the bar back at the
 * centre, 0.5, which RotateTransform treats as no motion.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LoggingTruckManipulatorScrollbar :MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

	public bool pressed;
	public float value = 0.5f;

	private void Awake(){
        GetComponent<Scrollbar>().value = 0.5f;
		value = 0.5f;
		pressed = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(pressed == true){
			// The bar is read only while pressed, so value keeps its last reading after release.
			// The manipulator ignores it then because pressed is false.
			value = GetComponent<Scrollbar>().value;
		}
	}

	public void OnPointerDown(PointerEventData eventData){
		pressed = true;
	}

	public void OnPointerUp(PointerEventData eventData){
        pressed = false;
        this.GetComponent<Scrollbar>().value = 0.5f;
    }

	private void OnEnable(){
        GetComponent<Scrollbar>().value = 0.5f;
        value = 0.5f;
        pressed = false;
    }

	private void OnDisable(){
        GetComponent<Scrollbar>().value = 0.5f;
        value = 0.5f;
        pressed = false;
    }
}
