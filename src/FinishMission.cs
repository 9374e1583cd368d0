/*
 * When the player enters the trigger, completes the mission or the free-ride task, depending on
 * the game regime; any other regime does nothing.
 */
using UnityEngine;

public class FinishMission : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            if (PlayerData.GameRegime == GameRegime.OnlyMissions)
                GameManager.instance.taskController.CompleteMission();
            
            else if (PlayerData.GameRegime == GameRegime.Free)
            {
                GameManager.instance.freeRideTaskController.CompleteTask();
            }
                
        }
    }
}
