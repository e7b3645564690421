using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The end of a passenger flight: fail with its reason, pause and its choices, the
/// result with the player's level-up, the rate prompt and the in-flight shop. Each starts a task of
/// level 1 from 2.TaskPreview and takes off on the throttle and the stick.
/// </summary>
public class FlightEndTests : HostTest
{
    static PassengerPlane Plane { get { return PassengerPlane.instance; } }

    static PassengerTask Task { get { return TaskData.passengerTask[TaskData.currentPassengerTask]; } }

    /// <summary>Full throttle, the stick pulled back at the runway's end and let go some 500 m up.</summary>
    void TakeOff()
    {
        StartTask(PlayingMethod.Method.PassengerFlyingLand);
        Play("slide UISliderFirst 1\nmouse 192 180 down\nwait 12\nmouse 192 116 move\nwait 25\nmouse 192 180 up\n");
        Assert.False(Plane.isOnRunway);
    }

    /// <summary>Auto-landing bought for 100 gold puts the plane on the target runway; the result follows.</summary>
    string AutoLand()
    {
        GameData.setGold(100);
        return Play("click autoLanding\nclick yes\nwait 4\nshow\n");
    }

    [Fact]
    public void OutOfFuelTheFallEndsInTheFuelFailScreen()
    {
        TakeOff();
        // The paid refuel offered below 100 is declined.
        Assert.Contains("UI/HintWindow/hintText: Refuel the flying aircraft \\nwith 2 coins?", Play("wait 300\nshow\n"));
        string screen = Play("click no\nwait 60\nshow\n");
        Assert.Contains("UI/UIComplete/fail/failReason: Aircraft fuel shortage!\\nFailed to reach target airport!", screen);
        Assert.Contains("UI/UIComplete/retry [on]", screen);
        // The start took one durability and counted the flight; a fail adds only its flying time.
        Assert.Equal(9, GameData.readPassengerPlaneDurability(GameData.currentPassengerPlane));
        Assert.Equal(1, GameData.readFlyNumber());
        Assert.Equal(0, GameData.readMoney());
        Assert.Equal(0, GameData.readExperence());
        Assert.InRange(GameData.readFlyTime(), 300f, 400f);
        Assert.False(ThreeStarTask.ReadLevelStarState(Task.levelID, 1));
    }

    [Fact]
    public void PauseSwitchesControlResumesRetriesAndGoesToTheMenu()
    {
        TakeOff();
        string paused = Play("click pauseBt\nshow\n");
        Assert.Contains("UI/UIPause/resumeBt [on]", paused);
        Assert.DoesNotContain("UIPlayPassenger", paused);
        Assert.Equal(0f, Time.timeScale);
        Play("click gravitySwitchBt\n");
        Assert.True(GameData.readGravity());
        Assert.Contains("UI/UIPlayPassenger/pauseBt [on]", Play("click resumeBt\nwait 1\nshow\n"));
        Assert.Equal(1f, Time.timeScale);

        // Retry: the plane on its runway at rest, the gauges and the task hint from the start.
        string again = Play("click pauseBt\nclick retry\nwait 1\nshow\n");
        Assert.Contains("UI/UIHintTask/description: ", again);
        Assert.DoesNotContain("UIPause", again);
        Assert.True(Plane.isOnRunway && Plane.isRestart);
        Assert.Equal(Plane.originPos, Plane.transform.position);
        Assert.Equal(Plane.maxOil, Plane.oil);
        Assert.False(GameManager.gameOver);

        string menu = Play("click pauseBt\nclick menuBt\nwait 3\nshow\n");
        Assert.Contains("== 1.PlaneShow", menu);
        Assert.Contains("UI/UIPlaneShow/hanger [on]", menu);
    }

