/*
 * Drives whole game scenarios end to end through the Play and Scenes helpers: each test calls
 * Play.Start, loads a level with Play.Game (optionally with a vehicle index and a scene name),
 * then feeds Play.Do a series of string steps and checks components, PlayerData and on-screen
 * texts. Steps such as "enter", "exit", "hit", "call", "drag", "axis" and "frames N" run in the
 * order given, so each assertion sees the state left by every step before it. Tests read and
 * overwrite shared singletons (GameManager.instance, PlayerData, TruckConditionMaster.instance)
 * directly between steps.
 */
using Assets.Source.Misc;
using Assets.Source.Missions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// These tests share one game world and static player data. xUnit runs tests of one collection one
/// at a time, so none of these runs in parallel with another or with GameRuleTests, which uses the
/// same collection name.
/// </summary>
[Collection("World")]
public class GameJobTests
{
    /// <summary>
    /// Read on each access rather than cached, so every use sees the instance that is current at
    /// that point of the test.
    /// </summary>
    static GameManager Gm
    {
        get { return GameManager.instance; }
    }

    [Fact]
    public void MissionCheckpointsMoveArrowAndFinishPays()
    {
        Play.Start();
        // Set before Play.Game so the level loads as mission 1; finishing it must raise
        // highestLevel to 2, which is checked at the end.
        PlayerData.missionLevel = 1;
        Play.Game();
        // Gold is taken before the reward so the final check tests a +500 difference and not an
        // absolute amount.
        int gold = PlayerData.Gold;
        // Checkpoints are taken in order: each entry must move the task arrow on to the next
        // target, ending at Finish.
        Play.Do("enter Checkpoint1 Truck1");
        Assert.Equal("Checkpoint2", Gm.taskController.arrow.target.name);
        Play.Do("enter Checkpoint2 Truck1");
        Assert.Equal("Finish", Gm.taskController.arrow.target.name);
        // 25 frames after Finish the money text must be mid count-up, strictly between 0 and 500.
        // 40 more frames must settle it at the full 500 while gold grows by exactly 500.
        Play.Do("enter Finish Truck1", "frames 25");
        Assert.False(Play.Find<MeshRenderer>("Finish").enabled);
        int shown = int.Parse(Play.Text("money"));
        Assert.True(shown > 0 && shown < 500, "counting up: " + shown);
        Play.Do("frames 40");
        Assert.Equal("500", Play.Text("money"));
        Assert.Equal(gold + 500, PlayerData.Gold);
        Assert.Equal(2, PlayerData.highestLevel);
        Assert.Equal("MISSION COMPLETE", Play.Text("winMenu"));
    }

