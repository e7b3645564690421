using UnityEngine;
using Xunit;

/// <summary>
/// The first-play tutorial and the notification opt-in, played through the host's commands
/// from a new player's start: the passenger flight lands at Palau, the battle flight is a ring race;
/// a small pilot flies them with the stick as a player would.
/// </summary>
public class TutorialTests : FlightTest
{
    static TurtorialManager Tutorial { get { return TurtorialManager.instance; } }

    /// <summary>The hand is up and the tutorial waits for the player.</summary>
    static void AssertHand()
    {
        Assert.True(Tutorial.isInTurtorial);
        Assert.True(Tutorial.ojHand.activeSelf);
        Assert.True(Tutorial.ojHand.animation.IsPlaying("handMoveDown"));
    }

    static void AssertPassed(int steps)
    {
        for (int i = 0; i < 7; i++) Assert.Equal(i < steps, GameData.readHasPassTurtorial(i));
    }

    [Fact]
    public void ANewPlayerIsLedThroughTheStepsInOrderAndAfterwardsTasksAreRandom()
    {
        string folder = Fresh.Start();
        Launch();
        Assert.False(Tutorial.isInTurtorial);

        // Menu: the hand at hanger, then at task in the hangar; task passes step 0.
        Play("click play\nwait 1\n");
        AssertHand();
        Play("click hanger\nwait 1\n");
        AssertHand();
        Play("key Escape\n");
        Assert.Equal(GameState.State.MyPlane, GameState.state);
        Play("click task\nwait 1\n");
        AssertPassed(1);

        // Task scene: the hand at startgame, which passes step 1.
        AssertHand();
        Play("click startgame\nwait 4\n");
        Assert.Equal("4.level", Engine.SceneName);
        AssertPassed(2);

        // Passenger flight: the throttle, the stick at take-off speed, the radar above 400 m.
        PassengerPlane plane = PassengerPlane.instance;
        AssertHand();
        Play("slide UISliderFirst 1\nmouse 192 180 down\nwait 1\n");
        Assert.False(Tutorial.isInTurtorial);
        Play("wait 11\n");
        AssertHand();
        Stick(0f, 1f);
        Fly(plane, () => !plane.isOnRunway, () => plane.transform.position + plane.transform.forward, () => float.NaN, 60f);
        Play("wait 0.1\n");
        Assert.False(Tutorial.isInTurtorial);
        Fly(plane, () => Tutorial.isInTurtorial, () => plane.transform.position + plane.transform.forward * 1000f, () => 600f, 120f);
        AssertHand();
        // Escape does not pause while the radar step waits.
        Play("key Escape\n");
        Assert.False(GameManager.instance.isPause);
        Land(plane, 12, false);
        Play("slide UISliderFirst 0\nmouse 192 180 up\nwait 10\n");
        AssertPassed(3);
        Assert.False(Tutorial.isInTurtorial);
        Assert.False(Tutorial.ojHand.activeSelf);

        // The result, the first rating prompt's no, then the menu asks about notifications; the
        // first-play daily reward comes with it now that step 0 is passed.
        Play("wait 4\nclick complete\nwait 1\nmouse 832 240 down\nmouse 832 240 up\nwait 3\n");
        string menu = Play("show\n");
        Assert.Contains("== 1.PlaneShow", menu);
        Assert.Contains("UI/UIHintStartNotification/hintTXT: Would you like to receive", menu);
        Assert.Contains("UI/UIDailyReward/get [on]", menu);
        Play("click close\nwait 1\nclick no\nwait 1\n");
        Assert.True(GameData.readHasHintNotification());
        AssertPassed(3);

        // A new start goes on at the first step not passed: after the day's reward, the hand at
        // the right arrow, and no question.
        Fresh.Restart(folder);
        Launch();
        string show = Play("click play\nwait 1\nclick close\nwait 1\nclick play\nwait 1\nshow\n");
        Assert.DoesNotContain("UIHintStartNotification", show);
        AssertHand();
        Play("click rightBt\nwait 2\n");
        AssertPassed(4);
        AssertHand();
        Play("click task\nwait 1\n");
        AssertPassed(5);
        Assert.False(TaskData.isPassengerTask);
        AssertHand();
        Play("click startgame\nwait 4\n");
        Assert.Equal("3.level", Engine.SceneName);
        AssertPassed(6);
        Assert.Equal(1, GameData.readHasTutorialBattleFlyCount());

        // Battle flight, the ring race: the tap in the take-off window, then the radar until the last ring.
        BattlePlane battle = BattlePlane.instance;
        Assert.Equal(PlayingMethod.Method.BattlePassRing, PlayingMethod.method);
        for (int i = 0; i < 100 && !Tutorial.isInTurtorial; i++) Play("wait 0.1\n");
        Assert.True(battle.isWillFly);
        AssertHand();
        Play("mouse 640 360 down\nmouse 640 360 up\n");
        for (int i = 0; i < 100 && !battle.isControlled; i++) Play("wait 0.1\n");
        AssertHand();
        Play("mouse 192 180 down\nhold Space\n");
        int rings = TaskData.battleTask[TaskData.currentBattleTask].ringCount;
        Fly(battle, () => RingController.hasGoByCount >= rings, () => RingController.target.position, () => float.NaN, 300f);
        Play("release Space\nmouse 192 180 up\nwait 1\n");
        AssertPassed(7);
        Assert.False(GameData.readIsFirstPlay());
        Assert.Contains("UI/UIComplete/complete [on]", Play("wait 5\nshow\n"));
        Assert.Contains("UI/UILevelUp/level: 2", Play("click complete\nwait 1\nshow\n"));
        Assert.Contains("== 1.PlaneShow", Play("click continueBt\nwait 3\nshow\n"));

        // A second start runs none of it: no hand, six random cards that swipe.
        Fresh.Restart(folder);
        Launch();
        Play("click play\nwait 1\nclick task\nwait 1\n");
        Assert.False(Tutorial.isInTurtorial);
        Assert.True(UITask.instance.Dotparent.activeSelf);
        Assert.Contains("UI/UITask/scrollview/taskList/task5/taskTitle", Play("show\n"));
        Play("mouse 900 360 down\nmouse 700 360 move\nmouse 700 360 up\nwait 0.5\n");
        Assert.Equal(1, UITask.instance.taskIndex);
    }

