using UnityEngine;

public class UIHintOffLine : MonoBehaviour {

    public static UIHintOffLine instance;

    void Awake() {
        instance = this;
    }

    void OnDestroy() {
        instance = null;
    }

    public void show() {
        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;
    }

}
