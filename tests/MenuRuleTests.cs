/*
 * Checks the rules behind single controls: the ends of the garage arrows, the formulas for stats
 * and upgrade prices, the default save, the steering modes, low gear and diff lock, the choice of
 * rescue point, and KostilBody's velocity damping. Most tests set a value directly on PlayerData
 * or on the truck's components, run one command, and compare the result with numbers worked out
 * from that value. Stats and Arrows read shared UI elements by name, so they only work while the
 * garage is on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("World")]
public class MenuRuleTests
{
    /// <summary>
    /// Reads the three stat texts of the car on screen, in the order engine, brakes, tires.
    /// </summary>
    static string[] Stats()
    {
        return new[] { Play.Text("EngineText"), Play.Text("BreaksText"), Play.Text("TiresText") };
    }

    /// <summary>
    /// Reads whether the left and right arrows are clickable; at an end of a list the arrow
    /// pointing past it is disabled.
    /// </summary>
    static bool[] Arrows()
    {
        return new[] { Play.Find<Button>("LeftButton").interactable, Play.Find<Button>("RightButton").interactable };
    }

    [Fact]
    public void GarageArrowsStopAtBothEndsAndStatsFollowFormulas()
    {
        Play.Start();
        Play.Do("call MenuController.MissionsRegime", "frames 1");
        Assert.Equal(new[] { false, true }, Arrows());
        // Pressing left at the first car does nothing, so Car1 is still shown.
        Play.Do("call LeftButton.OnPointerClick");
        Assert.True(MenuJobTests.On("Car1"));
        PlayerCar car = PlayerData.instance.playerCars[1];
        // The upgrade levels are set on the data before the car is shown, so the displayed stats
        // come from these levels: engine 100 + 2 × 10 = 120, brakes 10 + 3 × 5 = 25, tires 15.
        car.engineUpgrade = 3;
        car.brakeUpgrade = 4;
        car.steerUpgrade = 2;
        Play.Do("call RightButton.OnPointerClick");
        Assert.Equal(new[] { "120", "25", "15" }, Stats());
        // Seven more clicks from index 1 reach index 8, which is Car8, the last car.
        for (int i = 0; i < 7; i++)
        {
            Play.Do("call RightButton.OnPointerClick");
        }
        Assert.True(MenuJobTests.On("Car8"));
        Assert.Equal(new[] { true, false }, Arrows());
        // Car8 has no upgrades, so these are its base stats.
        Assert.Equal(new[] { "166", "16", "16" }, Stats());
        Play.Do("call BtnTrailers.OnPointerClick");
        // The trailers tab starts at its first entry, so the arrows reset.
        Assert.Equal(new[] { false, true }, Arrows());
        // The second click is past the end of the two trailers and leaves Trailer2 on screen.
        Play.Do("call RightButton.OnPointerClick", "call RightButton.OnPointerClick");
        Assert.True(MenuJobTests.On("Trailer2"));
        Assert.Equal(new[] { true, false }, Arrows());
    }

    [Fact]
    public void UpgradePricesRiseByLevelAndFullLevelDisables()
    {
        Play.Start();
        Play.Do("call MenuController.MissionsRegime", "frames 1", "call cheatButton.OnPointerClick", "call BtnUpgrades.OnPointerClick", "frames 1");
        int spent = 0;
        for (int level = 1; level < 10; level++)
        {
            // Each level costs 8 more than the one before, from 20 at level 1 to 84 at level 9;
            // the nine prices add up to 468, which leaves 9632 gold.
            int price = 20 + 8 * (level - 1);
            Assert.Equal(new[] { price.ToString(), "LEVEL " + level }, new[] { Play.Text("engineUpgradeCost"), Play.Text("engineLevelText") });
            Play.Do("call engineButton.OnPointerClick");
            spent += price;
        }
        Assert.Equal(10100 - spent, PlayerData.Gold);
        Assert.Equal("LEVEL 10", Play.Text("engineLevelText"));
        Assert.False(Play.Find<Button>("engineButton").interactable);
        Assert.True(Play.Find<Button>("breaksButton").interactable && Play.Find<Button>("towButton").interactable);
        // Calling the upgrade directly at level 10 neither charges gold nor raises the level, so
        // the cap does not depend on the disabled button.
        Play.Do("call UpgradeController.UpgradeEngine");
        Assert.Equal(10100 - spent, PlayerData.Gold);
        Assert.Equal(10, PlayerData.instance.playerCars[0].engineUpgrade);
    }

    [Fact]
    public void PlayerDataDefaultsWithNoSave()
    {
        // The statics are changed before Play.Start to show that a start in an empty folder resets
        // every one of them to its default.
        PlayerData.Gold = 5;
        PlayerData.playerLevel = 4;
        PlayerData.highestLevel = 9;
        PlayerData.currentCar = 3;
        PlayerData.currentTrailer = 1;
        Play.Start();
        PlayerData pd = PlayerData.instance;
        Assert.Equal(new[] { 100, 1, 1, 0, 0 }, new[] { PlayerData.Gold, PlayerData.playerLevel, PlayerData.highestLevel,
            PlayerData.currentCar, PlayerData.currentTrailer });
        Assert.Equal(new[] { true, false }, pd.playerTrailers);
        // Only the first two cars are owned; they have price 0 and the others rise from 850 to
        // 5050.
        Assert.Equal(new[] { true, true, false, false, false, false, false, false }, System.Array.ConvertAll(pd.playerCars, c => c.bought));
        Assert.Equal(new[] { 0, 0, 850, 1300, 1950, 2850, 3750, 5050 }, System.Array.ConvertAll(pd.playerCars, c => c.price));
        Assert.False(pd.canContinue);
    }

    [Fact]
    public void SteeringTypesSetTheController()
    {
        Play.Start();
        Play.Game();
        RCCCarControllerV2 rcc = GameManager.instance.playerTransform.GetComponent<RCCCarControllerV2>();
        int[] types = { 1, 2, 3, 0 };
        bool[,] expect = { { true, false }, { false, true }, { false, false }, { true, true } };
        for (int i = 0; i < types.Length; i++)
        {
            // Both flags are set to true before each call, so the result shows only what that
            // steering type sets.
            rcc.steeringWheelControl = rcc.useAccelerometerForSteer = true;
            Play.Do("call GameManager.SetStereringType " + types[i]);
            Assert.Equal(new[] { expect[i, 0], expect[i, 1] }, new[] { rcc.steeringWheelControl, rcc.useAccelerometerForSteer });
            Assert.Equal(types[i], PlayerData.steeringType);
        }
    }

    [Fact]
    public void LowGearAndDiffLockToggleBackAndForth()
    {
        Play.Start();
        Play.Game();
        GameManager gm = GameManager.instance;
        RCCCarControllerV2 rcc = gm.playerTransform.GetComponent<RCCCarControllerV2>();
        // Torque and maximum speed are kept so the test can check that low gear doubles and halves
        // them and that switching it off restores both.
        float torque = rcc.engineTorque, speed = rcc.maxspeed;
        // Low gear takes the car from gear 3 down to gear 0.
        rcc.currentGear = 3;
        Play.Do("call lowOffButton.OnPointerClick");
        Assert.True(gm.lowGear && !rcc.automaticGear && rcc.currentGear == 0 && MenuJobTests.On("lowOnButton") && !MenuJobTests.On("lowOffButton"));
        Assert.Equal(new[] { torque * 2, speed / 2 }, new[] { rcc.engineTorque, rcc.maxspeed });
        Play.Do("call lowOnButton.OnPointerClick");
        Assert.True(!gm.lowGear && rcc.automaticGear && !MenuJobTests.On("lowOnButton") && MenuJobTests.On("lowOffButton"));
        Assert.Equal(new[] { torque, speed }, new[] { rcc.engineTorque, rcc.maxspeed });
        rcc.reverseGear = true;
        rcc.currentGear = 1;
        Play.Do("call lowOffButton.OnPointerClick");
        // In reverse gear 1, low gear leaves the gear unchanged.
        Assert.Equal(1, rcc.currentGear);
        Play.Do("call diffLockOffButton.OnPointerClick");
        // Diff lock also switches off automatic gearing, and switching it off turns automatic
        // gearing back on.
        Assert.True(rcc.diffLock && !rcc.automaticGear && MenuJobTests.On("diffLockOnButton") && !MenuJobTests.On("diffLockOffButton"));
        Play.Do("call diffLockOnButton.OnPointerClick");
        Assert.True(!rcc.diffLock && rcc.automaticGear && !MenuJobTests.On("diffLockOnButton") && MenuJobTests.On("diffLockOffButton"));
    }

    [Fact]
    public void RescueMovesToNearestPoint()
    {
        Play.Start();
        Play.Game();
        GameManager gm = GameManager.instance;
        Transform car = gm.playerTransform;
        // The point is given a 90-degree yaw so the assert also shows that the rescue copies the
        // point's rotation.
        gm.resPoints[1].rotation = Quaternion.Euler(0, 90, 0);
        car.position = new Vector3(1000, 4, 450);
        Play.Do("call GameManager.RescueButton");
        Assert.True(car.position == gm.resPoints[1].position && car.rotation == gm.resPoints[1].rotation);
        car.position = new Vector3(1900, 4, 900);
        Play.Do("call GameManager.RescueButton");
        Assert.True(car.position == gm.resPoints[2].position);
    }

    // Sets the velocity before KostilBody's read step and runs its read and damping steps.
    static void Step(Rigidbody rb, Vector3 velocity, Vector3 angular)
    {
        rb.velocity = velocity;
        rb.angularVelocity = angular;
        Play.Do("frames 2");
    }

    [Fact]
    public void KostilBodyDampsVelocityJumpsAndClampsYaw()
    {
        Play.Start();
        Play.Game();
        Play.Do("frames 60");
        KostilBody kb = GameManager.instance.playerTransform.GetComponent<KostilBody>();
        Rigidbody rb = kb.SelfRigidbody;
        // Finds the coroutine's phase: after this the next frame reads the velocity.
        rb.velocity = new Vector3(0, 0, 0.3f);
        Play.Do("frames 1");
        Play.Do(kb.curentVelosVector3 == rb.velocity ? "frames 1" : "frames 2");
        // A change from 0.3 to 0.6 is accepted as it is.
        Step(rb, new Vector3(0, 0, 0.6f), Vector3.zero);
        Assert.True(rb.velocity == new Vector3(0, 0, 0.6f));
        // A change from 0.6 to 1.3 counts as a jump, so the velocity becomes the last reading
        // times 0.9, which is 0.54; Unity's Vector3 == tolerates the float rounding.
        Step(rb, new Vector3(0, 0, 1.3f), Vector3.zero);
        Assert.True(rb.velocity == new Vector3(0, 0, 0.6f * 0.9f));
        // A second jump in a row is damped twice, 0.54 × 0.81, which is 0.9 squared.
        Step(rb, new Vector3(0, 0, 1.74f), Vector3.zero);
        Assert.True(rb.velocity == new Vector3(0, 0, 0.54f * 0.81f));
        // Feeding back the current velocity causes no jump, so only the angular clamp acts: yaw is
        // limited to 0.1 and x is left alone.
        Step(rb, rb.velocity, new Vector3(0.2f, 0.15f, 0));
        Assert.True(rb.angularVelocity == new Vector3(0.2f, 0.1f, 0));
        // Negative yaw is clamped to −0.1, and z is untouched.
        Step(rb, rb.velocity, new Vector3(0, -0.7f, 0.3f));
        Assert.True(rb.angularVelocity == new Vector3(0, -0.1f, 0.3f));
        // Yaw within the limit passes unchanged.
        Step(rb, rb.velocity, new Vector3(0, 0.05f, 0));
        Assert.True(rb.angularVelocity == new Vector3(0, 0.05f, 0));
    }
}
