/// <summary>
/// Three states of a car being evacuated; CarEvacuation moves Coupled on to
/// AttachedToCarOnPlatform.
/// </summary>
public enum EvacuationState
{
    Decoupled, Coupled, AttachedToCarOnPlatform
}
