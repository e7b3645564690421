/*
 * Looks up plane stats in two text tables from Resources, one for battle planes and one for
 * passenger planes. Each DataInit method copies a table's text into a static string and unloads
 * the asset. Every getter then splits that whole string into lines, and one line into comma
 * fields, so the matching DataInit must run first or Split is called on null. Each plane takes
 * eleven lines: one with name, prices and upgrade count, then one per level.
 */
using System;
using System.Globalization;
using UnityEngine;

public class PlaneData : MonoBehaviour {

    public  static TextAsset battlePlaneData;

    public static string BattlePlaneOriginData;

    public static TextAsset passengerPlaneData;

    public static string PassengerPlaneOriginData;

    /// <summary>
    /// Unloading the asset and collecting garbage leaves only the string copy in memory.
    /// </summary>
    public static void BattlePlaneDataInit()
    {
        //Read data from the file
        battlePlaneData = Resources.Load("gameData/BattlePlaneData") as TextAsset;

        BattlePlaneOriginData = battlePlaneData.text; //read the origin data from the file.

        Resources.UnloadAsset(battlePlaneData);
        battlePlaneData = null;
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public static int GetBattleGoldPrice(int planeID) //buy with gold
    {
        //the first line index.
        string[] tempStrings = BattlePlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID];
        string[] everyInfo = planeString.Split(',');

        string goldPrice = everyInfo[7];
        // An empty field returns 0 without parsing, while any other non-numeric text makes
        // int.Parse throw.
        if (goldPrice.CompareTo(string.Empty) == 0) //you cannot buy the plane with gold
        {
            return 0;
        }
        else
        {
            return int.Parse(goldPrice);
        }
    }

    public static int GetBattleLevelUpPrice(int planeID, int currentLevel) //how much money do I need to level up
    {
        //the first line index.
        string[] tempStrings = BattlePlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID + currentLevel]; //get the next level id
        string[] everyInfo = planeString.Split(',');

