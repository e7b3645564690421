/*
 * Checks the task preview scene 2.TaskPreview and the steps that lead to it. It compares the cards
 * dealt for passenger and battle planes with the lines of taskData.txt, checks the single fixed
 * card shown before the tutorials, and checks that starting a task charges a flight and
 * durability. It also covers the repair hint for a broken plane. Saved progress is set through
 * PlayerPrefs and PassTutorials before Launch, and the cost checks reopen the saved folder with
 * Engine.Reset to read what was written.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The task scene and the checks before it, played through the host's commands.</summary>
public class TaskTests : HostTest
{
    /// <summary>
    /// Prefix of a card's path in the dump; the card's index is appended to it.
    /// </summary>
    const string Card = "UI/UITask/scrollview/taskList/task";

    static string[] TaskLine(int line)
    {
        // The table is read from disk on each call. As the asserts use them, column 1 holds the
        // method number, column 2 the level range and column 13 the card's second description.
        return File.ReadAllLines(Path.Combine(Engine.ResourcesRoot, "gameData", "taskData.txt"))[line].Split(',');
    }

    /// <summary>A level scene is asked for by name; it loads where the host has a builder for it.</summary>
    void AssertAskedFor(string scene)
    {
        // A level scene that the host cannot build leaves only a log line naming it, so either
        // outcome counts as asked for.
        Assert.True(Engine.SceneName == scene || log.ToString().Contains("Level '" + scene + "'"), "not asked for " + scene);
    }

    [Fact]
    public void HangarTaskShowsSixCardsOfTheLevelAndBackReturns()
    {
        Fresh.Start();
        PassTutorials();
        // The first star of every task line of level 1 (lines 1-17) is won.
        for (int line = 1; line <= 17; line++) ThreeStarTask.SaveLevelStarState(line, true, false, false);
        Launch();
        string cards = Play("click play\nwait 1\nclick hanger\nwait 1\nclick task\nwait 1\nshow\n");
        Assert.Contains("== 2.TaskPreview", cards);
        for (int i = 0; i < 6; i++)
        {
            string[] columns = TaskLine(TaskData.passengerlineNum[i]);
            Assert.Equal("1-3", columns[2]);
            Assert.InRange(int.Parse(columns[1]), 1, 6);
            // Method numbers 1 to 6 minus 1 index taskTitle; for example, method 3 takes
            // taskTitle[2].
            Assert.Contains(Card + i + "/taskTitle: " + TaskData.taskTitle[int.Parse(columns[1]) - 1], cards);
            Assert.Contains(Card + i + "/des/des2: " + columns[13], cards);
            Assert.Contains(Card + i + "/reward1: +", cards);
            Assert.True(UITask.instance.star[i].transform.FindChild("star1").gameObject.activeSelf);
            Assert.False(UITask.instance.star[i].transform.FindChild("star2").gameObject.activeSelf);
        }
        Assert.Contains("== 1.PlaneShow", Play("click back\nwait 1\nshow\n"));

        string battle = Play("click hanger\nwait 1\nclick itemPlaneBtn3\nwait 1\nclick task\nwait 1\nshow\n");
        Assert.Contains("== 2.TaskPreview", battle);
        for (int i = 0; i < 6; i++)
        {
            // Battle cards carry only methods 7 to 10, as StartTask's passenger test of 6 or less
            // assumes.
            Assert.InRange(TaskData.getMethodID(TaskData.battlelineNum[i]), 7, 10);
            Assert.Matches(Card + i + @"/taskRequire: \d\d:\d\d:\d\d", battle);
        }
        // Escape leaves the task scene the same way back does.
        Assert.Contains("== 1.PlaneShow", Play("key Escape\nwait 1\nshow\n"));
    }

    [Fact]
    public void BeforeTheTutorialsOneFixedCardShowsItsRouteAndDoesNotSwipe()
    {
        Fresh.Start();
        Launch();
        // Without PassTutorials, task is clicked on the plane show screen, with no hangar step.
        string cards = Play("click play\nwait 1\nclick task\nwait 1\nshow\n");
        // Line 4 of the table: fly from Madrid to Palau.
        Assert.Contains(Card + "0/taskDescription: Fly to Palau\\nand land on its runway.\\n", cards);
        Assert.DoesNotContain(Card + "1/", cards);
        Assert.False(UITask.instance.Dotparent.activeSelf);

        // The swipe does not move to another card: the task stays 0, and the route is drawn with
        // its cursor.
        Play("mouse 900 360 down\nmouse 700 360 move\nmouse 700 360 up\nwait 1\n");
        Assert.Equal(0, TaskData.currentPassengerTask);
        Assert.True(RouteController.instance.hasShowCursor > 0);
        Assert.True(RouteController.instance.route[0].activeSelf);
    }

    [Fact]
    public void StartgameChargesTheFlightAndFliesIntoTheLevelOfTheCard()
    {
        string folder = Fresh.Start();
        PassTutorials();
        Launch();
        Play("click play\nwait 1\nclick hanger\nwait 1\nclick task\nwait 1\n");
        // A drag to the left moves on one card.
        Play("mouse 900 360 down\nmouse 700 360 move\nmouse 700 360 up\nwait 0.5\n");
        Assert.Equal("task1", UITask.instance.uicenterchild.CenterOBJ.name);
        Assert.Equal("dot_light", UITask.instance.dots[1].spriteName);
        Transform camera = CameraFlyEnterOnTaskPreview.instance.transform;
        float z = camera.position.z;
        // Once clicked, startgame turns off, and the camera moves on along z for the fly-in.
        Assert.Contains("UI/UITask/startgame [off]", Play("click startgame\nwait 0.5\nshow\n"));
        Assert.True(camera.position.z > z);
        Play("wait 3\n");
        AssertAskedFor("4.level");
        Assert.True(TaskData.isPassengerTask);
        Assert.Equal(1, TaskData.currentPassengerTask);
        Assert.Equal((PlayingMethod.Method)TaskData.passengerTask[1].taskID, PlayingMethod.method);
        // The save is reopened to read what was written: one flight counted, and passenger plane 1
        // one durability point below its maximum.
        Engine.Reset(folder, 1);
        Assert.Equal(1, GameData.readFlyNumber());
        Assert.Equal(PlaneData.GetPassengerMaxDurability(1, 1) - 1, GameData.readPassengerPlaneDurability(1));

        folder = Fresh.Start();
        Launch();
        Play("click play\nwait 1\nclick hanger\nwait 1\nclick itemPlaneBtn3\nwait 1\nclick task\nwait 1\nclick startgame\nwait 3\n");
        AssertAskedFor("3.level");
        Assert.False(TaskData.isPassengerTask);
        Engine.Reset(folder, 1);
        // The battle plane flown from slot 3 is read as plane 2, also one durability point below
        // its maximum.
        Assert.Equal(PlaneData.GetBattleMaxDurability(2, 1) - 1, GameData.readBattlePlaneDurability(2));
    }

    [Fact]
    public void ABrokenPlaneStopsTheTaskWithTheRepairHint()
    {
        Fresh.Start();
        // Durability is set to 0 before Launch, so the start of the run reads the broken plane.
        PlayerPrefs.SetInt("passengerPlane1Durability", 0);
        Launch();
        string hint = Play("click play\nwait 1\nclick hanger\nwait 1\nclick task\nwait 1\nshow\n");
        Assert.Contains("UI/HintWindow/hintText: The airplane needs repair", hint);
        Assert.Contains("use 2 coins", hint);
        Assert.Contains("UI/UIMyPlane/task [off]", hint);

        // No closes the hint in the hangar.
        string hangar = Play("click no\nwait 1\nshow\n");
        Assert.DoesNotContain("HintWindow", hangar);
        Assert.Contains("UI/UIMyPlane/task [on]", hangar);

        // Yes without the gold opens the shop, and the hint stays closed.
        string shop = Play("click task\nwait 1\nclick yes\nwait 1\nshow\n");
        Assert.Contains("UI/UIShop/UIShopPublic/back [on]", shop);
        Assert.DoesNotContain("HintWindow", shop);

        // Yes with the gold repairs the plane for it and goes on to the tasks.
        GameData.setGold(5);
        // With 5 gold, the repair costs 2 and leaves 3, and the plane is back at its maximum
        // durability.
        string tasks = Play("click back\nwait 1\nclick hanger\nwait 1\nclick task\nwait 1\nclick yes\nwait 1\nshow\n");
        Assert.Contains("== 2.TaskPreview", tasks);
        Assert.Contains("UI/UIPlanShowPublic_Task/goldValue: 3", tasks);
        Assert.Equal(PlaneData.GetPassengerMaxDurability(1, 1), GameData.readPassengerPlaneDurability(1));

        // Only the plane of the mode flown counts: a broken battle plane lets a passenger task start.
        Fresh.Start();
        // Without PassTutorials, task is clicked on the plane show screen, so the passenger plane
        // is the one checked.
        PlayerPrefs.SetInt("battlePlane1Durability", 0);
        Launch();
        Assert.Contains("== 2.TaskPreview", Play("click play\nwait 1\nclick task\nwait 1\nshow\n"));
    }
}
