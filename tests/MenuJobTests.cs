/*
 * Drives the menu and game scenes through Play's text commands, then checks UI texts, which
 * objects are present, and PlayerData. Each test begins with Play.Start, which uses a fresh data
 * folder and loads the menu, so every test starts with 100 gold and the default owned items.
 * Commands run in the order given. "frames N" lets frame updates and scene loads finish before the
 * asserts read anything. The "World" collection keeps the tests sequential, because they share one
 * static world.
 */
using System.Text.RegularExpressions;
using Assets.Source.Missions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("World")]
public class MenuJobTests
{
    /// <summary>
    /// An object counts as shown when Scenes.Find returns it by name and as hidden when Find
    /// returns null; MenuRuleTests reuses this check.
    /// </summary>
    internal static bool On(string name)
    {
        return Scenes.Find(name) != null;
    }

    [Fact]
    public void MenuOpensWithGoldCurrentCarAndStats()
    {
        Play.Start();
        Play.Do("call MenuController.MissionsRegime", "frames 1");
        // The first car is owned from the start, so CostText holds the GO label instead of a
        // price, and its trailing spaces are compared exactly.
        Assert.Equal(new[] { "100", "90", "10", "10", "GO     " }, new[] { Play.Text("MoneyText"), Play.Text("EngineText"),
            Play.Text("BreaksText"), Play.Text("TiresText"), Play.Text("CostText") });
        Assert.True(On("Car1") && !On("Car2") && !On("Trailer1") && !On("CapacityRow") && !On("mainPanel"));
    }

    [Fact]
    public void BrowseCarsAndTrailers()
    {
        Play.Start();
        // RightButton steps to the next entry of the list on screen, here from car index 0 to
        // index 1.
        Play.Do("call MenuController.MissionsRegime", "frames 1", "call RightButton.OnPointerClick");
        Assert.True(On("Car2") && !On("Car1"));
        // Car index 1 is also owned by default, so the cost still reads GO.
        Assert.Equal(new[] { "100", "10", "GO     " }, new[] { Play.Text("EngineText"), Play.Text("BreaksText"), Play.Text("CostText") });
        Play.Do("call RightButton.OnPointerClick");
        // Car index 2 is not owned, so its price shows: the same 850 that the defaults test reads
        // from playerCars[2].price.
        Assert.Equal(new[] { "112", "12", "850" }, new[] { Play.Text("EngineText"), Play.Text("BreaksText"), Play.Text("CostText") });
        Play.Do("call BtnTrailers.OnPointerClick");
        // The trailers tab hides the car model and the engine row, and swaps the tab buttons so
        // that BtnGarage leads back.
        Assert.True(On("Trailer1") && !On("Car2") && !On("EngineRow") && On("BtnGarage") && !On("BtnTrailers"));
        Assert.Equal("20T", Play.Text("CapacityText"));
        Play.Do("call RightButton.OnPointerClick");
        Assert.True(On("Trailer2") && !On("Trailer1"));
        // The second trailer is not owned, so its price of 1500 shows, and capacity rises from 20T
        // to 50T.
        Assert.Equal(new[] { "50T", "1500" }, new[] { Play.Text("CapacityText"), Play.Text("CostText") });
        Play.Do("call BtnGarage.OnPointerClick");
        Assert.True(On("Car2") && On("EngineRow") && !On("Trailer2"));
    }

    [Fact]
    public void BuyCarOrTrailerRefusedWhenGoldShort()
    {
        Play.Start();
        // With only 100 gold, BuyButton is pressed on trailer index 1 at 1500 and on car index 2
        // at 850, and both purchases must be refused.
        Play.Do("call MenuController.MissionsRegime", "frames 1", "call BtnTrailers.OnPointerClick", "call RightButton.OnPointerClick",
            "call BuyButton.OnPointerClick", "call BtnGarage.OnPointerClick", "call RightButton.OnPointerClick",
            "call RightButton.OnPointerClick", "call BuyButton.OnPointerClick");
        // Neither purchase goes through: gold is unchanged and both ownership flags stay false.
        Assert.Equal(100, PlayerData.Gold);
        Assert.False(PlayerData.instance.playerCars[2].bought || PlayerData.instance.playerTrailers[1]);
        Assert.Equal("850", Play.Text("CostText"));
        Play.Do("call cheatButton.OnPointerClick", "call BuyButton.OnPointerClick");
        // The cheat gold is added and the car on screen is bought: 100 + 10000 − 850 = 9250.
        Assert.Equal(9250, PlayerData.Gold);
        // Owning the car on screen makes the upgrades button usable.
        Assert.True(PlayerData.instance.playerCars[2].bought && Play.Find<UnityEngine.UI.Button>("BtnUpgrades").interactable);
        Assert.Equal("GO     ", Play.Text("CostText"));
        Play.Do("call BtnTrailers.OnPointerClick", "call RightButton.OnPointerClick", "call BuyButton.OnPointerClick");
        // The trailer costs 1500: 9250 − 1500 = 7750.
        Assert.Equal(7750, PlayerData.Gold);
        Assert.True(PlayerData.instance.playerTrailers[1]);
        Assert.Equal("GO     ", Play.Text("CostText"));
        // After the upgrade screen and back, the trailer view still shows Trailer2, and the bought
        // car index 2 is the current car.
        Play.Do("call MenuController.OpenUpgrade", "call garageButton.OnPointerClick");
        Assert.True(On("Trailer2") && PlayerData.currentCar == 2);
    }

