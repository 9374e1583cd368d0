/*
 * Drives a tow crane from three on-screen scrollbars: one tilts the crane unit, one slides the
 * hand unit along its local z axis, and one scales the rope and shifts the two rope joints to
 * match. Each physics step it applies whichever scrollbars are pressed, moves the two crooks to
 * the rope ends or to the towed car's hook, and starts or stops the hydraulic sound. Start must
 * run before FixedUpdate, since it caches the joints, the rope mesh height, default values and the
 * player's car controller, and subscribes to the tow controller's couple events.
 */
using UnityEngine;

public class Manipulator : MonoBehaviour
{
    public float sensitivity;
    public float handSensitivity;

    [Header("UI Units")]
    public ManipulatorScrollbar craneScollbar;
    public ManipulatorScrollbar handScrollbar;
    public ManipulatorScrollbar ropeScrollbar;
    
    [Header("Transforms")]
    public Transform craneUnit;
    public Transform handUnit;
    public Transform ropeUnit;
    public Transform leftCrook;
    public Transform rightCrook;
    public Transform leftRope;
    public Transform rightRope;

    private float unit3rotY;
    private float unit3rotX;
    private float craneDefaultVal;
    private float handDefaultVal;
    private float unit2def;
    private float unit4tdef;
    private float unit4bdef;
    private float rotTransformY;
    private Joint leftRopeConfigurableJoint;
    private Joint rightRopeConfigurableJoint;
    private MeshRenderer leftRopeMeshRenderer;
    /// <summary>
    /// Rope mesh height in world units after the last stretch step; each step shifts the joint
    /// anchors by one eighth of the change since then.
    /// </summary>
    private float meshSize;
    private RCCCarControllerV2 rcc;
    private TowController towController;
    /// <summary>
    /// Kept in step with the tow controller through the couple and decouple handlers attached in
    /// Start.
    /// </summary>
    private bool carCoupled;

    /// <summary>
    /// Cleared at the start of each FixedUpdate and set by any helper that moved something this
    /// step; it decides whether the hydraulic sound plays.
    /// </summary>
    bool playSound;

