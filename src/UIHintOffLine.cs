using UnityEngine;

/// <summary>
/// The hint shown instead of the daily reward when no daily bonus can be shown (offline). close
/// only hides it: the home page shows the same instance again next time.
/// </summary>
public class UIHintOffLine : MonoBehaviour {

    public static UIHintOffLine instance;

    public GameObject close;

    void Awake() {
        instance = this;
        UIEvent.AddClickEvent(close, CloseClick);
    }

    void OnDestroy() {
        instance = null;
    }

    public void show() {
        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;
    }

    private void CloseClick(GameObject btn) {
        gameObject.SetActiveRecursively(false);
    }
}
