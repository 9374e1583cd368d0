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
        PlayerData.instance.goToUpgradeMenuFlag = false;
        PlayerData.instance.goToGarageMenuFlag = false;
    }

    public void OpenGarage()
    {
        mainPanel.SetActive(false);
        upgradePanel.SetActive(false);
        garagePanel.SetActive(true);
    }

    public void OpenUpgrade()
    {
        mainPanel.SetActive(false);
        garagePanel.SetActive(false);
        upgradePanel.SetActive(true);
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
