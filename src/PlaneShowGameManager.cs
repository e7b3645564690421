/*
 * Scene controller for the home and plane-show screens. It sets up platform and game data once per
 * process, moves UI, scene and camera between screens through SetState, and keeps time-based
 * values such as energy refill, sale status and the day change in step with the wall clock. Start
 * loads the audio prefab, runs globalInit, schedules either the fake-loading teardown or the menu
 * music, detects a new day and sets notifications. OnApplicationFocus saves a leave time when
 * focus is lost and recalculates sale and energy when focus returns. Update publishes a capped
 * frame delta in the static deltaTime for other scripts.
 */
using System;
using UnityEngine;

public class PlaneShowGameManager : MonoBehaviour
{
    public PlaneShowCamera planeShowCamera;

    public UIPlanShowController uicontroller;

    public ScreenSlide slide;

    public static float deltaTime;

    public Camera hintCamera;

    public Camera mainCamera;

    private GameObject audioCtrl;

    public static bool canShowDailyBonus = true;

    /// <summary>
    /// Start sets this to false.
    /// </summary>
    public static bool isDebuging = true;

    /// <summary>
    /// Being static, this survives scene reloads and makes globalInit run its sequence only once
    /// per process.
    /// </summary>
    private static bool hasGlobalInit;

    public void HintDurability()
    {
        uicontroller.HintDurability();
    }

    public static PlaneShowGameManager instance;

    public static bool isToday;

    private void Awake()
    {
        instance = this;
        RiseSdk.Instance.Init();
    }

    public void BuyEnergy()
    {
        uicontroller.isBuyEnergy = true;
        uicontroller.BuyEnergy();
    }
    private void disableFakeLoading()
    {
        Platform.disableFakeLoading();
        Platform.hasWaitFakeLoadingOver = true;
        Platform.showFullScreenSmall();
        // The menu music starts half a second after the fake loading screen is dismissed.
        Invoke("playMenu", 0.5f);
    }

    public void Exit()
    {
        uicontroller.Exit();
        uicontroller.isExit = true;
    }

    /// <summary>
    /// Runs Platform.init, then the plane, task and level data setup, then GameData.Init, and
    /// finally billing, in that order.
    /// </summary>
    private static void globalInit()
    {
        if (!hasGlobalInit)
        {
            hasGlobalInit = true;
            Platform.init();
            PlaneData.BattlePlaneDataInit();
            PlaneData.PassengerPlaneDataInit();
            DailyTask.Init();
            PlayerLevel.Init();
            GameData.Init();
            Platform.createBilling();
        }
    }

