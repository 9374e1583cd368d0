/*
 * Reacts only to the player's first entry and hands the next target to the task controller. With
 * no next target it hides the guidance arrow; otherwise it activates the next checkpoint and
 * deactivates this one.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    [SerializeField] private Transform newTarget;

    private bool reached;

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && !reached)
        {
            reached = true;
            GameManager.instance.taskController.SetNewTarget(newTarget);
            if(newTarget == null)
            {
                GameManager.instance.taskController.arrow.gameObject.SetActive(false);
            } 
            else
            {
                newTarget.gameObject.SetActive(true);
                gameObject.SetActive(false);
            }
        }
    }
}