    /// <summary>
    /// Maps the angle and both limits into the -180 to 180 range before clamping, so limits that
    /// wrap past zero still compare correctly; e.g. angle 350, min -15, max 0 becomes -10, which
    /// lies within range.
    /// </summary>
    float ClampAngle(float angle, float min, float max)
    {
        angle = NormalizeAngle(angle);
        if (angle > 180) angle = angle - 360;
        else if (angle < -180) angle = angle + 360;

        min = NormalizeAngle(min);
        if (min > 180) min = min - 360;
        else if (min < -180) min = min + 360;

        max = NormalizeAngle(max);
        if (max > 180) max = max - 360;
        else if (max < -180) max = max + 360;

        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// Wraps into 0 to 360 by repeated steps; exactly 360 stays 360 because only values above it
    /// are reduced.
    /// </summary>
    protected float NormalizeAngle(float angle)
    {
        while (angle > 360) angle -= 360;
        while (angle < 0) angle += 360;
        return angle;
    }

    void Start()
    {
        towController = this.GetComponent<TowController>();

        towController.CarCoupled += (s) => { carCoupled = true; };
        towController.CarDecoupled += () => { carCoupled = false; };

        leftRopeMeshRenderer = leftRope.GetComponent<MeshRenderer>();
        // The rope's starting height comes from the renderer's world-space bounds and is the
        // baseline for the anchor shifts in StretchRope.
        meshSize = leftRopeMeshRenderer.bounds.size.y;
        leftRopeConfigurableJoint = leftRope.GetComponent<Joint>();
        rightRopeConfigurableJoint = rightRope.GetComponent<Joint>();

        // The crane's starting tilt is the upper limit of its travel; FixedUpdate lets it tilt
        // down to 15 degrees below that.
        craneDefaultVal = craneUnit.localEulerAngles.x;
        handDefaultVal = handUnit.transform.localPosition.z;
        

        // Requires the game manager and its player transform to exist by the time Start runs.
        rcc = GameManager.instance.playerTransform.gameObject.GetComponent<RCCCarControllerV2>();
    }

    void FixedUpdate()
    {
        playSound = false;

        if (craneScollbar.pressed) 
        {
            RotateTransform(craneDefaultVal - 15, craneDefaultVal, craneUnit, craneScollbar);
            StretchRope(0.5f);
        } 
        if (handScrollbar.pressed) 
        {
            MoveAlongAxis(0f, 1.3f, handUnit, handScrollbar);
            StretchRope(0.5f);
        }
        if (ropeScrollbar.pressed) 
        {
            // Below 0.5 lengthens the rope and above 0.5 shortens it.
            StretchRope(ropeScrollbar.value);
            playSound = true;
        }

        // Without a towed car the crooks follow the first child of each rope; with one, both
        // crooks sit on the car's single hook point.
        if (towController.car == null)
        {
            leftCrook.position = leftRope.transform.GetChild(0).transform.position;
            rightCrook.position = rightRope.transform.GetChild(0).transform.position;
        }
        else
        {
            leftCrook.position = towController.car.hookPos.position;
            rightCrook.position = towController.car.hookPos.position;
        }
        // With no scrollbar pressed and the car's tow flag on, the sound is left as it is this
        // step.
        if (!craneScollbar.pressed && !handScrollbar.pressed && !ropeScrollbar.pressed && rcc.towOn)
        {
            return;
        }

        // Plays the hydraulic sound only if some control moved something this step and the tow GUI
        // is showing; otherwise the clip is stopped, looking the AudioManager up in the scene when
        // its static instance is not set.
        if (playSound && GameManager.instance.towGUI.activeSelf) 
        { 
            AudioManager.instance.PlaySound("hydraulic");
        }
        else if(AudioManager.instance != null) 
        {
            AudioManager.instance.StopSoundClip();
        }
        else
        {
            FindObjectOfType<AudioManager>().StopSoundClip();
        }
    }

    void StretchRope(float input)
    {
        // Keeps the rope's y scale roughly between 1 and 16: past either end, input that pushes
        // further is forced to the neutral 0.5, so only movement back into range goes through.
        if ((ropeUnit.transform.localScale.y > 16f && input < 0.5f) || (ropeUnit.transform.localScale.y < 1f && input > 0.5f)) input = 0.5f; 
        if (input < 0.5f)
        {
            // Scale grows by sensitivity units per second; with sensitivity 2 and a 0.02 s step, y
            // rises by 0.04.
            ropeUnit.localScale = new Vector3(ropeUnit.localScale.x, ropeUnit.localScale.y + sensitivity * Time.deltaTime, ropeUnit.localScale.z);
            // Both anchors shift on y by one eighth of meshSize minus the current left mesh
            // height, e.g. 4 minus 4.4 gives -0.05; the right joint also uses the left mesh's
            // height.
            leftRopeConfigurableJoint.connectedAnchor = new Vector3(leftRopeConfigurableJoint.connectedAnchor.x, leftRopeConfigurableJoint.connectedAnchor.y + (meshSize - leftRopeMeshRenderer.bounds.size.y) / 8f, leftRopeConfigurableJoint.connectedAnchor.z);
            rightRopeConfigurableJoint.connectedAnchor = new Vector3(rightRopeConfigurableJoint.connectedAnchor.x, rightRopeConfigurableJoint.connectedAnchor.y + (meshSize - leftRopeMeshRenderer.bounds.size.y) / 8f, rightRopeConfigurableJoint.connectedAnchor.z);

            // The new height becomes the baseline for the next step's shift.
            meshSize = leftRopeMeshRenderer.bounds.size.y;
        }
        if (input > 0.5f)
        {
            ropeUnit.localScale = new Vector3(ropeUnit.localScale.x, ropeUnit.localScale.y - sensitivity * Time.deltaTime, ropeUnit.localScale.z);
            leftRopeConfigurableJoint.connectedAnchor = new Vector3(leftRopeConfigurableJoint.connectedAnchor.x, leftRopeConfigurableJoint.connectedAnchor.y + (meshSize - leftRopeMeshRenderer.bounds.size.y) / 8f, leftRopeConfigurableJoint.connectedAnchor.z);
            rightRopeConfigurableJoint.connectedAnchor = new Vector3(rightRopeConfigurableJoint.connectedAnchor.x, rightRopeConfigurableJoint.connectedAnchor.y + (meshSize - leftRopeMeshRenderer.bounds.size.y) / 8f, rightRopeConfigurableJoint.connectedAnchor.z);

            meshSize = leftRopeMeshRenderer.bounds.size.y;
        }
    }

    /// <summary>
    /// The parameters shadow the fields of the same name. The step is Lerp from minValue to
    /// maxValue by sensitivity times delta time times handSensitivity; Lerp clamps that factor at
    /// 1, so with min 0 and max 1.3 a factor of 0.1 gives 0.13 per step.
    /// </summary>
    void MoveAlongAxis(float minValue, float maxValue, Transform handUnit, ManipulatorScrollbar handScrollbar)
    {
        float value = 0f;
        if (handScrollbar.value != 0.5f)
            value =Mathf.Lerp(minValue, maxValue, sensitivity * Time.deltaTime * handSensitivity);
        Debug.Log(value);
        // The limits are checked before the move, so z can end up as much as one step past 1 or
        // -0.46. A blocked move returns before playSound is set.
        if (handUnit.localPosition.z > 1f && handScrollbar.value < 0.5f) return;
        if (handUnit.localPosition.z < -0.46 && handScrollbar.value > 0.5f) return;
        // Below 0.5 increases z and above 0.5 decreases it; exactly 0.5 leaves value at 0 and
        // moves nothing but still sets playSound.
        if (handScrollbar.value < 0.5f) 
        {
            handUnit.localPosition = new Vector3(handUnit.localPosition.x, handUnit.localPosition.y , handUnit.localPosition.z + value);
            
        }
        else if (handScrollbar.value > 0.5f)
        {    
            handUnit.localPosition = new Vector3(handUnit.localPosition.x, handUnit.localPosition.y , handUnit.localPosition.z - value);
            
        }
        

        playSound = true;
    }


    /// <summary>
    /// Eases the hand unit's x rotation a fraction of the way toward its current angle plus angle
    /// when value is below 0.5, or minus angle otherwise, and sets the sound flag whenever the
    /// result is nonzero.
    /// </summary>
    void RotateManipulator(float unit, int angle, float value)
    {
        float result = 0f;
        if (value < 0.5f)
        {
            result = Mathf.Lerp(handUnit.transform.localEulerAngles.x, handUnit.transform.localEulerAngles.x + angle, Time.deltaTime * sensitivity);
        }
        else
        {
            result = Mathf.Lerp(handUnit.transform.localEulerAngles.x, handUnit.transform.localEulerAngles.x - angle, Time.deltaTime * sensitivity);
        }
        var current = ClampAngle(unit2def, unit2def - angle, unit2def + angle);
        if (result != 0)
        {
            handUnit.localRotation = Quaternion.Euler(result, handUnit.localEulerAngles.y, handUnit.localEulerAngles.z);
            playSound = true;
        }
    }

    /// <summary>
    /// Eases the unit's x Euler angle toward minRot or maxRot depending on which side of 0.5 the
    /// scrollbar sits; invert swaps the sides.
    /// </summary>
    void RotateTransform(float minRot, float maxRot, Transform unit, ManipulatorScrollbar scrollbar, bool invert = false)
    {
        float result = 0f;
        float scrollbarValue = scrollbar.value;
        if (invert) scrollbarValue = 1f - scrollbarValue;
        if (scrollbarValue < 0.5f)
        {
            // localEulerAngles.x reads back in 0 to 360, so an angle above 360 plus minRot counts
            // as the wrapped side and is aimed at 360 plus the limit; e.g. minRot -10 and x 355
            // moving down eases toward 350. The slower 0.4 rate applies when moving down on that
            // side and when moving up on the other.
            if (unit.transform.localEulerAngles.x > 360f + minRot)
            {
                result = Mathf.Lerp(unit.transform.localEulerAngles.x, 360f + minRot, Time.deltaTime * sensitivity * 0.4f);
            }
            else
            {
                result = Mathf.Lerp(unit.transform.localEulerAngles.x, minRot, Time.deltaTime * sensitivity);
            }
        }
        else if (scrollbarValue > 0.5f)
        {
            if (unit.transform.localEulerAngles.x > 360f + minRot)
            {
                result = Mathf.Lerp(unit.transform.localEulerAngles.x, 360f + maxRot, Time.deltaTime * sensitivity);
            }
            else
            {
                result = Mathf.Lerp(unit.transform.localEulerAngles.x, maxRot, Time.deltaTime * sensitivity * 0.4f);
            }
        }
        // A result of 0 counts as no movement, which includes a scrollbar at exactly 0.5.
        // Otherwise each step is capped at 0.12 degrees either way; e.g. from 20, a Lerp result of
        // 20.5 is cut to 20.12.
        if (result != 0)
        {   
            if (result - unit.localEulerAngles.x > 0.12f)
            {
                result = unit.localEulerAngles.x + 0.12f;
            }
            if (result - unit.localEulerAngles.x < -0.12f)
            {
                result = unit.localEulerAngles.x - 0.12f;
            }
            // Only x is rewritten; y and z are read back from the current Euler angles.
            unit.localRotation = Quaternion.Euler(result, unit.localEulerAngles.y, unit.localEulerAngles.z);
            playSound = true;
        }
    }
}
