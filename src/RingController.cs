using UnityEngine;

/// <summary>
/// The rings of the air race (method 8). Its behaviour comes with the ring race job.
/// </summary>
public class RingController : MonoBehaviour {

    public static bool ispassring = false;
    public static float[] rate = new float[0];
    public static int hasGoByCount = 0;

    public void Loader()
    {
    }

    public void Reset()
    {
    }

    public void CountHitRate()
    {
    }
}
