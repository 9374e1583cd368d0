/*
 * Marks a car object with its CarType and exposes that same object as view.
 */
using UnityEngine;

public class CarView : MonoBehaviour
{
    public CarType type;

    public GameObject view
    {
        get { return gameObject; }
    }
}
