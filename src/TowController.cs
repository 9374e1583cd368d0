/*
 * Couples a car standing on the tow platform to the truck through a ConfigurableJoint and
 * uncouples it when tow mode or the joint's body goes away. Update decides each frame whether to
 * tear down, offer or perform a coupling, and it keeps the attach button's label in step.
 * ClickedAttach only opens a one-second request window that Update consumes. SetUpJoint shapes the
 * joint per towed vehicle by name. Hard collisions also take time off the mission timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowController : MonoBehaviour
{

    /// <summary>
    /// Default connected anchor, used when the towed body's name matches none of the vehicle cases
    /// in SetUpJoint.
    /// </summary>
    public Vector3 standartOffset;
    public float uralX;
    public float uralY = 4;
    public float uralZ = 9;

    /// <summary>
    /// Connected anchor used for bodies whose name contains FuelTruckKamaz.
    /// </summary>
    readonly Vector3 KAMAZOFFSET = new Vector3(0, 1.5f, 7);

    public GameObject carHand; // прицепная точка эвакуатора

    public Button attachCar;

    public Tow towTipRight; // контроллеры сцепок справа
    public Tow towTipLeft;

    [SerializeField]
    Collider towCollider;

    [SerializeField]
    GameObject towObject;

    [SerializeField]
    Timer timer;

    /// <summary>
    /// Raised with the coupled car's GameObject name once a joint is set up.
    /// </summary>
    public System.Action<string> CarCoupled;
    /// <summary>
    /// Forwarded from the dashboard button's CarDecouple event, which is hooked up in Start.
    /// </summary>
    public System.Action CarDecoupled;

    /// <summary>
    /// The one joint that holds the towed car; Update reads its presence and connectedBody to tell
    /// whether a car is coupled.
    /// </summary>
    ConfigurableJoint joint1;
    ConfigurableJoint joint2;
    RCCCarControllerV2 rcc;
    RCCUIDashboardButton towButton;

    public CarEvacuation car;
    
    /// <summary>
    /// Seconds since the last collision penalty; it starts at 5 so a hit after the first frame can
    /// already count.
    /// </summary>
    float damageTimer;

    /// <summary>
    /// Seconds since the last decouple; coupling needs more than 3, and the start value of 3 lets
    /// it happen after the first frame.
    /// </summary>
    float coolDownTimer;

    Text attachCarText;
    const string ATTACH = "ATTACH";
    const string DETACH = "DETACH";

    /// <summary>
    /// True only for one second after ClickedAttach, so a button press counts as a coupling request
    /// for that long.
    /// </summary>
    bool canAttach;


    void Start()
    {
        damageTimer = 5;
        coolDownTimer = 3;
        attachCarText = attachCar.GetComponentInChildren<Text>();
        towButton = towObject.GetComponent<RCCUIDashboardButton>();
        
        towButton.CarDecouple += () =>
        {
            if (CarDecoupled != null) CarDecoupled();
        };
        rcc = gameObject.GetComponent<RCCCarControllerV2>();
    }

    /// <summary>
    /// CancelInvoke restarts the one-second window on a repeated click, so an older Invoke cannot
    /// close the new window early.
    /// </summary>
    public void ClickedAttach()
    {
        canAttach = true;
        CancelInvoke("CantBeAttached");
        Invoke("CantBeAttached", 1f);
    }

    void CantBeAttached()
    {
        canAttach = false;
    }


    /// <summary>
    /// Both timers advance first so the cooldown and damage checks below see this frame's time.
    /// </summary>
    void Update()
    {
        damageTimer += Time.deltaTime;
        coolDownTimer += Time.deltaTime;

        // Tears down when tow mode is off while a joint exists, when the joint has lost its body,
        // or when tow mode is on but the controller reports no coupling.
        if ((!rcc.towOn && joint1) || (joint1 && joint1.connectedBody == null)
            || (rcc.towOn && !rcc.towCoupled && joint1)) // если прицеп отцепили со стоков (проебали)
        {
            // The car is told it is Decoupled before the reference is dropped.
            if (this.car != null) this.car.ChangeState(EvacuationState.Decoupled);

            this.car = null;
            // Destroying the joint lets the next coupling add a fresh one.
            if (joint1 != null) Destroy(joint1);
            

            // Resetting the cooldown makes a new coupling wait more than 3 s.
            coolDownTimer = 0;
            rcc.towCoupled = false;
        }
        else
        {
            // Both hitch tips must report a car, and the same car, before coupling is offered.
            if (towTipLeft.carToEvacuate && towTipRight.carToEvacuate) // что-то загружено на платформу
            {
                if (joint1 == null || joint1.connectedBody == null) // и сейчас не присоединено к этой платформе
                {
                    if (towTipLeft.carToEvacuate == towTipRight.carToEvacuate)
                    {
                        attachCar.interactable = true;
                        attachCarText.text = ATTACH;
                        // Coupling happens only when the last decouple was over 3 s ago and the
                        // button was pressed within the last second; canAttach is cleared so one
                        // press couples once.
                        if (coolDownTimer > 3 && canAttach) // присоединяем машину
                        {
                            canAttach = false;
                            rcc.towCoupled = true;
                            Debug.Log("сцепить");
                            // A surviving joint is reused; otherwise a new one is added to
                            // carHand.
                            if (joint1 == null) joint1 = carHand.AddComponent<ConfigurableJoint>();
                            SetUpJoint(joint1);
                            car = towTipLeft.carToEvacuate.GetComponent<CarEvacuation>();
                            car.ChangeState(EvacuationState.Coupled);


                            CarCoupled(towTipLeft.carToEvacuate.name);
                        }
                        // Returning keeps the ATTACH label for this frame. On the next frame the
                        // joint has a body, so control falls through to the branch below and shows
                        // DETACH.
                        return;
                    }
                }
            }
            // Reached when no single car sits on both tips or a car is already joined: the button
            // becomes DETACH while coupled and is disabled otherwise.
            if (rcc.towCoupled)
            {
                attachCar.interactable = true;
                attachCarText.text = DETACH;
            }
            else
            {
                attachCar.interactable = false;
                attachCarText.text = ATTACH;
            }
        }
    }





    /// <summary>
    /// Locks linear motion, frees all rotation and puts the connected anchor at standartOffset by
    /// default. The first name match in the chain below then replaces the anchor and limits with
    /// that vehicle's values.
    /// </summary>
    void SetUpJoint(ConfigurableJoint joint)
    {
        Rigidbody attachedBody = towTipLeft.carToEvacuate.GetComponent<Rigidbody>();
        joint.xMotion = ConfigurableJointMotion.Locked;
        joint.yMotion = ConfigurableJointMotion.Locked;
        joint.zMotion = ConfigurableJointMotion.Locked;
        joint.angularXMotion = ConfigurableJointMotion.Free;
        joint.angularYMotion = ConfigurableJointMotion.Free;
        joint.angularZMotion = ConfigurableJointMotion.Free;
        joint.axis = Vector3.right;
        joint.autoConfigureConnectedAnchor = false;
        joint.connectedAnchor = standartOffset;
        joint.secondaryAxis = Vector3.up;

        // Matches a substring of the Rigidbody's GameObject name, so the order of the checks
        // decides the case when a name contains more than one key.
        if (attachedBody.name.Contains("FuelTruckKamaz"))
        {
            joint.connectedAnchor = KAMAZOFFSET;
            joint.yMotion = ConfigurableJointMotion.Limited;
            joint.angularXMotion = ConfigurableJointMotion.Limited;
            joint.angularZMotion = ConfigurableJointMotion.Limited;
            joint.angularYMotion = ConfigurableJointMotion.Limited;
            // Limited Y motion on a spring of 50 with damper 5 lets the towed body bob; pitch is
            // held to ±60°, roll to 5° and yaw to 30°.
            joint.yDrive = new JointDrive
            {
                positionSpring = 50,
                positionDamper = 5
            };

            joint.lowAngularXLimit = new SoftJointLimit { limit = -60 };
            joint.highAngularXLimit = new SoftJointLimit { limit = 60 };
            joint.angularZLimit = new SoftJointLimit { limit = 5 };
            joint.angularYLimit = new SoftJointLimit { limit = 30 };
            joint.enablePreprocessing = false;
        }
        else if (attachedBody.name.Contains("LoggingTruck"))
        {
            joint.connectedAnchor = new Vector3(0, 0, 8.96f);
            joint.anchor = new Vector3(0, -1.99f, 0);
            joint.yMotion = ConfigurableJointMotion.Limited;
            joint.angularXMotion = ConfigurableJointMotion.Limited;
            joint.angularZMotion = ConfigurableJointMotion.Limited;
            joint.yDrive = new JointDrive
            {
                positionSpring = 50,
                positionDamper = 5
            };

            joint.lowAngularXLimit = new SoftJointLimit { limit = -60 };
            joint.highAngularXLimit = new SoftJointLimit { limit = 60 };
            joint.angularZLimit = new SoftJointLimit { limit = 5 };
            joint.enablePreprocessing = false;
        }

        else if (attachedBody.name.Contains("HarvesterTo"))
        {
            joint.connectedAnchor = new Vector3(0, 2.34f, 8.2f);

            joint.yMotion = ConfigurableJointMotion.Limited;
            joint.angularXMotion = ConfigurableJointMotion.Limited;
            joint.angularZMotion = ConfigurableJointMotion.Limited;
            joint.yDrive = new JointDrive
            {
                positionSpring = 50,
                positionDamper = 5
            };

            joint.lowAngularXLimit = new SoftJointLimit { limit = -60 };
            joint.highAngularXLimit = new SoftJointLimit { limit = 60 };
            joint.angularZLimit = new SoftJointLimit { limit = 5 };
            joint.enablePreprocessing = false;
        }

        else if (attachedBody.name.Contains("UAZ"))
        {
            joint.connectedAnchor = new Vector3(0, 2.34f, 6.6f);

            joint.yMotion = ConfigurableJointMotion.Limited;
            joint.angularXMotion = ConfigurableJointMotion.Limited;
            joint.angularZMotion = ConfigurableJointMotion.Limited;
            joint.angularYMotion = ConfigurableJointMotion.Limited;
            joint.yDrive = new JointDrive
            {
                positionSpring = 50,
                positionDamper = 5
            };

            joint.lowAngularXLimit = new SoftJointLimit { limit = -60 };
            joint.highAngularXLimit = new SoftJointLimit { limit = 60 };
            joint.angularZLimit = new SoftJointLimit { limit = 5 };
            joint.angularYLimit = new SoftJointLimit { limit = 30 };
            joint.enablePreprocessing = false;
        }

        else if (attachedBody.name.Contains("KRAZ"))
        {
            joint.connectedAnchor = new Vector3(0, 1, 7);
            joint.yMotion = ConfigurableJointMotion.Limited;
            joint.angularXMotion = ConfigurableJointMotion.Limited;
            joint.angularZMotion = ConfigurableJointMotion.Limited;
            joint.angularYMotion = ConfigurableJointMotion.Limited;
            joint.yDrive = new JointDrive
            {
                positionSpring = 50,
                positionDamper = 5
            };

            joint.lowAngularXLimit = new SoftJointLimit { limit = -60 };
            joint.highAngularXLimit = new SoftJointLimit { limit = 60 };
            joint.angularZLimit = new SoftJointLimit { limit = 5 };
            joint.angularYLimit = new SoftJointLimit { limit = 30 };
            joint.enablePreprocessing = false;
        }

        else if (attachedBody.name.Contains("TowKirovets"))
        {
            joint.connectedAnchor = new Vector3(0, 2.9f, 9);
            joint.yMotion = ConfigurableJointMotion.Limited;
            joint.angularXMotion = ConfigurableJointMotion.Limited;
            joint.angularZMotion = ConfigurableJointMotion.Limited;
            joint.angularYMotion = ConfigurableJointMotion.Limited;
            joint.yDrive = new JointDrive
            {
                positionSpring = 50,
                positionDamper = 5
            };

            joint.lowAngularXLimit = new SoftJointLimit { limit = -70 };
            joint.highAngularXLimit = new SoftJointLimit { limit = 70 };
            joint.angularZLimit = new SoftJointLimit { limit = 5 };
            joint.angularYLimit = new SoftJointLimit { limit = 30 };
            joint.enablePreprocessing = false;
        }

        Debug.Log(attachedBody.name);
        // The body is connected only after every limit is set, and Update's connectedBody checks
        // read it from then on. Clearing isKinematic lets physics move the towed car through the
        // joint.
        joint.connectedBody = attachedBody;
        joint.connectedBody.isKinematic = false;
    }

    /// <summary>
    /// A hit at relative speed 7 or more costs 30 s of the running timer, clamped at zero, at most
    /// once per 5 s; e.g. 20 s left drops to 0.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.contacts.Length < 1 || collision.relativeVelocity.magnitude < 7f) return;

        if (damageTimer > 5f)
        {
            // The cooldown restarts even when the timer is inactive, so such a hit still blocks a
            // penalty for the next 5 s.
            damageTimer = 0;
            Debug.Log("Boom");
            if (timer.timerActive)
            {
                if (timer.residualTime > 30)
                {
                    timer.residualTime -= 30;
                }
                else
                {
                    timer.residualTime = 0;
                }
                GameManager.instance.Popup("-30 sec");
            }
        }
    }
}
