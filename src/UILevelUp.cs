using UnityEngine;

/// <summary>
/// The player's level-up, loaded by UICtroller.LevelUp after the result screen's complete or retry:
/// the new level, title and badge, and a button that goes on as that press asked.
/// </summary>
public class UILevelUp : MonoBehaviour {

    public static UILevelUp instance;

    public UILabel level;
    public UILabel title;
    public UISprite icon;
    public UISprite[] star = new UISprite[3];
    /// <summary>Badge colours of the three tiers: copper, silver, gold.</summary>
    public Color[] badgeColor = new Color[3];
    public GameObject continueBt;

    private string primary_badge = "badge_silver_1.1";
    private string high_badeg = "badge_silver_2.1";

    void Awake() {
        instance = this;
        UIEvent.AddClickEvent(continueBt, UILevelUpEvent);
    }

    void OnDestroy() {
        instance = null;
    }

    /// <summary>
    /// The badge is drawn as on the personal info panel: playerIcon 1-18 in three tiers of six, the
    /// first three of a tier on the primary badge and the last three on the high one, with one to
    /// three stars.
    /// </summary>
    public void Show() {
        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;

        level.text = GameData.player_level.ToString();
        title.text = GameData.playerTitle;
        int badge = GameData.playerIcon - 1;
        icon.color = badgeColor[badge / 6];
        icon.spriteName = badge % 6 < 3 ? primary_badge : high_badeg;
        for (int i = 0; i < star.Length; i++) {
            star[i].gameObject.active = i <= badge % 3;
        }
    }

    public void Hide() {
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Goes on as UIComplete's pressed button would have without the level-up: the menu after
    /// complete, a retry after retry.
    /// </summary>
    public void UILevelUpEvent(GameObject btn) {
        GameData.saveData();
        GameData.saveAllData();
        GameManager.instance.ResetTime();
        if (UIComplete.isComplete) {
            GameManager.instance.Menu();
        } else {
            GameManager.instance.Retry();
        }
    }

    /// <summary>
    /// A hint window over the panel disables its buttons; closing the hint enables them again.
    /// </summary>
    public void EnableButton() {
        SetButtons(true);
    }

    public void DisableButton() {
        SetButtons(false);
    }

    private void SetButtons(bool enabled) {
        foreach (UIButton bt in GetComponentsInChildren<UIButton>(true)) {
            bt.isEnabled = enabled;
        }
    }
}
