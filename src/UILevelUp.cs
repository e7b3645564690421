using UnityEngine;

public class UILevelUp : MonoBehaviour {

    public static UILevelUp instance;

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

    /// <summary>
    /// A hint window over the panel disables its buttons; closing the hint enables them again.
    /// </summary>
    public void EnableButton() {
        SetButtons(true);
    }

    public void DisableButton() {
        SetButtons(false);
    }

    private void SetButtons(bool enabled) {
        foreach (UIButton bt in GetComponentsInChildren<UIButton>(true)) {
            bt.isEnabled = enabled;
        }
    }
}
