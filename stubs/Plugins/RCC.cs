// Stand-in for the car physics package (the RCC* classes the scripts name): fields scripts read and write, engine, sound and tow switches; no driving.
using System;
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool engineRunning;
    public float engineTorque = 2500f;
    public float brake = 2500f;
    public float maxspeed = 220f;
    public float speed;
    public float steerHelper = 0.1f;

    public bool automaticGear = true;
    public bool changingGear;
    public int currentGear;
    public bool reverseGear;
    public bool diffLock;

    public bool mobileController;
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;

    /// <summary>
    /// towOn: tow mode (the dashboard switch); towCoupled: a vehicle is coupled to the tow.
    /// </summary>
    public bool towOn;
    public bool towCoupled;

    /// <summary>
    /// Whether the engine sound is playing (startSound/stopSound).
    /// </summary>
    public bool soundPlaying;

    /// <summary>
    /// Starts a stopped engine and stops a running one.
    /// </summary>
    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }

    public void startSound()
    {
        soundPlaying = true;
    }

    public void stopSound()
    {
        soundPlaying = false;
    }
}

public class RCCWheelCollider : MonoBehaviour
{
    public bool isPlayer = true;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCCCarCameraConfig : MonoBehaviour
{
}

/// <summary>
/// Switches the camera modes; cameraChangeCount counts 0..4, 4 being the cockpit view.
/// </summary>
public class RCCCamManager : MonoBehaviour
{
    static RCCCamManager instance;

    public int cameraChangeCount;

    /// <summary>
    /// The manager in the scene, found on first use; null when the scene has none.
    /// </summary>
    public static RCCCamManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<RCCCamManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Sets up for a new player car: back to the first camera mode.
    /// </summary>
    public void init()
    {
        cameraChangeCount = 0;
        Debug.Log("RCCCamManager: cameras set up for the player car");
    }

    public void ChangeCamera()
    {
        cameraChangeCount++;
        if (cameraChangeCount > 4) cameraChangeCount = 0;
    }
}

public class RCCAICarController : MonoBehaviour
{
    public float wideRayLength = 20f;
    public float tightRayLength = 20f;
    public float sideRayLength = 3f;
    public LayerMask obstacleLayers = -1;
    public float nextWaypointPassRadius = 40f;
}

public class RCCTruckTrailer : MonoBehaviour
{
}

/// <summary>
/// A dashboard button. ChangeTow is the tow switch.
/// </summary>
public class RCCUIDashboardButton : MonoBehaviour
{
    public Action CarDecouple;

    /// <summary>
    /// Flips towOn on the player car (the active car tagged "Player") and raises CarDecouple when
    /// the tow goes off.
    /// </summary>
    public void ChangeTow()
    {
        RCCCarControllerV2 car = PlayerCar();
        if (car == null)
        {
            Debug.Log("RCCUIDashboardButton: no player car");
            return;
        }
        car.towOn = !car.towOn;
        if (!car.towOn && CarDecouple != null) CarDecouple();
    }

    static RCCCarControllerV2 PlayerCar()
    {
        foreach (GameObject go in Host.Objects())
        {
            if (go != null && go.activeInHierarchy && go.tag == "Player")
            {
                RCCCarControllerV2 car = go.GetComponent<RCCCarControllerV2>();
                if (car != null) return car;
            }
        }
        return null;
    }
}
