using UnityEngine;

/// <summary>
/// One battle task card, filled field by field by TaskData from a line of gameData/taskData.
/// </summary>
public struct BattleTask
{
    public int levelID;
    public int taskID;
    public string[] missiondes;
    public int[] missionReward;
    public string title;
    public float require_speed;
    public int[] airports;
    public int distance;
    public float maxTime;
    public float masterTime;
    public int pathID;
    public int ringCount;
    public int hit_rate;
    public string description;
    public int reward_cash;
    public int reward_xp;
    public int masterReward_cash;
    public int goalNum;
    public Vector3[] goalsPoint;
}
