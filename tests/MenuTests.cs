/*
 * Drives the menu scene 1.PlaneShow through the host's command script and checks the printed
 * screen dump, GameState.state and the camera's parent after each step. Each test opens with
 * Fresh.Start and Launch, so no state carries over between tests. The first test also relaunches
 * on the same folder with Fresh.Restart, which lets it read values that saveData wrote in the
 * first run.
 */
using UnityEngine;
using Xunit;

/// <summary>The menu scene, played through the host's commands.</summary>
public class MenuTests : HostTest
{
    [Fact]
    public void StartShowsHomeAndASecondStartReadsTheSavedBalance()
    {
        // The folder is kept so Fresh.Restart can reopen the same saved data later, as a second
        // run of the program would.
        string folder = Fresh.Start();
        Launch();
        string home = Play("wait 1\nshow\n");
        Assert.Contains("== 1.PlaneShow", home);
        Assert.Contains("UI/UIHomePage/play [on]", home);
        Assert.Equal(GameState.State.HomePage, GameState.state);
        // The money bar is only on the screen after play; on a fresh save it reads 0.
        Assert.Contains("UI/UIPlanShowPublic/moneyValue: 0", Play("click play\nwait 1\nshow\n"));

        GameData.setMoney(1500);
        GameData.setGold(30);
        GameData.saveData();
        // The in-memory fields are zeroed so the 1500 and 30 shown after the relaunch can only
        // come from what saveData wrote.
        GameData.money = GameData.gold = 0;
        Fresh.Restart(folder);
        Launch();
        string bar = Play("click play\nwait 1\nshow\n");
        Assert.Contains("UI/UIPlanShowPublic/moneyValue: 1500", bar);
        Assert.Contains("UI/UIPlanShowPublic/goldValue: 30", bar);
    }

    [Fact]
    public void PlayHangarAndBackMoveBetweenTheScreens()
    {
        Fresh.Start();
        Launch();
        // The camera is taken before play, so its parent can be compared on each screen.
        Transform camera = PlaneShowGameManager.instance.mainCamera.transform;
        string show = Play("click play\nwait 1\nshow\n");
        Assert.Equal(GameState.State.PlaneShow, GameState.state);
        Assert.Contains("UI/UIPlaneShow/hanger [on]", show);
        Assert.DoesNotContain("UIHomePage", show);
        // On the plane show the main camera hangs under the show rig; back at the home page it has
        // no parent again.
        Assert.Equal(PlaneShowGameManager.instance.planeShowCamera.transform, camera.parent);

        string hangar = Play("click hanger\nwait 1\nshow\n");
        Assert.Equal(GameState.State.MyPlane, GameState.state);
        Assert.Contains("UI/UIMyPlane/planeName: " + PlaneData.GetPassengerName(1), hangar);
        Assert.DoesNotContain("UIPlaneShow", hangar);

        // Each back steps one screen: the first goes from the hangar to the plane show, the second
        // to the home page.
        Assert.Contains("UI/UIPlaneShow/back [on]", Play("click back\nwait 1\nshow\n"));
        Assert.Equal(GameState.State.PlaneShow, GameState.state);
        Assert.Contains("UI/UIHomePage/play [on]", Play("click back\nwait 1\nshow\n"));
        Assert.Equal(GameState.State.HomePage, GameState.state);
        Assert.Null(camera.parent);
    }

    [Fact]
    public void RightAndLeftChangeThePlaneOnShow()
    {
        Fresh.Start();
        Launch();
        PlaneShowCamera rig = PlaneShowGameManager.instance.planeShowCamera;
        Assert.Contains("UI/UIPlaneShow/planeName: " + PlaneData.GetPassengerName(1), Play("click play\nwait 1\nshow\n"));

        // Both clicks come in one Play with no wait, so hangar is clicked while the change runs;
        // the state stays PlaneShow.
        Play("click rightBt\nclick hanger\n");
        Assert.True(rig.isChangePlane);
        Assert.Equal(GameState.State.PlaneShow, GameState.state);
        // After 2 s the change has ended: battle plane 1 is named, there is no oil field, the rig
        // sits at battleOriginPos and LastSelectStyle is saved as 1.
        string battle = Play("wait 2\nshow\n");
        Assert.False(rig.isChangePlane);
        Assert.Contains("UI/UIPlaneShow/planeName: " + PlaneData.GetBattleName(1), battle);
        Assert.DoesNotContain("oilValue", battle);
        Assert.Equal(rig.battleOriginPos, rig.transform.position);
        Assert.Equal(1, PlayerPrefs.GetInt("LastSelectStyle", 0));

        Assert.Contains("UI/UIPlaneShow/planeName: " + PlaneData.GetPassengerName(1), Play("click leftBt\nwait 2\nshow\n"));
        Assert.Equal(rig.passengerOriginPos, rig.transform.position);
    }
}