    [Fact]
    public void FreeRideTaskPaysResetsLogsAndLostTaskShowsPanel()
    {
        Play.Start();
        // Vehicle 0 in the FreeRegime scene; the free-ride task is started by calling its
        // controller method directly.
        Play.Game(0, "FreeRegime");
        int gold = PlayerData.Gold;
        Transform first = Scenes.Find("KirovetsLog1").transform, last = Scenes.Find("KirovetsLog3").transform;
        // Start positions of the first and last log are recorded before the logs are lifted 5
        // units, so the reset can be compared against them.
        Vector3[] start = { first.localPosition, last.localPosition };
        Play.Do("call FreeRideTaskController.StartTask 1");
        first.localPosition += Vector3.up * 5;
        last.localPosition += Vector3.up * 5;
        // Finishing must hide both logs, put them back at their recorded positions, pay 400 and
        // leave each log's sleepThreshold at 0.1.
        Play.Do("enter Finish Truck1", "frames 60");
        Assert.False(first.gameObject.activeSelf || last.gameObject.activeSelf);
        Assert.Equal(start, new[] { first.localPosition, last.localPosition });
        Assert.Equal("400", Play.Text("money"));
        Assert.Equal(gold + 400, PlayerData.Gold);
        Assert.Equal("TASK COMPLETE", Play.Text("taskCompletionMenu"));
        Assert.Equal(0.1f, first.GetComponent<Rigidbody>().sleepThreshold);

        // After a restart the timer is left 0.1 s, so 10 frames must run it out, show the
        // failed-task panel and pause the game with timeScale 0.
        Play.Do("call GameManager.Restart", "frames 2");
        Gm.timer.residualTime = 0.1f;
        Play.Do("frames 10");
        Assert.Equal("TASK FAILED", Play.Text("loseFreeRideTask"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void LoseTriggerTimerAndCargoDamageShowLoseScreen()
    {
        Play.Start();
        Play.Game();
        // Four separate ways to lose are checked, each after a restart: the LoseZone trigger, the
        // timer running out, cargo damage and the Cliff trigger.
        Play.Do("enter LoseZone Truck1");
        Assert.Equal("YOU LOSE", Play.Text("lose_screen"));

        // Two frames after Restart the lose screen must be gone, so each later loss is seen on a
        // fresh screen.
        Play.Do("call GameManager.Restart", "frames 2");
        Assert.Null(Scenes.Find("lose_screen"));
        Gm.timer.residualTime = 0.1f;
        Play.Do("frames 10");
        Assert.Equal("YOU LOSE", Play.Text("lose_screen"));

        Play.Do("call GameManager.Restart", "frames 2");
        // Ten hits of strength 5 must bring PlayerData.Durability to exactly 0; the lose screen is
        // only expected 30 frames later.
        for (int i = 0; i < 10; i++)
        {
            Play.Do("hit Truck1 Rock 5");
        }
        Assert.Equal(0f, PlayerData.Durability);
        Play.Do("frames 30");
        Assert.Equal("YOU LOSE", Play.Text("lose_screen"));

        Play.Do("call GameManager.Restart", "frames 2", "enter Cliff Truck1");
        Assert.Equal("YOU LOSE", Play.Text("lose_screen"));
    }

    [Fact]
    public void MissionInfoPanelAndCancelPenalty()
    {
        Play.Start();
        // Mission 2 with the truck placed at (3000, 0, 3500); one frame lets the info panel fill
        // in the city, the 2.00 KM distance and the cancel penalty of 70.
        PlayerData.instance.currentMission = 2;
        Play.Game();
        Gm.playerTransform.position = new Vector3(3000, 0, 3500);
        Play.Do("frames 1");
        Assert.Equal("Town4_MightSprings", Play.Text("cityNameText"));
        Assert.Equal("2.00 KM", Play.Text("distText"));
        Assert.Equal("IF YOU CANCEL YOUR JOB, PENALTY OF 70 WILL BE APPLIED.", Play.Text("penaltyText"));
    }

    [Fact]
    public void TowCouplesCarOnBothTipsAndDecouples()
    {
        Play.Start();
        Play.Game();
        // The tow switch must be on and the car must be on both tips before the attach button
        // becomes interactable.
        Play.Do("call towObject.OnPointerClick", "enter towTipLeft UAZ", "enter towTipRight UAZ", "frames 1");
        Assert.True(Play.Find<Button>("attachCar").interactable);
        Play.Do("call attachCar.OnPointerClick", "frames 2");
        CarEvacuation uaz = Play.Find<CarEvacuation>("UAZ");
        ConfigurableJoint joint = Play.Find<TowController>("Truck1").carHand.GetComponent<ConfigurableJoint>();
        Assert.Equal(EvacuationState.AttachedToCarOnPlatform, uaz.State);
        Assert.Equal("DETACH", Play.Text("attachCarText"));
        Assert.Same(uaz.GetComponent<Rigidbody>(), joint.connectedBody);
        // The anchor (0, 2.34, 6.6) matches the UAZ row of the per-name table in GameRuleTests.
        // The towed body must stay non-kinematic so physics keeps moving it.
        Assert.Equal(new Vector3(0, 2.34f, 6.6f), joint.connectedAnchor);
        Assert.False(joint.connectedBody.isKinematic);
        // After 140 frames UAZLog1 must have no Rigidbody and LoggingTruck's collider must be off.
        // 20 frames later the log must have a Rigidbody of mass 300 again.
        Play.Do("frames 140");
        Assert.Null(Scenes.Find("UAZLog1").GetComponent<Rigidbody>());
        Assert.False(Play.Find<Collider>("LoggingTruck").enabled);
        Play.Do("frames 20");
        Assert.Equal(300f, Scenes.Find("UAZLog1").GetComponent<Rigidbody>().mass);

        float time = Gm.timer.residualTime;
        // A strength-10 hit while towing must take 30 s off the timer and show a "-30 sec" popup.
        Play.Do("hit Truck1 Rock 10");
        Assert.Equal(time - 30, Gm.timer.residualTime);
        Assert.Equal("-30 sec", Play.Text("PopupText"));

        // Clicking the tow switch again decouples, sets the button text back to ATTACH and leaves
        // UAZLog1 without a Rigidbody.
        Play.Do("call towObject.OnPointerClick", "frames 2");
        Assert.Equal(EvacuationState.Decoupled, uaz.State);
        Assert.Equal("ATTACH", Play.Text("attachCarText"));
        Assert.Null(Scenes.Find("UAZLog1").GetComponent<Rigidbody>());
    }

    [Fact]
    public void TowCraneScrollbarsMoveUnitsAndCrooksFollow()
    {
        Play.Start();
        Play.Game();
        Manipulator m = Play.Find<Manipulator>("Truck1");
        // Each scrollbar is held at 0 for 10 frames and then released, so every check sees its
        // unit after the same span of motion.
        Play.Do("drag craneScollbar 0", "frames 10", "drag craneScollbar release", "drag handScrollbar 0", "frames 10",
            "drag handScrollbar release", "drag ropeScrollbar 0", "frames 10", "drag ropeScrollbar release", "frames 1");
        // Euler angles read back in the 0..360 range, so a small downward crane pitch such as -5°
        // reads as 355 and falls inside the asserted range.
        Assert.InRange(m.craneUnit.localEulerAngles.x, 345f, 359.9f);
        Assert.True(m.handUnit.localPosition.z > 0.05f);
        Assert.True(m.ropeUnit.localScale.y > 2.1f);
        // Assert.Equal goes through Vector3.Equals, which compares components exactly, so each
        // crook must sit on its rope's first child with no offset.
        Assert.Equal(m.leftRope.GetChild(0).position, m.leftCrook.position);
        Assert.Equal(m.rightRope.GetChild(0).position, m.rightCrook.position);
        // Reeling for 150 frames with the rope scrollbar at 0 must end with the Rope line renderer
        // turned off.
        Play.Do("drag ropeScrollbar 0", "frames 150", "drag ropeScrollbar release");
        Assert.False(Play.Find<LineRenderer>("Rope").enabled);
    }

    [Fact]
    public void LoggingCraneSticksAndScrollbarsMoveUnitsAndReleasePoses()
    {
        Play.Start();
        Play.Game(1);
        LoggingTruckManipulator m = Play.Find<LoggingTruckManipulator>("Truck2");
        // The rotation stick is held at 1 for 10 frames and zeroed before the unit1 scrollbar is
        // dragged, so the two motions are checked separately.
        Play.Do("axis RotationStickHor3 1", "frames 10", "axis RotationStickHor3 0", "drag unit1Scroll 0", "frames 10");
        Assert.True(m.rotTransform.localEulerAngles.y > 1f);
        Assert.InRange(m.unit1.localEulerAngles.x, 300f, 359f);
        Play.Do("drag unit1Scroll release", "call LoggingTruckManipulator.ReleaseUp");
        // ReleaseUp must set fixed poses: 20.9 for unit3 and 356 for unit4_bottom, which is -4°
        // read back in 0..360. Both are compared to 3 decimals.
        Assert.Equal(20.9f, m.unit3.localEulerAngles.x, 3);
        Assert.Equal(356f, m.unit4_bottom.localEulerAngles.x, 3);
        // Within one frame, ReleaseAll must zero the rotation, unit1 and unit3, and put
        // unit4_bottom at 326, which is -34°.
        Play.Do("call LoggingTruckManipulator.ReleaseAll", "frames 1");
        Assert.Equal(Vector3.zero, m.rotTransform.localEulerAngles);
        Assert.Equal(0f, m.unit1.localEulerAngles.x, 3);
        Assert.Equal(0f, m.unit3.localEulerAngles.x, 3);
        Assert.Equal(326f, m.unit4_bottom.localEulerAngles.x, 3);
        m.unit2.localEulerAngles = new Vector3(0, 40, 0);
        // ReleaseSmoothAll must move gradually: two frames from 40° must leave unit2's yaw between
        // 30 and 39.9, neither unchanged nor snapped to rest.
        Play.Do("call LoggingTruckManipulator.ReleaseSmoothAll", "frames 2");
        Assert.InRange(m.unit2.localEulerAngles.y, 30f, 39.9f);
    }

    [Fact]
    public void LoggingTreesFallLogsCountedAndCargoRidesTrailer()
    {
        Play.Start();
        Play.Game(1);
        // TreeGroup1 starts with exactly one Log and Spare with none, before any tree is cut.
        Assert.Single(Scenes.Find("TreeGroup1").GetComponentsInChildren<Log>());
        Assert.Empty(Scenes.Find("Spare").GetComponentsInChildren<Log>());
        GameObject tree = Scenes.Find("Tree");
        // When the hand takes the Tree, it must get a Rigidbody of mass 2000, Branch must move
        // under it, the break sound must play and its mesh must be hidden.
        Play.Do("enter hand Tree");
        Assert.Equal(2000f, tree.GetComponent<Rigidbody>().mass);
        Assert.Same(tree.transform, Scenes.Find("Branch").transform.parent);
        Assert.True(Gm.treeBreak.isPlaying);
        Assert.False(tree.GetComponent<MeshRenderer>().enabled);
        // The same Tree entering LogsCart twice counts once, so with the Log the LogInCart count
        // is 2; the Tree leaving then drops it to 1.
        Play.Do("enter LogsCart Tree", "enter LogsCart Tree", "enter LogsCart Log");
        Assert.Equal(2, Gm.taskController.items[ItemType.LogInCart]);
        Play.Do("exit LogsCart Tree");
        Assert.Equal(1, Gm.taskController.items[ItemType.LogInCart]);

        Transform log = Scenes.Find("Log").transform;
        // The Log becomes a child of LogTrigger while inside it. 260 frames after it leaves, it
        // must have no parent and the Tree's Rigidbody must be gone.
        Play.Do("enter LogTrigger Log");
        Assert.Same(Scenes.Find("LogTrigger").transform, log.parent);
        Play.Do("exit LogTrigger Log", "frames 260");
        Assert.Null(log.parent);
        Assert.Null(tree.GetComponent<Rigidbody>());
    }

    [Fact]
    public void UpgradesBoughtInMenuAppliedToSpawnedCar()
    {
        Play.Start();
        // The menu steps press the cheat button, go four steps right in the car list, buy, open
        // upgrades, then click engine twice, brakes once and tow three times before starting. The
        // spawned Truck5 must carry the matching torque, brake and steerHelper.
        Play.Do("call MenuController.MissionsRegime", "frames 1", "call cheatButton.OnPointerClick");
        for (int i = 0; i < 4; i++)
        {
            Play.Do("call RightButton.OnPointerClick");
        }
        Play.Do("call BuyButton.OnPointerClick", "call BtnUpgrades.OnPointerClick", "call engineButton.OnPointerClick",
            "call engineButton.OnPointerClick", "call breaksButton.OnPointerClick", "call towButton.OnPointerClick",
            "call towButton.OnPointerClick", "call towButton.OnPointerClick", "call startButton.OnPointerClick", "frames 2");
        RCCCarControllerV2 car = Play.Find<RCCCarControllerV2>("Truck5");
        Assert.Equal(2875f, car.engineTorque);
        Assert.Equal(2750f, car.brake);
        Assert.Equal(0.4f, car.steerHelper);
    }

    [Fact]
    public void TruckConditionBarsRefuelRepairCrash()
    {
        Play.Start();
        Play.Game();
        TruckConditionMaster tc = TruckConditionMaster.instance;
        Play.Do("call TruckConditionMaster.Crash 99.9", "call TruckConditionMaster.Crash 99.9", "frames 1");
        Assert.Equal(0.9f, tc.healthBarImage.fillAmount, 3);
        Assert.True(tc.fuelBarImage.fillAmount < 1f);
        Play.Do("call TruckConditionMaster.Repair");
        Assert.Null(Scenes.Find("repairLabel"));
        tc.fuelCurrent = 899;
        Play.Do("call TruckConditionMaster.Refuel");
        Assert.Null(Scenes.Find("refillLabel"));
        Play.Do("frames 11");
        Assert.InRange(tc.fuelCurrent, 903.9f, 904f);
        Play.Do("frames 200");
        Assert.True(tc.healthCurrent >= 999f && tc.fuelCurrent >= 999f);
        Assert.Equal(1f, tc.healthBarImage.fillAmount, 2);
    }

    [Fact]
    public void UiPopupsFlashBarSliderFillAndCabin()
    {
        Play.Start();
        Play.Game();
        Play.Do("call GameManager.Popup HELLO");
        Assert.Equal("HELLO", Play.Text("PopupText"));
        Play.Do("call GameManager.ShowPopup WELL DONE", "frames 1");
        Assert.Equal("WELL DONE", Play.Text("message"));
        Play.Do("frames 80");
        Assert.Null(Scenes.Find("PopupText"));
        Assert.NotNull(Scenes.Find("textPopUp"));
        Play.Do("frames 180");
        Assert.Null(Scenes.Find("textPopUp"));

        FlashBar flash = Play.Find<FlashBar>("fuelBarImage");
        Image bar = flash.GetComponent<Image>();
        Play.Do("frames 15");
        Assert.NotEqual(Color.white, bar.color);
        flash.needFlash = false;
        Play.Do("frames 1");
        Assert.Equal(Color.white, bar.color);

        Play.Do("drag FuelSlider 0.01");
        Assert.Null(Scenes.Find("Fill Area"));
        Play.Do("drag FuelSlider 0.3");
        Assert.NotNull(Scenes.Find("Fill Area"));

        Play.Do("call CabinHideButton.OnPointerClick");
        Assert.NotNull(Scenes.Find("Cabin"));
        Play.Do("call RCCCamManager.ChangeCamera", "call RCCCamManager.ChangeCamera", "call RCCCamManager.ChangeCamera",
            "call RCCCamManager.ChangeCamera", "call CabinHideButton.OnPointerClick");
        Assert.Null(Scenes.Find("Cabin"));
        Play.Do("call CabinShowButton.OnPointerClick");
        Assert.NotNull(Scenes.Find("Cabin"));
    }

    [Fact]
    public void WorldHelpersPathsLevelsWaterDampersStoreLinks()
    {
        Play.Start();
        // The bundle id is set before the level loads; the rate-us link checked below must carry
        // it.
        Application.bundleIdentifier = "com.sellatia.trucks";
        Play.Game(2);
        PathRoot path = Play.Find<PathRoot>("Path1");
        // Path1's points are expected at y = 2, spaced 100 apart along x.
        Assert.Equal(new[] { new Vector3(0, 2, 0), new Vector3(100, 2, 0), new Vector3(200, 2, 0) }, path.listPointsV3);
        Play.Do("call Points.PutAllChildesOnTerrain");
        // PutAllChildesOnTerrain must drop Point3 to ground height 0 at (100, 0, 20).
        Assert.Equal(new Vector3(100, 0, 20), Scenes.Find("Point3").transform.position);
        Transform points = Scenes.Find("Points").transform, low = Scenes.Find("Point1").transform, under = Scenes.Find("Point2").transform;
        points.position = new Vector3(0, 50, 0);
        low.position = new Vector3(0, 30, 20);
        under.position = new Vector3(50, -3, 20);
        Play.Do("call Points.PutAllChildesOnTerrain");
        // On the second pass the parent at y 50 stays put, Point1 at y 30 drops to 0, and Point2
        // at y -3, below the ground, is left where it is.
        Assert.Equal(new[] { new Vector3(0, 50, 0), new Vector3(0, 0, 20), new Vector3(50, -3, 20) }, new[] { points.position, low.position, under.position });
        points.position = new Vector3(5, -5, 0);
        // PutPointOnTerrain must also leave a point below ground, here at y -5, unmoved.
        Play.Do("call Points.PutPointOnTerrain");
        Assert.Equal(new Vector3(5, -5, 0), points.position);
        Assert.Equal("MISSION LEVEL 0", Play.Text("Level0Sign"));

        // On Truck3 an x speed of 0.4 must stay untouched over 4 frames, while 1.1 and 10 must end
        // damped to 0.36 and 0.2916.
        Rigidbody rb = Play.Find<Rigidbody>("Truck3");
        rb.velocity = new Vector3(0.4f, 0, 0);
        Play.Do("frames 4");
        Assert.Equal(0.4f, rb.velocity.x);
        rb.velocity = new Vector3(1.1f, 0, 0);
        Play.Do("frames 4");
        Assert.Equal(0.36f, rb.velocity.x, 4);
        rb.velocity = new Vector3(10, 0, 0);
        Play.Do("frames 4");
        Assert.Equal(0.2916f, rb.velocity.x, 4);

        Material water = Play.Find<MeshRenderer>("Water").sharedMaterial;
        // The water's _WaveOffset must equal (1, 2, 3, 4) scaled by Time.time / 20; at 10 s, for
        // example, that is (0.5, 1, 1.5, 2).
        Assert.Equal(new Vector4(1, 2, 3, 4) * (Time.time / 20f), water.GetVector("_WaveOffset"));

        // The store buttons record their OpenURL calls in Play.Log, and within 2 frames NextLevel
        // must show the level 1 sign and remove Barrier.
        Play.Do("call MoreGamesButton.OnPointerClick", "call RateUsButton.OnPointerClick", "call GameManager.NextLevel", "frames 2");
        Assert.Contains("OpenURL: market://search?q=pub:Example+Studio+Two", Play.Log.ToString());
        Assert.Contains("OpenURL: market://details?id=com.sellatia.trucks", Play.Log.ToString());
        Assert.Equal("MISSION LEVEL 1", Play.Text("Level1Sign"));
        Assert.Null(Scenes.Find("Barrier"));
    }
}
