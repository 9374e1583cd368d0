using UnityEngine;

public class SetNewTarget : MonoBehaviour
{
    /// <summary>
    /// Private yet serialized, so the target can be assigned in the Inspector.
    /// </summary>
    [SerializeField]
    Transform newTarget;

    TowController tow;

    // Use this for initialization
    void Start()
    {

    }
}
