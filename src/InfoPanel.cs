/*
 * Each frame, enables the attached button and shows the current mission's finish city and
 * remaining distance; with no mission it disables the button and shows NO MISSION.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.Routine;
using Assets.Source.Missions;

public class InfoPanel : MonoBehaviour {

    public Text cityNameText;
    public Text distText;

    private MissionManager mm;
    private Button btn;

    // Use this for initialization
    void Start() {
        // MissionManager.instance must already be set when Start runs, because Update uses the
        // cached reference without a null check.
        mm = MissionManager.instance;
        btn = GetComponent<Button>();
    }

    // Update is called once per frame
    void Update() {

        if (mm.inMission == true)
        {
            btn.interactable = true;
            cityNameText.text = PlayerData.instance.missions[PlayerData.instance.currentMission].finishCity.location.ToString();
            // The "F" format gives two decimals, so 12.3 shows as "12.30 KM".
            distText.text = MissionManager.instance.DistanceCounter().ToString("F") + " KM";
        }
        else
        {
            btn.interactable = false;
            cityNameText.text = "NO MISSION";
            distText.text = string.Empty;
        }
    }
}
