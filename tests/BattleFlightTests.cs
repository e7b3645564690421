using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle flight 3.level, each test a battle task started from 2.TaskPreview: a tap
/// in the take-off window, then the stick held by the mouse, Space or speed_up for the boost and the HUD's
/// buttons. A small pilot below moves the stick as a player would, looking at the plane.
/// </summary>
public class BattleFlightTests : FlightTest
{
    static BattlePlane Plane { get { return BattlePlane.instance; } }

    /// <summary>Waits on the deck for the FlyMark, taps, and takes the stick once the plane is the player's.</summary>
    void TakeOff()
    {
        for (int i = 0; i < 100 && !Plane.isWillFly; i++) Play("wait 0.1\n");
        Play("mouse 640 360 down\nmouse 640 360 up\n");
        for (int i = 0; i < 100 && !Plane.isControlled; i++) Play("wait 0.1\n");
        Assert.True(Plane.isControlled);
        Play("mouse 192 180 down\n");
    }

    static BattleTask Task { get { return TaskData.battleTask[TaskData.currentBattleTask]; } }

    static UIPlayBattle Hud { get { return GameManager.instance.uiCtrl.uiplayBattle; } }

    /// <summary>The result screen after its delay: the task's success, its first star saved.</summary>
    string AssertSuccessScreen()
    {
        string screen = Play("wait 5\nshow\n");
        Assert.Contains("UI/UIComplete/complete [on]", screen);
        Assert.Contains("UI/UIComplete/success/exp: EXP   +" + Task.reward_xp, screen);
        Assert.DoesNotContain("failReason", screen);
        Assert.True(ThreeStarTask.ReadLevelStarState(Task.levelID, 1));
        return screen;
    }

    /// <summary>Flies through each goal, the radar's (nearest) one first, until the task counter is full.</summary>
    void VisitGoals()
    {
        for (int goal = 1; goal <= GoalController.goalNum; goal++)
        {
            int got = goal;
            Fly(Plane, () => GoalController.hasGotGoalNum >= got, () => BattleRadar.instance.target.position, () => BattleRadar.instance.target.position.y, 300f);
        }
    }

    [Fact]
    public void TapToFlyOffTheDeckThenLandAtTheTargetAirport()
    {
        StartTask(PlayingMethod.Method.BattleFlyingLand);
        int airport = BattleSceneLoader.airportsId[0];
        Assert.Equal(new Vector3(5.387f, 38.0755f, -151.5336f), Plane.originPos);
        TakeOff();
        Assert.True(Plane.transform.position.y > 60f);
        Land(Plane, airport, true);
        Play("mouse 192 180 up\nwait 15\n");
        Assert.True(Plane.getAirport[airport - 1]);
        Assert.Equal(0f, Plane.fly_speed);
        Assert.Contains("UI/UIComplete/hitrate: Distance  " + (int)Plane.flyDistance, AssertSuccessScreen());
        Assert.True(UITimeCount.hasPassedTime <= Task.maxTime);
    }

    /// <summary>A picked landing line (22, Tahiti) flies the debug route, and its time limit is that route's.</summary>
    [Fact]
    public void APickedLandingLineCanBeWonOnTheRouteItFlies()
    {
        Fresh.Start();
        Launch("TempButton");
        Play("mouse 640 288 down\nmouse 640 288 up\nwait 1\n");
        Assert.Equal(22, Task.levelID);
        int airport = BattleSceneLoader.airportsId[0];
        TakeOff();
        Land(Plane, airport, true);
        Play("mouse 192 180 up\nwait 15\n");
        Assert.True(Plane.getAirport[airport - 1]);
        AssertSuccessScreen();
    }

    /// <summary>Untapped, the plane leaves the deck nose down and falls into the sea.</summary>
    [Fact]
    public void WithoutATapInTheWindowThePlaneDropsIntoTheSea()
    {
        StartTask(PlayingMethod.Method.BattleCollectMedal);
        string screen = Play("wait 12\nshow\n");
        Assert.True(Plane.isExitRunway);
        Assert.False(Plane.isFlySuccess);
        Assert.False(Plane.gameObject.activeSelf);
        Assert.Contains("UI/UIComplete/fail/failReason: Airplane Crashed!\\nTask:0/" + GoalController.goalNum, screen);
        // The retry saves all the progress, and keeps the battle mode the player chose.
        Play("click retry\n");
        Assert.Equal(1, PlayerPrefs.GetInt("LastSelectStyle", 0));
    }

