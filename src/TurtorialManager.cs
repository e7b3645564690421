using UnityEngine;

/// <summary>
/// The first-play tutorial: seven steps in play order, each saved in GameData.hasPassTurtorial at
/// its own index once the player has done what it shows.
///   0 menu: the hanger button on the plane show, the task button in the hangar; passed by task.
///   1 task scene: startgame; passed by it.
///   2 passenger flight: the throttle, the stick at take-off speed, the radar above 400 m; passed
///     when the flight succeeds.
///   3 back on the plane show: the notification question (once), then the right arrow to the
///     battle plane; passed by the arrow.
///   4 menu: the task button; passed by it.
///   5 task scene: startgame; passed by it.
///   6 battle flight: the tap in the take-off window, the radar once the plane is the player's;
///     passed when the flight succeeds. isFirstPlay is then cleared.
/// The first step not passed is the current one, so a tutorial left half done goes on there on the
/// next start. While a step waits, the hand points at the control to use and isInTurtorial is held
/// (Escape, back and the result buttons are blocked then); in the menu only while the screen the
/// hand is on is up. A click reported by onButtonClick is taken as a click on the button the hand
/// points at. One manager is in each scene whose scripts read it.
/// </summary>
public class TurtorialManager : MonoInstance<TurtorialManager> {

    private const int MENU = 0;
    private const int TASK_SCENE = 1;
    private const int PASSENGER_FLIGHT = 2;
    private const int TO_BATTLE_PLANE = 3;
    private const int BATTLE_MENU = 4;
    private const int BATTLE_TASK_SCENE = 5;
    private const int BATTLE_FLIGHT = 6;
    private const int STEP_NUM = 7;

    // The hints of a flight step, in order: a hook shows its hint only once, unless noted.
    private const int HINT_NONE = 0;
    private const int HINT_THROTTLE = 1;
    private const int HINT_FLY_UP = 2;
    private const int HINT_RADAR = 3;

    private const string HAND_CLIP = "handMoveDown";

    public bool isInTurtorial = false;
    public GameObject ojHand;

    private int flightHint = HINT_NONE;
    private GameObject handAt;
    private GameState.State handState;

    public void playAnimation(Animation anim, string clip) {
        anim.Play(clip);
    }

    public void stopAnimation(Animation anim, string clip) {
        anim.Stop();
    }

    /// <summary>The first step not passed; STEP_NUM once the tutorial is over.</summary>
    private int currentStep() {
        if (!GameData.isFirstPlay) {
            return STEP_NUM;
        }
        for (int i = 0; i < STEP_NUM; i++) {
            if (!GameData.hasPassTurtorial[i]) {
                return i;
            }
        }
        return STEP_NUM;
    }

    private void showHand(GameObject control) {
        if (control != null) {
            ojHand.transform.position = control.transform.position;
        }
        if (!ojHand.active) {
            ojHand.active = true;
            playAnimation(ojHand.animation, HAND_CLIP);
        }
        handAt = control;
        handState = GameState.state;
        isInTurtorial = true;
    }

    private void hideHand() {
        if (ojHand.active) {
            stopAnimation(ojHand.animation, HAND_CLIP);
            ojHand.active = false;
        }
        handAt = null;
        isInTurtorial = false;
    }

    /// <summary>Saves the step as passed; after the last one the first play is over.</summary>
    private void pass(int step) {
        hideHand();
        GameData.setHasPassTurtorial(step, true);
        bool isOver = true;
        for (int i = 0; i < STEP_NUM; i++) {
            if (!GameData.hasPassTurtorial[i]) {
                isOver = false;
            }
        }
        if (isOver) {
            GameData.isFirstPlay = false;
            GameData.setIsfirstPlay(GameData.isFirstPlay);
        }
        GameData.saveData();
    }

    /// <summary>What the current step shows on the plane show screen.</summary>
    private void pointOnPlaneShow() {
        UIPlanShowController ui = PlaneShowGameManager.instance.uicontroller;
        int step = currentStep();
        if (step <= PASSENGER_FLIGHT) {
            showHand(ui.hanger);
        } else if (step == TO_BATTLE_PLANE && !GameData.hasHintNotification) {
            hideHand();
            UIHintStartNotification.instance.show();
        } else if (step == TO_BATTLE_PLANE && UIMyPlane.ispassenger) {
            showHand(ui.rightBt);
        } else if (step == TO_BATTLE_PLANE) {
            // The battle plane is on show already.
            pass(step);
            pointOnPlaneShow();
        } else if (step < STEP_NUM) {
            showHand(ui.task);
        } else {
            hideHand();
        }
    }

    /// <summary>The plane show or the hangar has opened.</summary>
    public void onPlaneShowNext() {
        int step = currentStep();
        if (GameState.state != GameState.State.MyPlane) {
            pointOnPlaneShow();
        } else if (step < STEP_NUM && step != TO_BATTLE_PLANE) {
            showHand(PlaneShowGameManager.instance.uicontroller.task);
        } else {
            hideHand();
        }
    }

