/*
 * Previews a task's route on a globe by flying a plane from one airport marker to the next. The
 * plane is carried along the sphere by rotating a pivot at the earth's centre. Start sets up
 * audio, the route markers and the task UI, and for the two flying-land play methods calls
 * initCurrentTask, which picks the plane, the airport list and the first leg. Each Update
 * refreshes the leg's start and end rotations, advances the pivot with PlaneMove and rescales the
 * plane with PlaneScale. PlaneMove walks the airport list leg by leg, restarts after the last leg
 * and has RouteController place route markers along the way. Losing and regaining focus also saves
 * the leave time and credits energy recovery.
 */
using System;
using UnityEngine;

public class TaskPreview : MonoBehaviour
{
    /// <summary>
    /// One-based airport numbers for the current task; each becomes an index into airportIcon by
    /// subtracting 1.
    /// </summary>
    private int[] airportId;
    private GameObject audioCtrl;
    private float cameraPosz;
    /// <summary>
    /// Globe markers indexed by airport number minus one.
    /// </summary>
    public UnityEngine.Transform[] airportIcon = new UnityEngine.Transform[13];
    /// <summary>
    /// EarthRotate keeps the earth's yaw within this many degrees either side of 0.
    /// </summary>
    public float borderAngle;
    public UnityEngine.Transform aircraft;
    public GameObject halo;
    public UnityEngine.Transform earth;
    public UnityEngine.GameObject mainCamera;
    public float cameraFarPos;
    public float cameraNearPos;
    public GestureRecognition gesture;
    public static TaskPreview instance;
    private UnityEngine.Transform endPoint;
    private bool hasGenerateTrack;
    /// <summary>
    /// False until PlaneMove has set up the current leg's rotations and duration; cleared at each
    /// leg end and by initCurrentTask.
    /// </summary>
    private bool hasInitCurrentMove;
    /// <summary>
    /// Seconds since the last route marker was handed out, compared with setRouteTimeInterval.
    /// </summary>
    private float hasPassenTime;
    private bool isCountNomalVector;
    /// <summary>
    /// Duration in seconds of the current leg, filled by GetLerpTime.
    /// </summary>
    private float lerpTime;
    public float maxScale;
    public float maxSpeed;
    public float minScale;
    private UnityEngine.Vector3 normalVctor;
    private UnityEngine.Vector3 originAngle;
    private UnityEngine.Vector3 originPos;
    private UnityEngine.Quaternion originRotation;
    public UnityEngine.Transform plane;
    private float planeAngley;
    public float planeScale;
    public float planeSpeed;
    public float rotateSpeed;
    public float routeInterval;
    public GameObject routePrefab;
    public float scaleSpeed;
    public float setRouteTimeInterval;
    public float startMoveMinDistance;
    private UnityEngine.Transform startPoint;
    /// <summary>
    /// Seconds spent on the current leg; reset to 0 when the leg ends.
    /// </summary>
    private float legTime;
    /// <summary>
    /// Index into airportId of the current leg's start airport.
    /// </summary>
    private int targetNum;
    private UnityEngine.Quaternion targetRotation;
    /// <summary>
    /// PlaneMove moves the plane only by rotating this pivot, which InitPlane places at the earth's
    /// centre.
    /// </summary>
    public UnityEngine.Transform planeHolder;
    /// <summary>
    /// Corners of the accepted touch area, given as fractions of screen width and height and read
    /// by IsInSlidePos.
    /// </summary>
    public Vector2 touchPosLeftBottom;
    public Vector2 touchPosRightTop;

    /// <summary>
    /// Slope and intercept of linear maps from camera z to halo height (posy) and halo scale
    /// (scale); e.g. camera z -100 gives halo y 8.63 - 11.4347 = -2.8047 and scale -0.16 + 1.1337 =
    /// 0.9737.
    /// </summary>
    private float posyB = -11.4347f;
    private float posyK = -0.0863f;
    private float scaleB = 1.1337f;
    private float scaleK = 0.0016f;

    private void Awake()
    {
        // Publishes this component as the static instance; OnDestroy clears it again.
        instance = this;
    }

