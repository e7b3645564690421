using UnityEngine;

/// <summary>
/// Shows the model of one passenger and one battle plane in the hangar. The model arrays are
/// indexed by plane id - 1.
/// </summary>
public class UIPlaneManager : MonoBehaviour
{
    public GameObject[] passengerPlanes = new GameObject[12];
    public GameObject[] battlePlanes = new GameObject[12];

    public int showingPassengerPlane;
    public int showingBattlePlane;

    public void ShowPassengerPlane(int planeId)
    {
        showingPassengerPlane = planeId;
        passengerPlanes[planeId - 1].SetActiveRecursively(true);
    }

    public void HidePassengerPlane()
    {
        if (showingPassengerPlane > 0)
        {
            passengerPlanes[showingPassengerPlane - 1].SetActiveRecursively(false);
        }
    }

    public void ShowBattlePlane(int planeId)
    {
        showingBattlePlane = planeId;
        battlePlanes[planeId - 1].SetActiveRecursively(true);
    }

    public void HideBattlePlane()
    {
        if (showingBattlePlane > 0)
        {
            battlePlanes[showingBattlePlane - 1].SetActiveRecursively(false);
        }
    }
}
