/*
 * Keeps the chosen free-ride task by index. It raises static TurnOnLogs on start and TurnOffLogs
 * on completion, then asks GameManager by message for the completion menu.
 */
using System;
using Assets.Source.Missions;
using UnityEngine;

public class FreeRideTaskController : MonoBehaviour
{
    public static event Action TurnOnLogs;
    public static event Action TurnOffLogs;

    public Mission[] tasks;
    public int currentTask;

    public Mission CurrentTask
    {
        get { return tasks[currentTask]; }
    }

    public void StartTask(int task)
    {
        currentTask = task;
        if (TurnOnLogs != null)
        {
            TurnOnLogs();
        }
    }

    public void CompleteTask()
    {
        if (TurnOffLogs != null)
        {
            TurnOffLogs();
        }
        GameManager.instance.SendMessage("ShowTaskCompletionMenu");
    }

    void OnDestroy()
    {
        // The events are static, so handlers added by other objects are dropped along with this
        // object.
        TurnOnLogs = null;
        TurnOffLogs = null;
    }
}