    private void EarthRotate()
    {
        // Each axis step is drag delta times frame time times 10, then clamped to plus or minus
        // maxSpeed degrees.
        float earthRotateX = gesture.deltaMove.x * UnityEngine.Time.deltaTime * 10f;
        float earthRotateY = gesture.deltaMove.y * UnityEngine.Time.deltaTime * 10f;
        if(Mathf.Abs(earthRotateY) > maxSpeed)
        {
            if(earthRotateY < 0f)
            {
                earthRotateY = -maxSpeed;
            }
            else
            {
                earthRotateY = maxSpeed;
            }
        }
        if(Mathf.Abs(earthRotateX) > maxSpeed)
        {
            if(earthRotateX < 0f)
            {
                earthRotateX = -maxSpeed;
            }
            else
            {
                earthRotateX = maxSpeed;
            }
        }
        float yaw = this.earth.eulerAngles.y - earthRotateX;
        float pitch = this.earth.eulerAngles.x + earthRotateY;
        // A yaw strictly between the two borders snaps to the nearer one; e.g. with borderAngle
        // 30, yaw 100 is 70 from 30 and 230 from 330, so it becomes 30.
        if((yaw > borderAngle) && (yaw < (360f - borderAngle)))
        {
            if(Mathf.Abs(yaw - borderAngle) < Mathf.Abs(yaw - (360f - borderAngle)))
            {
                yaw = borderAngle;
            }
            else
            {
                yaw = 360f - borderAngle;
            }
        }
        this.earth.eulerAngles = new Vector3(this.earth.transform.eulerAngles.x, yaw, 0f);
        // Pitch is applied only when it lands in 330..360 or at or below 0; any other value leaves
        // the previous pitch in place.
        if (((pitch >= 330f) && (pitch <= 360f)) || (pitch <= 0f))
        {
            this.earth.eulerAngles = new Vector3(pitch, this.earth.transform.eulerAngles.y, 0f);
        }
    }

    /// <summary>
    /// Leg duration is the angle at the earth's centre between the two markers, in radians, divided
    /// by rotateSpeed; e.g. 90 degrees is about 1.571 rad, which at rotateSpeed 0.5 gives about
    /// 3.14 s. The result is also stored in lerpTime.
    /// </summary>
    private float GetLerpTime(Transform start, Transform end)
    {
        Vector3 startDirection = start.transform.position - this.earth.position;
        Vector3 endDirection = end.transform.position - this.earth.position;
        float angle = Vector3.Angle(startDirection, endDirection);
        this.lerpTime = (angle * 3.141593f) / 180f / rotateSpeed;
        if (this.lerpTime < 0f)
        {
            this.lerpTime = 0f;
        }
        return this.lerpTime;
    }

    private void HaloScale()
    {
        // cameraPosz eases toward itself plus a tenth of the pinch distance change, by a fraction
        // scaleSpeed times frame time. It keeps changing even outside the range below, but the
        // camera and halo move only while it is inside.
        this.cameraPosz = Mathf.Lerp(this.cameraPosz, this.cameraPosz + (0.1f * gesture.deltaDistance), this.scaleSpeed * UnityEngine.Time.deltaTime);
        if ((this.cameraPosz >= this.cameraFarPos) && (this.cameraPosz <= this.cameraNearPos))
        {
            this.mainCamera.transform.position = new Vector3(this.mainCamera.transform.position.x, this.mainCamera.transform.position.y, this.cameraPosz);
            this.halo.transform.position = new Vector3(this.halo.transform.position.x, (this.posyK * this.cameraPosz) + this.posyB, this.halo.transform.position.z);
            float haloScale = (this.scaleK * this.cameraPosz) + this.scaleB;
            this.halo.transform.localScale = new Vector3(haloScale, haloScale, 1f);
        }
    }

    /// <summary>
    /// Start and end points are set only for passenger task ID 1 and battle task ID 7; other IDs
    /// leave plane, airport list and points as they were. For passenger tasks, airports {3,5,2}
    /// start the first leg at airportIcon[2] and end it at airportIcon[4].
    /// </summary>
    public void initCurrentTask(bool passenger)
    {
        this.hasInitCurrentMove = false;
        this.hasPassenTime = 0f;
        if (passenger)
        {
            this.plane = EarthAndPlaneControl.instance.passengerPlane;
            this.airportId = TaskData.passengerTask[TaskData.currentPassengerTask].airports;
            if (TaskData.passengerTask[TaskData.currentPassengerTask].taskID == 1)
            {
                this.startPoint = this.airportIcon[this.airportId[0] - 1];
                this.endPoint = this.airportIcon[this.airportId[1] - 1];
            }
        }
        else if (TaskData.battleTask[TaskData.currentBattleTask].taskID == 7)
        {
            this.plane = EarthAndPlaneControl.instance.battlePlane;
            this.airportId = TaskData.battleTask[TaskData.currentBattleTask].airports;
            // A battle route's first leg starts at the aircraft rather than at an airport.
            this.startPoint = this.aircraft;
            this.endPoint = this.airportIcon[TaskData.battleTask[TaskData.currentBattleTask].airports[0] - 1];
        }
        // Rotations are computed before InitPlane; UpdateOriginAndTargetRotation skips the work
        // when either point is null.
        this.UpdateOriginAndTargetRotation(this.startPoint, this.endPoint);
        this.InitPlane();
    }
    
