/*
 * Holds one public RCCCarControllerV2 reference and nothing else.
 */
using UnityEngine;

public class hands : MonoBehaviour
{
    public RCCCarControllerV2 rccCarControl;
}
