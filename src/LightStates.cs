/// <summary>
/// Headlight modes in the order HeadLights cycles through, modulo three.
/// </summary>
public enum LightStates
{
    OFF, NEAR, FAR
}
