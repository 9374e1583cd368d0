/*
 * Runs one play session of the game scene as a singleton that is looked up lazily. Start loads
 * saved PlayerData, spawns the chosen truck at the current city's spawn point through InitCar,
 * hooks up the gold label, applies the saved steering mode and starts two marker loops. InitCar
 * records playerTransform and botTransform, and ChooseCar keeps the spawned player car in
 * playerCar; the steering, rescue, light, gear and diff-lock handlers act on these, so a car must
 * exist before they run. Pause and Play switch Time.timeScale between 0 and 1 and stop or start
 * the car's sounds. Win flows pause, pay the reward and save, and lose flows pause and hide the
 * GUI. Most scene loads call Play first because the time scale carries over into the next scene.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System;
using Assets.Source.Missions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AppAdvisory.VSRATE;
using DG.Tweening;
using AppAdvisory.VSAds;
using Dg = DG.Tweening;
using Modifications = Assets.Source.Modifications.Modifications;
using Deformers;

public enum State { Play, Pause };
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Cache behind the instance property, filled on first access.
    /// </summary>
    private static GameManager _instance;
    public Terrain terrain;
    public BotController botController;
    public MonoPull pull;
    /// <summary>
    /// Mission regime win menu
    /// </summary>
    [Tooltip("Mission regime win menu")]
    public WinScreen winMenu;
    /// <summary>
    /// FreeRide regime win menu
    /// </summary>
    [Tooltip("FreeRide regime win menu")]
	public WinScreen taskCompletionMenu;
    public TaskController taskController;
    public FreeRideTaskController freeRideTaskController;
    public Text moneyText;
    public GameObject lose_screen;
    public GameObject lostLogMessage;
    public GameObject  loseFreeRideTask;
    // TextManager
    public TextManager textManager;
    //Timer
    public Timer timer;

    [Header("Tutorials")]
    public GameObject tutorialObject;
    public GameObject tutorialLogging;
    public GameObject tutorialTow;

    [Header("GUIs")]
    /// <summary>
    /// Shared between all cars GUI
    /// </summary>
    [Tooltip("Shared between all cars GUI")]
    public GameObject commonGUI;
    /// <summary>
    /// Shared between all cars car GUI
    /// </summary>
    [Tooltip("Shared between all cars car GUI")]
    public GameObject commonCarGUI;
    /// <summary>
    /// Timber Truck GUI
    /// </summary>
    [Tooltip("Timber Truck GUI")]
    public GameObject timberTruckCraneGUI;
    public GameObject timberTruckCarGUI;
    /// <summary>
    /// Tow truck GUI
    /// </summary>
    [Tooltip("Tow truck GUI")]
    public GameObject towGUI;
    public GameObject towCarGUI;
    /// <summary>
    /// Logging truck GUI
    /// </summary>
    [Tooltip("Logging truck GUI")]
    public GameObject loggingTruckGUI;
    public GameObject loggingTruckCarGUI;
    public Button loggingTruckSwitchButton;
    /// <summary>
    /// Set by InitCar for the player car and read by the steering, rescue, gear, diff-lock and
    /// popup code and by the player marker loop.
    /// </summary>
    public Transform playerTransform;
    /// <summary>
    /// Set by InitCar each time a bot is spawned, so it holds the most recently spawned bot.
    /// </summary>
    public Transform botTransform;
    [Header("Player Car Settings")]
    public bool inDirt;
    public Image DirtImage;
    public AudioSource MudAudioSource;
    public AudioSource SplashAudioSource;
    public AudioSource treeBreak;
    public CarView[] cars;
    public CarView playerCar;
    public Transform[] resPoints;
    public GameObject playerMark;
    public GameObject botMark;
    public GameObject lightOff;
    public GameObject lightNear;
    public GameObject lightFar;
    /// <summary>
    /// Found on the spawned player car and may stay null when the car has none; ChangeLight relies
    /// on it being set.
    /// </summary>
    HeadLights playerHeadLights;
    public GameObject lowOnButton;
    public GameObject lowOffButton;
    /// <summary>
    /// True while the low-gear torque and speed changes are applied to the player's controller;
    /// only LowGear flips it.
    /// </summary>
    public bool lowGear;
    public GameObject diffLockOnButton;
    public GameObject diffLockOffButton;
    /// <summary>
    /// Mirrors the diffLock flag this class last wrote to the player's controller.
    /// </summary>
    bool diffLock;
    public bool rain;
    public Popup popUp;
    public Popup textPopUp;

	public GameObject Loading;

    [Header("Hands")]
    public hands Hands;

    /// <summary>
    /// Written by ShowSprite: false for OFF and true for NEAR or FAR.
    /// </summary>
    public bool lightOn;

    /// <summary>
    /// Searches the scene with FindObjectOfType when the cache is empty, or when the cached object
    /// was destroyed, because Unity's null check treats destroyed objects as null.
    /// </summary>
    public static GameManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Raised by GameOver and ExplodeCar after the lose screen is shown; it is skipped when nothing
    /// is subscribed.
    /// </summary>
    public event Action YouLose;
    // Use this for initialization
    void Start ()
    {
        // Loads first because every step below reads PlayerData.
        PlayerData.instance.LoadData();
        // Fires on odd mission levels from 7 upward: levels 7, 9 and 11 call ShowRateUs, while 6
        // and 8 do not.
        if (PlayerData.missionLevel >= 7 && PlayerData.missionLevel % 2 == 1)
        {
            RateUsManager.ShowRateUs(true);
        }

        pull.Init();
        // Must come before SetStereringType, which reads the playerTransform that InitCar sets
        // here.
        ChooseCar();

        WinchLogic.instance.Init();
        moneyText.text = PlayerData.Gold.ToString();
        // The handler is added on the PlayerData type and is never removed here, so it can run
        // after this scene's label is destroyed; the null check covers that case.
        PlayerData.GoldChanged += () =>
        {
            if (moneyText != null) moneyText.text = PlayerData.Gold.ToString();
        };
        SetStereringType(PlayerData.steeringType);

        StartCoroutine(MovePlayerMark());
        StartCoroutine(MoveBotMark());
        // Only a finished tutorial unpauses here. Otherwise CheckTutorialComplition decides, and
        // it shows the tutorial and pauses.
        if (PlayerData.tutorialCompleted == 1)
        {
            Play();
        }
    }

    /// <summary>
    /// Every second, places the marker 50 units above the player with the same rotation. It waits
    /// on scaled time, so it stands still while the game is paused.
    /// </summary>
    IEnumerator MovePlayerMark()
    {
        var wfs = new WaitForSeconds(1);
        while (true)
        {
            playerMark.transform.position = playerTransform.position + Vector3.up * 50;
            playerMark.transform.rotation = playerTransform.rotation;
            yield return wfs;
        }
    }
    IEnumerator MoveBotMark()
    {
        var wfs = new WaitForSeconds(1);
        while (true)
        {
            // With no bots, the marker is parked at (1000, 0, 0) instead of following
            // botTransform.
            if (RivalController.instance.botList.Count > 0)
            {
                botMark.transform.position = botTransform.position + Vector3.up * 50;
                botMark.transform.rotation = botTransform.rotation;
            }
            else botMark.transform.position = Vector3.right * 1000;
            yield return wfs;
        }
    }

    /// <summary>
    /// Spawns the saved car type as the player and points the hands' controller and the shared GUIs
    /// at it.
    /// </summary>
    void ChooseCar()
    {
        City currentCity = MissionManager.instance.cityPoints[PlayerData.currentCity];
        Debug.Log((CarType)PlayerData.currentCar);
        // First throws if no entry in cars has a type equal to PlayerData.currentCar.
        playerCar = InitCar(cars.First(car => (int)car.type == PlayerData.currentCar), currentCity, false);
        Hands.rccCarControl = playerCar.GetComponent<RCCCarControllerV2>();
        instance.inDirt = false;
        commonGUI.SetActive(true);
        commonCarGUI.SetActive(true);
    }

    /// <summary>
    /// Moves an existing car to the city's spawn point without spawning a new one; bots use
    /// spawnPointBot.
    /// </summary>
    public void InitMovePos(CarView _car, City _city, bool _isBot)
    {
        _car.transform.position = _isBot ? _city.spawnPointBot.position : _city.spawnPoint.position;
        _car.transform.eulerAngles = _isBot ? _city.spawnPointBot.eulerAngles : _city.spawnPoint.eulerAngles;
    }

    public CarView InitCar(CarView _car, City _city, bool _isBot)
    {
        // Picks the bot or player spawn point of the city and passes its position and angles on.
        return InitCar(_car, _isBot ? _city.spawnPointBot.position : _city.spawnPoint.position, _isBot ? _city.spawnPointBot.eulerAngles : _city.spawnPoint.eulerAngles, _isBot);
    }

    public CarView InitCar(CarView _car, Vector3 _pos, Vector3 _angle, bool _isBot)
    {
        // SampleHeight is relative to the terrain, so the terrain's own y is added, plus 2.1 so
        // the car drops onto the ground. Example: terrain at y = 5 with a sampled height of 12
        // gives a spawn y of 19.1.
        _pos.y = terrain.SampleHeight(_pos) + terrain.transform.position.y + 2.1f;


        Debug.Log(_car);
        if (_car == null)
        {
            return null;
        }
        // Clones the car's view object, not the CarView itself, and reads the CarView from the
        // clone.
        CarView outCar = Instantiate(_car.view, _pos, Quaternion.Euler(_angle)).GetComponent<CarView>();

        //play exhaust particle effect
        var particles = outCar.view.GetComponentsInChildren<ParticleSystem>();
        foreach (var ps in particles)
        {
            ps.gameObject.SetActive(true);
        }

        // Requires direct children named ExhaustParticles and DirtParticles, because their
        // childCount is read right away.
        Transform exhaustParticles = outCar.transform.FindChild("ExhaustParticles");
        for (int j = 0; j < exhaustParticles.childCount; j++)
        {
            exhaustParticles.GetChild(j).gameObject.SetActive(true);
        }

        //play dirt particle effect
        Transform dirtParticles = outCar.transform.FindChild("DirtParticles");
        for (int j = 0; j < dirtParticles.childCount; j++)
        {
            dirtParticles.GetChild(j).gameObject.SetActive(true);
        }

        var carController = outCar.view.GetComponent<RCCCarControllerV2>();
        Debug.Log(carController.ToString());

        // Bot setup: removes the camera config, retags the car as Bot, marks cargo damage and
        // wheels as non-player, adds mass and hands driving to an added AI controller.
        if (_isBot)
        {
            Destroy(outCar.view.GetComponent<RCCCarCameraConfig>());
            outCar.view.GetComponent<TagMaster>().SetTag("Bot");
            CargoDamage[] cargoDamages = (outCar.view.GetComponentsInChildren<CargoDamage>(true));
            for (int i = 0; i < cargoDamages.Length; i++)
            {
                cargoDamages[i].isPlayer = false;
            }
            RCCWheelCollider[] wheels = outCar.view.GetComponentsInChildren<RCCWheelCollider>(true);
            for (int i = 0; i < wheels.Length; i++)
            {
                wheels[i].isPlayer = false;
            }
            // add some mass to bot
            List<Rigidbody> rigidbodies = new List<Rigidbody>();
            rigidbodies.Add(outCar.view.GetComponent<Rigidbody>());
            TrailerMaster[] trailers = (outCar.view.GetComponentsInChildren<TrailerMaster>(true));
            for (int i = 0; i < trailers.Length; i++)
            {
                rigidbodies.Add(trailers[i].GetComponent<Rigidbody>());
            }
            for (int i = 0; i < rigidbodies.Count; i++)
            {
                // Scales the main body and every trailer body: a 2000 kg truck becomes 3000 kg.
                rigidbodies[i].mass *= 1.5f;
            }
            carController.mobileController = false;
            var ai = outCar.view.AddComponent<RCCAICarController>();
            ai.wideRayLength = 10;
            ai.tightRayLength = 10;
            ai.sideRayLength = 10;
            // A layer mask of 0 includes no layers.
            ai.obstacleLayers = 0;
            ai.nextWaypointPassRadius = 7;
            outCar.view.name += " (BOT)";
            botTransform = outCar.transform;
            Debug.Log("bot init end");
        }
        else
        {
            // A truck whose own modification is on it already gets no second one.
            if (!outCar.view.GetComponent<Modifications>()) outCar.view.AddComponent<Modifications>();
            // The camera and camera manager are pointed at this car only after playerTransform
            // holds it.
            playerTransform = outCar.transform;
            FindObjectOfType<RCCCarCamera>().playerCar = playerTransform;
            playerHeadLights = outCar.GetComponentInChildren<HeadLights>();
            if (playerHeadLights == null)
            {
                Debug.LogWarning("There's no headlights on player's car");
            }

            FindObjectOfType<RCCCamManager>().init();
        }

        outCar.view.SetActive(true);
        // KillOrStartEngine is called only while engineRunning is false.
        if(!carController.engineRunning)
        {
            carController.KillOrStartEngine();
        }

        Debug.Log("return car");
        return outCar;
    }

    /// <summary>
    /// A tutorialCompleted value of 0 means the tutorial is not done: it is shown and the game
    /// paused; any other value resumes play.
    /// </summary>
    public void CheckTutorialComplition()
    {
        if (PlayerData.tutorialCompleted == 0)
        {
            tutorialObject.SetActive(true);
            Pause();
        }
        else
        {
            Play();
        }
    }

    public void TutorialCompleted()
    {
        Play();
        // Resumes play before marking and saving the tutorial as done.
        PlayerData.instance.TutorialCompleted();
        PlayerData.instance.SaveData();
    }

    /// <summary>
    /// Only records and saves the flag; the time scale is left as it is.
    /// </summary>
    public void TutorialCompletedLogging()
    {
        PlayerData.instance.TutorialCompletedTimber();
        PlayerData.instance.SaveData();
    }

    public void TutorialCompletedTow()
    {
        PlayerData.instance.TutorialCompletedTow();
        PlayerData.instance.SaveData();
    }


    void ShowWinMenu()
    {
        AudioManager.instance.PlaySound("win");
        StartCoroutine(InvokeAdOnLevelEnded());
        Pause();
        // Yohoo! (Reward)
        if (PlayerData.missionLevel == PlayerData.highestLevel && PlayerData.missionLevel < 30)
        {
            PlayerData.highestLevel++;
        }
        // Adds the mission reward to the gold, which also updates moneyText through GoldChanged.
        taskController.AddGold(taskController.currentTask.reward);

        PlayerData.instance.SaveData();

        taskController.gameGUI.SetActive(false);
        winMenu.Show(taskController.currentTask.reward);
        towGUI.SetActive(false);
        towCarGUI.SetActive(false);
        instance.commonGUI.SetActive(false);
        PlayerData.instance.SaveData();
    }


    /// <summary>
    /// "Выполнено задание" в режиме Доставка
    /// </summary>
    void ShowTaskCompletionMenu()
    {
        AudioManager.instance.PlaySound("win");
        StartCoroutine(InvokeAdOnLevelEnded());
        Pause();
        taskController.AddGold(freeRideTaskController.CurrentTask.reward);
        PlayerData.instance.SaveData();
        taskCompletionMenu.Show(freeRideTaskController.CurrentTask.reward);
    }

    public void GameOver()
    {
        Pause();
        instance.commonGUI.SetActive(false);
        // Switches off the other UI before the lose screen is shown.
        HideOthersCanvases();
        lose_screen.SetActive(true);
        if (YouLose != null)
        {
            YouLose();
        }
        AudioManager.instance.PlaySound("fail");
        StartCoroutine(InvokeAdOnLevelEnded());
    }

    public void HideOthersCanvases()
    {
        Transform parentForBunchOfCanvases = lose_screen.GetComponentInParent<Transform>();
        Transform[] otherCanvases = parentForBunchOfCanvases.gameObject.GetComponentsInChildren<Transform>();

        foreach(Transform canvas in otherCanvases)
        {
            // Every active transform found is switched off except those named EventSystem or
            // RCCCanvas.
            if((canvas.gameObject.name != "EventSystem") && (canvas.gameObject.name != "RCCCanvas"))
            {
                canvas.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits 0.5 seconds before pausing and showing the lose screen; WaitForSeconds runs on scaled
    /// time, so it cannot wait in a paused game.
    /// </summary>
    IEnumerator ExplodeCar()
    {
        yield return new WaitForSeconds(0.5f);
        Pause();
        // Hides only the task and tow GUIs and the shared GUI, not every canvas as GameOver does.
        taskController.gameGUI.SetActive(false);

        //Tow Truck GUI
        towGUI.SetActive(false);
        instance.commonGUI.SetActive(false);
        lose_screen.SetActive(true);
        if (YouLose != null)
        {
            YouLose();
        }
        AudioManager.instance.PlaySound("fail");
        StartCoroutine(InvokeAdOnLevelEnded());
    }

    /// <summary>
    /// Pauses and hides the GUIs but does not show a lose screen itself.
    /// </summary>
    public void FreeRideTaskLose()
    {
        Pause();
        taskController.gameGUI.SetActive(false);
        instance.commonGUI.SetActive(false);
        AudioManager.instance.PlaySound("fail");
        StartCoroutine(InvokeAdOnLevelEnded());
    }

    /// <summary>
    /// Counts unscaled time, which keeps running under the pause its callers set, and ends after
    /// about two seconds.
    /// </summary>
    IEnumerator InvokeAdOnLevelEnded()
    {
        float timeElapsed = 0.0f;
        while (timeElapsed < 2.0f)
        {
            timeElapsed += Time.unscaledDeltaTime;
            yield return null;
        }
    }

    public void Pause()
    {
        // A time scale of 0 halts physics and scaled time, which freezes the marker loops and
        // ExplodeCar's wait.
        Time.timeScale = 0f;

        if (playerCar != null)
        {
            playerCar.gameObject.GetComponent<RCCCarControllerV2>().stopSound();
        }
    }

    public void Play()
    {
        Time.timeScale = 1f;

        if (playerCar != null)
        {
            playerCar.gameObject.GetComponent<RCCCarControllerV2>().startSound();
        }
    }

    public void Restart()
    {
        // Play runs before the reload because Time.timeScale is global and would otherwise keep
        // the new scene paused.
        Play();
        SceneManager.LoadScene("game");
    }

    public void Menu()
    {
        Play();
        Loading.SetActive(true);
        SceneManager.LoadScene("menu");
    }

    public void NextLevel()
    {
        Play();
        // Increments and saves before the reload so the new scene's Start reads the next level.
        PlayerData.missionLevel++;
        PlayerData.instance.SaveData();
        SceneManager.LoadScene("game");
    }

    /// <summary>
    /// Inspector context-menu entry; it jumps to the highest unlocked level and reloads.
    /// </summary>
    [ContextMenu("LoadHigest")]
    public void LoadLast()
    {
        PlayerData.missionLevel = PlayerData.highestLevel;
        PlayerData.instance.SaveData();
        SceneManager.LoadScene("game");
    }

    public void GoToUpgrade()
    {
        Play();
        // Sets the upgrade flag and clears the garage flag, so only one of the two is set when the
        // menu scene loads.
        PlayerData.instance.goToUpgradeMenuFlag = true;
        PlayerData.instance.goToGarageMenuFlag = false;
        Loading.SetActive(true);
        SceneManager.LoadScene("menu");
    }

    public void GoToGarage()
    {
        Play();
        PlayerData.instance.goToUpgradeMenuFlag = false;
        PlayerData.instance.goToGarageMenuFlag = true;
        Loading.SetActive(true);
        SceneManager.LoadScene("menu");
    }

    /// <summary>
    /// Mode 1 uses the on-screen steering wheel, 2 the accelerometer and 3 neither; any other value
    /// is stored but changes no controller flag. A failing save is logged and swallowed.
    /// </summary>
    public void SetStereringType(int i)
    {
        PlayerData.steeringType = i;
        RCCCarControllerV2 carController = instance.playerTransform.GetComponent<RCCCarControllerV2>();

        if (PlayerData.steeringType == 1)
        {
            carController.steeringWheelControl = true;
            carController.useAccelerometerForSteer = false;
        }
        if(PlayerData.steeringType == 2)
        {
            carController.steeringWheelControl = false;
            carController.useAccelerometerForSteer = true;
        }
        if(PlayerData.steeringType == 3)
        {
            carController.useAccelerometerForSteer = false;
            carController.steeringWheelControl = false;
        }

        try
        {
            PlayerData.instance.SaveData();
        }
        catch (Exception)
        {
            Debug.Log("SaveException");
        }
    }

    public void Popup(string message)
    {
        // Takes a pooled object by the key "Popup", shows it at the player's position and lifts it
        // 0.2 along the player's local up axis.
        var p = pull.Pop("Popup").GetComponent<InGamePopup>();
        p.Show(playerTransform.position, Color.white, message, 0);
        p.transform.Translate(0, 0.2f, 0, playerTransform);
    }

    public void ShowPopup(string mes, int mon)
    {
        popUp.gameObject.SetActive(true);
        popUp.ShowPopup(mes, mon);
    }

    public void ShowPopup(string mes)
    {
        textPopUp.gameObject.SetActive(true);
        // Passes 3 as the popup's display time.
        textPopUp.ShowPopupTimed(mes, 3);
    }

    /// <summary>
    /// Teleports the player to the nearest reset point and zeroes its linear velocity; resPoints
    /// must hold at least one point.
    /// </summary>
    public void RescueButton()
    {
        Transform closestPoint = GetClosestResetPoint();
        playerTransform.position = closestPoint.position;
        playerTransform.rotation = closestPoint.rotation;
        playerTransform.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    /// <summary>
    /// serching point that closest to player's current position
    /// </summary>
    /// <returns></returns>
    Transform GetClosestResetPoint()
    {
        Transform closest = null;
        float minPath = Mathf.Infinity;
        Vector3 carpos = playerTransform.position;
        foreach (Transform point in instance.resPoints)
        {
            float path = Vector3.Distance(point.position, carpos);
            if (path < minPath)
            {
                closest = point;
                minPath = path;
            }
        }
        return closest;
    }
    /// <summary>
    /// Light Buttin On Player`s Car Controll Panel
    /// </summary>
    public void ChangeLight()
    {
        Debug.Log(playerHeadLights);
        // HeadLights cycles the state and returns the new one, which picks the sprite shown.
        LightStates ls = playerHeadLights.ChangeLight();
        ShowSprite(ls);
    }
    /// <summary>
    /// Switching Sprite On Player`s Car Controll Panel
    /// </summary>
    /// <param name="ls"></param>
    void ShowSprite(LightStates ls)
    {
        // All three sprites are hidden first so that exactly one is shown when a known state
        // arrives.
        lightOff.SetActive(false);
        lightNear.SetActive(false);
        lightFar.SetActive(false);
        switch (ls)
        {
            case LightStates.OFF:
                {
                    lightOff.SetActive(true);
                    lightOn = false;
                    break;
                }
            case LightStates.NEAR:
                {
                    lightNear.SetActive(true);
                    lightOn = true;
                    break;
                }
            case LightStates.FAR:
                {
                    lightFar.SetActive(true);
                    lightOn = true;
                    break;
                }
        }
    }
    /// <summary>
    /// Changing Lower Gear
    /// </summary>
    public void LowGear()
    {
        // The buttons are swapped according to the state before the toggle.
        if (instance.lowGear)
        {
            lowOnButton.SetActive(false);
            lowOffButton.SetActive(true);
        }
        else
        {
            lowOnButton.SetActive(true);
            lowOffButton.SetActive(false);
        }
        var carController = playerTransform.GetComponent<RCCCarControllerV2>();
        if (lowGear)
        {
            carController.automaticGear = true;
            // Leaving low gear undoes the entry step: with 400 torque and 120 max speed, entering
            // gives 800 and 60, and leaving restores 400 and 120.
            carController.engineTorque = carController.engineTorque / 2;
            carController.maxspeed = carController.maxspeed * 2;
            lowGear = false;
        }
        else
        {
            // Entering low gear puts the car in gear 0 unless it is reversing and turns off
            // automatic shifting.
            if (!carController.reverseGear)
            {
                carController.currentGear = 0;
            }
            carController.automaticGear = false;
            carController.engineTorque = carController.engineTorque * 2;
            carController.maxspeed = carController.maxspeed / 2;
            lowGear = true;
        }
    }
    /// <summary>
    /// Changing Diff Lock
    /// </summary>
    public void DiffLock()
    {
        if (instance.diffLock)
        {
            diffLockOnButton.SetActive(false);
            diffLockOffButton.SetActive(true);
        }
        else
        {
            diffLockOnButton.SetActive(true);
            diffLockOffButton.SetActive(false);
        }
        var carController = playerTransform.GetComponent<RCCCarControllerV2>();
        // Releasing the lock turns automatic shifting back on, and engaging it turns automatic
        // shifting off.
        if (diffLock)
        {
            carController.automaticGear = true;
            carController.diffLock = false;
            diffLock = false;
        }
        else
        {
            carController.automaticGear = false;
            carController.diffLock = true;
            diffLock = true;
        }
    }
}
