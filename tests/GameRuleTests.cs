/*
 * Pins the numeric rules behind upgrades, towing, hit penalties, rope limits, the object pool,
 * level progress and repair by running the game with Play steps and reading the results.
 * StartWithUpgrades, Couple and Decouple bundle the step sequences the tests repeat. Couple and
 * Decouple act on an already running level, and Couple expects the tow switch to be on already.
 * The timer figures imply 0.02 s a frame: 245 frames take 4.9 s off the clock.
 */
using System.Collections.Generic;
using Assets.Source.Misc;
using UnityEngine;
using Xunit;

[Collection("World")]
public class GameRuleTests
{
    /// <summary>
    /// Upgrade levels are written to the car's PlayerCar entry after the missions menu opens and
    /// before Play.Game, so the spawned car is built with them. The method returns that car's
    /// controller.
    /// </summary>
    static RCCCarControllerV2 StartWithUpgrades(int car, int engine, int brake, int steer)
    {
        Play.Start();
        Play.Do("call MenuController.MissionsRegime", "frames 1");
        PlayerCar pc = PlayerData.instance.playerCars[car];
        pc.engineUpgrade = engine;
        pc.brakeUpgrade = brake;
        pc.steerUpgrade = steer;
        Play.Game(car);
        return GameManager.instance.playerTransform.GetComponent<RCCCarControllerV2>();
    }

    // Engine and brake +5 % of base a level, once per car; the crane trucks' steer bonus goes to the crane.
    [Fact]
    public void ModificationBonusesPerVehicle()
    {
        // Car 4 at engine level 2 and brake level 6, from a base of 2500: 2500 × 1.10 = 2750 and
        // 2500 × 1.30 = 3250. Steer level 7 gives a steerHelper of 0.7.
        RCCCarControllerV2 rcc = StartWithUpgrades(4, 2, 6, 7);
        Assert.Equal(new[] { 2750f, 3250f, 0.7f }, new[] { rcc.engineTorque, rcc.brake, rcc.steerHelper });

        List<float> torques = new List<float>();
        rcc = StartWithUpgrades(1, 4, 0, 5);
        // The crane trucks turn the steer level into crane sensitivity: level 5 gives 1.1 on both
        // the logging and the timber truck.
        Assert.Equal(1.1f, rcc.GetComponent<LoggingTruckManipulator>().sensitivity, 5);
        torques.Add(rcc.engineTorque);
        rcc = StartWithUpgrades(2, 1, 1, 5);
        Assert.Equal(1.1f, rcc.GetComponent<TimberTruckManipulator>().sensitivity, 5);
        torques.Add(rcc.engineTorque);
        rcc = StartWithUpgrades(0, 2, 2, 4);
        Manipulator m = rcc.GetComponent<Manipulator>();
        Assert.Equal(new[] { 1.2f, 0.3f + 0.4f / 70 }, new[] { m.sensitivity, m.handSensitivity });
        torques.Add(rcc.engineTorque);
        torques.Add(rcc.brake);
        // Engine levels 4, 1 and 2 give 3000, 2625 and 2750, which is 2500 plus 20, 5 and 10 %.
        // Car 0's brake level 2 gives 2750.
        Assert.Equal(new[] { 3000f, 2625f, 2750f, 2750f }, torques);
    }

    static void Couple(string car)
    {
        // The car sits on both tips for a frame before attach is clicked, and two more frames let
        // the joint be built.
        Play.Do("enter towTipLeft " + car, "enter towTipRight " + car, "frames 1", "call attachCar.OnPointerClick", "frames 2");
    }

    // Decouples with the tow switch, takes the car off the tips and waits out the three seconds.
    static void Decouple(string car)
    {
        // 151 frames clear the three-second wait of 150 frames. The final tow click turns the
        // switch back on, so the next Couple needs no extra click.
        Play.Do("call towObject.OnPointerClick", "frames 1", "exit towTipLeft " + car, "exit towTipRight " + car, "frames 151",
            "call towObject.OnPointerClick");
    }

