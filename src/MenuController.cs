/*
 * Switches the menu between the main, garage and upgrade panels, sets the play mode before the
 * garage opens, and loads the game scene. On start it follows one of two PlayerData flags, with
 * the upgrade flag taking precedence, and then clears both.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public GameObject mainPanel;
    public GameObject garagePanel;
    public GameObject upgradePanel;

    void Start()
    {
        if (PlayerData.instance.goToUpgradeMenuFlag)
        {
            OpenUpgrade();
        }
        else if (PlayerData.instance.goToGarageMenuFlag)
        {
            OpenGarage();
        }
        // Both flags are cleared whether or not one was set, so a redirect happens only on the
        // first menu start after a flag is raised.
        PlayerData.instance.goToUpgradeMenuFlag = false;
        PlayerData.instance.goToGarageMenuFlag = false;
    }

    public void OpenGarage()
    {
        mainPanel.SetActive(false);
        upgradePanel.SetActive(false);
        garagePanel.SetActive(true);
    }

    /// <summary>
    /// The upgrade panel reads the car picked in the garage, so the garage opens first.
    /// </summary>
    public void OpenUpgrade()
    {
        OpenGarage();
        upgradePanel.SetActive(true);
        garagePanel.SetActive(false);
    }

    public void MissionsRegime()
    {
        PlayerData.GameRegime = GameRegime.OnlyMissions;
        OpenGarage();
    }

    public void FreeRegime()
    {
        PlayerData.GameRegime = GameRegime.Free;
        OpenGarage();
    }

    public void StartGame()
    {
        SceneManager.LoadScene("game");
    }
}
