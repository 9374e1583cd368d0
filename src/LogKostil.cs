/*
 * Gives the listed log objects physics only while the evacuation component on the same object
 * reports the car attached on the platform. After more than three seconds in that state it adds a
 * Rigidbody to each log. Once the state becomes Decoupled, it removes those Rigidbodies and resets
 * the timer.
 */
using UnityEngine;

public class LogKostil : MonoBehaviour
{
    private CarEvacuation ce;
    public GameObject[] logGameobjects;
    private bool logsWithRigidbody;
    private float timerForRBEnabling;

    // Start is called before the first frame update
    void Start()
    {
        logsWithRigidbody = false;
        ce = GetComponent<CarEvacuation>();
        timerForRBEnabling = 0f;
    }

    private void FixedUpdate()
    {
        // The timer keeps counting while attached, but the flag makes the Rigidbodies get added
        // just once per attachment.
        if (ce && ce.State == EvacuationState.AttachedToCarOnPlatform)
        {
            timerForRBEnabling += Time.fixedDeltaTime;
            if (!logsWithRigidbody && timerForRBEnabling > 3f)
            {
                logsWithRigidbody = true;
                foreach (var go in logGameobjects)
                {
                    var logRb = go.AddComponent<Rigidbody>();
                    logRb.mass = 300f;
                    logRb.drag = 1.76f;
                    logRb.angularDrag = 0.05f;
                    logRb.useGravity = true;
                    logRb.isKinematic = false;
                    logRb.interpolation = RigidbodyInterpolation.Interpolate;
                    logRb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
                }
            }
        }
        else if (ce && ce.State == EvacuationState.Decoupled)
        {
            // Any other state leaves both the timer and any added Rigidbodies as they are.
            timerForRBEnabling = 0f;
            if (logsWithRigidbody)
            {
                foreach (var go in logGameobjects)
                {
                    Destroy(go.GetComponent<Rigidbody>());
                }
                logsWithRigidbody = false;
            }
        }
    }

}
