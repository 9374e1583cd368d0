/*
 * One second after it is enabled, StartKostil chooses one of two paths. Any object that is neither
 * the player car nor carries an RCCTruckTrailer is frozen and stripped of its controller,
 * modifications, manipulators, rope, joints and rigidbodies, leaving a static body. The player car
 * and trailers instead run DampVelocity, which on each pass limits sudden velocity jumps, caps yaw
 * spin, eases velocity on isBot objects while CarEvacuation reports a block, and freezes a
 * trailer's rotation while its towing car has stopped.
 */
using UnityEngine;
using System.Collections;
using Deformers;
public class KostilBody : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before enabling, because OnEnable reads its velocity; the strip path sets
    /// it to null.
    /// </summary>
    public Rigidbody SelfRigidbody;
    public bool isTrailer = false;
    /// <summary>
    /// Body of the towing vehicle; read only when isTrailer is set.
    /// </summary>
    public Rigidbody carRigidbody;
    /// <summary>
    /// Baseline for easing on isBot objects; starts as the velocity at enable time and is updated
    /// after each eased pass.
    /// </summary>
    private Vector3 currentVel;
    public Vector3 curentVelosVector3 = new Vector3();
    public Vector3 oldVelosVector3 = new Vector3();
    private CarEvacuation carEv;
    /// <summary>
    /// Velocity-change magnitude per pass above which damping applies; twice this value selects the
    /// stronger damping.
    /// </summary>
    public float RangeLimitChange = 0.5f;
    public float downChange = 0.9f;
    /// <summary>
    /// Largest yaw (angular y) speed allowed in either direction.
    /// </summary>
    public float angularChange = 0.1f;
    public bool isBot = true;
    private void OnEnable()
    {
        carEv = GetComponent<CarEvacuation>();
        currentVel = SelfRigidbody.velocity;
        // Waits one second so that GameManager.playerTransform is set before the two paths are
        // compared.
        Invoke("StartKostil", 1f);
    }
    private void OnDisable()
    {
        StopAllCoroutines();
    }
    private void StartKostil()
    {
        if (GameManager.instance.playerTransform != this.transform && this.transform.GetComponent<RCCTruckTrailer>() == null)
        {
            //if Bot's car need to destroy then freeze up position
            this.SelfRigidbody.constraints = RigidbodyConstraints.FreezeAll;


			// Switches the controller off before the components it works with are removed.
			this.transform.gameObject.GetComponent<RCCCarControllerV2>().enabled = false;



            if (this.transform.gameObject.GetComponent<TimberTruckKostilBody>())
            {
                DestroyImmediate(this.transform.gameObject.GetComponent<TimberTruckKostilBody>());
            }



            if (this.transform.gameObject.GetComponent<TimberTruckModification>())
            {
                DestroyImmediate(this.transform.gameObject.GetComponent<TimberTruckModification>());
            }



            if (this.transform.gameObject.GetComponent<LoggingTruckModification>())
            {
                DestroyImmediate(this.transform.gameObject.GetComponent<LoggingTruckModification>());
            }



            if (this.transform.gameObject.GetComponent<TimberTruckManipulator>())
            {
                DestroyImmediate(this.transform.gameObject.GetComponent<TimberTruckManipulator>());
            }



            if (this.transform.gameObject.GetComponent<LoggingTruckManipulator>())
            {
                DestroyImmediate(this.transform.gameObject.GetComponent<LoggingTruckManipulator>());
            }



            if (this.transform.gameObject.GetComponentInChildren<Rope>())
            {
                DestroyImmediate(this.transform.gameObject.GetComponentInChildren<Rope>());
            }



            if (this.transform.gameObject.GetComponentInChildren<RCCTruckTrailer>())
            {
                RCCTruckTrailer[] truckTrailers = this.transform.gameObject.GetComponentsInChildren<RCCTruckTrailer>();
                foreach (RCCTruckTrailer item in truckTrailers)
                {
                    item.enabled = false;
                }
            }



            if (this.transform.gameObject.GetComponentInChildren<Deformer>())
            {
                Deformer[] deformers = this.transform.gameObject.GetComponentsInChildren<Deformer>();
                foreach (Deformer item in deformers)
                {
                    item.enabled = false;
                }
            }



            // DestroyImmediate removes the component at once, so the later lookups in this method
            // no longer find it; the joint check further down sees only the joints that remain.
            if (this.transform.gameObject.GetComponentInChildren<ConfigurableJoint>())
            {
                DestroyImmediate(this.transform.gameObject.GetComponentInChildren<ConfigurableJoint>());
            }
            if (this.transform.gameObject.GetComponent<TowTruckModification>())
            {
                DestroyImmediate(this.transform.gameObject.GetComponent<TowTruckModification>());
            }
            if (this.transform.gameObject.GetComponent<Assets.Source.Modifications.Modifications>())
            {
                DestroyImmediate(this.transform.gameObject.GetComponent<Assets.Source.Modifications.Modifications>());
            }
            if (this.transform.gameObject.GetComponent<RCCCarControllerV2>())
            {
                DestroyImmediate(this.transform.gameObject.GetComponent<RCCCarControllerV2>());
            }

            if (this.transform.gameObject.GetComponentInChildren<ConfigurableJoint>())
            {
                ConfigurableJoint[] joints = this.transform.gameObject.GetComponentsInChildren<ConfigurableJoint>();
                foreach (ConfigurableJoint item in joints)
                {
                    DestroyImmediate(item);
                }
                // The joints go first because a joint requires a Rigidbody on its object.
                DestroyImmediate(this.gameObject.GetComponent<Rigidbody>());

            }



            if (this.transform.gameObject.GetComponentInChildren<Rigidbody>())
            {
                Rigidbody[] rigidbodies = this.transform.gameObject.GetComponentsInChildren<Rigidbody>();
                foreach (Rigidbody item in rigidbodies)
                {
                    DestroyImmediate(item);
                }
                DestroyImmediate(this.gameObject.GetComponent<Rigidbody>());
                // Cleared so that nothing keeps a reference to a destroyed body.
                SelfRigidbody = null;
            }
        }
        else
        {
            // Player car or trailer path.
            StartCoroutine(DampVelocity());
        }

    }
    IEnumerator DampVelocity()
    {

        // Runs until SelfRigidbody becomes null or is destroyed.
        while (SelfRigidbody != null)
        {
            //for our car cheack changes
            curentVelosVector3 = SelfRigidbody.velocity;
            yield return new WaitForFixedUpdate();
            // Compares the velocity read before the fixed step with the velocity left at the end
            // of the previous pass.
            float distanceDelta = Vector3.Distance(oldVelosVector3, curentVelosVector3);

            // With the defaults of 0.5 and 0.9: if old is (10,0,0) and new is (10.7,0,0), the
            // change of 0.7 sets the velocity to (9,0,0); a change of 1.5 sets it to (8.1,0,0). On
            // the first pass old is zero, so any start speed above 1 is set to zero.
            if (distanceDelta > RangeLimitChange)
            {
                if (distanceDelta < RangeLimitChange * 2)
                {
                    SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange, oldVelosVector3.y * downChange, oldVelosVector3.z * downChange);
                }
                else
                {
                    SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange * downChange, oldVelosVector3.y * downChange * downChange, oldVelosVector3.z * downChange * downChange);
                }

            }
            oldVelosVector3 = SelfRigidbody.velocity;

            // Clamps yaw spin to ±angularChange, ±0.1 by default, leaving the x and z spin
            // untouched.
            if (SelfRigidbody.angularVelocity.y > angularChange)
            {
                SelfRigidbody.angularVelocity = new Vector3(SelfRigidbody.angularVelocity.x, angularChange, SelfRigidbody.angularVelocity.z);
            }
            if (SelfRigidbody.angularVelocity.y < -angularChange)
            {
                SelfRigidbody.angularVelocity = new Vector3(SelfRigidbody.angularVelocity.x, -angularChange, SelfRigidbody.angularVelocity.z);
            }
            //cheack block
            if (carEv)
            {
                if (carEv.block)
                {
                    if (isBot)
                    {
                        // Each axis whose magnitude differs from the baseline by more than 0.01
                        // moves only 0.5% of the way toward the new value and is clamped to ±1.
                        // Example: baseline 0 and current 4 give 0.02.
                        if (Mathf.Abs(Mathf.Abs(currentVel.x) - Mathf.Abs(SelfRigidbody.velocity.x)) > 0.01f)
                        {
                            float x = Mathf.Lerp(currentVel.x, SelfRigidbody.velocity.x, 0.005f);
                            x = Mathf.Clamp(x, -1, 1);
                            SelfRigidbody.velocity = new Vector3(x, SelfRigidbody.velocity.y, SelfRigidbody.velocity.z);
                        }
                    }
                    if (isBot)
                    {
                        if (Mathf.Abs(Mathf.Abs(currentVel.y) - Mathf.Abs(SelfRigidbody.velocity.y)) > 0.01f)
                        {
                            float y = Mathf.Lerp(currentVel.y, SelfRigidbody.velocity.y, 0.005f);
                            y = Mathf.Clamp(y, -1, 1);
                            SelfRigidbody.velocity = new Vector3(SelfRigidbody.velocity.x, y, SelfRigidbody.velocity.z);
                        }
                    }
                    if (isBot)
                    {
                        if (Mathf.Abs(Mathf.Abs(currentVel.z) - Mathf.Abs(SelfRigidbody.velocity.z)) > 0.01f)
                        {
                            float z = Mathf.Lerp(currentVel.z, SelfRigidbody.velocity.z, 0.005f);
                            z = Mathf.Clamp(z, -1, 1);
                            SelfRigidbody.velocity = new Vector3(SelfRigidbody.velocity.x, SelfRigidbody.velocity.y, z);
                        }
                    }
                    currentVel = SelfRigidbody.velocity;
                }
            }
            // Uses only the towing car's world z speed, rounded to two decimals: 0.004 counts as
            // stopped, 0.006 does not.
            if (isTrailer && carRigidbody != null && System.Math.Round(carRigidbody.velocity.z, 2) == 0.0f)
            {

                SelfRigidbody.angularVelocity = Vector3.zero;
				SelfRigidbody.freezeRotation = true;

            }
            else
            {
                // Rotation is unfrozen on every pass in which the trailer condition fails.
                SelfRigidbody.freezeRotation = false;
                
            }
            // A second wait, so each loop spans two fixed steps.
            yield return new WaitForFixedUpdate();
        }

    }
}
