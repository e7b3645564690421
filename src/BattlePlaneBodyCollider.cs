/*
 * Turns the plane body's trigger contacts into game events by reading the other collider's tag. It
 * sets flags on the BattlePlane singleton, plays sounds and counts goals. On entry, turn and fly
 * marks start the auto-turn and fly-up sequences, target rings are tested for a head-on pass,
 * goals go through arriveGoal, and bonus stars are collected. Most other tags destroy the plane.
 * On exit the turn or fly trigger is switched off, and a ring is hidden only if its entry set
 * isPassing. Start reads its trigger objects and ring controller from GameManager.instance, so
 * that object must exist by then.
 */
using UnityEngine;
using System;

/// <summary>
/// common object should set collider to "trigger" status
/// then it can get "OnTriggerEnter" event
/// </summary>
public class BattlePlaneBodyCollider : MonoBehaviour {

    public GameObject turnTrigger;
    public GameObject flyTrigger;
    public RingController ringControl;
    public bool isPassing;
    public float notPassAngle;
    public static BattlePlaneBodyCollider instance;

    private Vector2 passAngle;

    /// <summary>
    /// Adds one to the shared goal counter and refreshes the UI count text on every call. Once the
    /// count reaches goalNum, it clamps the counter, marks the plane successful and calls
    /// GameManager.Complete with 2f.
    /// </summary>
    public void arriveGoal() {
        GoalController.hasGotGoalNum++;
        if(PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal) {
            if(MonoInstance<AudioController>.instance != null) {
                MonoInstance<AudioController>.instance.play(AudioType.SuccessLand);
            }
        }
        // With goalNum 3, the third goal makes the counter 3 and enters this branch. Any later
        // call clamps it back to 3 and enters the branch again.
        if(GoalController.hasGotGoalNum >= GoalController.goalNum) {
            GoalController.hasGotGoalNum = GoalController.goalNum;
            BattlePlane.instance.isSuccess = true;
            GameManager.instance.Complete(2f);
        }
        GameManager.instance.uiCtrl.uitimecount.setTXT();
    }

    //event call when this collider trigger other collider.
    void OnTriggerEnter(Collider other) {
        if(BattlePlane.instance != null) {
            if(other.tag.CompareTo("TurnMark") == 0) {
                BattlePlane.instance.isAutoTurn = true;
                if(MonoInstance<AudioController>.instance != null) {
                    MonoInstance<AudioController>.instance.stop(AudioType.BattleScene);
                    MonoInstance<AudioController>.instance.isPlayBattleScene = false;
                    MonoInstance<AudioController>.instance.play(AudioType.BattleFlyUp);
                    MonoInstance<AudioController>.instance.isPlayFlyUp = true;
                }
            } else if(other.tag.CompareTo("FlyMark") == 0) {
                BattlePlane.instance.isWillFly = true;
                if(MonoInstance<TurtorialManager>.instance != null) {
                    MonoInstance<TurtorialManager>.instance.onHintBattlePlaneFlyUp();
                }
            } else if(other.transform.tag.CompareTo("TargetRing") == 0 || other.transform.parent != null && other.transform.parent.tag.CompareTo("TargetRing") == 0) {
                //hit target ring
                if(MonoInstance<AudioController>.instance != null) {
                    MonoInstance<AudioController>.instance.play(AudioType.PassRing);
                }
                // Vector3.Angle returns 0 to 180 degrees between the plane's heading and the
                // ring's forward axis.
                float angle = Vector3.Angle(BattlePlane.instance.transform.forward,other.transform.forward);
                // The excluded band is centred on 90 degrees. With notPassAngle 30 it runs from 60
                // to 120, so angles up to 60 or from 120 count as a pass in either direction
                // through the ring. A side-on entry leaves isPassing false, and the ring then
                // stays visible on exit.
                passAngle = new Vector2(90f-notPassAngle,90f+notPassAngle);
                if(angle <= passAngle.x || angle >= passAngle.y) {
                    isPassing = true;
                    ringControl.CountHitRate();
                }
            } else if(other.tag.CompareTo("Goal") == 0) {
                arriveGoal();//get medal
                // Deactivating the goal stops its trigger from calling arriveGoal a second time.
                other.gameObject.SetActiveRecursively(false);
            } else if(other.tag.CompareTo("BonusStar") == 0) {
                BattlePlane.instance.isCollectStar = true;
                other.gameObject.SetActive(false);
            } else if(other.tag.CompareTo("Start") != 0 && other.transform.tag.CompareTo("Ring") != 0 && other.name.CompareTo("self")!=0 &&other.transform.tag.CompareTo("BonusStar") != 0) {
                //crash others not the ring or the start arrow
                BattlePlane.instance.OnPlaneDestroy();
            }
        }
    }

    void OnTriggerExit(Collider other) {
        if(BattlePlane.instance != null) {
            if(other.tag.CompareTo("TurnMark") == 0) {
                // Switching the shared trigger object off means each mark fires its sequence once.
                turnTrigger.active = false;
            } else if(other.tag.CompareTo("FlyMark") == 0) {
                flyTrigger.active = false;
                BattlePlane.instance.isWillFly = false;
                // Leaving the fly mark ends the pending fly-up and flags that the plane has left
                // the runway.
                BattlePlane.instance.isExitRunway = true;
            } else if(other.transform.tag.CompareTo("Ring") == 0 && isPassing) {
                // exit ring
                other.transform.parent.gameObject.active = false;//hide
                // The Ring-tagged collider's parent is hidden too, so every Ring collider needs a
                // parent. Clearing isPassing makes the next ring need its own valid entry.
                other.gameObject.active = false;
                isPassing = false;
            }
        }
    }

    void Awake(){
        // Publishes this component as the static instance so other code can reach the body
        // collider.
        instance = this;
    }

    void OnDestroy(){
        instance = null;
    }

	// Use this for instantiation
	void Start () {
        // These references are overwritten from GameManager here, so values set in the Inspector
        // for them do not survive Start.
        turnTrigger = GameManager.instance.turnTrigger;
        flyTrigger = GameManager.instance.flyTrigger;
        ringControl = GameManager.instance.ringCtrl;
    }
}
