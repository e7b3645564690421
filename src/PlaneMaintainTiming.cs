/*
 * Tracks maintenance countdowns for each battle and passenger plane against the wall clock, so a
 * countdown keeps running while the game is closed. A Start…CountTime call stamps the current
 * whole second into GameData and saves it. Each Get…PassedTime call subtracts that stored stamp
 * from now, and each Get…TimeLeft call subtracts passed time from the plane's need time. Every
 * getter writes its result into the matching TimingData entry before returning it. Plane ids are
 * 1-based, so id n uses array index n-1. Awake publishes the component as the static instance and
 * OnDestroy clears it.
 */
using System;

public class PlaneMaintainTiming : UnityEngine.MonoBehaviour
{
    public static PlaneMaintainTiming instance;

    public static bool[] hasGetBattleExitTime = new bool[GameData.battlePlaneNum];

    public static bool[] hasGetPassengerExitTime = new bool[GameData.passengerPlaneNum];

    public static bool[] isBattleRunning = new bool[GameData.battlePlaneNum];

    public static bool[] isPassengerRunning = new bool[GameData.passengerPlaneNum];

    /// <summary>
    /// Holds the last computed passed and left seconds for each plane, indexed by plane id minus
    /// one, and is overwritten on every getter call.
    /// </summary>
    public TimingData[] passengerMaintainTiming = new TimingData[GameData.passengerPlaneNum];

    public TimingData[] battleMaintainTiming = new TimingData[GameData.battlePlaneNum];

    private void Awake()
    {
        instance = this;
    }

    public float GetBattlePassedTime(int planeId)
    {
        // Whole seconds now minus the stored start second, computed as a long and then stored as a
        // float. For example, start 1000 and now 1090 give 90. A start stamp later than now would
        // give a negative value, which is floored at 0 below.
        this.battleMaintainTiming[planeId - 1].timePassed = DateTime.Now.Ticks / TimeSpan.TicksPerSecond - GameData.readBattlePlaneStartMaintainTime(planeId);
        if (this.battleMaintainTiming[planeId - 1].timePassed < 0f)
        {
            this.battleMaintainTiming[planeId - 1].timePassed = 0f;
        }
        return this.battleMaintainTiming[planeId - 1].timePassed;
    }

    public float GetBattleTimeLeft(int planeId)
    {
        // Time left is the saved need time minus time passed, floored at 0, so it survives a
        // restart. For example, 3600 with 4000 s passed gives 0.
        this.battleMaintainTiming[planeId - 1].timeLeft = GameData.battleMaintainNeedTime[planeId - 1] - this.GetBattlePassedTime(planeId);
        if (this.battleMaintainTiming[planeId - 1].timeLeft < 0f)
        {
            this.battleMaintainTiming[planeId - 1].timeLeft = 0f;
        }
        return this.battleMaintainTiming[planeId - 1].timeLeft;
    }

    public float GetPassengerPassedTime(int planeId)
    {
        // Same calculation as the battle version but with the passenger start stamp, e.g. start
        // 500 and now 800 give 300.
        this.passengerMaintainTiming[planeId - 1].timePassed = DateTime.Now.Ticks / TimeSpan.TicksPerSecond - GameData.readPassengerPlaneStartMaintainTime(planeId);
        if (this.passengerMaintainTiming[planeId - 1].timePassed < 0f)
        {
            this.passengerMaintainTiming[planeId - 1].timePassed = 0f;
        }
        return this.passengerMaintainTiming[planeId - 1].timePassed;
    }

    public float GetPassengerTimeLeft(int planeId)
    {
        // Calling the passed-time getter first refreshes both cached fields for this plane. For
        // example, a need time of 600 with 150 passed leaves 450.
        this.passengerMaintainTiming[planeId - 1].timeLeft = GameData.passengerMaintainNeedTime[planeId - 1] - this.GetPassengerPassedTime(planeId);
        if (this.passengerMaintainTiming[planeId - 1].timeLeft < 0f)
        {
            this.passengerMaintainTiming[planeId - 1].timeLeft = 0f;
        }
        return this.passengerMaintainTiming[planeId - 1].timeLeft;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void StartBattleCountTime(int planeId)
    {
        // The stamp goes into the in-memory array and through the setter, and saveData then
        // persists it so a restart reads the same start second.
        GameData.battlePlaneStartMaintainTime[planeId - 1] = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        GameData.setBattlePlaneStartMaintainTime(planeId, GameData.battlePlaneStartMaintainTime[planeId - 1]);
        GameData.saveData();
    }

    public void StartPassengerCountTime(int planeId)
    {
        GameData.passengerPlaneStartMaintainTime[planeId - 1] = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        GameData.setPassengerPlaneStartMaintainTime(planeId, GameData.passengerPlaneStartMaintainTime[planeId - 1]);
        GameData.saveData();
    }
}
