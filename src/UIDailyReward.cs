using UnityEngine;

/// <summary>
/// The daily reward: get grants rewardGold once a day (GameData.hasGetTodayReward, cleared on each
/// new day by PlaneShowGameManager), then closes. The controller opens it modal, so closing gives
/// the buttons back and returns to the home page.
/// </summary>
public class UIDailyReward : MonoBehaviour {

    public static UIDailyReward instance;

    public GameObject get;
    public GameObject close;
    public UILabel rewardValue;
    public int rewardGold;

    void Awake() {
        instance = this;
        UIEvent.AddClickEvent(get, DailyRewardEvent);
        UIEvent.AddClickEvent(close, DailyRewardEvent);
    }

    void OnDestroy() {
        instance = null;
    }

    public void Show() {
        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;
        PlaneShowGameManager.instance.uicontroller.isDailyReward = true;
        rewardValue.text = rewardGold.ToString();
        get.GetComponent<UIButton>().isEnabled = !GameData.readHasGetTodayReward();
    }

    public void Hide() {
        PlaneShowGameManager.instance.uicontroller.isDailyReward = false;
        gameObject.SetActiveRecursively(false);
    }

    private void DailyRewardEvent(GameObject btn) {
        if (btn == get && !GameData.readHasGetTodayReward()) {
            GameData.gold += rewardGold;
            GameData.setGold(GameData.gold);
            GameData.setHasGetTodayReward(true);
            GameData.saveData();
            if (MonoInstance<AudioController>.instance != null) {
                MonoInstance<AudioController>.instance.play(AudioType.GetCoin);
            }
        }
        PlaneShowGameManager.instance.uicontroller.enableBt();
        Hide();
        instance = null;
        PlaneShowGameManager.instance.SetState(GameState.State.HomePage);
    }
}
