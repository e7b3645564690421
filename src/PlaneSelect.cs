using UnityEngine;

/// <summary>
/// The planes of the hangar slots (UIMyPlane.PlaneSum). Slot i holds plane PlaneID[i], a battle
/// plane when isBattlePlane[i] is set, and its model prefab PlaneModel[i].
/// </summary>
public class PlaneSelect : MonoBehaviour
{
    public static PlaneSelect Instance;

    public int[] PlaneID;
    public bool[] isBattlePlane;
    public GameObject[] PlaneModel;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }
}
