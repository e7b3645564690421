using UnityEngine;

/// <summary>
/// One passenger task card, filled field by field by TaskData from a line of gameData/taskData.
/// </summary>
public struct PassengerTask
{
    public int levelID;
    public int taskID;
    public string[] missiondes;
    public int[] missionReward;
    public string title;
    public int[] airports;
    public int distance;
    public string description;
    public int reward_cash;
    public int reward_xp;
    public int require_oil;
    public int goalNum;
}
