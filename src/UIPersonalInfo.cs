/*
 * Player profile panel. Show fills labels with GameData statistics and a level progress bar. It
 * also refreshes the stored title and icon from PlayerLevel when the current level supplies them,
 * then turns the icon number into a badge sprite, badge colour, star colour and star count. Hide
 * clears uictrl.isPersonalInfo. The close button, and Escape outside the tutorial, return
 * PlaneShowGameManager to GameState.state. The static instance is set in Awake and lazily
 * recovered from PlaneShowGameManager's uicontroller when empty.
 */
using UnityEngine;

public class UIPersonalInfo : MonoBehaviour {

    public UISprite icon;
    public UISprite levelProcess;

    public UILabel title;
    public UILabel flightNumber;
    public UILabel flightTime; 
    public UILabel successNum; 
    public UILabel ownPassengerPlaneNum ; 
    public UILabel ownBattlePlaneNum;
    public UILabel level;
    public float fullWidth;
    public GameObject close;

    public UIPlanShowController uictrl;

    public Color badge_silver;
    public Color badge_gold;
    public Color badeg_coper;

    public Color star_silver;
    public Color star_red;
    public Color star_gold;

    public UISprite[] star;

    public static UIPersonalInfo _instance;

    public static UIPersonalInfo instance {
        get {
            if (_instance == null) {
                _instance = PlaneShowGameManager.instance.uicontroller.uiperson;
            }
            return _instance;
        }
        set {
            _instance = value;
        }
    }

    private string primary_badge = "badge_silver_1.1";
    private string high_badeg = "badge_silver_2.1";

    void Awake() {
        instance = this;
        uictrl = PlaneShowGameManager.instance.uicontroller;
        UIEvent.AddClickEvent(close, CloseClick);
    }

    public void Hide() {
        uictrl.isPersonalInfo = false;
        gameObject.SetActiveRecursively(false);
    }

    void OnDestroy() {
        instance = null;
    }

