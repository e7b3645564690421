using UnityEngine;

public class UIDailyReward : MonoBehaviour {

    public static UIDailyReward instance;

    void Awake() {
        instance = this;
    }

    void OnDestroy() {
        instance = null;
    }

    public void Show() {
        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;
    }

    public void Hide() {
        gameObject.SetActiveRecursively(false);
    }
}