    [Fact]
    public void EveryRingPassIsGradedAndTimedAndTheLastEndsTheRace()
    {
        StartTask(PlayingMethod.Method.BattlePassRing);
        Assert.Equal(Task.ringCount, RingController.rate.Length);
        Assert.Equal("TargetRing", RingController.target.tag);
        TakeOff();
        Assert.Matches("UI/UIPlayBattle/timeCount: 00:00:[0-9][0-9]", Play("wait 0.2\nshow\n"));
        Play("hold Space\n");
        for (int ring = 0; ring < Task.ringCount; ring++)
        {
            int passed = ring + 1;
            float clock = UITimeCount.hasPassedTime, time = Time.time;
            Fly(Plane, () => RingController.hasGoByCount >= passed, () => RingController.target.position, () => float.NaN, 60f);
            Play("wait 0.1\n");
            float rate = RingController.rate[ring];
            string grade = rate >= 0.9f ? "perfect" : rate >= 0.45f ? "great" : rate >= 0.33f ? "good" : rate > 0.01f ? "bad" : "miss";
            Assert.Equal(grade, Hud.passringResult.mainTexture.name);
            // The clock runs with the flight; a perfect pass takes a second off, a bad one adds 2, a miss 4.
            float change = grade == "perfect" ? -1f : grade == "bad" ? 2f : grade == "miss" ? 4f : 0f;
            if (ring < Task.ringCount - 1) Assert.InRange(UITimeCount.hasPassedTime - clock - (Time.time - time), change - 0.05f, change + 0.05f);
            if (ring < Task.ringCount - 1) Assert.Equal("TargetRing", RingController.target.tag);
        }
        Assert.True(Plane.hasEnd);
        Assert.True(Plane.isMasterLevel);
        Assert.Contains("UI/UIComplete/ace/aceValue: " + (int)(Task.reward_cash * 0.2f), AssertSuccessScreen());
    }

    /// <summary>A retry after a ring puts the plane back on the deck and every ring back, the first the target.</summary>
    [Fact]
    public void ARetryInTheRingRaceStartsTheDeckRunAndTheRingsAgain()
    {
        StartTask(PlayingMethod.Method.BattlePassRing);
        TakeOff();
        Fly(Plane, () => RingController.hasGoByCount >= 1, () => RingController.target.position, () => float.NaN, 60f);
        Play("wait 1\nmouse 192 180 up\nclick pause\nclick retry\nwait 0.1\n");
        Assert.Equal(0, RingController.hasGoByCount);
        Assert.Equal(new float[Task.ringCount], RingController.rate);
        Assert.Equal("TargetRing", RingController.target.tag);
        Assert.False(GameManager.gameOver);
        Assert.True(Plane.isAutoMove && Plane.isOnRunway && !Plane.isControlled);
        Assert.InRange(Vector3.Distance(Plane.originPos, Plane.transform.position), 0f, 20f);
        TakeOff();
        Fly(Plane, () => RingController.hasGoByCount >= 1, () => RingController.target.position, () => float.NaN, 60f);
    }

    [Fact]
    public void TouchingEveryMedalInTimeCompletes()
    {
        StartTask(PlayingMethod.Method.BattleCollectMedal);
        TakeOff();
        Assert.Contains("UI/UIPlayBattle/timeCount: TASK:0/" + GoalController.goalNum, Play("show\n"));
        Play("hold Space\n");
        VisitGoals();
        Assert.True(UITimeCount.hasPassedTime < Task.maxTime);
        AssertSuccessScreen();
    }

    [Fact]
    public void TheTimeRunningOutFails()
    {
        StartTask(PlayingMethod.Method.BattleCollectMedal);
        TakeOff();
        Play("mouse 192 180 up\nwait " + F(Task.maxTime - 1f) + "\n");
        Assert.False(GameManager.gameOver);
        Assert.Contains("UI/UIPlayBattle/timeLeft: 00:0", Play("show\n"));
        string screen = Play("wait 6\nshow\n");
        Assert.Equal(GameManager.FailReason.NoTime, GameManager.instance.failReason);
        Assert.Contains("UI/UIComplete/fail/failReason: You are out of time\\nquest failed!", screen);
    }

