/*
 * Adds the engine and brake gains like the base class, but sends one fifth of the steer amount to
 * the TimberTruckManipulator's sensitivity instead of steerHelper.
 */
using UnityEngine;
using Assets.Source.Modifications;

[RequireComponent(typeof(TimberTruckManipulator))]
public class TimberTruckModification : Modifications
{
    protected override void DoModification()
    {
        rcc.engineTorque += engineModification;
        rcc.brake += brakeModification;

        TimberTruckManipulator manipulator = gameObject.GetComponent<TimberTruckManipulator>();
        manipulator.sensitivity += steerModification/5;
        
    }
}
