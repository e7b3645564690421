using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The debug level picker (scene TempButton): a click on a line of the task table's grid
/// opens that line's task in its flight, 4.level1 or 3.level2, without the menu.
/// </summary>
public class PickerTests : HostTest
{
    [Fact]
    public void APickedLineFliesItsTaskPassengerOrBattle()
    {
        // Line 2, first row, second column: a rescue of 3 people near airport 1, flown 1 to 8.
        Fresh.Start();
        Launch("TempButton");
        Assert.Contains("TempButton/button/bt/level: 183", Play("show\n"));
        string screen = Play("mouse 256 612 down\nmouse 256 612 up\nwait 1\nshow\n");
        PassengerTask passenger = TaskData.passengerTask[TaskData.currentPassengerTask];
        Assert.Equal("4.level1", Engine.SceneName);
        Assert.Equal(PlayingMethod.Method.PassengerSavePerson, PlayingMethod.method);
        Assert.Equal(2, passenger.levelID);
        Assert.Equal("Recuse", passenger.title);
        Assert.Equal(new[] { 1, 8 }, passenger.airports);
        Assert.Contains("UI/UIHintTask/description: Find the people in need near Madrid and send them help.", screen);
        Assert.Contains("UI/UIPlayPassenger/distanceLeft: TASK:0/3", screen);

        // A swipe up brings the next page; line 37 heads it: 3 medals in the sky, in 25 s at least.
        Fresh.Start();
        Launch("TempButton");
        Play("mouse 160 100 down\nmouse 160 300 move\nmouse 160 300 up\nwait 1\nmouse 64 612 down\nmouse 64 612 up\nwait 1\n");
        BattleTask battle = TaskData.battleTask[TaskData.currentBattleTask];
        Assert.Equal("3.level2", Engine.SceneName);
        Assert.Equal(PlayingMethod.Method.BattleCollectMedal, PlayingMethod.method);
        Assert.Equal(37, battle.levelID);
        Assert.Equal("Collection", battle.title);
        Assert.Equal(3, GoalController.goalNum);
        for (int i = 0; i < 3; i++) Assert.Equal(battle.goalsPoint[i], GoalController.goals[i].transform.position);
        Assert.True(battle.maxTime >= 25f);
        for (int i = 0; i < 100 && !BattlePlane.instance.isWillFly; i++) Play("wait 0.1\n");
        screen = Play("mouse 640 360 down\nmouse 640 360 up\nwait 10\nshow\n");
        Assert.True(BattlePlane.instance.isControlled);
        Assert.False(GameManager.gameOver);
        Assert.Contains("UI/UIPlayBattle/timeCount: TASK:0/3", screen);
        Assert.Matches("UI/UIPlayBattle/timeLeft: [0-9][0-9]:[0-9][0-9]", screen);
    }
}
