using UnityEngine;

/// <summary>
/// The way of playing of the current flight. The values are the method ids 1..10 of column 1 of
/// gameData/taskData: 1..6 fly a passenger plane, 7..10 a battle plane.
/// </summary>
public class PlayingMethod
{
    public enum Method
    {
        PassengerFlyingLand = 1,
        PassengerCollectMedal = 2,
        PassengerSavePerson = 3,
        PassengerFlyToGoal = 4,
        PassengerTransportGoods = 5,
        PassengerForceLanding = 6,
        BattleFlyingLand = 7,
        BattlePassRing = 8,
        BattleCollectMedal = 9,
        BattleFighting = 10
    }

    public static Method method = Method.PassengerFlyingLand;
    // None (0) until a flight sets it, so the first deal of a run leaves out no method.
    public static Method previousMethod;
}