    [Fact]
    public void GoStartsGameWithPickedCarTrailerAndRegime()
    {
        Play.Start();
        // The cheat gold buys trailer index 1. BuyButton on car index 1, which is already owned,
        // then starts the game instead of buying, and two frames let the load finish.
        Play.Do("call FreeRideButton.OnPointerClick", "frames 1", "call cheatButton.OnPointerClick", "call BtnTrailers.OnPointerClick",
            "call RightButton.OnPointerClick", "call BuyButton.OnPointerClick", "call BtnGarage.OnPointerClick",
            "call RightButton.OnPointerClick", "call BuyButton.OnPointerClick", "frames 2");
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        Assert.Equal("Truck2(Clone)", GameManager.instance.playerTransform.name);
        Assert.Equal(new[] { 1, 1 }, new[] { PlayerData.currentCar, PlayerData.currentTrailer });
        // The regime picked in the menu carries into the game, and in free ride no mission is
        // active.
        Assert.Equal(GameRegime.Free, PlayerData.GameRegime);
        Assert.False(MissionManager.instance.inMission);
    }

    [Fact]
    public void UpgradesSpendGoldAndAreRefusedWhenShort()
    {
        Play.Start();
        Play.Do("call MenuController.MissionsRegime", "frames 1", "call BtnUpgrades.OnPointerClick", "frames 1",
            "call engineButton.OnPointerClick", "call breaksButton.OnPointerClick", "call towButton.OnPointerClick",
            "call engineButton.OnPointerClick", "call engineButton.OnPointerClick");
        PlayerCar car = PlayerData.instance.playerCars[0];
        // Prices follow 20 + 8 × (level − 1), so 100 − 20 − 20 − 20 − 28 = 12. The last engine
        // click would cost 36, so it is refused and the engine stays at level 3.
        Assert.Equal(new[] { 12, 3, 2, 2 }, new[] { PlayerData.Gold, car.engineUpgrade, car.brakeUpgrade, car.steerUpgrade });
        // Current values start from this car's base of 90, 10 and 10 and rise 10 per engine level
        // and 5 per brake or steering level: 90 + 2 × 10 = 110, and 10 + 5 = 15.
        Assert.Equal(new[] { "12", "LEVEL 3", "36", "LEVEL 2", "28", "LEVEL 2", "110", "15", "15" }, new[] { Play.Text("moneyText"),
            Play.Text("engineLevelText"), Play.Text("engineUpgradeCost"), Play.Text("breaksLevelText"), Play.Text("breaksUpgradeCost"),
            Play.Text("steerLevelText"), Play.Text("engineCurrenValue"), Play.Text("breaksCurrentValue"), Play.Text("steerCurrentValue") });
        // The gold left after the purchases is also saved to PlayerPrefs under GoldCurrent.
        Assert.Equal(12, PlayerPrefs.GetInt("GoldCurrent"));
    }

    [Fact]
    public void RewardedAdPaysInGarageAndUpgrades()
    {
        Play.Start();
        Play.Do("call MenuController.MissionsRegime", "frames 1", "call Earn.OnPointerClick");
        // Earn pays 15 in the garage: 100 + 15 = 115.
        Assert.Equal(115, PlayerData.Gold);
        Assert.Equal("115", Play.Text("MoneyText"));
        Play.Do("call BtnUpgrades.OnPointerClick", "frames 1", "call Earn.OnPointerClick");
        // In the upgrade screen Earn pays 500: 115 + 500 = 615, and the saved value matches.
        Assert.Equal(615, PlayerData.Gold);
        Assert.Equal("615", Play.Text("moneyText"));
        Assert.Equal(615, PlayerPrefs.GetInt("GoldCurrent"));
    }

