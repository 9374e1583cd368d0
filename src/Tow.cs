using UnityEngine;

/// <summary>
/// A tow tip: holds the car to evacuate while it stands in the tip's trigger.
/// </summary>
public class Tow : MonoBehaviour
{
    public GameObject carToEvacuate;

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<CarEvacuation>())
        {
            carToEvacuate = other.gameObject;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == carToEvacuate)
        {
            carToEvacuate = null;
        }
    }
}
