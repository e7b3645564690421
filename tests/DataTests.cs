/*
 * Checks the game's static data tables and saved progress without playing a scene. Each test first
 * resets the program's static state through Fresh, then runs the same init chain the menu runs, so
 * the task dealer, the plane tables, the player levels and the star store are read as the game
 * reads them. The star test instead restarts from the same PlayerPrefs folder, to check what a
 * quit keeps.
 */
using UnityEngine;
using Xunit;

public class DataTests
{
    /// <summary>The menu's global init (PlaneShowGameManager.globalInit) with the hangar's PlaneSelect.</summary>
    static void Launch()
    {
        Fresh.Start();
        // The PlaneSelect, with plane 1, is put in place before any of the data inits run.
        new GameObject("PlaneSelect").AddComponent<PlaneSelect>().PlaneID = new[] { 1 };
        PlaneData.BattlePlaneDataInit();
        PlaneData.PassengerPlaneDataInit();
        PlayerLevel.Init();
        GameData.Init();
        TaskData.Init();
    }

    [Fact]
    public void TaskDataDealsTheTutorialLinesThenRandomLinesOfTheBand()
    {
        Launch();
        // On a fresh save with Fresh's fixed seed, the deal is asserted as an exact order of line
        // numbers.
        TaskData.getTask(5);
        Assert.Equal(new[] { 4, 5, 6, 1, 2, 3 }, TaskData.passengerlineNum);
        Assert.Equal(new[] { 8, 9, 10, 7, 15, 16 }, TaskData.battlelineNum);
        Assert.Equal("Fly to Palau\nand land on its runway.\n", TaskData.passengerTask[0].description);
        // Each battle task carries one goal point per goal.
        Assert.Equal(TaskData.battleTask[2].goalNum, TaskData.battleTask[2].goalsPoint.Length);

        // Passing tutorials 2 and 6 and setting a previous method switches the second deal to
        // random lines of the band.
        GameData.setHasPassTurtorial(2, true);
        GameData.setHasPassTurtorial(6, true);
        PlayingMethod.previousMethod = PlayingMethod.Method.PassengerFlyToGoal;
        TaskData.getTask(5); // levels 4-6: lines 18..43, the last slot from the band before
        for (int i = 0; i < 6; i++)
        {
            int first = i < 5 ? 18 : 1, last = i < 5 ? 43 : 17;
            Assert.InRange(TaskData.passengerTask[i].levelID, first, last);
            Assert.InRange(TaskData.battleTask[i].levelID, first, last);
            Assert.InRange(TaskData.passengerTask[i].taskID, 1, 6);
            Assert.InRange(TaskData.battleTask[i].taskID, 7, 10);
            Assert.NotEqual(4, TaskData.passengerTask[i].taskID);
        }
        // The set size of 6 proves that no passenger line is dealt twice.
        Assert.Equal(6, new System.Collections.Generic.HashSet<int>(TaskData.passengerlineNum).Count);
    }

    [Fact]
    public void PlaneDataReadsTheRowOfThePlaneAndLevel()
    {
        Launch();
        Assert.Equal("F22", PlaneData.GetBattleName(2));
        // The getters take the plane, then the level: here plane 2 at level 3.
        Assert.Equal(235f, PlaneData.GetBattleMaxSpeed(2, 3));
        Assert.Equal(14, PlaneData.GetBattleMaxDurability(2, 3));
        Assert.Equal(1800, PlaneData.GetBattleLevelUpPrice(2, 3));
        Assert.Equal(18000, PlaneData.GetBattleMoneyPrice(3));
        Assert.Equal("A330", PlaneData.GetPassengerName(4));
        Assert.Equal(1610f, PlaneData.GetPassengerMaxOil(4, 5));
        Assert.Equal(172f, PlaneData.GetPassengerMaxSpeed(4, 5));
        Assert.Equal(22f, PlaneData.GetPassengerMaintainSpeed(4, 5));
        // Passenger plane 10 has a money price of 0 and a gold price of 150.
        Assert.Equal(0, PlaneData.GetPassengerMoneyPrice(10));
        Assert.Equal(150, PlaneData.GetPassengerGoldPrice(10));
        // a never-saved plane starts with the durability of its level
        Assert.Equal(PlaneData.GetPassengerMaxDurability(1, 1), GameData.passengerPlaneDurability[0]);
    }

    [Fact]
    public void APlayerLevelsUpAndKeepsTheRemainingExp()
    {
        Launch();
        GameData.setExperence(250); // level 1 needs 200
        // 250 exp against the 200 that level 1 needs is a level-up, and the reset at level 2
        // leaves 250 - 200 = 50.
        Assert.True(PlayerLevel.IsLevelUp(1));
        GameData.setPlayerLevel(2);
        PlayerLevel.ResetExpAfterLevelUp(2);
        Assert.Equal(50, GameData.readExperence());
        Assert.False(PlayerLevel.IsLevelUp(2));
        // Level 2 needs 650, so its rate is 50 / 650, checked to 4 decimal places.
        Assert.Equal(50f / 650f, PlayerLevel.GetLevelUpRate(2), 4);
        Assert.Equal(string.Empty, PlayerLevel.GetPlayerTitle(2));
        Assert.Equal(2, PlayerLevel.GetPlayerIcon(2));
        Assert.Equal("Trainee Pilot", PlayerLevel.GetPlayerTitle(3));
        Assert.Equal(0, PlayerLevel.GetPlayerIcon(3));

        GameData.setExperence(189999); // the cap at the top level
        Assert.False(PlayerLevel.IsLevelUp(30));
        Assert.Equal(1f, PlayerLevel.GetLevelUpRate(30));
    }

    [Fact]
    public void AStarOnceWonStays()
    {
        string folder = Fresh.Start();
        // The second save sets star 3 and not star 2, yet all three read back as set, so saved
        // stars are added to and never cleared.
        ThreeStarTask.SaveLevelStarState(12, true, true, false);
        ThreeStarTask.SaveLevelStarState(12, true, false, true);
        Fresh.Restart(folder);
        Assert.True(ThreeStarTask.ReadLevelStarState(12, 1));
        Assert.True(ThreeStarTask.ReadLevelStarState(12, 2));
        Assert.True(ThreeStarTask.ReadLevelStarState(12, 3));
        Assert.False(ThreeStarTask.ReadLevelStarState(13, 1));
    }
}