    private void InitPlane()
    {
        // The pivot is reset to the earth's centre with no rotation before the plane is put on the
        // start marker; PlaneMove sets the real rotation on its next call.
        this.planeHolder.transform.position = this.earth.transform.position;
        this.planeHolder.transform.eulerAngles = Vector3.zero;
        this.plane.transform.position = this.startPoint.transform.position;
    }
    
    private bool IsInSlidePos() {
        // The test uses where the touch began; e.g. corners (0.1,0.2) and (0.9,0.8) on a 1000x500
        // screen accept x 100..900 and y 100..400 pixels.
        return this.gesture.beganPos.x >= (this.touchPosLeftBottom.x * Screen.width) && this.gesture.beganPos.x <= (this.touchPosRightTop.x * Screen.width) && this.gesture.beganPos.y >= (this.touchPosLeftBottom.y * Screen.height) && this.gesture.beganPos.y <= (this.touchPosRightTop.y * Screen.height);
    }
    
    private void loadAudioController() {
        this.audioCtrl = Instantiate(Resources.Load("gameResource/AudioInPlaneShow")) as GameObject;
    }
    
    /// <summary>
    /// On losing focus, stores the current time in whole seconds as the leave time and saves. On
    /// regaining focus it acts only when the clock reads earlier than that leave time and energy is
    /// below 10. Remaining wait is energyNeedTime minus (leave time - count start). For example, a
    /// 600 s wait started at 1000 and left at 1200 leaves 400 s, and the count restarts at 1200.
    /// With no wait left, energy is set to 10.
    /// </summary>
    private void OnApplicationFocus(bool focus) {
        if (!focus) {
            GameData.leaveTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
            GameData.setLeaveTime(GameData.leaveTime);
            GameData.saveData();
            return;
        }
        long now = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        if ((now < GameData.readLeaveTime()) && (GameData.readEnergy() < 10)) {
            float needTimeLeft = GameData.readEnergyNeedTime() - (GameData.readLeaveTime() - GameData.readStartCountTime());
            if (needTimeLeft <= 0f) {
                GameData.currentEnergy = 10;
                GameData.setEnergy(GameData.currentEnergy);
            } else {
                GameData.energyNeedTime = (int)needTimeLeft;
                GameData.setEnergyNeedTime(GameData.energyNeedTime);
                GameData.startCountTime = GameData.readLeaveTime();
                GameData.setStartCountTime(GameData.startCountTime);
            }
            GameData.saveData();
        }
    }
    
    private void OnDestroy() {
        instance = null;
    }
    
    private void PlaneMove(Transform start, Transform end)
    {
        // Once per leg: face the pivot from the earth's centre toward the start marker, snap the
        // plane there and compute the end rotation and the leg duration.
        if (!this.hasInitCurrentMove)
        {
            this.hasInitCurrentMove = true;
            Vector3 startDirection = start.transform.position - this.earth.position;
            Vector3 endDirection = end.transform.position - this.earth.position;
            this.originRotation = Quaternion.LookRotation(startDirection);
            this.planeHolder.rotation = this.originRotation;
            this.plane.transform.position = start.transform.position;
            this.targetRotation = Quaternion.LookRotation(endDirection);
            this.lerpTime = this.GetLerpTime(start, end);
        }
        this.UpdatePlaneAngle(start, end);
        this.legTime += Time.deltaTime;
        // Quaternion.Lerp clamps t to 0..1. The +0.1 keeps the divisor above 0 for a zero-length
        // leg, so a 3 s leg ends with the pivot about 3/3.1, or 97%, of the way before the next
        // leg takes over.
        this.planeHolder.rotation = Quaternion.Lerp(this.originRotation, this.targetRotation, this.legTime / (this.lerpTime + 0.1f));
        this.hasPassenTime += Time.deltaTime;
        // Every setRouteTimeInterval seconds the plane is passed to RouteController for the next
        // marker slot, until routeNum slots are used; hideAll at the route's end lets the slots
        // refill.
        if (this.hasPassenTime >= this.setRouteTimeInterval)
        {
            this.hasPassenTime = 0f;
            if ((RouteController.instance.hasShowCursor < RouteController.routeNum) && (this.plane != null))
            {
                RouteController.instance.setRoute(RouteController.instance.hasShowCursor, this.plane);
                RouteController.instance.hasShowCursor++;
            }
        }
        if (this.legTime >= this.lerpTime)
        {
            this.hasInitCurrentMove = false;
            this.targetNum++;
            this.legTime = 0f;
            // With airports of length 3, legs run 0→1 and 1→2; then targetNum 2 is not below 2, so
            // the route restarts at its first leg.
            if (this.targetNum < (this.airportId.Length - 1))
            {
                this.startPoint = this.airportIcon[this.airportId[this.targetNum] - 1];
                this.endPoint = this.airportIcon[this.airportId[this.targetNum + 1] - 1];
            }
            else
            {
                RouteController.instance.hideAll();
                this.targetNum = 0;
                if (TaskData.isPassengerTask)
                {
                    this.startPoint = this.airportIcon[this.airportId[0] - 1];
                    this.endPoint = this.airportIcon[this.airportId[1] - 1];
                }
                else
                {
                    this.startPoint = this.aircraft;
                    this.endPoint = this.airportIcon[this.airportId[0] - 1];
                }
            }
        }
    }
    
