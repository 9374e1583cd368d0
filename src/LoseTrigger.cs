/*
 * Ends the game as soon as a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class LoseTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GameManager.instance.GameOver();
        }
    }
}