    [Fact]
    public void TowJointSetUpForEachVehicleName()
    {
        Play.Start();
        Play.Game();
        Play.Do("call towObject.OnPointerClick");
        GameObject car = Scenes.Find("UAZ");
        GameObject hand = Play.Find<TowController>("Truck1").carHand;
        // The UAZ is renamed to each case name, which checks that the joint setup follows the
        // towed car's name: anchor, lower X limit, yaw and vertical motion. Only LoggingTruck gets
        // a non-zero anchor on the hand side.
        var cases = new (string name, Vector3 anchor, float lowX, ConfigurableJointMotion yaw, ConfigurableJointMotion y)[]
        {
            ("Car", new Vector3(0, 2, 6), 0, ConfigurableJointMotion.Free, ConfigurableJointMotion.Locked),
            ("FuelTruckKamaz", new Vector3(0, 1.5f, 7), -60, ConfigurableJointMotion.Limited, ConfigurableJointMotion.Limited),
            ("LoggingTruck", new Vector3(0, 0, 8.96f), -60, ConfigurableJointMotion.Free, ConfigurableJointMotion.Limited),
            ("HarvesterTo", new Vector3(0, 2.34f, 8.2f), -60, ConfigurableJointMotion.Free, ConfigurableJointMotion.Limited),
            ("UAZ", new Vector3(0, 2.34f, 6.6f), -60, ConfigurableJointMotion.Limited, ConfigurableJointMotion.Limited),
            ("KRAZ", new Vector3(0, 1, 7), -60, ConfigurableJointMotion.Limited, ConfigurableJointMotion.Limited),
            ("TowKirovets", new Vector3(0, 2.9f, 9), -70, ConfigurableJointMotion.Limited, ConfigurableJointMotion.Limited),
        };
        foreach (var c in cases)
        {
            car.name = c.name;
            Couple(c.name);
            ConfigurableJoint joint = hand.GetComponent<ConfigurableJoint>();
            Assert.True(joint != null, c.name);
            Assert.Equal(c.anchor, joint.connectedAnchor);
            Assert.Equal(c.lowX, joint.lowAngularXLimit.limit);
            Assert.Equal(c.yaw, joint.angularYMotion);
            Assert.Equal(c.y, joint.yMotion);
            Assert.Equal(c.name == "LoggingTruck" ? new Vector3(0, -1.99f, 0) : Vector3.zero, joint.anchor);
            Assert.Same(car.GetComponent<Rigidbody>(), joint.connectedBody);
            // Each case is decoupled before the next one, so the following Couple builds a fresh
            // joint.
            Decouple(c.name);
        }
    }

    [Fact]
    public void TowAttachWindowOneSecondAndWaitThreeSecondsAfterDecouple()
    {
        Play.Start();
        Play.Game();
        CarEvacuation uaz = Play.Find<CarEvacuation>("UAZ");
        // Here the car reaches the tips 51 frames after attach was clicked, past the one-second
        // window, so nothing couples. The retry below reaches them 45 frames after the click and
        // couples.
        Play.Do("call towObject.OnPointerClick", "call TowController.ClickedAttach", "frames 51", "enter towTipLeft UAZ",
            "enter towTipRight UAZ", "frames 2");
        Assert.Equal(EvacuationState.Decoupled, uaz.State);
        Play.Do("exit towTipLeft UAZ", "call TowController.ClickedAttach", "frames 45", "enter towTipLeft UAZ", "frames 2");
        Assert.Equal(EvacuationState.AttachedToCarOnPlatform, uaz.State);

        // A click during the wait after a decouple couples only if the wait ends within its second.
        Play.Do("call towObject.OnPointerClick", "frames 1", "call towObject.OnPointerClick", "frames 50",
            "call attachCar.OnPointerClick", "frames 2");
        // The click comes 50 frames into the 150-frame wait, so the wait ends 100 frames after it,
        // past its second; the car stays decoupled even 150 frames later.
        Assert.Equal(EvacuationState.Decoupled, uaz.State);
        Play.Do("frames 150");
        Assert.Equal(EvacuationState.Decoupled, uaz.State);
        Assert.Equal("ATTACH", Play.Text("attachCarText"));
        Play.Do("call attachCar.OnPointerClick", "frames 2");
        Assert.Equal(EvacuationState.AttachedToCarOnPlatform, uaz.State);
        // The click comes 120 frames into the wait, so only about 30 frames remain; the car
        // couples once the wait ends, which is seen 40 frames later.
        Play.Do("call towObject.OnPointerClick", "frames 1", "call towObject.OnPointerClick", "frames 120",
            "call attachCar.OnPointerClick", "frames 2");
        Assert.Equal(EvacuationState.Decoupled, uaz.State);
        Play.Do("frames 40");
        Assert.Equal(EvacuationState.AttachedToCarOnPlatform, uaz.State);
    }

