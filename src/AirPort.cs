using UnityEngine;

/// <summary>
/// An airport of the level: its name (the Airport/ prefab), where it stands, and where a plane
/// starting there is put.
/// </summary>
public struct AirPort
{
    public string name;
    public Vector3 pos;
    public Vector3 planeInitPos;
    public Vector3 planeInitAngle;
}