        string levelUpPrice = everyInfo[5];
        return int.Parse(levelUpPrice);
    }

    public static float GetBattleMaintainSpeed(int planeID, int levelID)
    {
        //the first line index.
        string[] tempStrings = BattlePlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID + levelID];
        string[] everyInfo = planeString.Split(',');

        string maintainSpeed = everyInfo[8];
        // Decimal fields are parsed with the invariant culture, so a dot is the separator in any
        // device locale.
        return float.Parse(maintainSpeed, CultureInfo.InvariantCulture);
    }

    public static int GetBattleMaxDurability(int planeID, int levelID)
    {
        //the first line index.
        string[] tempStrings = BattlePlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID + levelID];
        string[] everyInfo = planeString.Split(',');

        string maxDurabitily = everyInfo[4];
        return int.Parse(maxDurabitily);
    }

    public static int GetBattleMaxLevelUptimes(int planeID)
    {
        //the first line index.
        string[] tempStrings = BattlePlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID];
        string[] everyInfo = planeString.Split(',');
        string maxLevelUptimes = everyInfo[9];

        return int.Parse(maxLevelUptimes);
    }

    public static float GetBattleMaxSpeed(int planeID, int levelID)
    {
        //the first line index.
        string[] tempStrings = BattlePlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID + levelID];
        string[] everyInfo = planeString.Split(',');

        string maxSpeed = everyInfo[3];

        return float.Parse(maxSpeed, CultureInfo.InvariantCulture);
    }

    public static int GetBattleMoneyPrice(int planeID) //buy with money
    {
        //the first line index.
        string[] tempStrings = BattlePlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID];
        string[] everyInfo = planeString.Split(',');

        string moneyPrice = everyInfo[6];
        if (moneyPrice.CompareTo(string.Empty) == 0) //you cannot buy the plane with money
        {
            return 0;
        }
        else
        {
            return int.Parse(moneyPrice);
        }
    }

    public static string GetBattleName(int planeID)
    {
        //the first line index.
        string[] tempStrings = BattlePlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID];
        string[] everyInfo = planeString.Split(',');

        return everyInfo[1];
    }

    /// <summary>
    /// The passenger table has maxOil at field 3, so its later fields sit one place further right
    /// than in the battle table; gold price is field 8 here against 7 there.
    /// </summary>
    public static int GetPassengerGoldPrice(int planeID) //buy with gold
    {
        //the first line index.
        string[] tempStrings = PassengerPlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID];
        string[] everyInfo = planeString.Split(',');

        string goldPrice = everyInfo[8];
        if (goldPrice.CompareTo(string.Empty) == 0) //you cannot buy the plane with gold
        {
            return 0;
        }
        else
        {
            return int.Parse(goldPrice);
        }
    }

    public static int GetPassengerLevelUpPrice(int planeID, int currentlevelID) //how much do I need to level up
    {
        // Levels above 9 return 0 without reading the table.
        if (currentlevelID <= 9)
        {
            //the first line index.
            string[] tempStrings = PassengerPlaneOriginData.Split('\n');
            string planeString = tempStrings[(planeID - 1) * 10 + planeID + currentlevelID]; //get the next level id
            string[] everyInfo = planeString.Split(',');

            string levelUpPrice = everyInfo[6];
            return int.Parse(levelUpPrice);
        }
        else
            return 0;
    }

    public static float GetPassengerMaintainSpeed(int planeID, int levelID)
    {
        //the first line index.
        string[] tempStrings = PassengerPlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID + levelID];
        string[] everyInfo = planeString.Split(',');

        string maintainSpeed = everyInfo[9];
        return float.Parse(maintainSpeed, CultureInfo.InvariantCulture);
    }

    public static int GetPassengerMaxDurability(int planeID, int levelID)
    {
        //the first line index.
        string[] tempStrings = PassengerPlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID + levelID];
        string[] everyInfo = planeString.Split(',');

        string maxDurabitily = everyInfo[5];
        return int.Parse(maxDurabitily);
    }

    public static int GetPassengerMaxLevelUpTimes(int planeID)
    {
        //the first line index.
        string[] tempStrings = PassengerPlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID];
        string[] everyInfo = planeString.Split(',');

        string maxLevelUptimes = everyInfo[10];
        return int.Parse(maxLevelUptimes);
    }

    /// <summary>
    /// PassengerPlane.PassengerInit reads this with the current plane's saved level to size its
    /// fuel tank.
    /// </summary>
    public static float GetPassengerMaxOil(int planeID, int levelID)
    {
        //the first line index.
        string[] tempStrings = PassengerPlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID + levelID];
        string[] everyInfo = planeString.Split(',');

        string maxOil = everyInfo[3];

        return float.Parse(maxOil, CultureInfo.InvariantCulture);
    }

    public static float GetPassengerMaxSpeed(int planeID, int levelID)
    {
        //the first line index.
        string[] tempStrings = PassengerPlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID + levelID];
        string[] everyInfo = planeString.Split(',');

        string maxSpeed = everyInfo[4];

        return float.Parse(maxSpeed, CultureInfo.InvariantCulture);
    }

    public static int GetPassengerMoneyPrice(int planeID) //buy with money
    {
        //the first line index.
        string[] tempStrings = PassengerPlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID];
        string[] everyInfo = planeString.Split(',');

        string moneyPrice = everyInfo[7];
        if (moneyPrice.CompareTo(string.Empty) == 0) //you cannot buy the plane with money
        {
            return 0;
        }
        else
        {
            return int.Parse(moneyPrice);
        }
    }

    /// <summary>
    /// This name also selects the shadow prefab and texture that PassengerPlane loads in Awake.
    /// </summary>
    public static string GetPassengerName(int planeID)
    {
        //the first line index.
        string[] tempStrings = PassengerPlaneOriginData.Split('\n');
        string planeString = tempStrings[(planeID - 1) * 10 + planeID];
        string[] everyInfo = planeString.Split(',');

        return everyInfo[1];
    }

    /// <summary>
    /// Must run before PassengerPlane's Awake, which looks up the plane name.
    /// </summary>
    public static void PassengerPlaneDataInit()
    {
        //Read data from the file
        passengerPlaneData = Resources.Load("gameData/PassengerPlaneData") as TextAsset;

        PassengerPlaneOriginData = passengerPlaneData.text; //read the origin data from the file.
        Resources.UnloadAsset(passengerPlaneData);
        passengerPlaneData = null;
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
}
