/*
 * Runs a timed bundle offer in the plane-show menu. Show opens the panel and sets the controller's
 * isSale flag, and the buy and close buttons both go through UISaleEvent. Update counts down the
 * offer time taken from SaleTiming and ends the offer when it reaches zero. Buying spends 200 gold
 * for four plane unlocks and 30000 money, saving at once. With too little gold, it moves to the
 * shop state and asks the controller to buy coins, setting saleCauseShop.
 */
using UnityEngine;

public class UISale : MonoBehaviour
{
    public GameObject close;
    public GameObject buy;
    public UILabel saleTiming;
    public UILabel goldValue;

    public UIPlanShowController uictrl;
    public static UISale _instance;

    public static UISale instance
    {
        get
        {
            if (_instance == null)
            {
                // Falls back to the menu controller's panel when Awake has not assigned the
                // instance yet.
                _instance = PlaneShowGameManager.instance.uicontroller.uisale;
            }
            return _instance;
        }
        set { _instance = value; }
    }

    private void Awake()
    {
        instance = this;
        uictrl = PlaneShowGameManager.instance.uicontroller;
        UIEvent.AddClickEvent(buy, UISaleEvent);
        UIEvent.AddClickEvent(close, UISaleEvent);
    }

    public void Hide()
    {
        uictrl.isSale = false;
        gameObject.SetActiveRecursively(false);
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void Show()
    {
        uictrl.isSale = true;

        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;
        goldValue.text = GameData.readGold().ToString();
        // When the offer is not running, the buy button is disabled as the panel opens.
        if (GameData.isOnSale == false)
        {
            buy.GetComponent<UIButton>().isEnabled = false;
        }
    }

    public void UISaleEvent(GameObject btn)
    {
        if (btn == buy)
        {
            // Unlocks passenger planes 5 and 8 and battle planes 7 and 8, adds 30000 money, takes
            // 200 gold, and clears the on-sale flag so the offer ends after purchase.
            if (GameData.readGold() >= 200)
            {
                GameData.isOnSale = false;
                GameData.setIsOnSale(GameData.isOnSale);
                GameData.hasBuySale = true;
                GameData.setHasBuySale(GameData.hasBuySale);

                GameData.setIsPassengerPlaneBuy(5, 1);
                GameData.setIsPassengerPlaneBuy(8, 1);
                GameData.setIsBattlePlaneBuy(7, 1);
                GameData.setIsBattlePlaneBuy(8, 1);

                GameData.money += 30000;
                GameData.setMoney(GameData.money);
                GameData.gold -= 200;
                GameData.setGold(GameData.gold);

                GameData.saveData();

                Platform.cancleNotification(0);
                Platform.flurryEvent_onSale();
                if (MonoInstance<AudioController>.instance != null)
                {
                    MonoInstance<AudioController>.instance.play(AudioType.Get);
                }
                goldValue.text = GameData.gold.ToString();
                uictrl.saleCauseShop = false;
                PlaneShowGameManager.instance.SetState(GameState.state);
            }
            else
            {
                // preState is recorded only when arriving from another state, so repeated buy
                // attempts from the shop keep the first return target.
                if (GameState.state != GameState.State.Shop)
                {
                    GameState.preState = GameState.state;
                    GameState.state = GameState.State.Shop;
                }
                uictrl.saleCauseShop = true;
                uictrl.BuyCoin();
            }
        }
        else if (btn == close)
        {
            uictrl.saleCauseShop = false;
            PlaneShowGameManager.instance.SetState(GameState.state);
        }
    }

    private void Update()
    {
        if (GameData.readIsOnSale() == true)
        {
            // Example: 3725.4 seconds left gives hour 1, 125.4 seconds remaining in that hour,
            // minute 2 and second 5, shown as "01:02:05". At zero, the offer is switched off,
            // saved and its button disabled.
            float timeLeft = SaleTiming.instance.GetTimeLeft();
            if (timeLeft <= 0)
            {
                timeLeft = 0;
                GameData.isOnSale = false;
                GameData.setIsOnSale(GameData.isOnSale);
                GameData.saveData();
                buy.GetComponent<UIButton>().isEnabled = false;
            }
            int hour = (int)timeLeft / 3600;
            float secondsInHour = timeLeft - hour * 3600f;
            int minute = (int)secondsInHour / 60;
            int second = (int)secondsInHour % 60;
            saleTiming.text = hour.ToString("00") + ":"
                              + minute.ToString("00") + ":"
                              + second.ToString("00");
        }
        else
        {
            saleTiming.text = "00:00:00";
        }

        // Escape first closes a full-screen platform view if one is showing. Only otherwise does
        // it leave the offer and restore the current game state.
        if (Input.GetKeyDown(KeyCode.Escape) && Platform.isFullScreenSmallShowing())
        {
            uictrl.saleCauseShop = false;

            Platform.hideFullScreenSmall();
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            uictrl.saleCauseShop = false;

            PlaneShowGameManager.instance.SetState(GameState.state);
        }
    }
}
