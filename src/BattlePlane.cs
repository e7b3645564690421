using UnityEngine;

/// <summary>
/// The battle plane, sibling of PassengerPlane. Its flight behaviour comes with the battle flight jobs.
/// </summary>
public class BattlePlane : AirPlane {

    public static BattlePlane instance;

    public bool isFlySuccess = false;
    public bool isWillFly = false;
    public bool isAutoTurn = false;
    public bool isExitRunway = false;
    public bool isAutoMove = false;
    public bool isPassingRing = false;
    public bool isEndPass = false;
    public bool hasEnd = false;
    public bool isMasterLevel = false;
    public bool isControlled = false;
    public float showSpeed = 0f;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void Reset()
    {
    }

    public void AddSpeed()
    {
    }

    public void ReduceSpeed()
    {
    }
}
