/*
 * Turns GameManager's tow, logging and timber crane GUIs on or off to match the components on the
 * player's car.
 */
using UnityEngine;

public class WinchLogic : MonoBehaviour
{
    public static WinchLogic instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the crane GUI of the player's car.
    /// </summary>
    public void Init()
    {
        GameManager gm = GameManager.instance;
        GameObject car = gm.playerTransform.gameObject;
        bool timber = car.GetComponent<TimberTruckManipulator>() != null;
        gm.towGUI.SetActive(car.GetComponent<TowController>() != null);
        // TimberTruckManipulator derives from LoggingTruckManipulator, so a timber truck would
        // match here too without the !timber check.
        gm.loggingTruckGUI.SetActive(!timber && car.GetComponent<LoggingTruckManipulator>() != null);
        gm.timberTruckCraneGUI.SetActive(timber);
    }
}
