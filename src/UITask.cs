/*
 * Runs the task-selection screen: setTaskList pulls the task set for the player's level from
 * TaskData and fills six cards from the passenger or battle list, chosen by the static
 * ispassengerTask. Each frame a swipe may step taskIndex, the scroll view is centered on that
 * card, and the centered card's name is read back into taskIndex; a change goes to setCurrentTask,
 * which records the task in TaskData and PlayingMethod and tells EarthAndPlaneControl.
 * StartGameClick locks the UI, spends energy, updates counters and plane durability, saves, and
 * starts the camera fly-in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITask : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across instances and scene loads; it selects which TaskData
    /// list every method here reads.
    /// </summary>
    public static bool ispassengerTask = true;
    public String[] playingMethodIcon = new String[10];
    public UIScrollView scrollview;
    public GestureRecognition gesture;
    public GameObject startgame;
    public GameObject back;
    public const int TASK_NUM = 6;
    public UISprite[] playingMethodFlag = new UISprite[TASK_NUM];
    public UILabel[] taskTitle = new UILabel[TASK_NUM];
    public UILabel[] taskDescription = new UILabel[TASK_NUM];
    public UILabel[] taskRewardCash = new UILabel[TASK_NUM];
    public UILabel[] taskRewardExp = new UILabel[TASK_NUM];
    public UILabel[] taskRequire = new UILabel[TASK_NUM];
    public UILabel[] taskRequireTitle = new UILabel[TASK_NUM];
    public UISprite[] taskRequireIcon = new UISprite[TASK_NUM];
    public String passengerPlane;
    public String battlePlane;
    public float taskListInterval;
    public float startSlideMinValue;
    public float translateSpeed;
    public Vector2 touchLeftBottomPos;
    public Vector2 touchRightTopPos;
    public int taskIndex;
    public int lastIndex;
    public Transform taskList;
    public List<UIButton> allBts = new List<UIButton>();
    public Vector2[] playingMethodFlagSize = new Vector2[10];
    public Vector3[] playingMethodFlagPos = new Vector3[10];
    public float maxHitDis;
    public Vector2 deltaMove;
    public UICenterOnChild uicenterchild;
    public GameObject[] tasks = new GameObject[TASK_NUM];
    public GameObject[] star = new GameObject[TASK_NUM];
    public GameObject[] des = new GameObject[TASK_NUM];
    public UILabel[] reward1 = new UILabel[TASK_NUM];
    public UILabel[] reward2 = new UILabel[TASK_NUM];
    public UILabel[] reward3 = new UILabel[TASK_NUM];

    public GameObject Dotparent;
    public UISprite[] dots;
    public UIPlanShowPublic_Task utrl;
    public static UITask instance;
    /// <summary>
    /// True while no slide is pending; slideTaskList sets it false along with a new wantedPos, and
    /// updateTaskListPos sets it back on arrival.
    /// </summary>
    private bool hasGetWantedPos = true;
    /// <summary>
    /// Allows one step per swipe: set when a step is taken, cleared only once the gesture reports
    /// isEnter false.
    /// </summary>
    private bool lockSlide;
    private float wantedPos;

    private void Awake()
    {
        instance = this;

        UIButton[] children = GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < children.Length; i++)
        {
            allBts.Add(children[i]);
        }

        UIEvent.AddClickEvent(startgame, StartGameClick);
        UIEvent.AddClickEvent(back, BackEvent);
    }

    public void BackEvent(GameObject btn)
    {
        // Assets are unloaded before 1.PlaneShow is loaded; Escape in Update takes the same path.
        UnLoadSceneOnPreview.unloadAssets();
        Loading.LoadLevel("1.PlaneShow");
    }

    private void disableStartGame()
    {
        startgame.GetComponent<UIButton>().isEnabled = false;
    }

    private void disableUIControl()
    {
        startgame.GetComponent<UIButton>().isEnabled = false;
        gesture.enabled = false;
    }

    private void enableStartGame()
    {
        startgame.GetComponent<UIButton>().isEnabled = true;
    }

    public void init()
    {
        // setTaskList must come first: it runs TaskData.Init and getTask, which the card fill and
        // setCurrentTask read, and during the tutorial it forces taskIndex to 0.
        setTaskList();
        setCurrentTask(taskIndex);
        utrl.Show();
    }

    private void OnDestroy()
    {
        instance = null;
    }


    /// <summary>
    /// taskID here is a card position; the taskID stored in the TaskData entry marked current is
    /// what gets cast to PlayingMethod.Method, so a card's play style comes from the data.
    /// </summary>
    public void setCurrentTask(int taskID)
    {
        if (ispassengerTask)
        {
            TaskData.isPassengerTask = true;

            TaskData.SetCurrentPassengerTask(taskID);

            PlayingMethod.method = (PlayingMethod.Method)TaskData.passengerTask[TaskData.currentPassengerTask].taskID;
        }
        else
        {
            TaskData.isPassengerTask = false;

            TaskData.SetCurrentBattleTask(taskID);

            PlayingMethod.method = (PlayingMethod.Method)TaskData.battleTask[TaskData.currentBattleTask].taskID;
        }
        EarthAndPlaneControl.instance.changeCurrentTask(taskID);
    }

    /// <summary>
    /// Fills the three star slots and three objective texts. Child names run from "star1"/"des1" to
    /// "star3"/"des3". missionDes needs at least three entries.
    /// </summary>
    public void setTaskStar(int index, bool ispassengerTask)
    {
        int level = ispassengerTask ? TaskData.passengerTask[index].levelID : TaskData.battleTask[index].levelID;
        String[] missionDes = ispassengerTask ? TaskData.passengerTask[index].missiondes : TaskData.battleTask[index].missiondes;
        int initialReward = ispassengerTask ? TaskData.passengerTask[index].reward_cash : TaskData.battleTask[index].reward_cash;
        for (int i = 0; i < 3; i++)
        {
            // ReadLevelStarState takes the level ID and a 1-based star number, so loop index 0
            // asks for star 1.
            if (ThreeStarTask.ReadLevelStarState(level, i + 1))
            {
                star[index].transform.FindChild("star" + (i + 1)).gameObject.SetActive(true);
            }
            else
            {
                star[index].transform.FindChild("star" + (i + 1)).gameObject.SetActive(false);
            }
            des[index].transform.FindChild("des" + (i + 1)).GetComponent<UILabel>().text = missionDes[i];
        }

        // Only the first reward comes from the data; the other two are fixed. Example: reward_cash
        // 300 shows +300, +50, +100.
        reward1[index].text = "+" + initialReward;

        reward2[index].text = "+" + 50;

        reward3[index].text = "+" + 100;

    }

    public void setTaskList()
    {
        // Init then getTask rebuild both task lists for the current player level before any card
        // reads them.
        TaskData.Init();
        TaskData.getTask(GameData.player_level);
        for (int i = 0; i < TASK_NUM; i++)
        {
            if (ispassengerTask)
            {
                setTaskStar(i, true);

                playingMethodFlag[i].spriteName = playingMethodIcon[TaskData.passengerTask[i].taskID - 1];

                taskTitle[i].text = TaskData.passengerTask[i].title;

                taskDescription[i].text = TaskData.passengerTask[i].description;

                // The card shows reward_cash plus 150, equal to the fixed +50 and +100 set in
                // setTaskStar; reward_cash 300 shows 450. playingMethodIcon above is indexed by
                // taskID - 1, so taskID 1 uses entry 0.
                taskRewardCash[i].text = (TaskData.passengerTask[i].reward_cash + 150).ToString();

                taskRewardExp[i].text = "Exp: " + TaskData.passengerTask[i].reward_xp;

                taskRequire[i].text = TaskData.passengerTask[i].require_oil.ToString();
                // Only passenger tasks with taskID 1 keep the oil requirement row; for every other
                // passenger task its value, icon and title are hidden.
                if (TaskData.passengerTask[i].taskID != 1)
                {
                    taskRequire[i].gameObject.SetActiveRecursively(false);
                    taskRequireIcon[i].gameObject.SetActiveRecursively(false);
                    taskRequireTitle[i].gameObject.SetActiveRecursively(false);
                }
            }
            else
            {
                setTaskStar(i, false);

                playingMethodFlag[i].spriteName = playingMethodIcon[TaskData.battleTask[i].taskID - 1];

                taskTitle[i].text = TaskData.battleTask[i].title;

                taskDescription[i].text = TaskData.battleTask[i].description;

                taskRewardCash[i].text = (TaskData.battleTask[i].reward_cash + 150).ToString();

                taskRewardExp[i].text = "Exp: " + TaskData.battleTask[i].reward_xp;

                float time = TaskData.battleTask[i].maxTime;
                // maxTime is shown as mm:ss:hh with the int cast applied before division. Example:
                // 75.5 gives 1 minute, 15 seconds and 7550 % 100 = 50 hundredths, so 01:15:50;
                // only the icon is hidden for battle cards.
                int min = (int)time / 60;
                int second = (int)time % 60;
                int hundredths = ((int)(time * 100)) % 100;
                taskRequire[i].text = min.ToString("00") + ":" + second.ToString("00") + ":" + hundredths.ToString("00");

                taskRequireIcon[i].gameObject.SetActiveRecursively(false);
            }
        }

        // Until tutorials 2 and 6 are both passed, only the first card is active, the index is
        // pinned to 0 and the page dots are hidden; slideTaskList applies the same test.
        if (!GameData.readHasPassTurtorial(6) || !GameData.readHasPassTurtorial(2))
        {
            for (int i = 0; i < TASK_NUM; i++)
            {
                tasks[i].gameObject.SetActive(false);
                if (i == 0)
                {
                    tasks[i].gameObject.SetActive(true);
                }
            }
            taskIndex = 0;
            Dotparent.SetActive(false);
        }

        // Syncing lastIndex keeps the first Update from seeing a change and centering or selecting
        // again.
        lastIndex = taskIndex;
    }

    public void SliderTaskList_GetIndex()
    {
        // The centered card's object name must be "task" followed by an integer, e.g. "task3"
        // gives 3; any other name makes int.Parse throw. Only a real change then calls
        // setCurrentTask.
        taskIndex =
            int.Parse(
                scrollview.transform.GetComponentInChildren<UICenterOnChild>().CenterOBJ.name.Replace("task",
                    string.Empty));
        if (taskIndex != lastIndex)
        {
            setCurrentTask(taskIndex);
            lastIndex = taskIndex;
        }
    }

    public void slideTaskList()
    {
        if (GameData.readHasPassTurtorial(2) && GameData.readHasPassTurtorial(6))
        {
            // The touch must start inside a rectangle whose corners are screen fractions:
            // touchLeftBottomPos (0.1, 0.2) on a 1000x500 screen means x and y at least 100. The
            // horizontal drag must also exceed startSlideMinValue while no step is held.
            if (gesture.isMove && gesture.beganPos.x >= touchLeftBottomPos.x * Screen.width &&
                gesture.beganPos.x <= touchRightTopPos.x * Screen.width &&
                gesture.beganPos.y >= touchLeftBottomPos.y * Screen.height &&
                gesture.beganPos.y <= touchRightTopPos.y * Screen.height &&
                Mathf.Abs(gesture.deltaMove.x) > startSlideMinValue && !lockSlide)
            {
                lockSlide = true;
                // A rightward drag (positive x) goes to the previous card and a leftward one to
                // the next; at either end the method returns with lockSlide still set, so that
                // swipe is used up.
                if (gesture.deltaMove.x > startSlideMinValue)
                {
                    if (taskIndex > 0)
                    {
                        taskIndex--;
                    }
                    else
                    {
                        return;
                    }
                }
                else if (taskIndex < TASK_NUM - 1)
                {
                    taskIndex++;
                }
                else
                {
                    return;
                }
                // Target x for the list: index 2 with taskListInterval 5 gives -10.
                wantedPos = -taskIndex * taskListInterval;

                hasGetWantedPos = false;
            }
            else if (lockSlide && !gesture.isEnter)
            {
                lockSlide = false;
            }
        }
    }

    public void StartGameClick(GameObject btn)
    {
        if (MonoInstance<TurtorialManager>.instance != null)
        {
            MonoInstance<TurtorialManager>.instance.onButtonClick();
        }
        // The start button and gesture recognizer are locked before any state changes.
        disableUIControl();
        GameState.preState = GameState.State.SelectTask;
        GameState.state = GameState.State.Play;

        // Energy is spent only when it is not unlimited. At exactly 10 the pending time restarts
        // at 0; then 20*60 = 1200 is added for this use and EnergyTiming's passed time is
        // subtracted, before both values are saved and the timer restarts.
        if (!GameData.isUnlimitedEnergy)
        {
            if (GameData.currentEnergy == 10)
            {
                GameData.energyNeedTime = 0;
            }
            GameData.currentEnergy --;
            GameData.setEnergy(GameData.currentEnergy);
            GameData.energyNeedTime += 20*60;
            GameData.energyNeedTime -= (int)EnergyTiming.instance.GetPassedTime();
            GameData.setEnergyNeedTime(GameData.energyNeedTime);
            EnergyTiming.instance.StartCountTime();

            // Notification delay: energyNeedTime 1200 with 30.7 s since level load gives 1200000 -
            // 30000 = 1170000, because the cast truncates the seconds before scaling; negative
            // results clamp to 0.
            long gapTime = (GameData.energyNeedTime*1000L) - (long)Time.timeSinceLevelLoad*1000L;
            if (gapTime < 0)
            {
                gapTime = 0;
            }
            if (GameData.isNotification)
            {
                Platform.setNotification(0,false,gapTime,"Plane Simulator", Platform.notification[0]);
            }
        }
        GameData.fly_number ++;
        GameData.setFlyNumber(GameData.fly_number);

        // Plane IDs are 1-based, so plane 3's durability sits in slot 2; the stored value minus 1
        // goes into the array and is then saved. A single saveData below persists every counter
        // changed here.
        if (TaskData.isPassengerTask)
        {
            GameData.passengerPlaneDurability[GameData.readPassengerPlaneId()-1] = GameData.readPassengerPlaneDurability(GameData.readPassengerPlaneId())-1;
            GameData.setPassengerPlaneDurability(GameData.readPassengerPlaneId(), GameData.passengerPlaneDurability[GameData.readPassengerPlaneId()-1]);
        }
        else
        {
            GameData.todayBattleTaskNum ++;
            GameData.setTodayBattleTaskNum(GameData.todayBattleTaskNum);
            GameData.battlePlaneDurability[GameData.readBattlePlaneId()-1] =
                GameData.readBattlePlaneDurability(GameData.readBattlePlaneId()) - 1;
            GameData.setBattlePlaneDurability(GameData.readBattlePlaneId(), GameData.battlePlaneDurability[GameData.readBattlePlaneId()-1]);
        }
        GameData.saveData();

        CameraFlyEnterOnTaskPreview.instance.StartFlyEnter();
    }

    private void Update()
    {
        // Order matters: slideTaskList may step taskIndex, UpdateTaskListPos_new centers on it
        // while it still differs from lastIndex, and SliderTaskList_GetIndex then reads the
        // centered card back and commits the change.
        slideTaskList();
        UpdateTaskListPos_new();
        SliderTaskList_GetIndex();
        UpdateDots();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnLoadSceneOnPreview.unloadAssets();
            Loading.LoadLevel("1.PlaneShow");
        }
    }

    public void UpdateTaskListPos_new()
    {
        if (taskIndex != lastIndex)
        {
            uicenterchild.CenterOn(tasks[taskIndex].transform);
        }
    }

    public void UpdateDots()
    {
        // Dot i lights only when taskIndex equals i; every other dot is set gray.
        for (int i = 0; i < dots.Length; i++)
        {
            if (i == taskIndex)
            {
                dots[i].spriteName = "dot_light";
            }
            else
            {
                dots[i].spriteName = "dot_gray";
            }
        }
    }

    /// <summary>
    /// Moves taskList toward wantedPos at translateSpeed per second and snaps to it when the step
    /// would pass it; on arrival it selects the task and re-enables the start button. y and z are
    /// set to 0 on each step.
    /// </summary>
    public void updateTaskListPos()
    {
        if (!hasGetWantedPos)
        {
            float x = taskList.transform.position.x;
            if (taskList.transform.position.x > wantedPos)
            {
                x -= translateSpeed*Time.deltaTime;
                if (x < wantedPos)
                {
                    x = wantedPos;
                    hasGetWantedPos = true;
                    setCurrentTask(taskIndex);
                    enableStartGame();
                }
            }
            else
            {
                x += translateSpeed*Time.deltaTime;
                if (x > wantedPos)
                {
                    x = wantedPos;
                    hasGetWantedPos = true;
                    setCurrentTask(taskIndex);
                    enableStartGame();
                }
            }
            taskList.transform.position = new Vector3(x, 0, 0);
        }
    }
}
