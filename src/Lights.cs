/*
 * Holds an inspector-assigned GameObject array named lights and has no behaviour of its own.
 */
using UnityEngine;

public class Lights : MonoBehaviour {

    public GameObject[] lights;
}
