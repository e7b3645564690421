/*
 * Turns trigger contacts of the passenger plane's body into game events. OnTriggerEnter destroys
 * the plane on any tag other than Wing, Goal, CurrentGoal or BonusStar. Goal tags either count the
 * goal at once through arriveGoal or, in the save-person and transport-goods modes, store the
 * collider and show an arrive button, which OnTriggerExit withdraws again. arriveGoal advances the
 * shared GoalController counters, ends the level when all goals are reached and, when transporting
 * goods, launches the goods from the plane.
 */
using UnityEngine;

public class PassengerPlaneBodyCollider : MonoBehaviour {
    /// <summary>
    /// Set in Awake and cleared in OnDestroy.
    /// </summary>
    public static PassengerPlaneBodyCollider instance;

    /// <summary>
    /// Last goal trigger the body entered in one of the goal modes.
    /// </summary>
    public Collider currentCollider;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Counts one goal and hides the goal object so it cannot trigger again. Once hasGotGoalNum
    /// reaches goalNum, the count is clamped, isSuccess is set on the plane, and Complete is
    /// called.
    /// </summary>
    public void arriveGoal(Collider other)
    {
        GoalController.hasGotGoalNum++;
        //play audio
        if (MonoInstance<AudioController>.instance != null)
        {
            if (PlayingMethod.method == PlayingMethod.Method.PassengerSavePerson ||
                PlayingMethod.method == PlayingMethod.Method.PassengerTransportGoods)
                MonoInstance<AudioController>.instance.play(AudioType.PassRing);
            else if (PlayingMethod.method == PlayingMethod.Method.PassengerCollectMedal ||
                PlayingMethod.method == PlayingMethod.Method.PassengerFlyToGoal)
                MonoInstance<AudioController>.instance.play(AudioType.SuccessLand);
        }
        // Example: with goalNum 3, the third call finishes the level, and any later call resets
        // the count to 3.
        if (GoalController.hasGotGoalNum >= GoalController.goalNum)
        {
            GoalController.hasGotGoalNum = GoalController.goalNum;
            PassengerPlane.instance.isSuccess = true;
            GameManager.instance.Complete(1f);
        }
        other.gameObject.SetActiveRecursively(false);

        // These two modes move on to the next goal after each arrival.
        if (PlayingMethod.method == PlayingMethod.Method.PassengerFlyToGoal ||
            PlayingMethod.method == PlayingMethod.Method.PassengerTransportGoods)
        {
            GoalController.changeCurrentGoal();
        }
        if (TaskData.isPassengerTask)
        {
            // Progress text reads as count over total, e.g. TASK:2/5.
            GameManager.instance.uiCtrl.uiplayPassenger.distanceLeft.text = "TASK:" + GoalController.hasGotGoalNum + "/" + GoalController.goalNum;
        }
        // The goods start at the plane's position and move along its horizontal forward direction
        // at its current speed.
        if (PlayingMethod.method == PlayingMethod.Method.PassengerTransportGoods)
        {
            GameManager.instance.goods.gameObject.SetActiveRecursively(true);
            GameManager.instance.goods.setPos(PassengerPlane.instance.transform.position);
            GameManager.instance.goods.speedDirection = new Vector2(PassengerPlane.instance.transform.forward.x, PassengerPlane.instance.transform.forward.z);
            GameManager.instance.goods.originSpeed = PassengerPlane.instance.fly_speed;
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Does nothing once the plane is gone and PassengerPlane.instance is null.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (PassengerPlane.instance != null)
        {
            // Any tag outside these four counts as a crash.
            if (other.tag.CompareTo("Wing") != 0 && other.tag.CompareTo("Goal") != 0 &&
                other.tag.CompareTo("CurrentGoal") != 0 && other.tag.CompareTo("BonusStar") != 0)
            {
                PassengerPlane.instance.OnPlaneDestroy();
            }
            else
            {
                if (other.tag.CompareTo("Goal") == 0)
                {
                    // Medal collection counts the goal on contact, while saving a person only
                    // stores it and offers the arrive button.
                    if (PlayingMethod.method == PlayingMethod.Method.PassengerCollectMedal)
                    {
                        currentCollider = other;
                        arriveGoal(currentCollider);
                    }
                    else if (PlayingMethod.method == PlayingMethod.Method.PassengerSavePerson)
                    {
                        currentCollider = other;
                        GameManager.instance.uiCtrl.uiplayPassenger.canArriveGoalBtShow = true;
                        // In camera view 4 the button comes with the bottom panel dropping down.
                        // In other views the button is placed for that view and the bottom panel
                        // is hidden.
                        if (GameManager.instance.mainCamera.switchVision == 4)
                        {
                            GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.showArriveGoalBt();
                            GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.showBottom();
                            GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.startDropDown();
                        }
                        else
                        {
                            GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.showArriveGoalBt();
                            GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.setBtPos(GameManager.instance.mainCamera.switchVision);
                            GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.hideBottom();
                        }
                        GameManager.instance.uiCtrl.hideHintScreenshot();
                    }
                }
                else if (other.tag.CompareTo("CurrentGoal") == 0)
                {
                    // Flying to a goal counts on contact, while transporting goods offers the
                    // button, as saving a person does.
                    if (PlayingMethod.method == PlayingMethod.Method.PassengerFlyToGoal)
                    {
                        currentCollider = other;
                        arriveGoal(currentCollider);
                    }
                    else if (PlayingMethod.method == PlayingMethod.Method.PassengerTransportGoods)
                    {
                        currentCollider = other;
                        GameManager.instance.uiCtrl.uiplayPassenger.canArriveGoalBtShow = true;
                        if (GameManager.instance.mainCamera.switchVision == 4)
                        {
                            GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.showArriveGoalBt();
                            GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.showBottom();
                            GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.startDropDown();
                        }
                        else
                        {
                            GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.showArriveGoalBt();
                            GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.setBtPos(GameManager.instance.mainCamera.switchVision);
                            GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.hideBottom();
                        }
                        GameManager.instance.uiCtrl.hideHintScreenshot();
                    }
                }
                else if (other.tag.CompareTo("BonusStar") == 0)
                {
                    // The plane's star flag is set and the star hidden, so it is collected once.
                    PassengerPlane.instance.isCollectStar = true;
                    other.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Fires on leaving any trigger in these two modes and withdraws the arrive button: in view 4
    /// the panel moves back up, otherwise button and panel are hidden.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (PlayingMethod.method == PlayingMethod.Method.PassengerTransportGoods ||
            PlayingMethod.method == PlayingMethod.Method.PassengerSavePerson)
        {
            GameManager.instance.uiCtrl.uiplayPassenger.canArriveGoalBtShow = false;
            if (GameManager.instance.mainCamera.switchVision == 4)
            {
                GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.startBackUp();
            }
            else
            {
                GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.hideArriveGoalBt();
                GameManager.instance.uiCtrl.uiplayPassenger.arriveGoal.hideBottom();
            }

            GameManager.instance.uiCtrl.hideHintScreenshot();
        }
    }
}