    [Fact]
    public void ResultSavesTheRewardsAndStarsAndTheLevelUpGoesOnToTheMenu()
    {
        TakeOff();
        // A player of level 2, 50 exp short of level 3.
        GameData.setPlayerLevel(2);
        GameData.setExperence(600);
        int levelID = Task.levelID, cash = Task.reward_cash, xp = Task.reward_xp;
        string result = AutoLand();
        Assert.Contains("UI/UIComplete/time: Time      00:", result);
        Assert.Contains("UI/UIComplete/hitrate: Distance  ", result);
        // No restart: two stars, the third one's 100 paid with the cash.
        Assert.Contains("UI/UIComplete/success/cash: +" + (cash + 100), result);
        Assert.Contains("UI/UIComplete/success/exp: EXP   +" + xp, result);
        Assert.Contains("UI/UIComplete/playerLevel: 3", result);
        Assert.Contains("UI/UIComplete/playerTitle: Trainee Pilot", result);
        Assert.True(UIComplete.instance.star2.activeSelf && !UIComplete.instance.star3.activeSelf);
        Assert.Equal(cash + 100, GameData.readMoney());
        Assert.Equal(600 + xp - 650, GameData.readExperence());
        Assert.Equal(3, GameData.readPlayerLevel());
        Assert.True(ThreeStarTask.ReadLevelStarState(levelID, 1) && ThreeStarTask.ReadLevelStarState(levelID, 3));

        string levelUp = Play("click complete\nshow\n");
        Assert.Contains("UI/UILevelUp/level: 3", levelUp);
        Assert.Contains("UI/UILevelUp/title: Trainee Pilot", levelUp);
        Assert.DoesNotContain("UIComplete", levelUp);
        Assert.Contains("== 1.PlaneShow", Play("click continueBt\nwait 3\nshow\n"));

        // In the next run the task's card, once dealt again, shows the stars won.
        Fresh.Restart(Engine.DataFolder);
        Launch();
        Play("click play\nwait 1\nclick hanger\nwait 1\nclick task\nwait 1\n");
        int card;
        for (int deal = 0; (card = Array.FindIndex(TaskData.passengerTask, t => t.levelID == levelID)) < 0; deal++)
        {
            Assert.True(deal < 30, "the task is not dealt again");
            Play("click back\nwait 1\nclick hanger\nwait 1\nclick task\nwait 1\n");
        }
        Transform stars = UITask.instance.star[card].transform;
        Assert.True(stars.FindChild("star1").gameObject.activeSelf && stars.FindChild("star3").gameObject.activeSelf);
        Assert.False(stars.FindChild("star2").gameObject.activeSelf);
    }

    /// <summary>A level reached at a fail shows after retry, and its button retries.</summary>
    [Fact]
    public void ALevelUpAfterRetryGoesOnToTheRetry()
    {
        StartTask(PlayingMethod.Method.PassengerForceLanding);
        GameData.setExperence(900);
        Assert.Contains("UI/UIComplete/fail/failReason: Airplane Crashed!", Play("wait 60\nshow\n"));
        string levelUp = Play("click retry\nshow\n");
        Assert.Contains("UI/UILevelUp/level: 2", levelUp);
        // Level 2 has no title of its own: the new player keeps level 1's.
        Assert.Contains("UI/UILevelUp/title: Cadet", levelUp);
        string again = Play("click continueBt\nwait 1\nshow\n");
        Assert.DoesNotContain("UILevelUp", again);
        Assert.Contains("UI/UIPlayPassenger/distanceLeft: WARNING!", again);
        Assert.False(GameManager.gameOver);
    }

    [Fact]
    public void FirstCompleteAsksForARatingAndYesRates()
    {
        TakeOff();
        AutoLand();
        Play("click complete\nwait 1\n");
        Assert.True(UIRate.instance.gameObject.activeInHierarchy);
        Assert.True(GameData.readHasShowRate(0));
        Assert.Equal("4.level", Engine.SceneName);
        // Yes (a GUITexture button) opens the store's rating; coming back from it ends at the menu.
        Play("mouse 448 240 down\nmouse 448 240 up\nwait 0.1\n");
        Assert.Contains("[sdk] rating", sdk.ToString());
        Assert.True(GameData.readHasRate());
        Assert.Contains("== 1.PlaneShow", Play("focus off\nfocus on\nwait 3\nshow\n"));
    }

    [Fact]
    public void ShortOfGoldTheHintOpensTheShopWhoseBackReturnsToTheHint()
    {
        TakeOff();
        Assert.Contains("UI/HintWindow/hintText: Unlock auto landing", Play("click autoLanding\nshow\n"));
        string shop = Play("click yes\nshow\n");
        Assert.Contains("UIShop/UIShopPublic/back [on]", shop);
        Assert.Contains("UIShop/UICoin/buyBt0 [on]", shop);
        Assert.Contains("UIShopValue/goldValue: 0", shop);
        Assert.DoesNotContain("HintWindow", shop);
        Assert.Equal(0f, Time.timeScale);
        string hint = Play("click back\nshow\n");
        Assert.Contains("UI/HintWindow/hintText: Unlock auto landing", hint);
        Assert.DoesNotContain("UIShop/", hint);
        Assert.Contains("UI/UIPlayPassenger/pauseBt [on]", Play("click no\nshow\n"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameData.readHasBuyAutoLanding());
    }
}
