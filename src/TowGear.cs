/*
 * Makes the gearbox button toggle the player's car between automatic forward driving and reverse,
 * mirroring the choice on a scrollbar. Presses are ignored while the car's current gear is 2 or
 * higher.
 */
using UnityEngine.UI;
using UnityEngine;

public class TowGear : MonoBehaviour {

    public Scrollbar gearBoxScrollbar;
    public Button gearBoxButton;

    RCCCarControllerV2 rcc;

    // Use this for initialization
    void Start () {
        rcc = GameManager.instance.playerTransform.GetComponent<RCCCarControllerV2>();
        gearBoxButton.onClick.RemoveAllListeners ();
        gearBoxButton.onClick.AddListener (() => {
            if (rcc.currentGear < 2) {
                // Flips the rounded scrollbar value: 0 becomes 1, and anything that rounds to 1
                // becomes 0.
                gearBoxScrollbar.value = Mathf.RoundToInt (gearBoxScrollbar.value) == 0 ? 1 : 0;
                ChangeGear (gearBoxScrollbar.value);
            }
        });
    }

    /// <summary>
    /// A value that rounds to 0 selects automatic forward gearing; any other value forces manual
    /// mode in gear 1 with reverse on. Either way the scrollbar snaps to a whole value.
    /// </summary>
    void ChangeGear (float val) {
        int result = Mathf.RoundToInt (val);
        switch (result) {
        case 0:
            gearBoxScrollbar.value = 0;
            rcc.changingGear = false;
            rcc.automaticGear = true;
            rcc.reverseGear = false;
            break;
        default:
            gearBoxScrollbar.value = 1;
            rcc.changingGear = false;
            rcc.automaticGear = false;
            rcc.currentGear = 1;
            rcc.reverseGear = true;
            break;
        }
    }
}
