/*
 * When enabled, shows the cancel penalty, which is one tenth of the current mission's reward,
 * rounded; a reward of 1234 shows 123.
 */
using Assets.Source.Routine;
using UnityEngine;
using UnityEngine.UI;

public class CancelMissionPenalty : MonoBehaviour {

	public Text penaltyText;

    void OnEnable()
    {
        string penalty = Mathf.RoundToInt(PlayerData.instance.missions[PlayerData.instance.currentMission].reward * 0.1f).ToString();
        penaltyText.text = "IF YOU CANCEL YOUR JOB, PENALTY OF " + penalty + " WILL BE APPLIED.";
    }
}