    public void Show() {
        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;

        level.text = GameData.player_level.ToString();
        flightNumber.text = GameData.readFlyNumber().ToString() + " times";
        float flyTime = GameData.readFlyTime();
        // The int cast applies to flyTime before dividing. For example, 3725.9 seconds becomes
        // 3725, giving hours 1, minutes 125 / 60 = 2 and seconds 5, shown as "1h 2min 5sec".
        int hours = (int)flyTime / 3600;
        int minutes = (int)flyTime % 3600 / 60;
        int seconds = (int)flyTime % 60;
        flightTime.text = hours.ToString()+"h " + minutes.ToString()+"min "+ seconds.ToString()+"sec";
        successNum.text = GameData.readSucessNumber().ToString();

        // Shows owned count over total, for example "3/10".
        ownPassengerPlaneNum.text = GameData.readOwnPassengerPlaneNumber().ToString()
            + "/" + GameData.passengerPlaneNum;
        ownBattlePlaneNum.text = GameData.readOwnBattlePlaneNumber().ToString()
            + "/" + GameData.battlePlaneNum;
        // The rate returned for the current level becomes the sprite's fill fraction.
        levelProcess.fillAmount = PlayerLevel.GetLevelUpRate(GameData.player_level);

        // level up
        string newTitle = PlayerLevel.GetPlayerTitle(GameData.player_level);
        // An empty title means this level brings no new title, so the previously stored
        // GameData.playerTitle is kept and displayed.
        if (newTitle.CompareTo(string.Empty) != 0) {
            GameData.playerTitle = newTitle;
            GameData.setPlayerTitle(newTitle);
        }

        //  aaa bbb ccc ->  aaa\nbbb\nccc
        // Each space-separated word of the title goes on its own line, so "aaa bbb ccc" shows as
        // three lines.
        string[] words = GameData.playerTitle.Split(' ');
        // Two spaces in a row produce an empty word and therefore an empty line in the label.
        string titleText = string.Empty;
        if (words.Length > 0) {
            for (int i = 0; i < words.Length; i++) {
                titleText += words[i];
                if (i < words.Length-1) {
                    titleText += "\n";
                }
            }
        }
        title.text = titleText;

        int newIcon = PlayerLevel.GetPlayerIcon(GameData.player_level);
        // Zero means the level brings no new icon. Any other value replaces the stored icon and is
        // persisted with saveData.
        if (newIcon != 0) {
            GameData.playerIcon = newIcon;
            GameData.setPlayerIcon(newIcon);
            GameData.saveData();
        }

        // Icons map to three tiers: 1–6 give a copper badge with silver stars, 7–12 a silver badge
        // with gold stars, and 13–18 a gold badge with red stars. In each tier the first three use
        // primary_badge and the last three high_badeg, and the star count is the position within
        // that half. For example, icon 11 is in the silver tier and above 9, so it uses high_badeg
        // and shows 11 - 9 = 2 stars, with star[2] hidden. Icons above 18 match no branch and
        // leave the badge and stars as they were.
        if (GameData.playerIcon != 0) {
            if (GameData.playerIcon <= 6) {
                icon.color = badeg_coper;

                // Colour loops cover star.Length, but the visibility loops index 0 to 2, so star
                // needs at least three entries.
                for (int i = 0; i < star.Length; i++) {
                    star[i].color = star_silver;
                }
                if (GameData.playerIcon <= 3) {
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                    icon.spriteName = primary_badge;
                    for (int i = 0; i < GameData.playerIcon; i++) {
                        star[i].gameObject.active = true;
                    }
                    for (int i = GameData.playerIcon; i < 3; i++) {
                        star[i].gameObject.active = false;
                    }
                }
                else {
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                    icon.spriteName = high_badeg;
                    for (int i = 0; i < GameData.playerIcon-3; i++) {
                        star[i].gameObject.active = true;
                    }
                    for (int i = GameData.playerIcon-3; i < 3; i++) {
                        star[i].gameObject.active = false;
                    }
                }

            }
            else if (GameData.playerIcon <= 12) {
                icon.color = badge_silver;

                for (int i = 0; i < star.Length; i++) {
                    star[i].color = star_gold;
                }
                if (GameData.playerIcon <= 9) {
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                    icon.spriteName = primary_badge;
                    for (int i = 0; i < GameData.playerIcon-6; i++) {
                        star[i].gameObject.active = true;
                    }
                    for (int i = GameData.playerIcon-6; i < 3; i++) {
                        star[i].gameObject.active = false;
                    }
                }
                else {
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                    icon.spriteName = high_badeg;
                    for (int i = 0; i < GameData.playerIcon - 9; i++) {
                        star[i].gameObject.active = true;
                    }
                    for (int i = GameData.playerIcon - 9; i < 3; i++) {
                        star[i].gameObject.active = false;
                    }
                }
            }
            else if (GameData.playerIcon <= 18) {
                icon.color = badge_gold;
                for (int i = 0; i < star.Length; i++) {
                    star[i].color = star_red;
                }
                if (GameData.playerIcon <= 15) {
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                    icon.spriteName = primary_badge;
                    for (int i = 0; i < GameData.playerIcon-12; i++) {
                        star[i].gameObject.active = true;
                    }
                    for (int i = GameData.playerIcon-12; i < 3; i++) {
                        star[i].gameObject.active = false;
                    }
                }
                else {
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                    icon.spriteName = high_badeg;
                    for (int i = 0; i < GameData.playerIcon - 15; i++) {
                        star[i].gameObject.active = true;
                    }
                    for (int i = GameData.playerIcon - 15; i < 3; i++) {
                        star[i].gameObject.active = false;
                    }
                }

            }

        }
        else {
            // Icon 0 hides all three stars but leaves the badge sprite and colour unchanged.
            for (int i = 0; i < 3; i++) {
                star[i].gameObject.active = false;
            }
        }
        Platform.showFeatureView(FeatureViewPosType.MIDDLE);
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape is ignored while TurtorialManager reports the tutorial is in progress.
            if(!MonoInstance<TurtorialManager>.instance.isInTurtorial)
                PlaneShowGameManager.instance.SetState(GameState.state);
        }
    }

    void CloseClick(GameObject btn) {
        // Closing sets PlaneShowGameManager's state rather than calling Hide directly.
        PlaneShowGameManager.instance.SetState(GameState.state);
    }
}
