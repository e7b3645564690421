/*
 * Task briefing dialog shown before a flight. Show fills the labels from the current passenger or
 * battle task, sets the four edge scales of each of the six task buttons to 0, disables the shared
 * UI buttons and shows a feature view; Hide reverses these. Update polls every frame: the close
 * button, a tap outside the bounds or Escape returns to task selection, while a play press is
 * checked in the same call for energy and plane condition. Only when both pass does it spend
 * energy, count the flight, lower plane durability, save and load the preview scene.
 */
using UnityEngine;

public class UICurrentTask : MonoBehaviour
{

    /// <summary>
    /// Show and Hide index entries 0 to 5, so the array needs six assigned elements.
    /// </summary>
    public Button[] task = new Button[6];

    public Button close;
    public Button play;

    public GUIText title;
    public GUIText distance;
    public GUIText ringCount;
    public GUIText timeLimit;
    public GUIText description;
    public GUIText minOilOrSpeed;
    public GUIText reward_cash;
    public GUIText reward_xp;
    public GameObject passengerTask;
    public GameObject battleTask;

    /// <summary>
    /// Fractions of the screen size, not pixels: isHitToClose divides the hit position by
    /// Screen.width or Screen.height first. With leftBound 0.2 on a 1000-pixel-wide screen, a hit
    /// at x 150 gives 0.15, which is outside and closes the dialog.
    /// </summary>
    public float leftBound;
    public float rightBound;
    public float topBound;
    public float bottomBound;
    public GestureRecognition gesture;

    /// <summary>
    /// This class only writes it: true in Show, false in Hide.
    /// </summary>
    public bool willCloseCurrent = false;
    private bool energyOk;
    private bool planeOK;

    /// <summary>
    /// Set by a play press earlier in the same Update call, so the checks below run in the frame of
    /// the press.
    /// </summary>
    private bool stateDetect = false;


    public void Hide()
    {
        willCloseCurrent = false;
        this.gameObject.SetActiveRecursively(false);
        PlaneShowGameManager.instance.uicontroller.uipublic.EnableButton();

        for (int i = 0; i < 6; i++)
        {
            task[i].leftScale = 1f;
            task[i].rightScale = 1f;
            task[i].topScale = 1f;
            task[i].bottomScale = 1f;
        }
        Platform.hideFeatureView();
    }

    /// <summary>
    /// True only for a hit outside the rectangle; the comparisons are strict, so a hit exactly on a
    /// bound counts as inside.
    /// </summary>
    public bool isHitToClose()
    {
        if (gesture.isHit)
        {
            Vector2 hitPos = gesture.hitPos;
            if (hitPos.x / Screen.width < leftBound || hitPos.x / Screen.width > rightBound
                || hitPos.y / Screen.height < bottomBound || hitPos.y / Screen.height > topBound)
            {
                return true;
            }
        }
        return false;
    }

    public void Show()
    {
        willCloseCurrent = true;
        for (int i = 0; i < 6; i++)
        {
            task[i].leftScale = 0f;
            task[i].rightScale = 0f;
            task[i].topScale = 0f;
            task[i].bottomScale = 0f;
        }
        this.gameObject.SetActiveRecursively(true);
        PlaneShowGameManager.instance.uicontroller.uipublic.DisableButton();

        if (TaskData.isPassengerTask)
        {
            passengerTask.gameObject.SetActiveRecursively(true);
            battleTask.gameObject.SetActiveRecursively(false);

            // Airport numbers in the task start at 1, hence the minus one before indexing
            // airportName; a task listing 2 and 5 reads names 1 and 4. A third airport adds one
            // more leg to the title.
            int srcAirport = TaskData.passengerTask[TaskData.currentPassengerTask].airports[0] - 1;
            int dstAirport = TaskData.passengerTask[TaskData.currentPassengerTask].airports[1] - 1;
            string track = AirportAndPlaneData.airportName[srcAirport] + " -> " + AirportAndPlaneData.airportName[dstAirport];
            if (TaskData.passengerTask[TaskData.currentPassengerTask].airports.Length == 3)
            {
                track += " -> " + AirportAndPlaneData.airportName[TaskData.passengerTask[TaskData.currentPassengerTask].airports[2] - 1];
            }

            title.text = track;
            // The distance is divided by 1000 before the Km suffix; if the field is an integer
            // type the division truncates, so 12500 would show as 12Km.
            distance.text = (TaskData.passengerTask[TaskData.currentPassengerTask].distance / 1000).ToString() + "Km";
            description.text = TaskData.passengerTask[TaskData.currentPassengerTask].description;
            minOilOrSpeed.text = TaskData.passengerTask[TaskData.currentPassengerTask].require_oil.ToString() + "L";
            reward_cash.text = TaskData.passengerTask[TaskData.currentPassengerTask].reward_cash.ToString();
            reward_xp.text = TaskData.passengerTask[TaskData.currentPassengerTask].reward_xp.ToString();
        } else
        {
            passengerTask.gameObject.SetActiveRecursively(false);
            battleTask.gameObject.SetActiveRecursively(true);

            title.text = "Fly Training";
            ringCount.text = TaskData.battleTask[TaskData.currentBattleTask].ringCount.ToString();
            timeLimit.text = TaskData.battleTask[TaskData.currentBattleTask].maxTime.ToString() + "S";
            description.text = TaskData.battleTask[TaskData.currentBattleTask].description;
            // The same label shows the oil requirement with an L suffix for passenger tasks and
            // the speed requirement with no unit for battle tasks.
            minOilOrSpeed.text = TaskData.battleTask[TaskData.currentBattleTask].require_speed.ToString();
            reward_cash.text = TaskData.battleTask[TaskData.currentBattleTask].reward_cash.ToString();
            reward_xp.text = TaskData.battleTask[TaskData.currentBattleTask].reward_xp.ToString();
        }
        Platform.showFeatureView(FeatureViewPosType.MIDDLE);
    }

