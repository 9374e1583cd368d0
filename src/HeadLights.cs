using UnityEngine;

public class HeadLights : MonoBehaviour
{
    public GameObject nearLight;
    public GameObject farLight;

    LightStates state = LightStates.OFF;

    /// <summary>
    /// Switches OFF to NEAR to FAR and back to OFF.
    /// </summary>
    public LightStates ChangeLight()
    {
        state = (LightStates)(((int)state + 1) % 3);
        nearLight.SetActive(state == LightStates.NEAR);
        farLight.SetActive(state == LightStates.FAR);
        return state;
    }
}
