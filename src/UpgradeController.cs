/*
 * Runs the garage upgrade screen. On enable it binds to the current player car and fills price,
 * level and stat labels. The three upgrade methods spend gold, raise a level, refresh the labels
 * and save. A completed rewarded ad adds gold through an event that is subscribed in OnEnable and
 * removed in OnDisable, so rewards arrive only while the screen is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeController : MonoBehaviour
{
    public Button Earn;

    public MenuController menu;

    public Text moneyText;

    public Text engineText;
    public Text breaksText;
    public Text steerText;

    public Text engineLevelText;
    public Text breaksLevelText;
    public Text steerLevelText;

    public GameObject missionButton;
    public GameObject garageButton;

    public GameObject garageCamera;
    public Button engineButton;
    public Button breaksButton;
    public Button towButton;

    public GameObject startButton;

    [Header("Upgrade values")]
    public Text engineUpgradeCost;
    public Text breaksUpgradeCost;
    public Text steerUpgradeCost;
    public Text engineCurrenValue;
    public Text breaksCurrentValue;
    public Text steerCurrentValue;
    public Text engineBuffText;
    public Text breaksBufftext;
    public Text steerBufftext;

    [Header("Camera")]
    public GameObject mainCamera;

    [Header("Camera")]
    public GameObject loggingCamera;

    [Header("Camera")]
    public GameObject freightlinerCamera;

    [Header("Camera")]
    public GameObject krazCamera;

    [Header("Camera")]
    public GameObject fuelTruckCamera;

    [Header("Camera")]
    public GameObject mazCamera;


    PlayerCar plCar;

    void OnEnable()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "menu")
        {
            plCar = PlayerData.instance.GetCarOfType(GameManager.instance.playerCar.type);
        }
        // This assignment runs in every scene, so plCar ends up as the car at
        // PlayerData.currentCar.
        plCar = PlayerData.instance.playerCars[PlayerData.currentCar];
        UpdateValues();
        MIBEVO_Show.IncentivizedComplited += GiveReward;
    }

    /// <summary>
    /// Each upgrade list is indexed by the current level, so entry n is the price of going from
    /// level n to n+1; the same entry fills both the value and cost labels.
    /// </summary>
    void UpdateValues()
    {
        moneyText.text = PlayerData.Gold.ToString();

        engineText.text = PlayerData.EngineUpgrade[plCar.engineUpgrade].ToString();
        breaksText.text = PlayerData.BreaksUpgrade[plCar.brakeUpgrade].ToString();
        steerText.text = PlayerData.SteerUpgrade[plCar.steerUpgrade].ToString();


        // Upgrade prices
        engineUpgradeCost.text = PlayerData.EngineUpgrade[plCar.engineUpgrade].ToString();
        breaksUpgradeCost.text = PlayerData.BreaksUpgrade[plCar.brakeUpgrade].ToString();
        steerUpgradeCost.text = PlayerData.SteerUpgrade[plCar.steerUpgrade].ToString();

        // The stat previews use GarageMenu's selected car and its tables, while levels, prices and
        // button states come from plCar.
        PlayerCar pCar = PlayerData.instance.playerCars[GarageMenu.Instance.numberCar];

        // Current values
        engineCurrenValue.text = (GarageMenu.Instance.SpeedList[GarageMenu.Instance.numberCar] + pCar.engineUpgrade * GarageMenu.Instance.KList[GarageMenu.Instance.numberCar] * 2f).ToString();
        breaksCurrentValue.text = ((pCar.brakeUpgrade + 1) * GarageMenu.Instance.KList[GarageMenu.Instance.numberCar]).ToString();
        steerCurrentValue.text = ((pCar.steerUpgrade + 1) * GarageMenu.Instance.KList[GarageMenu.Instance.numberCar]).ToString();

        // Gain per upgrade
        engineBuffText.text = "+ " + (GarageMenu.Instance.KList[GarageMenu.Instance.numberCar] * 2f);
        breaksBufftext.text = "+ " + GarageMenu.Instance.KList[GarageMenu.Instance.numberCar];
        steerBufftext.text = "+ " + GarageMenu.Instance.KList[GarageMenu.Instance.numberCar];

        // Current levels
        engineLevelText.text = "LEVEL " + plCar.engineUpgrade;
        breaksLevelText.text = "LEVEL " + plCar.brakeUpgrade;
        steerLevelText.text = "LEVEL " + plCar.steerUpgrade;

        // A button turns off once its level equals the list Count, that is after every entry has
        // been bought.
        if (plCar.engineUpgrade == PlayerData.EngineUpgrade.Count)
        {
            engineButton.interactable = false;
        }
        else
        {
            engineButton.interactable = true;
        }


        if (plCar.brakeUpgrade == PlayerData.BreaksUpgrade.Count) 
        {
            breaksButton.interactable = false;
        }
        else
        {
            breaksButton.interactable = true;
        }
        
        // The steering purchase button is the field named towButton.
        if (plCar.steerUpgrade == PlayerData.SteerUpgrade.Count)
        {
            towButton.interactable = false;
        }
        else
        {
            towButton.interactable = true;
        }

    }

    /// <summary>
    /// Buys only when a next level exists and gold covers its price; e.g. 1200 gold and a price of
    /// 800 leave 400 and raise the level by one. Labels refresh before the save.
    /// </summary>
    public void UpgradeEngine()
    {
        if (plCar.engineUpgrade < PlayerData.EngineUpgrade.Count && PlayerData.EngineUpgrade[plCar.engineUpgrade] <= PlayerData.Gold)
        {
            PlayerData.Gold -= PlayerData.EngineUpgrade[plCar.engineUpgrade];
            plCar.engineUpgrade++;
            UpdateValues();
            PlayerData.instance.SaveData();
        }
    }

    /// <summary>
    /// Same purchase rule as UpgradeEngine, applied to the brake level.
    /// </summary>
    public void UpgradeBreaks()
    {
        if (plCar.brakeUpgrade < PlayerData.BreaksUpgrade.Count && PlayerData.BreaksUpgrade[plCar.brakeUpgrade] <= PlayerData.Gold)
        {
            PlayerData.Gold -= PlayerData.BreaksUpgrade[plCar.brakeUpgrade];
            plCar.brakeUpgrade++;
            UpdateValues();
            PlayerData.instance.SaveData();
        }
    }

    /// <summary>
    /// Same purchase rule as UpgradeEngine, applied to the steering level.
    /// </summary>
    public void UpgradeSteering()
    {
        if (plCar.steerUpgrade < PlayerData.SteerUpgrade.Count && PlayerData.SteerUpgrade[plCar.steerUpgrade] <= PlayerData.Gold)
        {
            PlayerData.Gold -= PlayerData.SteerUpgrade[plCar.steerUpgrade];
            plCar.steerUpgrade++;
            UpdateValues();
            PlayerData.instance.SaveData();
        }
    }

    /// <summary>
    /// Handles the ad completion event. Only the gold label refreshes, so the purchase buttons keep
    /// their state until the next UpdateValues.
    /// </summary>
    private void GiveReward()
    {
        PlayerData.Gold += 500;
        PlayerData.instance.SaveData();
        moneyText.text = PlayerData.Gold.ToString();
    }

    void OnDisable()
    {
        MIBEVO_Show.IncentivizedComplited -= GiveReward;
    }

    public void EarnButton()
    {
        // Only requests the ad; the gold arrives later through GiveReward when the completion
        // event fires.
        MIBEVO_Show.Instance.ShowIncentivized();
    }

    void Update() {
        // Polled each frame so the Earn button follows ad availability; a null Earn is skipped.
        if(Earn != null)
            Earn.interactable = MIBEVO_Show.IncentivizedAvailable;
    }
}
