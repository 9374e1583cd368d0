/*
 * Adds the engine and brake gains like the base class, but sends one fifth of the steer amount to
 * the LoggingTruckManipulator's sensitivity instead of steerHelper.
 */
using UnityEngine;
using Assets.Source.Modifications;

[RequireComponent(typeof(LoggingTruckManipulator))]
public class LoggingTruckModification : Modifications
{
    protected override void DoModification()
    {
        rcc.engineTorque += engineModification;
        rcc.brake += brakeModification;

        LoggingTruckManipulator manipulator = gameObject.GetComponent<LoggingTruckManipulator>();
        manipulator.sensitivity += steerModification/5;
        
    }
}
