/*
 * Drives a multi-joint arm from two joysticks and three slider controls, and plays a hydraulic
 * sound only in frames where something moved. The base turns about y, and the head turns about y
 * while its world tilt stays fixed. The sliders pitch unit1, unit2 and the two unit4 parts between
 * limits measured from angles saved by CacheDefaults. The Release methods snap to fixed poses and
 * then save the angles again. Nothing moves while timeScale is below 0.05.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class LoggingTruckManipulator : MonoBehaviour {

    /// <summary>
    /// Multiplies Time.deltaTime to give the Lerp fraction in RotateTransform, so higher values
    /// move the slider joints faster.
    /// </summary>
    public float sensitivity;

    public AudioSource hydSound;

	[Header("UI Units")]
	public Joystick rotateJoystick;
    public LoggingTruckManipulatorScrollbar unit1Scroll;
	public LoggingTruckManipulatorScrollbar unit2Scroll;
	public LoggingTruckManipulatorScrollbar unit3Scroll;
	public LoggingTruckManipulatorScrollbar unit4Scroll;

	[Header("Transforms")]
	public Transform rotTransform;
	public Transform unit1;
	public Transform unit2;
	public Transform unit3;
	public Transform unit4_top;
	public Transform unit4_bottom;

	/// <summary>
	/// World-space x and z angles of unit3 that Update puts back every frame.
	/// </summary>
	private float unit3rotX;
	private float unit3rotZ;

	/// <summary>
	/// Top of unit1's range; its bottom is 69.7 lower. A starting x of 0 gives a range of -39.7 to
	/// 30.
	/// </summary>
	private float unit1def;
	private float unit2def;

	private float unit4tdef;
	private float unit4bdef;

	private bool playSound;

    void Start()
    {
        CacheDefaults();
    }

	/// <summary>
	/// Must run before Update uses the limits. The Release methods call it after posing, so the
	/// limits follow the new pose.
	/// </summary>
	void CacheDefaults(){
		unit3rotZ = unit3.eulerAngles.z;
		unit3rotX = unit3.eulerAngles.x;

		unit1def = unit1.localEulerAngles.x + 30f;
		unit2def = unit2.localEulerAngles.x;

		unit4tdef = unit4_top.localEulerAngles.x;
		unit4bdef = unit4_bottom.localEulerAngles.x;
	}

	/// <summary>
	/// localEulerAngles reads back in 0..360, so after this pose unit4bdef becomes 326 and not -34,
	/// and the bottom's range is 326 to 356.
	/// </summary>
	public void ReleaseAll(){
		rotTransform.localRotation = Quaternion.identity;
        unit1.localEulerAngles = Vector3.zero;
        unit2.localEulerAngles = Vector3.zero;
        unit3.localEulerAngles = Vector3.zero;
        unit4_top.localEulerAngles = new Vector3(30f, 0.0f, 0.0f);
        unit4_bottom.localEulerAngles = new Vector3(-34f, 0.0f, 0.0f);
        CacheDefaults();
    }

    /// <summary>
    /// Same as ReleaseAll except that unit3 is tilted 20.9° and unit4_bottom is at -4°.
    /// </summary>
    public void ReleaseUp()
    {
        rotTransform.localRotation = Quaternion.identity;
        unit1.localEulerAngles = Vector3.zero;
        unit2.localEulerAngles = Vector3.zero;
        unit3.localEulerAngles = new Vector3(20.9f, 0.0f, 0.0f);
        unit4_top.localEulerAngles = new Vector3(30f, 0.0f, 0.0f);
        unit4_bottom.localEulerAngles = new Vector3(-4f, 0.0f, 0.0f);
        CacheDefaults();
    }



	/// <summary>
	/// The five coroutines run side by side. unit3 is left out, and no angles are cached again
	/// afterwards.
	/// </summary>
	public void ReleaseSmoothAll(){

		StartCoroutine(ReleaseSmooth(unit4_top));
		StartCoroutine(ReleaseSmooth(unit4_bottom));
		StartCoroutine(ReleaseSmooth(unit2));
		StartCoroutine(ReleaseSmooth(unit1));
		StartCoroutine(ReleaseSmooth(rotTransform));

	}

	/// <summary>
	/// Every 0.02 s, y moves the fraction deltaTime of the way to 0; y 40 with deltaTime 0.02
	/// becomes 39.2. Each step also sets local x and z to 0. The loop ends once the read-back y is
	/// within 1.
	/// </summary>
	IEnumerator ReleaseSmooth(Transform unit){

		float rotY = 0f;

		while(Mathf.Abs(unit.localEulerAngles.y) > 1f){
			yield return new WaitForSeconds(0.02f);
			rotY = Mathf.Lerp(unit.localEulerAngles.y, 0f, Time.deltaTime);
			unit.localRotation = Quaternion.Euler(0f, rotY, 0f);
		}

	}

	void Update () {

        // While paused, input is ignored and the sound is left as it is.
        if (Time.timeScale < 0.05f)
        {
            return;
        }

		// Cleared each frame, so the sound plays only while some part moves in this frame.
		playSound = false;

		float horValue = CrossPlatformInputManager.GetAxis("RotationStickHor3");
        float verValue = CrossPlatformInputManager.GetAxis("RotationStickVer3");
		float rotY = 0f;

		if(horValue > 0f){
			// Lerp(y, y+30, dt) equals y + 30·dt, about 30° per second; y 10 with dt 0.02 gives
			// 10.6.
			rotY = Mathf.Lerp(rotTransform.transform.localEulerAngles.y, rotTransform.transform.localEulerAngles.y + 30, Time.deltaTime);
		}
		if(horValue < 0f){
			rotY = Mathf.Lerp(rotTransform.transform.localEulerAngles.y, rotTransform.transform.localEulerAngles.y - 30, Time.deltaTime);
		}

		if(rotY != 0f){
			rotTransform.localRotation = Quaternion.Euler(0f, rotY, 0f);
			playSound = true;
		}

		// The second stick turns unit3 about y in the same way and keeps its current local x.
		horValue = CrossPlatformInputManager.GetAxis("RotationHandHor3");
		verValue = CrossPlatformInputManager.GetAxis("RotationHandVer3");

		rotY = 0f;

		if(horValue > 0f){
			rotY = Mathf.Lerp(unit3.transform.localEulerAngles.y, unit3.transform.localEulerAngles.y + 30, Time.deltaTime);
		}
		if(horValue < 0f){
			rotY = Mathf.Lerp(unit3.transform.localEulerAngles.y, unit3.transform.localEulerAngles.y - 30, Time.deltaTime);
		}

		if(rotY != 0f){
			unit3.localRotation = Quaternion.Euler(unit3.transform.localEulerAngles.x, rotY, 0f);
			playSound = true;
		}


		// Pins unit3's world tilt to its cached x and z, so it stays level as the joints above it
		// pitch.
		if(unit3.eulerAngles.x != unit3rotX){
			unit3.eulerAngles = new Vector3(unit3rotX, unit3.eulerAngles.y, unit3.eulerAngles.z);
		}


		if(unit3.eulerAngles.z != unit3rotZ){
			unit3.eulerAngles = new Vector3(unit3.eulerAngles.x, unit3.eulerAngles.y, unit3rotZ);
		}



		if(unit1Scroll.pressed){
			RotateTransform(unit1def - 69.7f, unit1def, unit1, unit1Scroll);
		}

		if(unit2Scroll.pressed){
            // Below 90° of local y, unit2 uses fixed limits of -60 to 123.5. Otherwise it uses an
            // inverted slider over unit2def to unit2def+183.5.
            if (Mathf.Abs(unit2.localEulerAngles.y) < 90f)
            {
                RotateTransform(-60.0f, 123.5f, unit2, unit2Scroll);
            }
            else
            {
                RotateTransform(unit2def, unit2def + 183.5f, unit2, unit2Scroll,  true);
            }

		}


		if(unit4Scroll.pressed){
            // One slider moves both parts. invert sends the bottom part the opposite way from the
            // top.
            RotateTransform(unit4tdef - 30f, unit4tdef, unit4_top, unit4Scroll);
            RotateTransform(unit4bdef, unit4bdef + 30f, unit4_bottom, unit4Scroll, true);
		}

        
		if(playSound == true){
			// Starts the clip only if it is not already playing, and stops it on any frame with no
			// motion.
			if(!hydSound.isPlaying){
				hydSound.Play();
			}
		}else{
			hydSound.Stop();
        }

    }

	/// <summary>
	/// A slider below 0.5 eases x toward minRot, and above 0.5 toward maxRot; exactly 0.5 leaves
	/// result 0, so nothing moves. x reads in 0..360, so once it is above 360+minRot both targets
	/// get 360 added to stay on the same side of the wrap. For example, x 350 with minRot -39.7
	/// eases toward 320.3.
	/// </summary>
	void RotateTransform(float minRot, float maxRot, Transform unit, LoggingTruckManipulatorScrollbar scrollbar, bool invert = false){

		float result = 0f;
		float scrollbarValue = scrollbar.value;
		if(invert == true){
			// Mirrors the slider, so 0.8 acts as 0.2.
			scrollbarValue = 1f - scrollbarValue;
		}

		if(scrollbarValue < 0.5f){
			if(unit.transform.localEulerAngles.x > 360f + minRot){
				result = Mathf.Lerp(unit.transform.localEulerAngles.x, 360f + minRot, Time.deltaTime * sensitivity);
			}else{
				result = Mathf.Lerp(unit.transform.localEulerAngles.x, minRot, Time.deltaTime * sensitivity);
			}
		}else{
			if(scrollbarValue > 0.5f){
				if(unit.transform.localEulerAngles.x > 360f + minRot){
					result = Mathf.Lerp(unit.transform.localEulerAngles.x, 360f + maxRot, Time.deltaTime * sensitivity);
				}else{
					result = Mathf.Lerp(unit.transform.localEulerAngles.x, maxRot, Time.deltaTime * sensitivity);
				}
			}
		}

		// result only becomes nonzero when the slider is off center, so only real motion marks the
		// sound.
		if(result != 0){
			unit.localRotation = Quaternion.Euler(result, unit.localEulerAngles.y, unit.localEulerAngles.z);
			playSound = true;
		}

	}

}
