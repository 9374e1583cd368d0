/*
 * Keeps the player's progress and settings for the whole session and saves them between runs. Most
 * progress lives in static fields, so any script reads it without a reference. Gold goes to
 * PlayerPrefs and the rest goes to a binary file under Application.persistentDataPath. Awake keeps
 * one surviving instance and loads through LoadData. LoadData either applies defaults or reads the
 * file, and Initialize builds the car list. SaveData writes both stores, and it runs on quit and
 * after a steering change. Fog-of-war and day/night state are copied to and from their scene
 * components only when those exist.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Assets.Source.Missions;

public class PlayerData : MonoBehaviour
{
    public static PlayerData instance;

    public static int playerLevel = 0;
    public static int missionLevel = 0;
    public static int highestLevel = 0;
    public static int steeringType = 0;
	public static int tutorialCompleted = 0;
	public static int tutorialCompletedTimber = 0;
    public static int tutorialCompletedTow = 0;
    public static int menuSteeringChoose = 0;

    /// <summary>
    /// The first member is pinned to 0, so each following name is one higher, ending with
    /// SouthMilitaryBase_WhiteMesaMB at 11.
    /// </summary>
    [SerializeField]
    public enum Location
    {
        Town1_TwinLakes = 0, 
        Town2_Uptown, 
        Town3_Smallwood, 
        Town4_MightSprings, 
        Town5_HighHill, 
        Town6_LakeBlacid, 
        Town_7_WakeyHollow,
        SawmailEast_WoodmansSawmill,
        SawmailSouth_LumberJacksSawmill,
        Factory_PhordFactory,
        NorthMilitaryBase_NortfolkMB,
        SouthMilitaryBase_WhiteMesaMB
    };

	/// <summary>
	/// Has two entries, 0 and 1500, the same length as the playerTrailers array that LoadDefault
	/// creates.
	/// </summary>
	public int[] playerTrailersCost = new int[2] {0, 1500};

    [Header("MISSIONS")]
    [SerializeField]
    public Mission[] missions = new Mission[11];

    public static Action GoldChanged;
	public static Action TutorialComplitedEvent;

	public PlayerCar[] playerCars;
	public bool[] playerTrailers;

    string savePath = "/playerDatav0_1.dat";

    public Vector3Serializer[] carPositions;
    public QuaternionSerializer[] carRotations;

    public static int currentCar = 0;
	public static int currentTrailer = 0;
    public static int currentCity = 0;
    public static byte[] fogOfWar;

    public bool goToUpgradeMenuFlag = false;
    public bool goToGarageMenuFlag = false;

    /// <summary>
    /// Instance field, separate from the static missionLevel that is saved and restored.
    /// </summary>
    public int currentMission;
    public static float MaxDurability;
    private static float durability = 0f;
    public static event Action DurabilityChanged;

    /// <summary>
    /// True once SaveData has written the "GoldCurrent" key, which is the same key LoadData checks
    /// to decide between the save and the defaults.
    /// </summary>
    public bool canContinue
    {
        get
        {
            return PlayerPrefs.HasKey("GoldCurrent");
        }
    }

    public static GameRegime GameRegime { get; set; }
    /// <summary>
    /// The setter stores the value and then raises DurabilityChanged. Code that writes the private
    /// field directly raises nothing.
    /// </summary>
    public static float Durability
    {
        get
        {
            return PlayerData.durability;
        }
        set
        {
            PlayerData.durability = value;
            if (PlayerData.DurabilityChanged != null)
            {
                PlayerData.DurabilityChanged();
            }
        }
    }

    private static int gold;

    /// <summary>
    /// Assigning the property raises GoldChanged. LoadData and LoadDefault write the private field
    /// instead, so loading does not notify listeners.
    /// </summary>
    public static int Gold
    {
        get
        {
            return PlayerData.gold;
        }
        set
        {
            PlayerData.gold = value;
			if (PlayerData.GoldChanged != null)
			{
				PlayerData.GoldChanged();
			}
        }
    }

    /// <summary>
    /// The value for level n is 20 + 8*(n-1). For example, level 3 gives 20 + 16 = 36, and level 10
    /// gives 92. Levels outside 1 to 10 have no key.
    /// </summary>
    public static Dictionary<int, int> EngineUpgrade = new Dictionary<int, int>()
    {
        {1 , 20},
        {2 , 28},
        {3 , 36},
        {4 , 44},
        {5 , 52},
        {6 , 60},
        {7 , 68},
        {8 , 76},
        {9 , 84},
        {10, 92}
    };

    /// <summary>
    /// Holds the same level-to-value table as EngineUpgrade.
    /// </summary>
    public static Dictionary<int, int> BreaksUpgrade = new Dictionary<int, int>()
    {
        {1 , 20},
        {2 , 28},
        {3 , 36},
        {4 , 44},
        {5 , 52},
        {6 , 60},
        {7 , 68},
        {8 , 76},
        {9 , 84},
        {10, 92}
    };

    /// <summary>
    /// Holds the same table again, for steering.
    /// </summary>
    public static Dictionary<int, int> SteerUpgrade = new Dictionary<int, int>()
    {
        {1 , 20},
        {2 , 28},
        {3 , 36},
        {4 , 44},
        {5 , 52},
        {6 , 60},
        {7 , 68},
        {8 , 76},
        {9 , 84},
        {10, 92}
    };

    /// <summary>
    /// The first instance survives scene loads and loads the save. A later copy that wakes while
    /// one exists destroys its own GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;

            goToUpgradeMenuFlag = false;
            LoadData();
            goToUpgradeMenuFlag = false;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void LoadData()
    {
        Debug.Log("Load data");
        // With no gold key there is no usable save, so defaults are applied and the binary file is
        // not read.
        if (!PlayerPrefs.HasKey("GoldCurrent"))
        {
            LoadDefault();
            return;
        }

        gold = PlayerPrefs.GetInt("GoldCurrent");
        LoadBinaryFile();
    }

    /// <summary>
    /// Sets fresh-game values only in memory. Nothing is written until SaveData runs.
    /// </summary>
    private void LoadDefault()
    {
        gold = 100;
        playerLevel = 1;
        highestLevel = 1;
        // Set to 1 here, so TutorialCompleted never raises its event on a new game.
        tutorialCompleted = 1;
        menuSteeringChoose = 1;

		playerTrailers = new bool[2] {
			true,
			false
		};

		currentCar = 0;
		currentTrailer = 0;

        // The integer Random.Range excludes its upper bound, so without a MissionManager the city
        // is 0 to 3.
        currentCity = UnityEngine.Random.Range(0, MissionManager.instance ? MissionManager.instance.cityPoints.Length : 4);


        Initialize();

	}

    /// <summary>
    /// Raises TutorialComplitedEvent only on the first change from 0 to 1. Later calls do nothing.
    /// The timber and tow variants below share this event.
    /// </summary>
    public void TutorialCompleted()
    {
		if (tutorialCompleted == 0) {
			tutorialCompleted = 1;

			if (TutorialComplitedEvent != null) {
				TutorialComplitedEvent ();
			}
		}
    }

	public void TutorialCompletedTimber()
	{
		if (tutorialCompletedTimber == 0) {
			tutorialCompletedTimber = 1;

			if (TutorialComplitedEvent != null) {
				TutorialComplitedEvent ();
			}
		}
	}

    public void TutorialCompletedTow()
    {
		if (tutorialCompletedTow == 0) {
			tutorialCompletedTow = 1;

			if (TutorialComplitedEvent != null) {
				TutorialComplitedEvent ();
			}
		}
    }

    /// <summary>
    /// Writes gold to PlayerPrefs first, then writes every other field to the binary file.
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetInt("GoldCurrent", gold);
        PlayerPrefs.Save();

        SaveToBinaryFile();
    }

    void OnApplicationQuit()
    {
        SaveData();
    }    

    /// <summary>
    /// Saves through the singleton rather than this object, so the change is stored at once.
    /// </summary>
    public void SetSteeringType(int type)
    {
        steeringType = type;
        instance.SaveData();
    }

    /// <summary>
    /// Can be run from the component's context menu. It clears PlayerPrefs and resets memory but
    /// leaves the binary file. The next LoadData then finds no gold key and ignores that file.
    /// </summary>
    [ContextMenu("Clear")]
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
        Initialize();
        LoadDefault();
    }

    void SaveToBinaryFile()
    {
        // File.Create overwrites any previous save completely.
        using (System.IO.FileStream fileStream = System.IO.File.Create(Application.persistentDataPath + savePath))
        {
            
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            Debug.Log("<b>File saved at: </b>" + Application.persistentDataPath + savePath);

            GameData gameData = new GameData {
                playerLevel = playerLevel,
                missionLevel = missionLevel,
                highestLevel = highestLevel,
                steeringType = steeringType,
				tutorialCompleted = tutorialCompleted,
				tutorialCompletedLogging = tutorialCompletedTimber,
				tutorialCompletedTow = tutorialCompletedTow,
				menuSteeringChoose = menuSteeringChoose,
				cars = playerCars,
                trailers = playerTrailers,
                currentCar = currentCar,
				currentTrailer = currentTrailer,
				currentCity = currentCity
            };

            // A live FogOfWar supplies current values and refreshes the static cache. Without one,
            // the values last cached are saved, so fog survives scenes that lack the component.
            if (FogOfWar.current != null)
            {
                fogOfWar = FogOfWar.current.GetFogValues();
                gameData.fogOfWar = fogOfWar;
                Debug.Log("Fog Of War save");
            }
            else if (fogOfWar != null)
            {
                gameData.fogOfWar = fogOfWar;
                Debug.Log("Fog Of War save from PD");
            }

            // Day state is written only when a DayNight exists. Otherwise the GameData defaults
            // are saved.
            if (DayNight.instance)
            {
                gameData.day = DayNight.instance.toDay;
                gameData.dayTimer = DayNight.instance.colorTimer;
            }

            GetCurrentCar();

            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "game")
            {
                carPositions = new Vector3Serializer[playerCars.Length];
                carRotations = new QuaternionSerializer[playerCars.Length];
            }

            binaryFormatter.Serialize(fileStream, gameData);
        }
    }


	void LoadBinaryFile()
	{
		if (System.IO.File.Exists(Application.persistentDataPath + savePath)) 
		{
			using (System.IO.FileStream fileStream = System.IO.File.Open(Application.persistentDataPath + savePath, System.IO.FileMode.Open)) 
			{
				
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

				// The cast assumes the file holds a GameData graph. A file that does not fails
				// here.
				GameData gameData = (GameData)binaryFormatter.Deserialize (fileStream);

                playerLevel = gameData.playerLevel;
                missionLevel = gameData.missionLevel;
                highestLevel =  gameData.highestLevel;
                steeringType = gameData.steeringType;
				tutorialCompleted =  gameData.tutorialCompleted;
				tutorialCompletedTimber =  gameData.tutorialCompletedLogging;
                tutorialCompletedTow = gameData.tutorialCompletedTow;
                menuSteeringChoose = gameData.menuSteeringChoose;
                playerCars =  gameData.cars;
				playerTrailers =  gameData.trailers;
                currentCar = gameData.currentCar;
                currentCity = gameData.currentCity;
				currentTrailer = gameData.currentTrailer;

                // With a live FogOfWar, the saved values are pushed into it. Otherwise they are
                // kept in the static array until a scene with the component can use them.
                if (FogOfWar.current != null)
                {
                    fogOfWar = gameData.fogOfWar;
                    FogOfWar.current.SetFogValues(fogOfWar);
                    Debug.Log("Fog Of War load");
                }
                else if (fogOfWar != null)
                {
                    fogOfWar = gameData.fogOfWar;
                    Debug.Log("Fog Of War load from PD");
                } else if (fogOfWar == null && gameData.fogOfWar != null)
                {
                    fogOfWar = gameData.fogOfWar;
                    Debug.Log("Fog Of War load from menu");
                }

                if (DayNight.instance)
                {
                    DayNight.instance.toDay = gameData.day;
                    DayNight.instance.colorTimer = gameData.dayTimer;
                }

                GetCurrentCar();
			}
		} else
		{
			// On the first run with a gold key but no file, the default car list is built and
			// written at once, so later loads find a file.
			Initialize();
            SaveToBinaryFile();
		}
	}


	void Initialize()
	{
        // Builds eight cars. Only Track1 and Track2 get true and 0 as their flag and second
        // argument. The rest get false and values rising from 850 to 5050.
        playerCars = new PlayerCar[8];

        playerCars[0] = new PlayerCar(
            CarType.Track1,
            0,
            true,
            100f,
            100f
        );

        playerCars[1] = new PlayerCar(
            CarType.Track2,
            0,
            true,
            100f,
            100f
        );

        playerCars[2] = new PlayerCar(
            CarType.Track3,
            850,
            false,
            100f,
            100f
        );

        playerCars[3] = new PlayerCar(
            CarType.Track4,
            1300,
            false,   
            100f,
            100f
        );

        playerCars[4] = new PlayerCar(
            CarType.Track5,
            1950,
            false,
            100f,
            100f
        );

        playerCars[5] = new PlayerCar(
            CarType.Track6,
            2850,
            false,
            100f,
            100f
        );

        playerCars[6] = new PlayerCar(
            CarType.Track7,
            3750,
            false,
            100f,
            100f
        );

        playerCars[7] = new PlayerCar(
            CarType.Track8,
            5050,
            false,
            100f,
            100f
        );

		// Uses the property so DurabilityChanged fires. MaxDurability copies it, so the first car
		// starts at full durability.
		Durability = playerCars[0].durability;
		MaxDurability = Durability;
	}


	public PlayerCar GetCarOfType(CarType type)
	{
		// Returns the first car whose type matches, or the default when none does.
		return playerCars.FirstOrDefault(car => car.type == type);
	}

	public CarType GetCarTypeOfID(int _type)
	{
		// A plain cast with no range check, so an int outside CarType gives an unnamed enum value
		// instead of an error.
		return (CarType)_type;
	}

	public PlayerCar GetCurrentCar()
	{
		// Falls back to slot 0 when no car is marked current, so a car is returned whenever the
		// array is non-empty.
		PlayerCar foundCar = playerCars.FirstOrDefault(car => car.current == true);
        return foundCar == null ? playerCars[0] : foundCar;
	}

	
	public int GetCurrentCarId()
	{
		// Because of that fallback, this gives 0 when no car is flagged current.
		return playerCars.ToList().IndexOf(GetCurrentCar());
	}
}
