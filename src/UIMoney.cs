using UnityEngine;

/// <summary>
/// Money shop panel: buyBt[i] exchanges goldValue[i] gold for moneyValue[i] money, all three
/// arrays paired by index as UICoin's are. The new balance shows on the menu's balance bar, or on
/// UIShopValue during play.
/// </summary>
public class UIMoney : MonoBehaviour {

    public static UIMoney instance;

    public GameObject[] buyBt = new GameObject[6];
    public int[] goldValue = new int[6];
    public int[] moneyValue = new int[6];

    void Awake() {
        instance = this;
        for (int i = 0; i < buyBt.Length; i++) {
            UIEvent.AddClickEvent(buyBt[i], UIMoneyEvent);
        }
    }

    void OnDestroy() {
        instance = null;
    }

    public void Show() {
        gameObject.SetActiveRecursively(true);
    }

    public void Hide() {
        gameObject.SetActiveRecursively(false);
    }

    public void UIMoneyEvent(GameObject btn) {
        for (int i = 0; i < buyBt.Length; i++) {
            if (btn == buyBt[i]) {
                if (GameData.readGold() >= goldValue[i]) {
                    GameData.gold -= goldValue[i];
                    GameData.setGold(GameData.gold);
                    GameData.money += moneyValue[i];
                    GameData.setMoney(GameData.money);
                    GameData.saveData();
                    if (MonoInstance<AudioController>.instance != null) {
                        MonoInstance<AudioController>.instance.play(AudioType.GetCoin);
                    }
                    if (GameState.state != GameState.State.Play) {
                        UIPlanShowPublic.instance.moneyValue.text = GameData.money.ToString();
                        UIPlanShowPublic.instance.goldValue.text = GameData.gold.ToString();
                    } else {
                        UIShopValue.instance.show();
                    }
                }
                break;
            }
        }
    }
}