    /// <summary>
    /// Task or the right arrow in the menu, startgame in the task scene. The steps that end with
    /// the button the hand is at are passed; any other click leaves the hand's screen.
    /// </summary>
    public void onButtonClick() {
        int step = currentStep();
        if (handAt == null) {
            return;
        }
        bool inTaskScene = UITask.instance != null;
        if ((step == MENU || step == BATTLE_MENU) && !inTaskScene && handAt == PlaneShowGameManager.instance.uicontroller.task
            || (step == TASK_SCENE || step == BATTLE_TASK_SCENE) && inTaskScene && handAt == UITask.instance.startgame) {
            pass(step);
        } else if (step == TO_BATTLE_PLANE && !inTaskScene && handAt == PlaneShowGameManager.instance.uicontroller.rightBt) {
            pass(step);
            pointOnPlaneShow();
        } else {
            hideHand();
        }
    }

    public void onTaskPreviewStart() {
        int step = currentStep();
        if (step < STEP_NUM && step != TO_BATTLE_PLANE) {
            showHand(UITask.instance.startgame);
        }
    }

    /// <summary>The passenger flight step starts its hints from the first.</summary>
    public void onHintEnterPassenger() {
        flightHint = HINT_NONE;
    }

    /// <summary>A battle flight of the battle step: counted and saved, its hints from the first.</summary>
    public void onBattlePlaneEnter() {
        if (currentStep() == BATTLE_FLIGHT) {
            flightHint = HINT_NONE;
            GameData.setHasTutorialBattleFlyCount(GameData.hasTutorialBattleFlyCount + 1);
            GameData.saveData();
        }
    }

    /// <summary>
    /// The hint of the task's method, at the start of a flight: a passenger plane that stands on
    /// its runway is sped up first, so the hand is at the throttle until the plane moves.
    /// </summary>
    private void onHintMethod() {
        if (currentStep() == PASSENGER_FLIGHT && PassengerPlane.instance != null && PassengerPlane.instance.isOnRunway && flightHint == HINT_NONE) {
            flightHint = HINT_THROTTLE;
            showHand(GameManager.instance.uiCtrl.uiplayPassenger.speedBt.gameObject);
        }
    }

    public void onHintCollectMedal() { onHintMethod(); }
    public void onHintFighting() { onHintMethod(); }
    public void onHintFlyingLand() { onHintMethod(); }
    public void onHintForceLanding() { onHintMethod(); }
    public void onHintRescue() { onHintMethod(); }
    public void onHintTransportGoods() { onHintMethod(); }

    /// <summary>Every frame at take-off speed: the hand pulls the stick until the plane is off the runway.</summary>
    public void onHintFlyUp() {
        if (currentStep() == PASSENGER_FLIGHT && flightHint < HINT_FLY_UP) {
            flightHint = HINT_FLY_UP;
            showHand(GameManager.instance.uiCtrl.uiplayPassenger.joyControlBt.gameObject);
        }
    }

    /// <summary>Every frame above 400 m: the hand is at the radar until the flight succeeds.</summary>
    public void onHintRadar() {
        if (currentStep() == PASSENGER_FLIGHT && flightHint < HINT_RADAR) {
            flightHint = HINT_RADAR;
            showHand(GameManager.instance.uiCtrl.uiplayPassenger.radarDial.gameObject);
        }
    }

    /// <summary>The take-off window on the deck: the hand taps until the take-off succeeds; again after a retry.</summary>
    public void onHintBattlePlaneFlyUp() {
        if (currentStep() == BATTLE_FLIGHT && flightHint <= HINT_FLY_UP) {
            flightHint = HINT_FLY_UP;
            showHand(GameManager.instance.uiCtrl.uiplayBattle.planeProcess);
        }
    }

    /// <summary>The plane is the player's: the hand is at the radar until the flight succeeds.</summary>
    public void onHintBattleFlySuccess() {
        if (currentStep() == BATTLE_FLIGHT) {
            flightHint = HINT_RADAR;
            showHand(GameManager.instance.uiCtrl.uiplayBattle.radar.gameObject);
        }
    }

    /// <summary>The notification question is answered: the hand goes to the battle plane.</summary>
    public void onHintToBattlePlane() {
        if (currentStep() == TO_BATTLE_PLANE && GameState.state == GameState.State.PlaneShow) {
            pointOnPlaneShow();
        }
    }

    /// <summary>Passes the flight hints by what the player does, and in the menu hides the hand once its screen is left.</summary>
    void Update() {
        if (!isInTurtorial) {
            return;
        }
        if (PlaneShowGameManager.instance != null) {
            if (GameState.state != handState) {
                hideHand();
            }
        } else if (PassengerPlane.instance != null && currentStep() == PASSENGER_FLIGHT) {
            if ((flightHint == HINT_THROTTLE && PassengerPlane.instance.fly_speed > 0f)
                || (flightHint == HINT_FLY_UP && !PassengerPlane.instance.isOnRunway)) {
                hideHand();
            } else if (flightHint == HINT_RADAR && PassengerPlane.instance.isSuccess) {
                pass(PASSENGER_FLIGHT);
            }
        } else if (BattlePlane.instance != null && currentStep() == BATTLE_FLIGHT) {
            if (flightHint == HINT_FLY_UP && BattlePlane.instance.isFlySuccess) {
                hideHand();
            } else if (flightHint == HINT_RADAR && BattlePlane.instance.isSuccess) {
                pass(BATTLE_FLIGHT);
            }
        }
    }
}
