/*
 * Flies passenger tasks of level 1 end to end in 4.level. Each test reaches the level through
 * StartTask with a chosen method, then steers with Stick and Fly and drives the throttle slider,
 * the mouse and the keys through Play. Fly is given a stop condition, a point to steer to, an
 * altitude and a time limit, and TakeOff and VisitGoals are built on it. Most tests end in
 * AssertSuccessScreen, which reads the reward and the first star of the current passenger task.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The passenger flight 4.level and the crash, each test a task of level 1 flown with
/// the throttle slider, the mouse on the stick (or the tilt keys) and the HUD's buttons. A small
/// pilot below moves the stick as a player would, looking at the plane and the radar's target.
/// </summary>
public class PassengerFlightTests : FlightTest
{
    /// <summary>
    /// The plane is read from PassengerPlane.instance on each use, so it follows the scene that is
    /// loaded now.
    /// </summary>
    static PassengerPlane Plane { get { return PassengerPlane.instance; } }

    /// <summary>Full throttle, then the stick pulled back until the plane leaves the runway.</summary>
    void TakeOff()
    {
        // The mouse is pressed at the point the stick is worked from, and 12 s at full throttle
        // let the plane gain speed before the pull.
        Play("slide UISliderFirst 1\nmouse 192 180 down\nwait 12\n");
        Stick(0f, 1f);
        // The steering point is one unit ahead of the nose, so the plane holds its course; NaN is
        // passed as the altitude, and Fly runs until isOnRunway turns false, for at most 60 s.
        Fly(Plane, () => !Plane.isOnRunway, () => Plane.transform.position + Plane.transform.forward, () => float.NaN, 60f);
    }

    /// <summary>Flies through the radar's targets until the task counter is full.</summary>
    void VisitGoals(float altitudeAboveGoal, string button)
    {
        for (int goal = 1; goal <= GoalController.goalNum; goal++)
        {
            int got = goal;
            // With a button, the wait ends as soon as the arriveGoal button shows, and the click
            // then counts the goal; without one, reaching the target raises the count. The
            // altitude held is the target's height plus altitudeAboveGoal, for example 50 m above
            // each person.
            Fly(Plane, () => GoalController.hasGotGoalNum >= got || (button != null && GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.arriveGoal.activeInHierarchy),
                () => Radar.instance.target.position, () => Radar.instance.target.position.y + altitudeAboveGoal, 600f);
            if (button != null) Play("click " + button + "\n");
            // Each goal must raise the count by exactly one, in order.
            Assert.Equal(got, GoalController.hasGotGoalNum);
        }
    }

    /// <summary>The result screen after its delay: the task's success, its first star saved.</summary>
    void AssertSuccessScreen()
    {
        // 4 s cover the delay before the result screen; star 1 is read for the levelID of the
        // current task.
        string screen = Play("wait 4\nshow\n");
        Assert.Contains("UI/UIComplete/complete [on]", screen);
        Assert.Contains("UI/UIComplete/success/exp: EXP   +" + TaskData.passengerTask[TaskData.currentPassengerTask].reward_xp, screen);
        Assert.DoesNotContain("failReason", screen);
        Assert.True(ThreeStarTask.ReadLevelStarState(TaskData.passengerTask[TaskData.currentPassengerTask].levelID, 1));
    }

    [Fact]
    public void TakeOffFlyAndStopOnTheTargetRunway()
    {
        StartTask(PlayingMethod.Method.PassengerFlyingLand);
        GameData.setGold(10);
        // route[0] is the departure airport and route[1] the target; getAirport is indexed by
        // airport id minus 1.
        int[] route = SceneLoader.airportsId;
        Assert.Contains("UI/UIPlayPassenger/distanceLeft: D:", Play("wait 0.1\nshow\n"));
        TakeOff();
        Land(Plane, route[1], false);
        Assert.False(GameManager.gameOver);
        // Throttle 0 and 10 s let the plane roll to a stop on the runway before the arrival is
        // checked.
        Play("slide UISliderFirst 0\nwait 10\n");
        Assert.True(Plane.getAirport[route[1] - 1]);
        AssertSuccessScreen();
    }

    [Fact]
    public void TouchingEveryStarCompletes()
    {
        StartTask(PlayingMethod.Method.PassengerCollectMedal);
        // The medal task counter reads TASK:0 out of goalNum before take-off.
        Assert.Contains("UI/UIPlayPassenger/distanceLeft: TASK:0/" + GoalController.goalNum, Play("show\n"));
        TakeOff();
        VisitGoals(0f, null);
        AssertSuccessScreen();
    }

    [Fact]
    public void HelpAtEachPersonCountsThenCompletes()
    {
        StartTask(PlayingMethod.Method.PassengerSavePerson);
        GameData.setGold(10);
        TakeOff();
        // After take-off, the arriveGoal button is still hidden.
        Assert.DoesNotContain("arriveGoal", Play("show\n"));
        VisitGoals(50f, "arriveGoal");
        AssertSuccessScreen();
    }

    [Fact]
    public void GoalsInOrderMoveTheCurrentGoalOn()
    {
        StartTask(PlayingMethod.Method.PassengerFlyToGoal);
        GameObject[] goals = GoalController.goals;
        TakeOff();
        // Once the first goal is taken at a fixed 400 m, goal 2 gets the CurrentGoal tag and
        // becomes the radar target, so goals count only in order.
        Fly(Plane, () => GoalController.hasGotGoalNum == 1, () => goals[0].transform.position, () => 400f, 300f);
        Assert.Equal("CurrentGoal", goals[1].tag);
        Assert.Equal(goals[1].transform, Radar.instance.target);
        Assert.Contains("distanceLeft: TASK:1/" + goals.Length, Play("show\n"));
        // VisitGoals starts at goal 1 again, but its condition already holds, so it goes straight
        // on to goal 2.
        VisitGoals(400f, null);
        AssertSuccessScreen();
    }

    [Fact]
    public void DropOverEachGoalLetsTheCrateFall()
    {
        StartTask(PlayingMethod.Method.PassengerTransportGoods);
        TakeOff();
        // The drop button shows over the goal; its click lets the crate go.
        Fly(Plane, () => GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.arriveGoal.activeInHierarchy, () => Radar.instance.target.position, () => 500f, 300f);
        Play("click arriveGoal\n");
        GoodsMove crate = GameManager.instance.goods;
        Assert.True(crate.gameObject.activeSelf);
        float y = crate.transform.position.y;
        Play("wait 1\n");
        // The crate must fall between 45 and 55 m in the one second.
        Assert.InRange(crate.transform.position.y, y - 55f, y - 45f);
        VisitGoals(500f, "arriveGoal");
        AssertSuccessScreen();
    }

    /// <summary>Glides down to a runway: the stick held back slows the sink, the throttle keeps 50 m/s.</summary>
    [Fact]
    public void ForcedLandingGlidesOntoTheRunwayAndStops()
    {
        StartTask(PlayingMethod.Method.PassengerForceLanding);
        int airport = SceneLoader.airportsId[0];
        // The aim point is 300 m along the runway from the plane's start position at the departure
        // airport, in the direction of the start angle.
        Vector3 start = AirportAndPlaneData.planeInitPosOnAirport[airport - 1];
        Vector3 ahead = Quaternion.Euler(AirportAndPlaneData.planeInitAngleOnAirport[airport - 1]) * Vector3.forward;
        Vector3 touchdown = start + ahead * 300f;
        Assert.InRange(Plane.transform.position.y, 1490f, 1510f);
        // With the stick point pressed, the HUD shows WARNING! in place of the distance.
        Assert.Contains("distanceLeft: WARNING!", Play("mouse 192 180 down\nwait 0.1\nshow\n"));
        for (float t = 0f; t < 120f && !Plane.isOnRunway; t += 0.2f)
        {
            Vector3 to = touchdown - Plane.transform.position;
            // The sink rate needed to reach the aim point: height to lose plus 2 m, over Flat(to)
            // (at least 1, so there is never a division by zero), times the forward speed. For
            // example 1000 m above, Flat 20000 and 50 m/s give 1002 / 20000 * 50 ≈ 2.5 m/s.
            float needed = (to.y * -1f + 2f) / Mathf.Max(Flat(to), 1f) * Plane.fly_speed;
            float heading = Mathf.DeltaAngle(Plane.transform.eulerAngles.y, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg);
            // The heading error, between -180 and 180 degrees, gives full side stick at 40
            // degrees; the stick is pulled back only while the plane sinks faster than needed,
            // otherwise it is held level.
            Stick(Mathf.Clamp(heading / 40f, -1f, 1f), Plane.downSpeed > needed ? 1f : 0f);
            Play("wait 0.2\n");
        }
        Assert.True(Plane.isOnRunway);
        // With the stick released, 10 s let the plane stop on the runway.
        Play("mouse 192 180 up\nwait 10\n");
        AssertSuccessScreen();
    }

    [Fact]
    public void ThrottleStickTiltViewsFuelAndAutoLanding()
    {
        StartTask(PlayingMethod.Method.PassengerFlyingLand);
        TakeOff();
        Play("slide UISliderFirst 0.5\nwait 10\n");
        // Half throttle settles at 60 m/s, and full throttle at 120 m/s (checked below).
        Assert.InRange(Plane.fly_speed, 59.9f, 60.1f);
        // 60 m/s is 216 km/h (60 * 3.6), printed with four digits on the speed tape.
        Assert.Contains("UI/UIPlayPassenger/secondVision/speedTape/speed: 0216", Play("click changeVisionBt\nwait 0.1\nshow\n"));
        string cockpit = Play("click changeVisionBt\nclick changeVisionBt\nwait 0.2\nshow\n");
        Assert.Contains("UI/UIPlayPassenger/forthVision/speedValueOnForthVision: ", cockpit);
        Assert.DoesNotContain("secondVision", cockpit);
        Play("click changeVisionBt\nslide UISliderFirst 1\nwait 8\n");
        Assert.Equal(1, GameManager.instance.mainCamera.switchVision);
        // At full throttle the speed is exactly 120.
        Assert.Equal(120f, Plane.fly_speed);

        float heading = Plane.transform.eulerAngles.y;
        // A drag 64 px to the right of the press point, held 2 s, turns the heading right by 20 to
        // 60 degrees.
        Play("mouse 192 180 down\nmouse 256 180 move\nwait 2\nmouse 192 180 up\nwait 3\n");
        Assert.InRange(Mathf.DeltaAngle(heading, Plane.transform.eulerAngles.y), 20f, 60f);
        // Tilt, chosen in the pause menu: A/D bank, W/S pitch.
        Play("click pauseBt\nclick gravitySwitchBt\nclick resumeBt\n");
        heading = Plane.transform.eulerAngles.y;
        float height = Plane.transform.position.y;
        // A held 2 s turns the heading left by 20 to 60 degrees; S held for 15 s climbs more than
        // 300 m.
        Play("hold A\nhold S\nwait 2\nrelease A\nwait 13\nrelease S\n");
        Assert.InRange(Mathf.DeltaAngle(heading, Plane.transform.eulerAngles.y), -60f, -20f);
        Assert.True(Plane.transform.position.y > height + 300f);

        // Fuel burns with the distance flown; below 200 the warning blinks, below 100 the paid refuel is offered.
        float oil = Plane.oil, flown = Plane.flyDistance;
        Play("wait 60\n");
        // Fuel use is 0.025 per unit of flyDistance, compared at 0 decimal places.
        Assert.Equal(0.025f * (Plane.flyDistance - flown), oil - Plane.oil, 0);
        // The plane flies straight and level until the oil is under 190, inside the band where the
        // warning blinks.
        Fly(Plane, () => Plane.oil < 190f, () => Plane.transform.position + Plane.transform.forward, () => Plane.transform.position.y, 300f);
        GameObject warning = GameManager.instance.uiCtrl.uiplayPassenger.oilHint;
        int blinks = 0;
        for (int i = 0; i < 60; i++)
        {
            bool on = warning.activeSelf;
            Play("wait 0.03\n");
            if (warning.activeSelf != on) blinks++;
        }
        // 60 samples 0.03 s apart span 1.8 s; the warning must change 3 or 4 times in that span.
        Assert.InRange(blinks, 3, 4);
        // 120 s more take the oil below 100: the refuel hint opens and the game is paused with
        // timeScale 0.
        string refuel = Play("wait 120\nshow\n");
        Assert.Contains("UI/HintWindow/hintText: Refuel the flying aircraft \\nwith 2 coins?", refuel);
        Assert.Equal(0f, Time.timeScale);
        Play("click no\n");

        // Auto-landing, bought for 100 gold, puts the plane at rest on the target runway: arrived.
        GameData.setGold(150);
        Assert.Contains("UI/HintWindow/hintText: Unlock auto landing function is \\nonly cost 100 coins, buy it now?", Play("click autoLanding\nshow\n"));
        Play("click yes\n");
        // 150 gold minus the price of 100 leaves 50.
        Assert.Equal(50, GameData.readGold());
        Assert.True(GameData.readHasBuyAutoLanding());
        // The bought landing sets the plane on the target position of route[1], within 0.01.
        Assert.True(Vector3.Distance(AirportAndPlaneData.targetPos[SceneLoader.airportsId[1] - 1], Plane.transform.position) < 0.01f);
        AssertSuccessScreen();
    }

    /// <summary>A bonus star passed 45 m aside touches the wing and the body: the body collects it, the plane flies on.</summary>
    [Fact]
    public void AWingThroughABonusStarLeavesItToTheBody()
    {
        StartTask(PlayingMethod.Method.PassengerFlyingLand);
        TakeOff();
        // The stick is centred, so the plane keeps the course that the star is placed on.
        Stick(0f, 0f);
        GameObject star = Object.Instantiate(Resources.Load("gameResource/bonusStar")) as GameObject;
        // The star is placed 200 m ahead, 45 m to the right and 10 m up, so the plane passes it
        // within the 4 s waited.
        star.transform.position = Plane.transform.position + Plane.transform.forward * 200f + Plane.transform.right * 45f + Plane.transform.up * 10f;
        Play("wait 4\n");
        Assert.False(GameManager.gameOver);
        Assert.False(star.activeSelf);
        Assert.True(Plane.isCollectStar);
    }

    [Fact]
    public void ACrashIntoTheSeaEndsInTheFailScreen()
    {
        StartTask(PlayingMethod.Method.PassengerForceLanding);
        // The forced landing starts with no input, and in 60 s the plane falls into the sea.
        string screen = Play("wait 60\nshow\n");
        Assert.True(GameManager.gameOver);
        Assert.False(Plane.isSuccess);
        Assert.Contains("UI/UIComplete/fail/failReason: Airplane Crashed!\\nFailed to reach target airport!", screen);
        Assert.Contains("UI/UIComplete/retry [on]", screen);
    }
}