    /// <summary>
    /// Back in the menu after the passenger flight (steps 0-2 passed), the question: yes sets the
    /// reminders (energy, daily reward, three days, sale), no sets none; either moves the tutorial
    /// on to the battle plane.
    /// </summary>
    [Fact]
    public void YesToTheNotificationQuestionSetsTheRemindersAndNoSetsNone()
    {
        foreach (string answer in new[] { "yes", "no" })
        {
            Fresh.Start();
            for (int i = 1; i <= 3; i++) PlayerPrefs.SetInt("haspassturtorial" + i, 1);
            Launch();
            string question = Play("click play\nwait 1\nshow\n");
            Assert.Contains("UI/UIHintStartNotification/hintTXT: Would you like to receive \\nnotification when your energy \\nis full?", question);
            int before = sdk.ToString().Length;
            Play("click close\nwait 1\nclick " + answer + "\nwait 1\n");
            string reminders = sdk.ToString().Substring(before);
            Assert.Equal(answer == "yes", GameData.readNotification());
            foreach (int id in new[] { 0, 1, 2, 4 })
                Assert.Equal(answer == "yes", reminders.Contains("[sdk] setNotification " + id + " "));
            if (answer == "yes") Assert.Contains("[sdk] setNotification 2 False 259200000", reminders);
            Assert.DoesNotContain("UIHintStartNotification", Play("click play\nwait 1\nshow\n"));
            AssertHand();
        }
    }
}
