/*
 * Pauses by setting Time.timeScale to 0 and resumes at 1, via a static instance.
 */
using UnityEngine;

public class PauseMaster : MonoBehaviour
{
    public static PauseMaster instance;

    void Awake()
    {
        instance = this;
    }

    public void PauseOn()
    {
        Time.timeScale = 0f;
    }

    public void PauseOff()
    {
        Time.timeScale = 1f;
    }
}
