using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[CollectionDefinition("World", DisableParallelization = true)]
public class World
{
}

/// <summary>
/// Starts the program as example/ does, in a new data folder, and plays its commands.
/// </summary>
public static class Play
{
    public static StringWriter Log;

    public static string NewFolder()
    {
        return Path.Combine(Path.GetTempPath(), "truck-tests", Guid.NewGuid().ToString("N"));
    }

    public static void Start(string folder = null)
    {
        Log = new StringWriter();
        Console.SetOut(Log);
        Host.Reset(folder ?? NewFolder());
        PlayerData.missionLevel = 0;
        PlayerData.steeringType = 0;
        PlayerData.GameRegime = GameRegime.OnlyMissions;
        Application.bundleIdentifier = "com.example.trucks";
        Scenes.Register();
        SceneManager.LoadScene("menu");
    }

    /// <summary>
    /// Commands as typed on the program's standard input.
    /// </summary>
    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
        Assert.DoesNotContain("Error: ", Log.ToString());
    }

    /// <summary>
    /// From the menu into the game with the car at index car, in the regime's menu.
    /// </summary>
    public static void Game(int car = 0, string regime = "MissionsRegime")
    {
        Do("call MenuController." + regime, "frames 1", "call cheatButton.OnPointerClick");
        for (int i = 0; i < car; i++)
        {
            Do("call RightButton.OnPointerClick");
        }
        Do("call BuyButton.OnPointerClick");
        if (SceneManager.GetActiveScene().name == "menu")
        {
            Do("call BuyButton.OnPointerClick");
        }
        Do("frames 2");
    }

    public static T Find<T>(string name) where T : Component
    {
        return Scenes.Find<T>(name);
    }

    public static string Text(string name)
    {
        return Find<UnityEngine.UI.Text>(name).text;
    }
}