    void Update()
    {
        // Escape closes only when no tutorial manager exists or it is not in a tutorial; the close
        // button and an outside tap close regardless. Because of the else, a play press in the
        // same frame is skipped and its flag stays set.
        if (close.isClick || isHitToClose() || (Input.GetKeyDown(KeyCode.Escape) && (MonoInstance<TurtorialManager>.instance == null || (MonoInstance<TurtorialManager>.instance != null && !MonoInstance<TurtorialManager>.instance.isInTurtorial))))
        {
            close.isClick = false;
            // Closing goes through the state change rather than calling Hide here.
            PlaneShowGameManager.instance.SetState(GameState.State.SelectTask);
        }
        else if (play.isClick)
        {
            play.isClick = false;
            stateDetect = true;

            if (MonoInstance<TurtorialManager>.instance != null)
            {
                MonoInstance<TurtorialManager>.instance.onButtonClick();
            }
        }

        // planeOK is only evaluated when energy is available. Because energyOk is tested first
        // below, a leftover planeOK from an earlier frame cannot start a flight. One press is
        // checked once.
        if (stateDetect)
        {
            stateDetect = false;
            // Energy at or below zero opens the energy purchase prompt instead of a flight.
            if (GameData.readEnergy() <= 0)
            {
                energyOk = false;
                PlaneShowGameManager.instance.BuyEnergy();
                
            } else
            {
                energyOk = true;
            }

            if (energyOk)
            {
                if (TaskData.isPassengerTask)
                {
                    // A plane under maintenance or with durability at or below zero cannot fly,
                    // and the durability hint is shown instead.
                    if (GameData.readIsPassengerPlaneMaintaining(GameData.readPassengerPlaneId()) ||
                        GameData.readPassengerPlaneDurability(GameData.readPassengerPlaneId()) <= 0)
                    {
                        planeOK = false;
                        PlaneShowGameManager.instance.HintDurability();
                    } else
                    {
                        planeOK = true;
                    }
                } else
                {
                    if (GameData.readIsBattlePlaneMaintaining(GameData.readBattlePlaneId()) ||
                        GameData.readBattlePlaneDurability(GameData.readBattlePlaneId()) <= 0)
                    {
                        planeOK = false;
                        PlaneShowGameManager.instance.HintDurability();
                    } else
                    {
                        planeOK = true;
                    }
                }
            }

            if (energyOk && planeOK)
            {
                GameState.preState = GameState.State.CurrentTask;
                GameState.state = GameState.State.Play;
                // With unlimited energy neither the energy count nor energyNeedTime changes.
                // Otherwise the timer starts only when energy is exactly 10 before this spend,
                // that is, on the step from 10 to 9, and every spend adds 1200 to energyNeedTime.
                if(!GameData.isUnlimitedEnergy)
                {
                    if (GameData.currentEnergy == 10)
                    {
                        EnergyTiming.instance.StartCountTime();
                    }
                    GameData.currentEnergy = GameData.currentEnergy - 1;
                    GameData.setEnergy(GameData.currentEnergy);

                    GameData.energyNeedTime += 1200;
                    GameData.setEnergyNeedTime(GameData.energyNeedTime);
                }
                // The flight count increases whether or not energy is unlimited.
                GameData.fly_number = GameData.fly_number + 1;
                GameData.setFlyNumber(GameData.fly_number);

                GameData.saveData();

                Platform.hideFeatureView();
				
                if (TaskData.isPassengerTask)
                {
                   // Plane ids start at 1, so the durability array is indexed with id minus one.
                   // The value read is lowered by one, stored in the array, passed to the setter
                   // and saved again before the preview scene loads; both branches load the same
                   // scene.
                   GameData.passengerPlaneDurability[GameData.readPassengerPlaneId() - 1] = GameData.readPassengerPlaneDurability(GameData.readPassengerPlaneId()) - 1;
                   GameData.setPassengerPlaneDurability(GameData.readPassengerPlaneId(), GameData.passengerPlaneDurability[GameData.readPassengerPlaneId() - 1]);
                   GameData.saveData();
                   Loading.LoadLevel("2.TaskPreview");
                }
                else
                {
                   GameData.battlePlaneDurability[GameData.readBattlePlaneId() - 1] = GameData.readBattlePlaneDurability(GameData.readBattlePlaneId()) - 1;
                   GameData.setBattlePlaneDurability(GameData.readBattlePlaneId(), GameData.battlePlaneDurability[GameData.readBattlePlaneId() - 1]);
                   GameData.saveData();
                   Loading.LoadLevel("2.TaskPreview");
                }
             }
        }
    }
  
}
