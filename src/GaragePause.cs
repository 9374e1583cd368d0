/*
 * Calls PauseMaster to pause while this object is enabled, and to resume on disable and again on
 * destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class GaragePause : MonoBehaviour {
    void OnEnable()
    {
        PauseMaster.instance.PauseOn();
    }

    void OnDisable()
    {
        PauseMaster.instance.PauseOff();
    }

    void OnDestroy()                                                            
    {
        PauseMaster.instance.PauseOff();
    }
}
