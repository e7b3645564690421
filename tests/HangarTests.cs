/*
 * Drives the menu scene's hangar, shop, settings, personal info, daily reward and energy panels
 * through host command scripts, and asserts both the text that "show" prints and the values saved
 * in GameData. Money, gold, levels and flags are seeded into PlayerPrefs before Launch, so the
 * init reads them as saved progress. Tests about persistence keep the folder from Fresh.Start,
 * then call Fresh.Restart and Launch again on it. Platform calls are checked as "[sdk]" lines in
 * sdk's text.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The hangar and the menu's panels, played through the host's commands.</summary>
public class HangarTests : HostTest
{
    /// <summary>
    /// Opens the home page, then the hangar, with a second's wait after each click for the panel to
    /// appear.
    /// </summary>
    const string Hangar = "click play\nwait 1\nclick hanger\nwait 1\n";

    [Fact]
    public void ASlotPicksTheActivePlaneOfItsKindAndItIsSaved()
    {
        string folder = Fresh.Start();
        Launch();
        Play(Hangar);
        // Slot 3 shows battle plane 2 with no oil gauge, and slot 1 shows an oil gauge.
        string battle = Play("click itemPlaneBtn3\nshow\n");
        Assert.Contains("UI/UIMyPlane/planeName: " + PlaneData.GetBattleName(2), battle);
        Assert.DoesNotContain("oilValue", battle);
        Assert.Contains("UI/UIMyPlane/oilValue", Play("click itemPlaneBtn1\nshow\n"));
        // A plane not owned is shown, not picked.
        Assert.Contains("UI/UIMyPlane/buy [on]", Play("click itemPlaneBtn2\nshow\n"));

        Fresh.Restart(folder);
        Launch();
        // The restarted run reads back the current planes picked by the slot clicks of the run
        // before.
        Assert.Equal(9, GameData.currentPassengerPlane);
        Assert.Equal(2, GameData.currentBattlePlane);
    }

    [Fact]
    public void BuyingAPlaneTakesItsPriceAndAShortfallOpensTheShop()
    {
        Fresh.Start();
        // Set before Launch, so that GameData starts with 20000 money.
        PlayerPrefs.SetInt(GameData.MONEY, 20000);
        Launch();
        Play(Hangar);
        string bought = Play("click itemPlaneBtn2\nclick buy\nshow\n");
        // Buying plane 3 takes its money price off the 20000 and makes it the current passenger
        // plane.
        Assert.Contains("UI/UIPlanShowPublic/moneyValue: " + (20000 - PlaneData.GetPassengerMoneyPrice(3)), bought);
        Assert.DoesNotContain("UI/UIMyPlane/buy", bought);
        Assert.Equal(1, GameData.readIsPassengerPlaneBuy(3));
        Assert.Equal(3, GameData.readPassengerPlaneId());

        // Battle plane 10 is sold for gold, and there is none.
        Assert.Contains("UI/UIShop/UIShopPublic/back [on]", Play("click itemPlaneBtn4\nclick buy\nshow\n"));
        // With no gold, the buy opens the shop and leaves plane 10 unbought.
        Assert.Equal(GameState.State.Shop, GameState.state);
        Assert.Equal(0, GameData.readIsBattlePlaneBuy(10));
    }

    [Fact]
    public void TheLevelUpWindowChargesItsPriceAndRaisesTheLevel()
    {
        Fresh.Start();
        PlayerPrefs.SetInt(GameData.MONEY, 1000);
        Launch();
        Play(Hangar);
        Assert.Contains("UI/LevelUpPopWindow/levelUpPrice: 400", Play("click update\nshow\n"));
        Play("click UIMyPlane/back\nkey Escape\n");
        // Back, then Escape, leave the state at MyPlane.
        Assert.Equal(GameState.State.MyPlane, GameState.state);

        string up = Play("click yes\nshow\n");
        // The upgrade takes 1000 - 400 = 600 and shows level 2's top speed in km/h: m/s times 3.6,
        // with the fraction cut off.
        Assert.Contains("UI/UIPlanShowPublic/moneyValue: 600", up);
        Assert.Contains("UI/UIMyPlane/speedValue: " + (int)(PlaneData.GetPassengerMaxSpeed(1, 2) * 3.6f) + "km/h", up);
        Assert.Contains("UI/UIMyPlane/levelUpPrice: 800", up);
        Assert.DoesNotContain("LevelUpPopWindow", up);
        Assert.Equal(2, GameData.readPassengerPlaneLevelId(1));
        Assert.Equal(1, GameData.readPassengerPlaneUpgradeNum(1));
        // One upgrade is counted for the plane and one for the day.
        Assert.Equal(1, GameData.readTodayUpgradeNum());

        // 800 is more than is left: the shop, and the window again back in the hangar.
        Play("click update\nclick yes\n");
        // 800 is more than the 600 left, so the shop opens, and going back shows the window again
        // with the money untouched.
        Assert.Equal(GameState.State.Shop, GameState.state);
        Assert.Contains("UI/LevelUpPopWindow/levelUpPrice: 800", Play("click back\nwait 1\nshow\n"));
        Assert.Equal(600, GameData.readMoney());
    }

    [Fact]
    public void ARepairCountsDownSurvivesARestartAndFinishesForGold()
    {
        string folder = Fresh.Start();
        PlayerPrefs.SetInt("passengerPlane1Durability", 2); // 8 points short, 30 s a point
        PlayerPrefs.SetInt(GameData.GOLD, 5);
        Launch();
        Play(Hangar);
        // 8 points at 30 s each make 240 s, shown as 04:00, or 03:59 once a second has ticked.
        Assert.Matches("maintainTiming: 0(4:00|3:59)", Play("click maintain\nwait 1\nshow\n"));
        // 40 s later one point is back and seven are left.
        GameData.setPassengerPlaneStartMaintainTime(1, GameData.passengerPlaneStartMaintainTime[0] - 40);
        // 7 points left times 30 s make 210 s, so the 10 s already spent on the next point is not
        // taken off the display.
        Assert.Matches("maintainTiming: 03:(30|29)", Play("wait 1\nshow\n"));
        // The point won back is saved: 2 + 1 = 3.
        Assert.Equal(3, GameData.readPassengerPlaneDurability(1));

        Fresh.Restart(folder);
        Launch();
        string again = Play(Hangar + "show\n");
        // After the restart the count resumes from the saved start time, so the display may have
        // ticked below 03:30.
        Assert.Matches("maintainTiming: 03:(30|2\\d)", again);
        // One gold a whole 180 s left, and one for the rest: the cost shown is the cost charged.
        Assert.Contains("UI/UIMyPlane/finishCost: 2", again);

        // 5 gold minus the cost of 2 leaves 3, and the plane is back at 10 durability and no
        // longer under repair.
        Assert.Contains("UI/UIPlanShowPublic/goldValue: 3", Play("click finishMaintain\nwait 1\nshow\n"));
        Assert.Equal(10, GameData.readPassengerPlaneDurability(1));
        Assert.False(GameData.readIsPassengerPlaneMaintaining(1));
    }

    [Fact]
    public void TheShopExchangesGoldForMoneyAndOffersNoCoinPack()
    {
        Fresh.Start();
        PlayerPrefs.SetInt(GameData.GOLD, 30);
        Launch();
        string shop = Play("click play\nwait 1\nclick shop\nshow\n");
        Assert.Contains("UI/UIShop/UIMoney/buyBt1 [on]", shop);
        Assert.DoesNotContain("UICoin", shop);

        // This pack takes 20 of the 30 gold and shows 2100 money.
        string paid = Play("click UIMoney/buyBt1\nshow\n");
        Assert.Contains("UI/UIPlanShowPublic/moneyValue: 2100", paid);
        Assert.Contains("UI/UIPlanShowPublic/goldValue: 10", paid);
        // A pack dearer than the gold left changes nothing.
        Play("click UIMoney/buyBt2\n");
        // Gold and money stay as they were after the pack bought just before.
        Assert.Equal(10, GameData.readGold());
        Assert.Equal(2100, GameData.readMoney());
    }

    [Fact]
    public void SettingSwitchesAreSaved()
    {
        string folder = Fresh.Start();
        Launch();
        // Each switch is clicked once, and the restarted run reads music off, sound off and
        // gravity control on.
        Play("click play\nwait 1\nclick setting\nclick musicSwitch\nclick soundSwitch\nclick gravitySwitch\nclick close\n");
        Fresh.Restart(folder);
        Launch();
        Assert.False(GameData.isMusic);
        Assert.False(GameData.isSound);
        Assert.True(GameData.isGravityContrl);
    }

    [Fact]
    public void PersonalInfoShowsLevelTitleAndFlights()
    {
        Fresh.Start();
        PlayerPrefs.SetInt(GameData.PLAYER_LEVEL, 5);
        PlayerPrefs.SetInt(GameData.FLY_NUMBER, 12);
        Launch();
        string info = Play("click play\nwait 1\nclick personalInfo\nshow\n");
        Assert.Contains("UI/UIPersonalInfo/level: 5", info);
        // The shown text prints line breaks as "\n", so the title's spaces are replaced to match.
        Assert.Contains("UI/UIPersonalInfo/title: " + PlayerLevel.GetPlayerTitle(5).Replace(" ", "\\n"), info);
        Assert.Contains("UI/UIPersonalInfo/flightNumber: 12 times", info);
    }

    [Fact]
    public void TheDailyRewardIsGrantedOnceADayAndOfflineShowsTheHint()
    {
        string folder = Fresh.Start();
        PlayerPrefs.SetInt(GameData.IS_FIRST_PLAY, 0);
        Launch();
        // Going back from the play panel shows the daily reward window with a reward of 10.
        Assert.Contains("UI/UIDailyReward/rewardValue: 10", Play("click play\nwait 1\nclick back\nwait 1\nshow\n"));
        Assert.Contains("UI/UIHomePage/play [on]", Play("click get\nshow\n"));
        Assert.Equal(10, GameData.readGold());
        // Opened again the same day, the get button is off.
        Assert.Contains("UI/UIDailyReward/get [off]", Play("click daily_reward\nshow\n"));
        Assert.Contains("UI/UIHomePage/play [on]", Play("click close\nshow\n"));
        Assert.False(PlaneShowGameManager.instance.uicontroller.isDailyReward);

        // With an earlier saved date, the restarted run offers the reward again.
        GameData.setCurrentDate(20000101);
        Fresh.Restart(folder);
        Launch();
        Assert.Contains("UI/UIDailyReward/get [on]", Play("click daily_reward\nshow\nclick close\n"));

        try
        {
            // When the bonus answer is false, returning focus and opening the daily reward show
            // the offline hint.
            Platform.dailyBonusAnswer = false;
            Assert.Contains("UI/HintOffLine/close [on]", Play("focus off\nfocus on\nclick daily_reward\nshow\n"));
            Assert.DoesNotContain("HintOffLine", Play("click close\nshow\n"));
        }
        finally
        {
            // The answer is put back to true in finally, even when an assertion fails.
            Platform.dailyBonusAnswer = true;
        }
    }

    [Fact]
    public void TheEnergyPanelShowsTheWaitAndRefillsForGold()
    {
        Fresh.Start();
        PlayerPrefs.SetInt(GameData.GOLD, 10);
        Launch();
        // Three points short, the first 600 s along: 3000 s to full, 600 s to the next point.
        GameData.currentEnergy = 7;
        GameData.setEnergyNeedTime(3600);
        // Ticks divided by 10^7 give seconds, so the count is made to start 600 s ago.
        GameData.setStartCountTime(DateTime.Now.Ticks / 10000000L - 600);
        string panel = Play("click play\nwait 1\nclick energy\nshow\n");
        Assert.Contains("UI/UIEnergy/energyValue: 7/10", panel);
        // 10:00 is the time to the next point, or 09:59 after a tick.
        Assert.Matches("energyTiming: (10:00|09:59)", panel);
        Assert.Contains("UI/UIEnergy/fullyCost: 5", panel);

        Assert.Contains("UI/UIEnergy/energyValue: 10/10", Play("click buy\nshow\n"));
        // The refill took 5 of the 10 gold and counts as one energy purchase today.
        Assert.Equal(5, GameData.readGold());
        Assert.Equal(1, GameData.readTodayBuyEnegyNum());
        // Full, a refill is priced 10: short of gold, the shop.
        Play("click buy\n");
        Assert.Equal(GameState.State.Shop, GameState.state);
        // The shop opened from the energy panel is flagged as caused by energy.
        Assert.True(PlaneShowGameManager.instance.uicontroller.energyCauseShop);
    }

    [Fact]
    public void EscapeOnTheHomePageReachesTheSdkExit()
    {
        Fresh.Start();
        Launch();
        // Two Escapes from the home page reach the platform's exit call.
        Play("wait 1\nkey Escape\nkey Escape\n");
        Assert.Contains("[sdk] OnExit", sdk.ToString());
    }

    [Fact]
    public void FreeGoldAsksForARewardedAdAndGivesNoGold()
    {
        Fresh.Start();
        Launch();
        Play(Hangar + "click FreeGoldBtn\n");
        // The rewarded ad is requested with 0, and the gold stays at 0.
        Assert.Contains("[sdk] ShowRewardAd 0", sdk.ToString());
        Assert.Equal(0, GameData.readGold());
    }
}
