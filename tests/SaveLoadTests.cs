/*
 * Buys car index 2 with the cheat gold and sets steering type 2, quits, and starts again in the
 * same data folder. It then checks that the gold (100 + 10000 − 850 = 9250), the purchase, the
 * current car and the steering type were all saved. ClearData then returns gold and ownership to
 * their defaults.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class SaveLoadTests
{
    [Fact]
    public void ProgressSavedAndLoadedAcrossRestarts()
    {
        string folder = Play.NewFolder();
        Play.Start(folder);
        Play.Do("call MenuController.MissionsRegime", "frames 1", "call cheatButton.OnPointerClick",
            "call RightButton.OnPointerClick", "call RightButton.OnPointerClick", "call BuyButton.OnPointerClick",
            "call PlayerData.SetSteeringType 2");
        Host.Quit();

        Play.Start(folder);
        Play.Do("call MenuController.MissionsRegime", "frames 1");
        Assert.Equal("9250", Play.Text("MoneyText"));
        Assert.True(PlayerData.instance.playerCars[2].bought);
        Assert.Equal(2, PlayerData.currentCar);
        Assert.Equal(2, PlayerData.steeringType);

        Play.Do("call PlayerData.ClearData");
        Assert.Equal(100, PlayerData.Gold);
        Assert.False(PlayerData.instance.playerCars[2].bought);
        Assert.False(PlayerData.instance.playerTrailers[1]);
    }
}