    /// <summary>In the cockpit view a target held in the reticle locks (it turns red); a rocket then flies to it.</summary>
    [Fact]
    public void LockOnAndRocketEveryTarget()
    {
        StartTask(PlayingMethod.Method.BattleFighting);
        TakeOff();
        Play("click changeVision\nhold Space\n");
        Assert.Contains("UI/UIPlayBattle/launchRocketBt [on]", Play("show\n"));
        for (int hit = 1; hit <= GoalController.goalNum; hit++)
        {
            GameObject target = Array.Find(GoalController.goals, g => g.activeSelf);
            Fly(Plane, () => Hud.reticle.color.Equals(RocketManager.instance.lockColor), () => target.transform.position, () => target.transform.position.y, 300f);
            Play("click launchRocketBt\n");
            Assert.Contains("UI/UIPlayBattle/launchRocketBt [off]", Play("show\n"));
            // 800 m/s: at most 2500 m away, hit in about 3 s.
            for (int k = 0; k < 40 && target.activeSelf; k++) Play("wait 0.1\n");
            Play("wait 0.1\n");
            Assert.False(target.activeSelf);
            Assert.Equal(hit, GoalController.hasGotGoalNum);
        }
        AssertSuccessScreen();
    }

    [Fact]
    public void BoostViewsRadarAndTargetArrowFollowThePlane()
    {
        StartTask(PlayingMethod.Method.BattleFlyingLand);
        TakeOff();
        Assert.Contains("UI/UIPlayBattle/speedValue: " + (Plane.minFlyspeed * 3.6f).ToString("0000"), Play("wait 0.1\nshow\n"));
        Play("hold speed_up\nwait 6\n");
        Assert.Equal(Plane.maxFlySpeed, Plane.showSpeed);
        Assert.True(SpeedLine.instance.isShow);
        string boosted = Play("show\n");
        Assert.Contains("UI/UIPlayBattle/speedValue: " + (Plane.maxFlySpeed * 3.6f).ToString("0000"), boosted);
        Assert.Contains("UI/UIPlayBattle/speed_up_back [on]", boosted);
        Play("release speed_up\nwait 6\n");
        Assert.Equal(Plane.minFlyspeed, Plane.showSpeed);
        Assert.False(SpeedLine.instance.isShow);
        Assert.DoesNotContain("speed_up_back", Play("show\n"));

        // Views: chase, ahead of the plane, beside it, the cockpit.
        BattlePlaneCamera camera = GameManager.instance.battleCamera;
        Transform plane = Plane.transform;
        Play("wait 0.1\n");
        Assert.InRange(Vector3.Dot(camera.transform.position - plane.position, plane.forward), -25f, -15f);
        Play("click changeVision\nwait 0.1\n");
        Assert.InRange(Vector3.Dot(camera.transform.position - plane.position, plane.forward), 15f, 25f);
        Play("click changeVision\nwait 0.1\n");
        Assert.Equal(3, camera.switchVision);
        Assert.DoesNotContain("speed_up", Play("show\n"));
        Play("click changeVision\nwait 0.1\n");
        Assert.True(Hud.forthVision.gameObject.activeSelf);
        Assert.True(Quaternion.Angle(plane.rotation, camera.transform.rotation) < 0.1f);
        Play("click changeVision\nwait 0.1\n");
        Assert.Equal(1, camera.switchVision);

        // The radar points at the target airport, the arrow over it turns with the plane.
        Play("mouse 256 180 move\nwait 3\nmouse 192 180 move\nwait 3\n");
        BattleRadar radar = BattleRadar.instance;
        Vector3 to = radar.target.position - plane.position;
        float bearing = Mathf.DeltaAngle(plane.eulerAngles.y, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg);
        Assert.True(radar.gameObject.activeSelf);
        Assert.InRange(Mathf.DeltaAngle(-bearing, radar.transform.eulerAngles.z), -0.5f, 0.5f);
        Assert.InRange(Mathf.DeltaAngle(plane.eulerAngles.y + 90f, radar.targetArrow.transform.eulerAngles.y), -0.5f, 0.5f);
        Assert.InRange(radar.targetArrow.transform.position.y, radar.arrowOriginPos.y, radar.arrowOriginPos.y + 30f);
    }
}
