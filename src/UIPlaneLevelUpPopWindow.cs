using UnityEngine;

/// <summary>
/// The hangar's level-up window for the plane in view: shows the level-up price; yes pays it in
/// money and raises the level by one, no closes. While it is up the hangar's back and Escape wait
/// (isPlaneLevelUp). A window hidden by a screen switch keeps isShowPlaneLevelUp, so the hangar
/// opens it again on return; only its own closing clears that flag.
/// </summary>
public class UIPlaneLevelUpPopWindow : MonoBehaviour {

    public static UIPlaneLevelUpPopWindow instance;

    public GameObject yes;
    public GameObject no;
    public UILabel levelUpPrice;

    void Awake() {
        instance = this;
        UIEvent.AddClickEvent(yes, LevelUpEvent);
        UIEvent.AddClickEvent(no, LevelUpEvent);
    }

    void OnDestroy() {
        instance = null;
    }

    public void show() {
        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;
        PlaneShowGameManager.instance.uicontroller.isPlaneLevelUp = true;
        UIMyPlane myPlane = UIMyPlane.instance;
        if (myPlane.isPassengerShow) {
            levelUpPrice.text = PlaneData.GetPassengerLevelUpPrice(myPlane.tempPassengerPlane, GameData.readPassengerPlaneLevelId(myPlane.tempPassengerPlane)).ToString();
        } else {
            levelUpPrice.text = PlaneData.GetBattleLevelUpPrice(myPlane.tempBattlePlane, GameData.readBattlePlaneLevelId(myPlane.tempBattlePlane)).ToString();
        }
    }

    public void hide() {
        PlaneShowGameManager.instance.uicontroller.isPlaneLevelUp = false;
        gameObject.SetActiveRecursively(false);
    }

    void Close() {
        hide();
        instance = null;
        PlaneShowGameManager.instance.uicontroller.isShowPlaneLevelUp = false;
    }

    private void LevelUpEvent(GameObject btn) {
        if (btn == no) {
            Close();
            return;
        }
        UIMyPlane myPlane = UIMyPlane.instance;
        bool isPassenger = myPlane.isPassengerShow;
        int planeId = isPassenger ? myPlane.tempPassengerPlane : myPlane.tempBattlePlane;
        int level = isPassenger ? GameData.readPassengerPlaneLevelId(planeId) : GameData.readBattlePlaneLevelId(planeId);
        int upgradeNum = isPassenger ? GameData.readPassengerPlaneUpgradeNum(planeId) : GameData.readBattlePlaneUpgradeNum(planeId);
        int maxUpgradeNum = isPassenger ? PlaneData.GetPassengerMaxLevelUpTimes(planeId) : PlaneData.GetBattleMaxLevelUptimes(planeId);
        int price = isPassenger ? PlaneData.GetPassengerLevelUpPrice(planeId, level) : PlaneData.GetBattleLevelUpPrice(planeId, level);
        if (upgradeNum >= maxUpgradeNum) {
            Close();
            return;
        }
        // Short of money the shop opens as for the hangar's buy; the window comes back with the
        // hangar.
        if (GameData.readMoney() < price) {
            if (GameState.state != GameState.State.Shop) {
                GameState.preState = GameState.state;
                GameState.state = GameState.State.Shop;
            }
            PlaneShowGameManager.instance.uicontroller.BuyMoney();
            return;
        }
        GameData.money -= price;
        GameData.setMoney(GameData.money);
        if (isPassenger) {
            GameData.setPassengerPlaneLevelId(planeId, level + 1);
            GameData.setPassengerPlaneUpgradeNum(planeId, upgradeNum + 1);
        } else {
            GameData.setBattlePlaneLevelId(planeId, level + 1);
            GameData.setBattlePlaneUpgradeNum(planeId, upgradeNum + 1);
        }
        GameData.todayUpgradeNum++;
        GameData.setTodayUpgradeNum(GameData.todayUpgradeNum);
        GameData.saveData();
        if (MonoInstance<AudioController>.instance != null) {
            MonoInstance<AudioController>.instance.play(AudioType.Get);
        }
        Platform.flurryEvent_onPlaneLevel(isPassenger, planeId, level + 1);

        if (isPassenger) {
            myPlane.PassengerShow();
        } else {
            myPlane.BattleShow();
        }
        if (UIPlanShowPublic.instance != null) {
            UIPlanShowPublic.instance.moneyValue.text = GameData.money.ToString();
        }
        Close();
    }
}
