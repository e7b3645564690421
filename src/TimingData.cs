using UnityEngine;

/// <summary>
/// The repair clock of one plane: seconds passed, seconds left, and the whole repair time.
/// </summary>
public struct TimingData
{
    public float timePassed;
    public float timeLeft;
    public float allTime;
}
