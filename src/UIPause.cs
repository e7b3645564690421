/*
 * Pause panel for a level in progress. Show activates it, pauses audio, sets the two control-mode
 * toggle sprites from GameData.isGravityContrl, saves data and shows a feature view and the
 * "pause" ad; Hide deactivates it and resumes audio. All five buttons share one click handler that
 * tells them apart by reference and hands resume, retry and menu off to GameManager. The static
 * instance is set in Awake, cleared in OnDestroy and looked up lazily through UICtroller when
 * empty.
 */
using UnityEngine;

public class UIPause : MonoBehaviour {

    public GameObject resumeBt;
    public GameObject menuBt;
    public GameObject joySwitchBt;
    public GameObject gravitySwitchBt;
    public GameObject retry;

    public static UIPause _instance;

    /// <summary>
    /// When _instance is null, for example before Awake has run or after OnDestroy cleared it, the
    /// getter falls back to the uiPause field of the first UICtroller found in the scene.
    /// </summary>
    public static UIPause instance {
        get {
            if (_instance == null) {
                _instance = GameObject.FindObjectOfType<UICtroller>().uiPause;
            }
            return _instance;
        }
        set {
            _instance = value;
        }
    }
    private string disableGravity = "setting_acc_off";
    private string disableJoy = "setting_joy_off";
    private string enableGravity = "setting_acc_on";
    private string enableJoy = "setting_joy_on";


    void Awake() {
        instance = this;
        
        // Every button gets the same handler, and UIPauseEvent picks the action by comparing the
        // sender with these fields, so each field must refer to a distinct object.
        UIEvent.AddClickEvent(retry, UIPauseEvent);
        UIEvent.AddClickEvent(resumeBt, UIPauseEvent);
        UIEvent.AddClickEvent(menuBt, UIPauseEvent);
        UIEvent.AddClickEvent(joySwitchBt, UIPauseEvent);
        UIEvent.AddClickEvent(gravitySwitchBt, UIPauseEvent);
    }

    public void Hide() {
        gameObject.SetActiveRecursively(false);

        if (MonoInstance<AudioController>.instance != null) {
            MonoInstance<AudioController>.instance.resume();
        }

    }

    void OnDestroy() {
        instance = null;
    }

    public void Show() {
        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;

        if (MonoInstance<AudioController>.instance != null) {
            MonoInstance<AudioController>.instance.pause();
        }
        System.GC.Collect();
        // The toggles always show opposite states. In gravity mode the joystick button gets the
        // off sprite and the gravity button the on sprite. Setting both UIButton.normalSprite and
        // UISprite.spriteName keeps the idle sprite and the current one in step.
        if (GameData.isGravityContrl) {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            joySwitchBt.GetComponent<UIButton>().normalSprite = disableJoy;
            joySwitchBt.GetComponent<UISprite>().spriteName = disableJoy;

            gravitySwitchBt.GetComponent<UIButton>().normalSprite = enableGravity;
            gravitySwitchBt.GetComponent<UISprite>().spriteName = enableGravity;
        } else {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            joySwitchBt.GetComponent<UIButton>().normalSprite = enableJoy;
            joySwitchBt.GetComponent<UISprite>().spriteName = enableJoy;

            gravitySwitchBt.GetComponent<UIButton>().normalSprite = disableGravity;
            gravitySwitchBt.GetComponent<UISprite>().spriteName = disableGravity;
        }
        GameData.saveData();
        Platform.showFeatureView(FeatureViewPosType.MIDDLE);
        RiseSdk.Instance.ShowAd("pause");
    }

    /// <summary>
    /// A clicked object that matches none of the five button fields falls through every branch and
    /// does nothing.
    /// </summary>
    public void UIPauseEvent(GameObject btn) {
        if (btn == resumeBt) {
            GameManager.instance.Resume();
        }
        else if (btn == retry) {
            // The levelID comes from the passenger or the battle task list, indexed by its current
            // task. In passenger mode PassengerPlane.instance is flagged with isRestart before
            // GameManager.Retry runs, so it must be non-null there.
            if (TaskData.isPassengerTask) {
                Platform.flurryEvent_onRetry(TaskData.passengerTask[TaskData.currentPassengerTask].levelID);
                PassengerPlane.instance.isRestart = true;
            }
            else {
                Platform.flurryEvent_onRetry(TaskData.battleTask[TaskData.currentBattleTask].levelID);
            }
            GameManager.instance.Retry();
        }
        else if (btn == menuBt) {
            if (TaskData.isPassengerTask) {
                Platform.flurryEvent_onExit(TaskData.passengerTask[TaskData.currentPassengerTask].levelID);
            }
            else {
                Platform.flurryEvent_onExit(TaskData.battleTask[TaskData.currentBattleTask].levelID);
            }
            GameManager.instance.Menu();
        }
        else if (btn == joySwitchBt) {
            // Switching to joystick stores false for gravity and saves it. The sprites then match
            // the non-gravity branch of Show.
            GameData.setGravity(false);
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            joySwitchBt.GetComponent<UIButton>().normalSprite = enableJoy;
            joySwitchBt.GetComponent<UISprite>().spriteName = enableJoy;

            gravitySwitchBt.GetComponent<UIButton>().normalSprite = disableGravity;
            gravitySwitchBt.GetComponent<UISprite>().spriteName = disableGravity;
            GameData.saveData();
        }
        else if (btn == gravitySwitchBt) {
            GameData.setGravity(true);
            GameData.saveData();
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            joySwitchBt.GetComponent<UIButton>().normalSprite = disableJoy;
            joySwitchBt.GetComponent<UISprite>().spriteName = disableJoy;

            gravitySwitchBt.GetComponent<UIButton>().normalSprite = enableGravity;
            gravitySwitchBt.GetComponent<UISprite>().spriteName = enableGravity;
        }
    }

    void Update() {
        // Update runs only while this object is active, so Escape resumes the game only while the
        // pause panel is shown.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            GameManager.instance.Resume();
        }
    }
}
