/*
 * Adds the engine and brake gains, then resets Manipulator sensitivities to fixed bases before
 * adding steer shares; e.g. steer 0.5 gives sensitivity 1.25 and handSensitivity about 0.307.
 */
using UnityEngine;
using Assets.Source.Modifications;

[RequireComponent(typeof(Manipulator))]
public class TowTruckModification : Modifications
{
    protected override void DoModification()
    {
        rcc.engineTorque += engineModification;
        rcc.brake += brakeModification;

        Manipulator m = gameObject.GetComponent<Manipulator>();
        m.sensitivity = 1;
        m.sensitivity += steerModification/2;
        m.handSensitivity = 0.3f;
        m.handSensitivity += steerModification/70;
    }
}