    private void loadAudioController()
    {
        audioCtrl = (Instantiate(Resources.Load("gameResource/AudioInPlaneShow")) as GameObject);
    }

    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            // The leave time is in whole seconds, the same unit as the other stored stamps.
            GameData.leaveTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
            GameData.setLeaveTime(GameData.leaveTime);
            GameData.saveData();
        }
        else
        {
            canShowDailyBonus = Platform.canShowDailyBonus();
            if (SaleTiming.instance != null)
            {
                // The sale ends when its timer reaches 0 or it has been bought, and the flag is
                // saved either way.
                if (SaleTiming.instance.GetTimeLeft() <= 0f || GameData.readHasBuySale())
                {
                    GameData.isOnSale = false;
                }
                else
                {
                    GameData.isOnSale = true;
                }
                GameData.setIsOnSale(GameData.isOnSale);
                GameData.saveData();
            }

            if (GameState.state == GameState.State.HomePage && (UIHomePage.instance != null))
            {
                UIHomePage.instance.Show();
            }

            long now = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
            // The refill runs only when the current second is later than the saved leave time and
            // stored energy is below the cap of 10.
            if (now > GameData.readLeaveTime() && GameData.readEnergy() < 10)
            {
                // Remaining refill wait is energyNeedTime minus the seconds from count start to
                // now. If that is 0 or less, energy is set to the cap of 10.
                float needTimeLeft = GameData.readEnergyNeedTime() - (now - GameData.readStartCountTime());
                if (needTimeLeft <= 0f)
                {
                    GameData.currentEnergy = 10;
                    GameData.setEnergy(GameData.currentEnergy);
                }
                else
                {
                    // Partial refill grants one energy per 1200 seconds elapsed, using integer
                    // division. For example, 2500 s gives 2, which is added to stored energy and
                    // capped at 10.
                    float passedTime = now - GameData.readStartCountTime();
                    int energyGained = (int)passedTime / 1200;
                    if (energyGained > 0)
                    {
                        GameData.currentEnergy = GameData.readEnergy() + energyGained;
                        if (GameData.currentEnergy > 10)
                        {
                            GameData.currentEnergy = 10;
                        }
                        GameData.setEnergy(GameData.currentEnergy);
                    }
                    // The remaining wait is truncated to whole seconds and saved as the new wait.
                    GameData.energyNeedTime = (int)needTimeLeft;
                    GameData.setEnergyNeedTime(GameData.energyNeedTime);
                    // Counting restarts from now, so the same span is not credited twice.
                    GameData.startCountTime = now;
                    GameData.setStartCountTime(GameData.startCountTime);
                }
                GameData.saveData();
            }
            
        }
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void PersonnalInfo()
    {
        uicontroller.isPersonalInfo = true;
        uicontroller.PersonalInfo();
    }

    private void playMenu()
    {
        if (MonoInstance<AudioController>.instance != null)
        {
            MonoInstance<AudioController>.instance.play(AudioType.Menu);
        }
    }

    public void Sale()
    {
        uicontroller.Sale();
    }

    public void SetState(GameState.State state)
    {
        // preState changes only on a real transition, so re-entering the same state keeps the
        // earlier previous state.
        if (state != GameState.state)
        {
            GameState.preState = GameState.state;
        }
        GameState.state = state;
        switch (state)
        {
            case GameState.State.HomePage:
                uicontroller.HomePage();
                // The first-play events and the daily reward check run only when arriving from
                // PlaneShow. Every path in this case breaks to the home scene and camera switch
                // after the switch.
                if (GameState.preState != GameState.State.PlaneShow)
                {
                    break;
                }
                if (GameData.isFirstPlay)
                {
                    Platform.flurryEvent_onPlayerLevel(1);
                    Platform.flurryEvent_onBuyPlane(true, 1);
                    Platform.flurryEvent_onBuyPlane(false, 1);
                    Platform.flurryEvent_onPlaneLevel(true, 1, 1);
                    Platform.flurryEvent_onPlaneLevel(false, 1, 1);
                    break;
                }
                else
                {
                    // The reward pops at most once while hasPopDailyReward stays true. The
                    // recursive call sets the state to DailyReward, and the break afterwards still
                    // runs ShowHomePage and ToHome.
                    if (!UIPlanShowController.hasPopDailyReward && canShowDailyBonus && !Platform.hasGetTodayBonus())
                    {
                        SetState(GameState.State.DailyReward);
                        UIPlanShowController.hasPopDailyReward = true;
                        break;
                    }
                    break;
                }
            case GameState.State.Rate:
            case GameState.State.Sale:
            case GameState.State.Setting:
            case GameState.State.PersonalInformation:
            case GameState.State.BuyEnergy:
            case GameState.State.SelectTask:
            case GameState.State.DailyTask:
            case GameState.State.CurrentTask:
                // These overlay states only update GameState and leave the scene and camera as
                // they are.
                return;
            case GameState.State.DailyReward:
                uicontroller.DailyReward();
                return;
            case GameState.State.PlaneShow:
                SceneManagerOnPlaneShow.instance.ShowHanger();
                CameraManager.instance.ToPlaneShow();
                uicontroller.PlaneShow();
                if (MonoInstance<TurtorialManager>.instance != null)
                {
                    MonoInstance<TurtorialManager>.instance.onPlaneShowNext();
                }
                // On first play, the daily reward can pop here, but only after the first tutorial
                // step has been passed.
                if (GameData.isFirstPlay && !UIPlanShowController.hasPopDailyReward && canShowDailyBonus && !Platform.hasGetTodayBonus() && GameData.hasPassTurtorial[0])
                {
                    SetState(GameState.State.DailyReward);
                    UIPlanShowController.hasPopDailyReward = true;
                }
                return;
            case GameState.State.MyPlane:
                SceneManagerOnPlaneShow.instance.ReplaceShowHanger();
                CameraManager.instance.ToPlaneShow();
                uicontroller.MyPlane();
                if (MonoInstance<TurtorialManager>.instance != null)
                {
                    MonoInstance<TurtorialManager>.instance.onPlaneShowNext();
                }
                return;
            case GameState.State.Shop:
                uicontroller.BuyCoin();
                return;
            default:
                return;
        }
        // Reached only through the HomePage case's breaks; every other case returns.
        SceneManagerOnPlaneShow.instance.ShowHomePage();
        CameraManager.instance.ToHome();
    }

    public void Setting()
    {
        uicontroller.isSetting = true;
        uicontroller.Setting();
    }

    private void Start()
    {
        loadAudioController();
        isDebuging = false;
        globalInit();
        if (!Platform.hasWaitFakeLoadingOver)
        {
            Invoke("disableFakeLoading", Platform.lanuchWaitTime);
        }
        else
        {
            Invoke("playMenu", 0.5f);
        }
        // Year, month and day are joined as yyyyMMdd digits, then compared with the stored value.
        int today = int.Parse(DateTime.Now.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));
        // The stored value is the last yyyyMMdd seen. A different value counts as a new day: it is
        // stored, and the saved reward flag is cleared.
        if (today == GameData.readCurrentDate())
        {
            isToday = true;
        }
        else
        {
            isToday = false;
            GameData.currentDate = today;
            GameData.setCurrentDate(today);
            GameData.setHasGetTodayReward(false);
            GameData.saveData();
        }
        // On a new day this also clears the in-memory reward flag, so isToday is true after Start
        // on both paths.
        if (!isToday)
        {
            GameData.hasGetTodayReward = false;
            GameData.setHasGetTodayReward(false);
            GameData.saveData();
            isToday = true;
        }
        if (GameData.isNotification)
        {
            Platform.setNotification(1, GameData.readHasGetTodayReward(), 0L, "Plane Simulator", Platform.notification[1]);
            Platform.setNotification(2, false, 259200000L, "Plane Simulator", Platform.notification[2]);
        }
        Platform.hideFeatureView();
    }

    private void Update()
    {
        deltaTime = Time.deltaTime;
        // Caps the frame delta at 1/15 s, so a 0.2 s hitch moves things as if only about 0.067 s
        // had passed.
        if (deltaTime > 0.06666667f)
        {
            deltaTime = 0.06666667f;
        }
    }
}