    [Fact]
    public void TowHitPenaltyRules()
    {
        Play.Start();
        Play.Game();
        Timer timer = GameManager.instance.timer;
        // With 100 s left, a strength-6.9 hit costs nothing and a strength-7 hit costs 30 s, so 7
        // is the lowest strength that charges.
        timer.residualTime = 100;
        Play.Do("hit Truck1 Rock 6.9");
        Assert.Equal(100f, timer.residualTime);
        Play.Do("hit Truck1 Rock 7");
        Assert.Equal(70f, timer.residualTime);
        // 245 frames (4.9 s) later a strength-20 hit costs nothing, since 70 - 4.9 = 65.1. Six
        // frames later, 5.02 s after the charged hit, it costs 30 again: 65.1 - 0.12 - 30 = 34.98
        // ≈ 35.
        Play.Do("frames 245", "hit Truck1 Rock 20");
        Assert.Equal(65.1f, timer.residualTime, 1);
        Play.Do("frames 6", "hit Truck1 Rock 20");
        Assert.Equal(35f, timer.residualTime, 1);
        // A charge larger than the time left stops at 0: 30 - 5.02 leaves 24.98, and the 30 s
        // penalty ends at 0, not below it.
        timer.residualTime = 30;
        Play.Do("frames 251", "hit Truck1 Rock 20");
        Assert.Equal(0f, timer.residualTime);
    }

    [Fact]
    public void RopeScaleStaysWithinOneToSixteen()
    {
        Play.Start();
        Play.Game();
        Transform rope = Play.Find<Manipulator>("Truck1").ropeUnit;
        // Started just under the 16 cap, lengthening stops between 16 and 16.03. Started just
        // above 1, shortening stops between 0.97 and 1, and from there the rope can still
        // lengthen.
        rope.localScale = new Vector3(1, 15.95f, 1);
        Play.Do("drag ropeScrollbar 0", "frames 20");
        Assert.InRange(rope.localScale.y, 16f, 16.03f);
        rope.localScale = new Vector3(1, 1.05f, 1);
        Play.Do("drag ropeScrollbar 1", "frames 20");
        Assert.InRange(rope.localScale.y, 0.97f, 1f);
        Play.Do("drag ropeScrollbar 0", "frames 2");
        Assert.True(rope.localScale.y > 1f);
    }

    [Fact]
    public void PoolGrowsWhenAllNodesTakenAndReturns()
    {
        Play.Start();
        Play.Game();
        MonoPull pull = MonoPull.Instance;
        Transform holder = Scenes.Find("Popup").transform;
        // Two pops give distinct objects and leave 3 children under the Popup holder. Return
        // deactivates an object, the next pop hands the same object back, Return with an explicit
        // key acts the same, and an unknown key throws.
        GameObject a = pull.Pop("Popup");
        GameObject b = pull.Pop("Popup");
        Assert.NotSame(a, b);
        Assert.Equal(3, holder.childCount);
        pull.Return(a);
        Assert.False(a.activeSelf);
        Assert.Same(a, pull.Pop("Popup"));
        pull.Return(b, "Popup");
        Assert.Same(b, pull.Pop("Popup"));
        Assert.Equal(3, holder.childCount);
        Assert.Throws<KeyNotFoundException>(() => pull.Pop("Nothing"));
    }

    [Fact]
    public void WinRaisesHighestLevelOnlyAtHighestAndUnderThirty()
    {
        Play.Start();
        Play.Game();
        // Rows are {missionLevel, highestLevel before, expected after}. Mission 0 below highest 1
        // changes nothing, 29 at 29 rises to 30, 30 at 30 stays 30, and 5 below 7 leaves 7.
        int[,] levels = { { 0, 1, 1 }, { 29, 29, 30 }, { 30, 30, 30 }, { 5, 7, 7 } };
        for (int i = 0; i < levels.GetLength(0); i++)
        {
            PlayerData.missionLevel = levels[i, 0];
            PlayerData.highestLevel = levels[i, 1];
            Play.Do("enter Finish Truck1");
            Assert.Equal(levels[i, 2], PlayerData.highestLevel);
        }
    }

    [Fact]
    public void RepairAtFullHealthRefusedWithoutCharge()
    {
        Play.Start();
        Play.Game();
        TruckConditionMaster tc = TruckConditionMaster.instance;
        int gold = PlayerData.Gold;
        // One frame lets health start at the full 999. A repair then must leave the repair label
        // showing, health at 999 and gold unchanged.
        Play.Do("frames 1", "call TruckConditionMaster.Repair", "frames 20");
        Assert.NotNull(Scenes.Find("repairLabel"));
        Assert.Equal(999f, tc.healthCurrent);
        Assert.Equal(gold, PlayerData.Gold);
    }
}
