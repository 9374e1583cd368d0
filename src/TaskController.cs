/*
 * Links mission play to shared state: the current mission, gold, the target arrow, the end of a
 * mission and counts of collected items.
 */
using System.Collections.Generic;
using Assets.Source.Missions;
using UnityEngine;

public class TaskController : MonoBehaviour
{
    public TargetArrow arrow;
    public GameObject gameGUI;

    public Dictionary<ItemType, int> items = new Dictionary<ItemType, int>();

    public Mission currentTask
    {
        get { return PlayerData.instance.missions[PlayerData.instance.currentMission]; }
    }

    public void AddGold(int gold)
    {
        PlayerData.Gold += gold;
    }

    public void SetNewTarget(Transform target)
    {
        arrow.target = target;
    }

    public void CompleteMission()
    {
        MissionManager.instance.inMission = false;
        GameManager.instance.SendMessage("ShowWinMenu");
    }

    public void IncrementItem(ItemType type, int count)
    {
        int held;
        // TryGetValue leaves held at 0 for a new type, so IncrementItem(LogInCart, 3) stores 3,
        // and a later call with 2 stores 5.
        items.TryGetValue(type, out held);
        items[type] = held + count;
        Debug.Log(type + ": " + items[type]);
    }
}
