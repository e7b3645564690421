using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void MoneyAndGoldSurviveARestart()
    {
        string folder = Fresh.Start();
        GameData.setMoney(4321);
        GameData.setGold(65);
        GameData.saveData();
        Engine.Reset(folder, 1);
        Assert.Equal(4321, GameData.readMoney());
        Assert.Equal(65, GameData.readGold());
    }
}
