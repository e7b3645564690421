using UnityEngine;

/// <summary>
/// The passenger flight's radar, twin of BattleRadar. Its behaviour comes with the passenger flight jobs.
/// </summary>
public class Radar : MonoBehaviour {

    public static Radar instance;
    public static int cursor = 0;

    public Transform target;
    public Vector3 arrowOriginPos;

    void Awake() {
        instance = this;
    }

    void OnDestroy() {
        instance = null;
    }

    public void Loader() {
    }

    public void Reset() {
    }

    public float DistancePlaneTarget() {
        return Vector3.Distance(PassengerPlane.instance.transform.position, target.position);
    }
}
