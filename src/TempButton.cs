/*
 * Builds a scrollable grid of 183 numbered level buttons. A click parses that level's line of
 * TaskData.taskData into the current passenger or battle task and then loads the matching scene.
 * Start lays the buttons out under this object in rows of six. Each Update handles a vertical
 * swipe by stepping the target wantedPos, slides this object toward it, then polls the buttons.
 * Method IDs up to 6 go to getPassengerTask, others to getBattleTask. Both read comma-separated
 * columns: 3 cash, 4 XP, 5 speed, 6 airports or path, 7 path length, 8 hit rate, 9 goal count, 10
 * description.
 */
using System;
using System.Globalization;
using UnityEngine;

public class TempButton : MonoBehaviour
{
    public GestureRecognition gesture;
    public Camera mainCamera;
    public const int levelCount = 183;
    public Transform a1;
    public Transform a2;

    private Button[] bts = new Button[levelCount];
    private GameObject[] buttonsParent = new GameObject[levelCount];
    private bool hasGetWantedPos;
    /// <summary>
    /// Position of the first button; interval is the spacing between neighbouring buttons in both
    /// directions.
    /// </summary>
    private readonly float firstPosx = -0.45f;
    private readonly float firstPosy = 0.35f;
    private float interval = 0.15f;
    /// <summary>
    /// Set by a swipe and cleared only when the touch ends, so one touch moves the list at most one
    /// step.
    /// </summary>
    private bool lockSlide;
    private readonly GUIText[] levels = new GUIText[levelCount];
    /// <summary>
    /// One swipe moves wantedPos by this much within 0..4.5, which allows five steps.
    /// </summary>
    private readonly float listInterval = 0.9f;
    /// <summary>
    /// Vertical drag delta a move must exceed to count as a swipe.
    /// </summary>
    private readonly float startSlideMinValue = 5f;
    private readonly float translateSpeed = 5f;

    private float wantedPos;

