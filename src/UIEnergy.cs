using UnityEngine;

/// <summary>
/// The energy panel, opened with the UISettingPublic close frame: energy out of the cap of 10,
/// the time to the next point (EnergyTiming, one point every allTime seconds) and the gold price
/// of a full refill, priced as UIHintOnPlay prices it. Short of gold, buy opens the shop.
/// </summary>
public class UIEnergy : MonoBehaviour {

    public static UIEnergy instance;

    public GameObject buy;
    public UILabel energyValue;
    public UILabel energyTiming;
    public UILabel fullyCost;

    private int fullyGold = 10;

    void Awake() {
        instance = this;
        UIEvent.AddClickEvent(buy, BuyClick);
    }

    void OnDestroy() {
        instance = null;
    }

    public void Show() {
        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;
        Refresh();
    }

    public void Hide() {
        gameObject.SetActiveRecursively(false);
    }

    void Update() {
        Refresh();
    }

    private void Refresh() {
        int restEnergy = 10 - GameData.currentEnergy;
        float nextTime = 0f;
        fullyGold = 10;
        if (restEnergy > 0) {
            float time = EnergyTiming.instance.GetTimeLeft();
            int minutes = (int)time / 60;
            fullyGold = minutes / 10;
            if ((minutes - 10) % 10 != 0 || (time % 60) > 0) {
                fullyGold++;
            }
            // The points still missing come back one every allTime seconds, the next one first:
            // 3000 s to full at 1200 s a point is 600 s to the next.
            nextTime = time % EnergyTiming.instance.allTime;
        }
        energyValue.text = GameData.currentEnergy + "/10";
        energyTiming.text = ((int)nextTime / 60).ToString("00") + ":" + ((int)nextTime % 60).ToString("00");
        fullyCost.text = fullyGold.ToString();
    }

    private void BuyClick(GameObject btn) {
        if (GameData.readGold() >= fullyGold) {
            GameData.gold -= fullyGold;
            GameData.setGold(GameData.gold);
            GameData.currentEnergy = 10;
            GameData.setEnergy(GameData.currentEnergy);
            GameData.todayBuyEnergyNum++;
            GameData.setTodayBuyEnergyNum(GameData.todayBuyEnergyNum);
            GameData.saveData();
            if (MonoInstance<AudioController>.instance != null) {
                MonoInstance<AudioController>.instance.play(AudioType.Get);
            }
            Refresh();
        } else {
            UIPlanShowController uictrl = PlaneShowGameManager.instance.uicontroller;
            uictrl.energyCauseShop = true;
            if (GameState.state != GameState.State.Shop) {
                GameState.preState = GameState.state;
                GameState.state = GameState.State.Shop;
            }
            uictrl.BuyCoin();
        }
    }
}