    [Fact]
    public void CheatButtonAddsTenThousand()
    {
        Play.Start();
        Play.Do("call MenuController.MissionsRegime", "frames 1", "call cheatButton.OnPointerClick", "call RightButton.OnPointerClick");
        // The cheat adds 10000 to the starting gold: 100 + 10000 = 10100.
        Assert.Equal(10100, PlayerData.Gold);
        Assert.Equal("10100", Play.Text("MoneyText"));
    }

    [Fact]
    public void GameStartSpawnsCarAndShowsMoneyMarksCraneGuiAndRatePrompt()
    {
        Play.Start();
        PlayerData.missionLevel = 7;
        Play.Game();
        GameManager gm = GameManager.instance;
        Transform car = gm.playerTransform;
        Vector3 spawn = MissionManager.instance.cityPoints[PlayerData.currentCity].spawnPoint.position;
        Assert.Equal("Truck1(Clone)", car.name);
        // The truck takes the x and z of the current city's spawn point but a fixed height of 2.1.
        Assert.Equal(new Vector3(spawn.x, 2.1f, spawn.z), car.position);
        Assert.True(car.GetComponent<RCCCarControllerV2>().engineRunning);
        Assert.Equal("10100", Play.Text("moneyText"));
        // Truck 1 shows only the tow GUI.
        Assert.True(gm.towGUI.activeSelf && !gm.loggingTruckGUI.activeSelf && !gm.timberTruckCraneGUI.activeSelf);
        car.position = new Vector3(5, 2, 7);
        Play.Do("frames 50");
        // After 50 frames each mark sits 50 units above its truck, so the player's mark is at (5,
        // 2 + 50, 7).
        Assert.Equal(new Vector3(5, 52, 7), gm.playerMark.transform.position);
        Assert.Equal(gm.botTransform.position + Vector3.up * 50, gm.botMark.transform.position);
        Assert.Single(Regex.Matches(Play.Log.ToString(), "rate prompt shown"));
        Play.Do("call GameManager.NextLevel", "frames 2");
        // Loading the next level does not add a second prompt line to the log.
        Assert.Single(Regex.Matches(Play.Log.ToString(), "rate prompt shown"));
    }

    [Fact]
    public void RivalsSpawnAsBotsAndKostilBodyStripsThem()
    {
        Play.Start();
        Play.Game();
        Transform bot = GameManager.instance.botTransform;
        // The rival is the fourth truck prefab with a (BOT) suffix; it and its trailer are tagged
        // Bot, and it has an AI controller but no camera config.
        Assert.Equal("Truck4(Clone) (BOT)", bot.name);
        Assert.Equal(new Vector3(10, 2.1f, 0), bot.position);
        Assert.True(bot.tag == "Bot" && bot.Find("Trailer").tag == "Bot" && bot.GetComponent<RCCAICarController>() != null);
        Assert.Null(bot.GetComponent<RCCCarCameraConfig>());
        // The masses are read before any frames run, because afterwards KostilBody has removed
        // every Rigidbody on the bot.
        Assert.Equal(new[] { 12000f, 3000f }, new[] { bot.GetComponent<Rigidbody>().mass, bot.Find("Trailer").GetComponent<Rigidbody>().mass });
        Assert.Single(RivalController.instance.botList);
        // After 60 frames the bot has no car controller, no Rigidbody and a disabled trailer
        // script, while the player's truck keeps its Rigidbody.
        Play.Do("frames 60");
        Assert.Equal(bot.position + Vector3.up * 50, GameManager.instance.botMark.transform.position);
        Assert.Null(bot.GetComponent<RCCCarControllerV2>());
        Assert.Null(bot.GetComponentInChildren<Rigidbody>());
        Assert.False(bot.GetComponentInChildren<RCCTruckTrailer>().enabled);
        Assert.NotNull(GameManager.instance.playerTransform.GetComponent<Rigidbody>());
    }

