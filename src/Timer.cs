/*
 * Measures the energy wait in whole seconds against the count start stored in GameData.
 * StartCountTime records the current time and saves it. GetPassedTime returns the seconds since
 * then, never below 0. GetTimeLeft subtracts that from energyNeedTime, also never below 0.
 */
using System;
using UnityEngine;

public class Timer : MonoBehaviour
{
    public float allTime;
    public static bool hasGetExitTime;
    public static bool isRunning;
    private float timeLeft;
    private float timePassed;

    public float GetPassedTime()
    {
        this.timePassed = (float)((DateTime.Now.Ticks / TimeSpan.TicksPerSecond) - GameData.readStartCountTime());
        if (this.timePassed < 0f)
        {
            this.timePassed = 0f;
        }
        return this.timePassed;
    }

    public float GetTimeLeft()
    {
        this.timeLeft = ((float)GameData.energyNeedTime) - this.GetPassedTime();
        if (this.timeLeft < 0f)
        {
            this.timeLeft = 0f;
        }
        return this.timeLeft;
    }

    public void StartCountTime()
    {
        GameData.startCountTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        GameData.setStartCountTime(GameData.startCountTime);
        GameData.saveData();
    }
}