    private void getBattleTask(int lineNum)
    {
        TaskData.battleTask[TaskData.currentBattleTask].levelID = lineNum;
        int id = TaskData.getMethodID(lineNum);
        TaskData.battleTask[TaskData.currentBattleTask].taskID = id;
        TaskData.battleTask[TaskData.currentBattleTask].title = TaskData.taskTitle[id - 1];
        string data = TaskData.taskData.Split('\n')[lineNum];
        // Invariant culture makes '.' the decimal separator whatever the device locale.
        TaskData.battleTask[TaskData.currentBattleTask].require_speed = float.Parse(data.Split(',')[5], CultureInfo.InvariantCulture);
        if (id == 7)
        {
            // Column 6 holds dash-separated airport numbers, so "3-5-2" becomes {3, 5, 2}.
            string airportColumn = data.Split(',')[6];
            var airportIds = airportColumn.Split('-');
            int length = airportIds.Length;
            TaskData.battleTask[TaskData.currentBattleTask].airports = new int[length];
            for (int i = 0; i < length; i++)
            {
                TaskData.battleTask[TaskData.currentBattleTask].airports[i] = int.Parse(airportIds[i]);
            }

            // A debugging flight flies BattleSceneLoader's debug route, so distance and limit are that route's.
            int[] route = PlaneShowGameManager.isDebuging ? BattleSceneLoader.debugAirports : TaskData.battleTask[TaskData.currentBattleTask].airports;
            float distance = 0f;
            // Battle distance starts from the fixed point (0, 0, 101) to the first airport, then
            // adds every leg between airports.
            distance += Vector3.Distance(new Vector3(0f, 0f, 101f), AirportAndPlaneData.airportPos[route[0] - 1]);
            for (int j = 0; j < route.Length - 1; j++)
            {
                Vector3 legStart = AirportAndPlaneData.airportPos[route[j] - 1];
                Vector3 legEnd = AirportAndPlaneData.airportPos[route[j + 1] - 1];
                distance += Vector3.Distance(legStart, legEnd);
            }
            TaskData.battleTask[TaskData.currentBattleTask].distance = (int)distance;
            // The time limit is the route at the required speed, never under 25 s.
            TaskData.battleTask[TaskData.currentBattleTask].maxTime = distance / TaskData.battleTask[TaskData.currentBattleTask].require_speed;
            if (TaskData.battleTask[TaskData.currentBattleTask].maxTime < 25f)
            {
                TaskData.battleTask[TaskData.currentBattleTask].maxTime = 25f;
            }
        }
        else if (id == 8)
        {
            string pathId = data.Split(',')[6];
            TaskData.battleTask[TaskData.currentBattleTask].pathID = int.Parse(pathId);

            TextAsset textAsset = Resources.Load("gameData/Path" + pathId) as TextAsset;
            string textData = textAsset.text;
            // The text is copied into a string before the asset is unloaded.
            Resources.UnloadAsset(textAsset);

            string pathLine = textData.Split('\n')[0];

            int pointCount = int.Parse(pathLine);
            pathLine = textData.Split('\n')[pointCount + 1];
            TaskData.battleTask[TaskData.currentBattleTask].ringCount = int.Parse(pathLine);

            // Column 7 is the path length; e.g. 2600 at speed 100 gives 26 × 1.3 = 33.8 s, and
            // masterTime is 90% of that, 30.42 s.
            TaskData.battleTask[TaskData.currentBattleTask].maxTime = float.Parse(data.Split(',')[7], CultureInfo.InvariantCulture) / TaskData.battleTask[TaskData.currentBattleTask].require_speed * 1.3f;
            TaskData.battleTask[TaskData.currentBattleTask].masterTime = TaskData.battleTask[TaskData.currentBattleTask].maxTime * 0.9f;

            TaskData.battleTask[TaskData.currentBattleTask].hit_rate = int.Parse(data.Split(',')[8]);
        }
        string descriptionColumn = data.Split(',')[10];
        string description = string.Empty;
        if (id == 7)
        {
            string[] pieces = descriptionColumn.Split('(');
            // Needs at least one '(' in the text, otherwise pieces[1] throws. The first
            // airport's name is inserted at that point.
            description = description + pieces[0] + AirportAndPlaneData.airportName[TaskData.battleTask[TaskData.currentBattleTask].airports[0] - 1] + pieces[1];
        }
        else
        {
            description = descriptionColumn;
        }
        // '+' marks line breaks and every piece gets a trailing newline, so "A+B" becomes
        // "A\nB\n".
        string[] descriptionLines = description.Split('+');
        description = string.Empty;
        for (int k = 0; k < descriptionLines.Length; k++)
        {
            description = description + descriptionLines[k] + "\n";
        }
        TaskData.battleTask[TaskData.currentBattleTask].description = description;
        TaskData.battleTask[TaskData.currentBattleTask].reward_cash = int.Parse(data.Split(',')[3]);
        // Random.Range on floats includes both ends, so cash varies by up to 20% either way and is
        // truncated; e.g. 500 × 1.13 gives 565, and the master reward is 20% of that, 113.
        float cashFactor = UnityEngine.Random.Range(0.8f, 1.2f);
        TaskData.battleTask[TaskData.currentBattleTask].reward_cash = (int)((float)TaskData.battleTask[TaskData.currentBattleTask].reward_cash * cashFactor);

        TaskData.battleTask[TaskData.currentBattleTask].reward_xp = int.Parse(data.Split(',')[4]);

        TaskData.battleTask[TaskData.currentBattleTask].masterReward_cash = (int)(0.2f * TaskData.battleTask[TaskData.currentBattleTask].reward_cash);
        if((id == 7) || (id == 8))
        {
            TaskData.battleTask[TaskData.currentBattleTask].goalNum = 0;
        }
        else
        {
            string goalColumn = data.Split(',')[9];
            // An empty goal column leaves goalNum at whatever the task already held.
            if ((goalColumn != null) && (goalColumn.CompareTo(string.Empty) != 0))
            {
                TaskData.battleTask[TaskData.currentBattleTask].goalNum = int.Parse(goalColumn);
            }
        }
        // The goal points in a row ahead of the carrier's start (method 10's side by side), as
        // TaskData deals them; GoalController reads them for methods 9 and 10.
        Vector3 start = TaskData.battlePlaneInitPos;
        Vector3[] points = RandomPointSpawner.pointSpawnInBattle(start, TaskData.battleTask[TaskData.currentBattleTask].goalNum, (id == 10) ? 0f : 1000f, 5000f, 1000f);
        TaskData.battleTask[TaskData.currentBattleTask].goalsPoint = points;
        if ((id == 9) || (id == 10))
        {
            // The time limit is start, goal 1, goal 2... at the required speed plus a fifth, never under 25 s.
            float length = 0f;
            // Sums start to goal 1, then goal to goal; e.g. 3000 units at speed 100 gives 30 × 1.2
            // = 36 s.
            for (int n = 0; n < points.Length; n++)
            {
                length += Vector3.Distance((n == 0) ? start : points[n - 1], points[n]);
            }
            TaskData.battleTask[TaskData.currentBattleTask].maxTime = length / TaskData.battleTask[TaskData.currentBattleTask].require_speed * 1.2f;
            if (TaskData.battleTask[TaskData.currentBattleTask].maxTime < 25f)
            {
                TaskData.battleTask[TaskData.currentBattleTask].maxTime = 25f;
            }
        }
    }

