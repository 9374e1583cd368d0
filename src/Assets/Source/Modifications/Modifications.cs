/*
 * Applies a car's saved upgrade levels to its RCCCarControllerV2 once at Start. It computes the
 * steer, engine and brake amounts first, then calls the virtual DoModification so subclasses can
 * choose where each amount goes.
 */
using UnityEngine;

namespace Assets.Source.Modifications
{
[RequireComponent(typeof(RCCCarControllerV2))]
public class Modifications : MonoBehaviour
{
    protected RCCCarControllerV2 rcc;

    protected float engineModification;
    protected float brakeModification;
    protected float steerModification;

    void Start()
    {
        rcc = gameObject.GetComponent<RCCCarControllerV2>();
        // Steer level is divided by 10, so level 3 gives 0.3; engine and brake gain 5% of their
        // base value per level, e.g. torque 2000 at level 2 adds 200.
        steerModification = PlayerData.instance.playerCars[PlayerData.currentCar].steerUpgrade/10f;
        engineModification = rcc.engineTorque*PlayerData.instance.playerCars[PlayerData.currentCar].engineUpgrade*0.05f;
        brakeModification = rcc.brake*PlayerData.instance.playerCars[PlayerData.currentCar].brakeUpgrade*0.05f;

        DoModification();
    }

    protected virtual void DoModification()
    {
        rcc.steerHelper = steerModification;
        rcc.engineTorque += engineModification;
        rcc.brake += brakeModification;
    }
}
}
