// Stand-in for the phone SDK's Platform bridge (ads, analytics, notifications, rating, native storage).
// Each call prints one line and does nothing else; there is no native storage, so reads answer -1 and saves false.
// canShowDailyBonus answers dailyBonusAnswer: true in a run; only a test's own call changes it.
using System;

public enum FeatureViewPosType
{
    MIDDLE,
    MIDDLE_SHORT
}

public static class Platform
{
    public static bool hasWaitFakeLoadingOver = false;
    public static float lanuchWaitTime = 0f;
    public static string[] notification = new string[5] { "", "", "", "", "" };
    private static bool fullScreenSmallShowing = false;
    public static bool dailyBonusAnswer = true;

    public static void Print(string call)
    {
        Console.WriteLine("[sdk] " + call);
    }

    public static void init() { Print("init"); }
    public static void createBilling() { Print("createBilling"); }
    public static void disableFakeLoading() { Print("disableFakeLoading"); }
    public static bool canShowDailyBonus() { Print("canShowDailyBonus"); return dailyBonusAnswer; }
    public static bool hasGetTodayBonus() { Print("hasGetTodayBonus"); return false; }
    public static void showFeatureView(FeatureViewPosType pos) { Print("showFeatureView " + pos); }
    public static void hideFeatureView() { Print("hideFeatureView"); }
    public static void showFullScreenSmall() { Print("showFullScreenSmall"); fullScreenSmallShowing = true; }
    public static void hideFullScreenSmall() { Print("hideFullScreenSmall"); fullScreenSmallShowing = false; }
    public static bool isFullScreenSmallShowing() { Print("isFullScreenSmallShowing"); return fullScreenSmallShowing; }
    public static void rating() { Print("rating"); }
    public static int readMoney() { Print("readMoney"); return -1; }
    public static bool saveMoney(int money) { Print("saveMoney " + money); return false; }
    public static int readCoins() { Print("readCoins"); return -1; }
    public static bool saveCoins(int coins) { Print("saveCoins " + coins); return false; }
    public static void setNotification(int id, bool flag, long delayMs, string title, string text) { Print("setNotification " + id + " " + flag + " " + delayMs); }
    public static void cancleNotification(int id) { Print("cancleNotification " + id); }
    public static void flurryEvent_onEnterGame(int levelID) { Print("flurryEvent_onEnterGame " + levelID); }
    public static void flurryEvent_onExit(int levelID) { Print("flurryEvent_onExit " + levelID); }
    public static void flurryEvent_onRetry(int levelID) { Print("flurryEvent_onRetry " + levelID); }
    public static void flurryEvent_onGameVictory(int levelID) { Print("flurryEvent_onGameVictory " + levelID); }
    public static void flurryEvent_onGameFail(int levelID) { Print("flurryEvent_onGameFail " + levelID); }
    public static void flurryEvent_onPlayerLevel(int level) { Print("flurryEvent_onPlayerLevel " + level); }
    public static void flurryEvent_onBuyPlane(bool isPassenger, int planeId) { Print("flurryEvent_onBuyPlane " + isPassenger + " " + planeId); }
    public static void flurryEvent_onPlaneLevel(bool isPassenger, int planeId, int level) { Print("flurryEvent_onPlaneLevel " + isPassenger + " " + planeId + " " + level); }
    public static void flurryEvent_onMaintenance(bool isPassenger, int planeId) { Print("flurryEvent_onMaintenance " + isPassenger + " " + planeId); }
    public static void flurryEvent_onIterm(int item) { Print("flurryEvent_onIterm " + item); }
    public static void flurryEvent_onSale() { Print("flurryEvent_onSale"); }
}
