/*
 * Defines the serializable save data. GameData holds player progress, settings, owned cars and
 * trailers, and a position and rotation for each car. Struct wrappers carry Vector3 and Quaternion
 * values as separate float fields, and PlayerCar records each car's upgrades, fuel, durability and
 * purchase state.
 */
using UnityEngine;

[System.Serializable]
public class GameData
{
    public bool day;
    public float dayTimer;
    public int currentCar;
    public int currentTrailer;
    public int currentCity;
    public int playerLevel;
    public int missionLevel;
    public int highestLevel;
    public int steeringType;
    public int tutorialCompleted;
    public int tutorialCompletedLogging;
    public int tutorialCompletedTow;

    public int menuSteeringChoose;

    public PlayerCar[] cars;
    public bool[] trailers;

    public Vector3Serializer[] carPositions;
    public QuaternionSerializer[] carRotations;

    public byte[] fogOfWar;
}

[System.Serializable]
public struct Vector3Serializer
{
    public float x;
    public float y;
    public float z;

    public Vector3Serializer(Vector3 v3)
    {
        x = v3.x;
        y = v3.y;
        z = v3.z;
    }

    /// <summary>
    /// Fill overwrites the struct in place. Being a struct, it changes only the value it is called
    /// on, so a saved pose must be filled through its array element, not through a local copy.
    /// </summary>
    public void Fill(Vector3 v3)
    {
        x = v3.x;
        y = v3.y;
        z = v3.z;
    }

    /// <summary>
    /// Builds a new Vector3 on each read.
    /// </summary>
    public Vector3 V3 { get { return new Vector3(x, y, z); } }
}

[System.Serializable]
public struct QuaternionSerializer
{
    public float x;
    public float y;
    public float z;
    public float w;

    public QuaternionSerializer(Quaternion q)
    {
        x = q.x;
        y = q.y;
        z = q.z;
        w = q.w;
    }

    public void Fill(Quaternion q)
    {
        x = q.x;
        y = q.y;
        z = q.z;
        w = q.w;   
    }

    public Quaternion Q { get { return new Quaternion(x, y, z, w); } }
}



[System.Serializable]
public class PlayerCar
{
    public CarType type;
    public int engineUpgrade;
    public int brakeUpgrade;
    public int steerUpgrade;
    public float tankVolume;
    /// <summary>
    /// Readonly fields are set only in the constructor, which makes both limits 100 for every car
    /// built through it.
    /// </summary>
    public readonly float MAXTANKVOLUME;
    public float durability;
    public readonly float MAXDURABILITY;
    public int price;
    public bool bought;
    public bool current;

    public PlayerCar(CarType type, int price, bool bought = false, float tankVolume = 100, float durability = 100)
    {
        this.type = type;
        this.price = price;
        this.bought = bought;
        this.tankVolume = tankVolume;
        this.MAXTANKVOLUME = 100;
        this.durability = durability;
        this.MAXDURABILITY = 100;
        // Upgrade levels start at 1, and a new car starts as not current and, by default, not
        // bought.
        this.engineUpgrade = 1;
        this.brakeUpgrade = 1;
        this.steerUpgrade = 1;
        current = false;
    }
}
