using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("World")]
public class SaveLoadTests
{
    static PlayerData Spawn()
    {
        GameObject go = new GameObject("PlayerData");
        return go.AddComponent<PlayerData>();
    }

    static string NewFolder()
    {
        return Path.Combine(Path.GetTempPath(), "truck-tests", Guid.NewGuid().ToString("N"));
    }

    [Fact]
    public void ProgressSavedAndLoadedAcrossRestarts()
    {
        string folder = NewFolder();
        Host.Reset(folder);
        PlayerData data = Spawn();
        Assert.Equal(100, PlayerData.Gold);
        Assert.False(data.playerCars[2].bought);

        PlayerData.Gold = 777;
        PlayerData.highestLevel = 5;
        data.playerCars[2].bought = true;
        data.playerCars[0].engineUpgrade = 4;
        data.playerTrailers[1] = true;
        data.SaveData();

        Host.Reset(folder);
        PlayerData.Gold = 0;
        PlayerData.highestLevel = 0;
        data = Spawn();
        Assert.Equal(777, PlayerData.Gold);
        Assert.Equal(5, PlayerData.highestLevel);
        Assert.True(data.playerCars[2].bought);
        Assert.Equal(4, data.playerCars[0].engineUpgrade);
        Assert.True(data.playerTrailers[1]);

        Host.Reset(NewFolder());
        data = Spawn();
        Assert.Equal(100, PlayerData.Gold);
        Assert.Equal(1, PlayerData.highestLevel);
        Assert.False(data.playerCars[2].bought);
        Assert.False(data.playerTrailers[1]);
    }
}
