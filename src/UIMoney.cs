using UnityEngine;

public class UIMoney : MonoBehaviour {

    public static UIMoney instance;

    void Awake() {
        instance = this;
    }

    void OnDestroy() {
        instance = null;
    }

    public void Show() {
        gameObject.SetActiveRecursively(true);
    }

    public void Hide() {
        gameObject.SetActiveRecursively(false);
    }
}
