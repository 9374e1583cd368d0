using UnityEngine;

public class TagMaster : MonoBehaviour
{
    /// <summary>
    /// Tags the object and every child.
    /// </summary>
    public void SetTag(string tag)
    {
        foreach (Transform t in GetComponentsInChildren<Transform>(true))
        {
            t.gameObject.tag = tag;
        }
    }
}
