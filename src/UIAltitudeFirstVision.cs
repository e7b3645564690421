using UnityEngine;

/// <summary>
/// An instrument of the passenger flight views. Its behaviour comes with the flight controls job.
/// </summary>
public class UIAltitudeFirstVision : MonoBehaviour
{
    public void Loader()
    {
    }

    public void Reset()
    {
    }
}