    [Fact]
    public void CarPanelLightsLowGearDiffLockSteeringRescueAndTowGearbox()
    {
        Play.Start();
        Play.Game();
        GameManager gm = GameManager.instance;
        RCCCarControllerV2 rcc = gm.playerTransform.GetComponent<RCCCarControllerV2>();
        Play.Do("call GameManager.ChangeLight");
        Assert.True(gm.lightOn && On("lightNear") && !On("lightOff") && gm.playerTransform.Find("HeadLights/nearLight").gameObject.activeSelf);
        // Low gear switches off automatic gearing, and steering type 2 selects the accelerometer
        // instead of the wheel.
        Play.Do("call lowOffButton.OnPointerClick", "call diffLockOffButton.OnPointerClick", "call GameManager.SetStereringType 2");
        Assert.True(gm.lowGear && !rcc.automaticGear && rcc.diffLock && On("lowOnButton") && On("diffLockOnButton"));
        Assert.True(rcc.useAccelerometerForSteer && !rcc.steeringWheelControl);
        gm.playerTransform.position = new Vector3(40, 3, 10);
        gm.playerTransform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
        Play.Do("call GameManager.RescueButton");
        // The rescue from (40, 3, 10) puts the truck at (50, 0, 0) and clears its forward speed of
        // 5.
        Assert.Equal(new Vector3(50, 0, 0), gm.playerTransform.position);
        Assert.Equal(Vector3.zero, gm.playerTransform.GetComponent<Rigidbody>().velocity);
        // The gearbox button alternates: the first press selects reverse in gear 1 with the
        // scrollbar at 1, and the second returns to automatic with the scrollbar at 0.
        Play.Do("call gearBoxButton.OnPointerClick");
        Assert.True(rcc.reverseGear && rcc.currentGear == 1 && Play.Find<UnityEngine.UI.Scrollbar>("gearBoxScrollbar").value == 1);
        Play.Do("call gearBoxButton.OnPointerClick");
        Assert.True(!rcc.reverseGear && rcc.automaticGear && Play.Find<UnityEngine.UI.Scrollbar>("gearBoxScrollbar").value == 0);
    }

    [Fact]
    public void PausePlayAndSceneMoves()
    {
        Play.Start();
        Play.Game();
        RCCCarControllerV2 rcc = GameManager.instance.playerTransform.GetComponent<RCCCarControllerV2>();
        Play.Do("call GameManager.Pause");
        Assert.True(Time.timeScale == 0 && !rcc.soundPlaying);
        Play.Do("call GameManager.Play");
        Assert.True(Time.timeScale == 1 && rcc.soundPlaying);
        GameManager first = GameManager.instance;
        Play.Do("call GameManager.Restart", "frames 2");
        // Restart reloads the scene, so the old GameManager is destroyed and Unity's == reports it
        // as null.
        Assert.True(first == null && GameManager.instance != null);
        Play.Do("call GameManager.NextLevel", "frames 2");
        // Play.Start set missionLevel to 0, so NextLevel gives 1; LoadLast then jumps to
        // highestLevel.
        Assert.Equal(1, PlayerData.missionLevel);
        PlayerData.highestLevel = 4;
        Play.Do("call GameManager.LoadLast", "frames 2");
        Assert.Equal(4, PlayerData.missionLevel);
        // The garage overlay stops time and closing it resumes.
        Play.Do("call GarageButton.OnPointerClick");
        Assert.Equal(0, Time.timeScale);
        Play.Do("call CloseGarageButton.OnPointerClick");
        Assert.Equal(1, Time.timeScale);
        GameManager before = GameManager.instance;
        Play.Do("key R", "frames 2");
        Assert.True(before == null && GameManager.instance != null && SceneManager.GetActiveScene().name == "game");
        Play.Do("call GameManager.Pause", "call GameManager.GoToUpgrade", "frames 1");
        // Going to the upgrade screen from pause loads the menu on the upgrade panel and sets time
        // back to 1.
        Assert.True(SceneManager.GetActiveScene().name == "menu" && On("upgradePanel") && !On("garagePanel") && Time.timeScale == 1);
        Play.Do("call startButton.OnPointerClick", "frames 2", "call GameManager.Pause", "call GameManager.GoToGarage", "frames 2");
        Assert.True(On("garagePanel") && !On("upgradePanel") && !On("mainPanel") && Time.timeScale == 1);
        // BuyButton on the owned car enters the game again, and Menu returns to the main panel.
        Play.Do("call BuyButton.OnPointerClick", "frames 2", "call GameManager.Menu", "frames 1");
        Assert.True(SceneManager.GetActiveScene().name == "menu" && On("mainPanel") && !On("garagePanel"));
    }
}