    private void getPassengerTask(int lineNum)
    {
        TaskData.passengerTask[TaskData.currentPassengerTask].levelID = lineNum;
        int id = TaskData.getMethodID(lineNum);
        TaskData.passengerTask[TaskData.currentPassengerTask].taskID = id;
        TaskData.passengerTask[TaskData.currentPassengerTask].title = TaskData.taskTitle[id - 1];
        string data = TaskData.taskData.Split('\n')[lineNum];
        string airportColumn = data.Split(',')[6];
        var airportIds = airportColumn.Split('-');
        int length = airportIds.Length;
        TaskData.passengerTask[TaskData.currentPassengerTask].airports = new int[length];
        for (int i = 0; i < length; i++)
        {
            TaskData.passengerTask[TaskData.currentPassengerTask].airports[i] = int.Parse(airportIds[i]);
        }
        float distance = 0f;
        // Passenger distance covers only the legs between airports, with no leg from a start
        // point.
        for (int j = 0; j < (length - 1); j++)
        {
            Vector3 legStart = AirportAndPlaneData.airportPos[TaskData.passengerTask[TaskData.currentPassengerTask].airports[j] - 1];
            Vector3 legEnd = AirportAndPlaneData.airportPos[TaskData.passengerTask[TaskData.currentPassengerTask].airports[j + 1] - 1];
            distance += Vector3.Distance(legStart, legEnd);
        }
        TaskData.passengerTask[TaskData.currentPassengerTask].distance = (int)distance;

        string descriptionColumn = data.Split(',')[10];
        string[] pieces = descriptionColumn.Split('(');
        string description = string.Empty;
        // For ID 1, each '(' becomes the next airport's name, starting from the second airport.
        // "Fly to ( then (" with airports {2, 5, 7} gives "Fly to " + name of 5 + " then " + name
        // of 7.
        if (id == 1)
        {
            int nextAirport = 1;
            for (int k = 0; k < pieces.Length; k++)
            {
                description = description + pieces[k];
                if (nextAirport < TaskData.passengerTask[TaskData.currentPassengerTask].airports.Length)
                {
                    description += AirportAndPlaneData.airportName[TaskData.passengerTask[TaskData.currentPassengerTask].airports[nextAirport] - 1];
                    nextAirport++;
                }
            }
        }
        else if (pieces.Length >= 2)
        {
            description = pieces[0] + AirportAndPlaneData.airportName[TaskData.passengerTask[TaskData.currentPassengerTask].airports[0] - 1] + pieces[1];
        }
        else
        {
            description = pieces[0];
        }

        pieces = description.Split('+');
        description = string.Empty;
        for (int m = 0; m < pieces.Length; m++)
        {
            description = description + pieces[m] + "\n";
        }
        TaskData.passengerTask[TaskData.currentPassengerTask].description = description;
        TaskData.passengerTask[TaskData.currentPassengerTask].reward_cash = int.Parse(data.Split(',')[3]);
        float cashFactor = UnityEngine.Random.Range(0.8f, 1.2f);
        TaskData.passengerTask[TaskData.currentPassengerTask].reward_cash = (int)((float)TaskData.passengerTask[TaskData.currentPassengerTask].reward_cash * cashFactor);

        TaskData.passengerTask[TaskData.currentPassengerTask].reward_xp = int.Parse(data.Split(',')[4]);

        // # of consumed liters depends on flying range
        float consumedliters = TaskData.oil_speed * distance / 1000f;
        // Adding 5 and truncating after dividing by 10 rounds to the nearest ten litres; 84
        // becomes 80 and 86 becomes 90.
        TaskData.passengerTask[TaskData.currentPassengerTask].require_oil = (int)((consumedliters + 5f) / 10f) * 10;
        // Tasks with IDs 1 and 6 have no goals; others read column 9.
        if((id == 1) || (id == 6))
        {
            TaskData.passengerTask[TaskData.currentPassengerTask].goalNum = 0;
        }
        else
        {
            string goalColumn = data.Split(',')[9];
            if ((goalColumn != null) && (goalColumn.CompareTo(string.Empty) != 0))
            {
                TaskData.passengerTask[TaskData.currentPassengerTask].goalNum = int.Parse(goalColumn);
            }
        }
    }

