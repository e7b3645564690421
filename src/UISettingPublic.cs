/*
 * Wraps the settings screen with a close button; closing by button or Escape clears the
 * controller's energyCauseShop and stateDetect flags, hides and forgets the UISetting and UIEnergy
 * panels, hides itself and passes the current game state back to the manager.
 */
using UnityEngine;

public class UISettingPublic : MonoBehaviour
{
    public GameObject close;

    public static UISettingPublic _instance;
    public UIPlanShowController uictrl;

    public static UISettingPublic instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = PlaneShowGameManager.instance.uicontroller.uisettingpublic;
            }

            return _instance;
        }
        set { _instance = value; }
    }

    /// <summary>
    /// Awake caches the UI controller, so PlaneShowGameManager.instance must already be available
    /// when this panel wakes.
    /// </summary>
    private void Awake()
    {
        instance = this;
        uictrl = PlaneShowGameManager.instance.uicontroller;
        UIEvent.AddClickEvent(close, CloseButtonClick);
    }

    public void CloseButtonClick(GameObject btn)
    {
        uictrl.energyCauseShop = false;
        uictrl.stateDetect = false;
        if (UISetting.instance != null)
        {
            UISetting.instance.Hide();
            // Nulling the static makes UISetting's getter fetch the panel from the controller
            // again on its next read.
            UISetting.instance = null;
        }
        if (UIEnergy.instance != null)
        {
            UIEnergy.instance.Hide();
            UIEnergy.instance = null;
        }
        Hide();
        // SetState receives the state that is already current, so the manager applies it again.
        PlaneShowGameManager.instance.SetState(GameState.state);
    }

    public void Hide()
    {
        uictrl.isSetting = false;
        gameObject.SetActiveRecursively(false);
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;
    }

    private void Update()
    {
        // Same steps as CloseButtonClick; a change to one path needs the same change in the other.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            uictrl.energyCauseShop = false;
            uictrl.stateDetect = false;
            if (UISetting.instance != null)
            {
                UISetting.instance.Hide();
                UISetting.instance = null;
            }
            if (UIEnergy.instance != null)
            {
                UIEnergy.instance.Hide();
                UIEnergy.instance = null;
            }
            Hide();
            PlaneShowGameManager.instance.SetState(GameState.state);
        }
    }
}
