/*
 * Hides this object's mesh while a Player-tagged collider is inside its trigger and shows it again
 * when that collider leaves.
 */
using UnityEngine;

public class PlayerCloseToTarget : MonoBehaviour
{
    MeshRenderer mesh;

    void Start()
    {
        mesh = GetComponent<MeshRenderer>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            mesh.enabled = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player")
        {
            mesh.enabled = true;
        }
    }


}
