/*
 * Links a car object to its model type.
 */
using UnityEngine;
using System;

[Serializable]
public class CarDetails : MonoBehaviour {
    public CarType carModel;
}
