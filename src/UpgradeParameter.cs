/*
 * Declares an empty component; it defines no fields or methods.
 */
using UnityEngine;

public class UpgradeParameter : MonoBehaviour
{
}
