/*
 * Counts scaled game time in hasPassTime while running. StopCountTime pauses it, StartCountTime
 * and ContinueCountTime resume it, and Reset zeroes it and resumes.
 */
using UnityEngine;

public class PassengerPlaneTime : MonoBehaviour {
    public float hasPassTime = 0;

    private bool isRunning = true;

    public void ContinueCountTime()
    {
        isRunning = true;
    }

    public void Reset()
    {
        this.isRunning = true;
        this.hasPassTime = 0;
    }

    void Start()
    {
        this.hasPassTime = 0;
    }

    public void StartCountTime()
    {
        isRunning = true;
    }

    public void StopCountTime()
    {
        isRunning = false;
    }

    void Update()
    {
        if (isRunning)
        {
            hasPassTime += Time.deltaTime;
        }
    }
}
