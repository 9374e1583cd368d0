using UnityEngine;

public class CarEvacuation : MonoBehaviour
{
    public Transform hookPos;
    public bool block;

    public EvacuationState State { get; private set; }

    public void ChangeState(EvacuationState state)
    {
        State = state;
    }

    /// <summary>
    /// A coupled car settles on the platform at the next physics step.
    /// </summary>
    void FixedUpdate()
    {
        if (State == EvacuationState.Coupled)
        {
            State = EvacuationState.AttachedToCarOnPlatform;
        }
    }
}
