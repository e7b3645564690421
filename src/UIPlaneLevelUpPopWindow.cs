using UnityEngine;

public class UIPlaneLevelUpPopWindow : MonoBehaviour {

    public static UIPlaneLevelUpPopWindow instance;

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

    public void hide() {
        gameObject.SetActiveRecursively(false);
    }
}
