/*
 * After the player's TowController couples a car, toggles the attached collider: off at 0.5 s, on
 * at 1 s, and off at 1.5 s, where it stays disabled. Decoupling stops that sequence and turns the
 * collider back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoggingTruckFlyKostil : MonoBehaviour
{
    private TowController tow;
    private Collider truckCollider;

    // Use this for initialization
    void Start()
    {
        truckCollider = GetComponent<Collider>();

        tow = GameManager.instance.playerTransform.GetComponent<TowController>();
        // If the player has no TowController, nothing is subscribed and the collider is never
        // toggled.
        if (tow != null)
        {
            tow.CarCoupled += (string name) =>
            {
                StartCoroutine(Kostil());
            };

            tow.CarDecoupled += () =>
            {
                // Stops a sequence that is still running, so it cannot disable the collider after
                // the line below enables it.
                StopAllCoroutines();
                truckCollider.enabled = true;
            };
        }
    }

    private IEnumerator Kostil()
    {
        yield return new WaitForSeconds(0.5f);
        truckCollider.enabled = false;
        yield return new WaitForSeconds(0.5f);
        truckCollider.enabled = true;
        yield return new WaitForSeconds(0.5f);
        truckCollider.enabled = false;
    }
}