    private void getTask(int i)
    {
        int lineNum = i + 1;
        int id = TaskData.getMethodID(lineNum);
        // The method is first set from the line's ID and then from the stored taskID, which the
        // parsers fill from the same ID.
        PlayingMethod.method = (PlayingMethod.Method)id;
        if (id <= 6)
        {
            TaskData.isPassengerTask = true;
            this.getPassengerTask(lineNum);
            PlayingMethod.method = (PlayingMethod.Method)TaskData.passengerTask[TaskData.currentPassengerTask].taskID;
        }
        else
        {
            TaskData.isPassengerTask = false;
            this.getBattleTask(lineNum);
            PlayingMethod.method = (PlayingMethod.Method)TaskData.battleTask[TaskData.currentBattleTask].taskID;
        }
    }

    public void slideTaskList()
    {
        // Only a drag whose vertical delta exceeds startSlideMinValue counts, and only while no
        // earlier swipe from this touch is pending.
        if (this.gesture.isMove && (Mathf.Abs(this.gesture.deltaMove.y) > this.startSlideMinValue) && !this.lockSlide)
        {
            this.lockSlide = true;
            // An upward drag raises wantedPos by one step up to 4.5 and a downward drag lowers it
            // down to 0; e.g. from 4.5 a further upward swipe stays at 4.5.
            if (this.gesture.deltaMove.y > this.startSlideMinValue)
            {
                this.wantedPos += this.listInterval;
                if (this.wantedPos > 4.5f)
                {
                    this.wantedPos = 4.5f;
                }
            }
            else
            {
                this.wantedPos -= this.listInterval;
                if (this.wantedPos < 0f)
                {
                    this.wantedPos = 0f;
                }
            }
            this.hasGetWantedPos = false;
        }
        else if (this.lockSlide && !this.gesture.isEnter)
        {
            this.lockSlide = false;
        }
    }

    private void Start()
    {
        // TaskData must be initialised before any task line is parsed on click.
        TaskData.Init();
        for (int i = 0; i < levelCount; i++)
        {
            this.buttonsParent[i] = Instantiate(Resources.Load("button")) as GameObject;
            // Parenting every button to this object lets updateTaskListPos scroll them all by
            // moving one transform.
            this.buttonsParent[i].transform.parent = base.transform;
            this.bts[i] = this.buttonsParent[i].GetComponentInChildren<Button>();
            this.bts[i].BtCamera = this.mainCamera;
            this.levels[i] = this.buttonsParent[i].GetComponentInChildren<GUIText>();
            this.levels[i].text = (i + 1).ToString();

            // Button i sits at row (i + 1) / 6 and column (i + 1) % 6, with column 0 moved to
            // column 6 of the row before. For example, i 5 lands at column 6, row 0 (x 0.3, y
            // 0.35), and i 6 at column 1, row 1 (x -0.45, y 0.2).
            int row = (i + 1) / 6;
            int column = (i + 1) % 6;
            if (column == 0)
            {
                column = 6;
                row--;
            }
            float y = this.firstPosy - (this.interval * row);
            float x = this.firstPosx + ((column - 1) * this.interval);
            this.buttonsParent[i].transform.position = new Vector3(x, y, 0f);
        }
    }

    private void Update()
    {
        this.slideTaskList();
        this.updateTaskListPos();
        for (int i = 0; i < levelCount; i++)
        {
            // Only the first clicked button in index order is handled; the return skips the rest
            // until the next frame.
            if (this.bts[i].isClick)
            {
                this.bts[i].isClick = false;
                this.getTask(i);
                if (TaskData.isPassengerTask)
                {
                    Loading.LoadLevel("4.level1");
                }
                else
                {
                    Loading.LoadLevel("3.level2");
                }
                return;
            }
        }
    }

    public void updateTaskListPos()
    {
        // y moves toward wantedPos by translateSpeed × frame time each frame and snaps when it
        // would pass it. For example, going from 0 to 0.9 at speed 5 and 60 fps takes about 11
        // frames. x and z are always forced to 0.
        if (!this.hasGetWantedPos)
        {
            float y = base.transform.position.y;
            if (base.transform.position.y > this.wantedPos)
            {
                y -= this.translateSpeed * Time.deltaTime;
                if (y < this.wantedPos)
                {
                    y = this.wantedPos;
                    this.hasGetWantedPos = true;
                }
            }
            else
            {
                y += this.translateSpeed * Time.deltaTime;
                if (y > this.wantedPos)
                {
                    y = this.wantedPos;
                    this.hasGetWantedPos = true;
                }
            }
            base.transform.position = new Vector3(0f, y, 0f);
        }
    }
}