    private void PlaneScale()
    {
        // The gap between the plane's distances to the two ends is 0 at the leg's midpoint and
        // equals the leg length at either end. The plane is therefore largest mid-leg; e.g. min 1,
        // max 2, leg 10, plane 3 from start and 7 from end gives gap 4, t 0.4, scale 1.6.
        float distanceGap = Mathf.Abs( (Vector3.Distance(this.plane.transform.position, this.startPoint.transform.position) - Vector3.Distance(this.plane.transform.position, this.endPoint.transform.position)));
        float legLength = Vector3.Distance(this.startPoint.transform.position, this.endPoint.transform.position);
        float minScale = this.minScale;
        float maxScale = this.maxScale;
        // Battle planes use six times the configured scale range.
        if (!TaskData.isPassengerTask)
        {
            minScale = this.minScale * 6f;
            maxScale = this.maxScale * 6f;
        }
        else
        {
            minScale = this.minScale;
            maxScale = this.maxScale;
        }
        this.planeScale = Mathf.Lerp(maxScale, minScale, distanceGap / legLength);
        this.plane.transform.localScale = new Vector3(this.planeScale, this.planeScale, this.planeScale);
    }

    private void playMenu()
    {
        if (MonoInstance<AudioController>.instance != null)
        {
            MonoInstance<AudioController>.instance.play(AudioType.Menu);
        }
    }

    void Start()
    {
        this.loadAudioController();
        // Debug runs fill the task, plane, level and game data themselves before any of it is read
        // below.
        if (PlaneShowGameManager.isDebuging)
        {
            TaskData.isPassengerTask = true;
            PlaneData.BattlePlaneDataInit();
            PlaneData.PassengerPlaneDataInit();
            DailyTask.Init();
            PlayerLevel.Init();
            GameData.Init();
        }
        RouteController.instance.init();
        UITask.instance.init();
        if (MonoInstance<TurtorialManager>.instance != null)
        {
            MonoInstance<TurtorialManager>.instance.onTaskPreviewStart();
        }
        // Invoke finds playMenu by name, so renaming that method silently stops the menu music.
        this.Invoke("playMenu", 0.5f);
        Platform.showFeatureView(FeatureViewPosType.MIDDLE_SHORT);
        if ((PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand) || (PlayingMethod.method == PlayingMethod.Method.PassengerFlyingLand))
        {
            this.initCurrentTask(TaskData.isPassengerTask);
        }
    }

    private void Update()
    {
        if ((PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand) || (PlayingMethod.method == PlayingMethod.Method.PassengerFlyingLand))
        {
            // While EarthAndPlaneControl has not reached its wanted rotation, the leg rotations
            // are rebuilt from the markers' current positions each frame.
            if (!EarthAndPlaneControl.instance.earthGetWantedRotation)
            {
                this.UpdateOriginAndTargetRotation(this.startPoint, this.endPoint);
            }
            this.PlaneMove(this.startPoint, this.endPoint);
            this.PlaneScale();
        }
    }

    private void UpdateOriginAndTargetRotation(Transform start, Transform end)
    {
        if((start != null) && (end != null))
        {
            Vector3 startDirection = start.transform.position - this.earth.position;
            Vector3 endDirection = end.transform.position - this.earth.position;
            this.originRotation = Quaternion.LookRotation(startDirection);
            this.targetRotation = Quaternion.LookRotation(endDirection);
        }
    }

    private void UpdatePlaneAngle(Transform start, Transform end)
    {
        // Using the outward direction from the earth's centre as up keeps the plane upright on the
        // globe while it faces the end marker.
        Vector3 up = this.plane.transform.position - this.earth.position;
        this.plane.transform.LookAt(end, up);
    }
}
