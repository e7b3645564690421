/*
 * The home page wires three buttons: sale, daily reward and play. Update keeps a sale countdown
 * label running and ends the sale once its timer reaches zero. The daily reward button either
 * enters the reward state or shows an offline hint loaded from resources. Escape closes a
 * full-screen ad if one is showing; otherwise, when no rate, reward or sale panel is open and no
 * tutorial is running, it calls the SDK's exit.
 */
using UnityEngine;

public class UIHomePage : MonoBehaviour {

    public UIPlanShowController uictrl;
    public GameObject sale;
    public GameObject daily_reward;
    public GameObject play;
    public UIHintOffLine uihintOffline;

    public UILabel saleTiming;
    public UISprite hintPoint;

    public static UIHomePage _instance;
    /// <summary>
    /// Lazy accessor falling back to the home page held by PlaneShowGameManager's UI controller.
    /// </summary>
    public static UIHomePage instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = PlaneShowGameManager.instance.uicontroller.uihome;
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
        uictrl = PlaneShowGameManager.instance.uicontroller;
        UIEvent.AddClickEvent(sale, UIHomePageEvent);
        UIEvent.AddClickEvent(daily_reward, UIHomePageEvent);
        UIEvent.AddClickEvent(play, UIHomePageEvent);
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void Show()
    {
        transform.position = Vector3.zero;
        gameObject.SetActiveRecursively(true);
        if (!GameData.isOnSale)
        {
            saleTiming.gameObject.SetActiveRecursively(false);
            sale.gameObject.SetActiveRecursively(false);
        }
        saleTiming.gameObject.SetActiveRecursively(false);
        sale.gameObject.SetActiveRecursively(false);
    }

    public void UIHomePageEvent(GameObject btn)
    {
        if (btn == sale)
        {
            PlaneShowGameManager.instance.Sale();
        }
        else if (btn == daily_reward)
        {
            if (PlaneShowGameManager.canShowDailyBonus)
            {
                PlaneShowGameManager.instance.SetState(GameState.State.DailyReward);
            }
            else
            {
                // The prefab is loaded only when no offline hint exists yet. The hint is then
                // reached through its own static instance rather than the field assigned here.
                if (UIHintOffLine.instance == null)
                {
                    uihintOffline = Instantiate(Resources.Load("UI/Home/HintOffLine")) as UIHintOffLine;
                }
                if (UIHintOffLine.instance != null)
                {
                    // Reparented under the UI controller before show is called.
                    UIHintOffLine.instance.transform.parent = PlaneShowGameManager.instance.uicontroller.transform;
                    UIHintOffLine.instance.show();
                }
            }
        }
        else if (btn == play)
        {
            PlaneShowGameManager.instance.SetState(GameState.State.PlaneShow);
            uictrl.isClick = true;
        }
    }

    void Update()
    {
        if (GameData.isOnSale)
        {
            float time = SaleTiming.instance.GetTimeLeft();
            // When the sale timer runs out the sale is switched off and saved, and the label shows
            // 00:00:00 for that frame.
            if (time <= 0)
            {
                time = 0;
                GameData.isOnSale = false;
                GameData.setIsOnSale(GameData.isOnSale);
                GameData.saveData();
            }

            // Splits the seconds into hours, minutes and seconds. For example, 3725.7 s gives h =
            // 1 and 125.7 s left over, so m = 2 and s = 5, shown as "01:02:05".
            int h = (int)time / 3600;
            float secondsInHour = time - h * 3600;
            int m = (int)secondsInHour / 60;
            int s = (int)secondsInHour % 60;
            saleTiming.text = h.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
        }

        // Escape closes a showing full-screen ad first, so the same press never also triggers the
        // exit below.
        if (Input.GetKeyDown(KeyCode.Escape) && Platform.isFullScreenSmallShowing())
        {
            Platform.hideFullScreenSmall();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && !uictrl.isRate && !uictrl.isDailyReward && !uictrl.isSale)
        {
            // A missing tutorial manager counts as not being in the tutorial.
            if (TurtorialManager.instance == null || !TurtorialManager.instance.isInTurtorial)
            {
                RiseSdk.Instance.OnExit();
            }
            
        }
    }

}
