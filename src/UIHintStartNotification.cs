/*
 * A one-time prompt asks whether to enable notifications. Show records that the prompt has been
 * seen, blocks the controller's other buttons and gestures, and sets the text. Yes turns
 * notifications on and schedules several local notifications, with delays worked out in
 * milliseconds from the energy and sale timers. Both answers end in hide, which restores the
 * controller and tells the tutorial manager to move on.
 */
using UnityEngine;

public class UIHintStartNotification : MonoBehaviour {

    public GameObject yes;
    public GameObject no;
    public UILabel hintTXT;

    public static UIHintStartNotification _instance;
    public static UIHintStartNotification instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = PlaneShowGameManager.instance.uicontroller.uihintstart;
            }
            return _instance;
        }

        set
        {
            _instance = value;
        }
    }

    void Awake()
    {
        instance = this;
        UIEvent.AddClickEvent(yes, UIHintStartNotificationEvent);
        UIEvent.AddClickEvent(no, UIHintStartNotificationEvent);
    }

    public void hide()
    {
        PlaneShowGameManager.instance.uicontroller.enableBt();
        gameObject.SetActiveRecursively(false);
        PlaneShowGameManager.instance.uicontroller.isHintStartNotification = false;
        PlaneShowGameManager.instance.uicontroller.gesture.enabled = true;
        // Every exit from the prompt notifies the tutorial through this call, whichever button was
        // pressed.
        TurtorialManager.instance.onHintToBattlePlane();
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void show()
    {
        gameObject.SetActiveRecursively(true);
        PlaneShowGameManager.instance.uicontroller.isHintStartNotification = true;
        transform.position = Vector3.zero;
        // The seen flag is saved when the prompt opens, not when it is answered, so a dismissed
        // prompt is not shown again.
        GameData.hasHintNotification = true;
		GameData.setHasHintNotification(GameData.hasHintNotification);
		GameData.saveData();
        
        PlaneShowGameManager.instance.uicontroller.disableBtExcept(transform);
        PlaneShowGameManager.instance.uicontroller.gesture.enabled = false;
        hintTXT.text = "Would you like to receive \nnotification when your energy \nis full?";
    }

    private void UIHintStartNotificationEvent(GameObject btn)
    {
        if (btn == yes)
        {
            GameData.isNotification = true;
            GameData.setNotification(GameData.isNotification);
            GameData.saveData();

            // The cast binds before the multiplication, so the seconds are truncated to whole
            // seconds and then turned into milliseconds. A negative remaining time is clamped to
            // an immediate zero delay.
            long interval = (long)EnergyTiming.instance.GetTimeLeft() * 1000;
            if (interval < 0)
            {
                interval = 0;
            }
            Platform.setNotification(0, false, interval, "Plane Simulator", Platform.notification[0]);

            Platform.setNotification(1, GameData.readHasGetTodayReward(), 0, "Plane Simulator", Platform.notification[1]);
            // Three days in milliseconds: 3 * 24 * 3600 * 1000 = 259,200,000, which still fits in
            // an int.
            Platform.setNotification(2, false, 3 * 24 * 3600 * 1000, "Plane Simulator", Platform.notification[2]);
            
            long saleInterval = (long)SaleTiming.instance.GetTimeLeft() * 1000;
            // Aims six hours before the sale ends. When less than six hours remain, it falls back
            // to the sale's end. For example, 4 h left gives -2 h, so the delay becomes 4 h.
            interval = saleInterval - 6 * 3600 * 1000;
            if (interval < 0 && saleInterval > 0 && GameData.isOnSale)
            {
                interval = saleInterval;
            }
            // No sale notification is scheduled when the sale is over or already ending.
            if (interval > 0 && GameData.isOnSale)
            {
                Platform.setNotification(4, false, interval, "Plane Simulator", Platform.notification[4]);
            }
            hide();
        }
        else if (btn == no)
        {
            hide();
        }
    }

    void Update()
    {
        // Gestures are re-disabled every frame while the prompt is active. hide deactivates the
        // object before re-enabling them, so this cannot undo it.
        PlaneShowGameManager.instance.uicontroller.gesture.enabled = false;
    }
}
