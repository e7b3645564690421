using UnityEngine;

/// <summary>
/// The battle plane, sibling of PassengerPlane. It starts at rest on the carrier deck and runs
/// along it by itself (isAutoMove), speeding up to its cruise speed, half its top speed. At the
/// TurnMark it raises its nose (isAutoTurn); from the FlyMark to the end of the deck the player
/// has to tap (isWillFly; UIPlayBattle then sets isFlySuccess). Off the deck (isExitRunway) it
/// climbs out for flyUpTime seconds and the player takes over (isControlled); untapped, it drops
/// nose down into the sea. In flight the boost (AddSpeed) takes it up to its top speed and
/// ReduceSpeed back to cruise. In the ring race the stick only banks: the nose follows the next
/// ring's centre. The timed methods fail once the level clock passes the task's maxTime.
/// </summary>
public class BattlePlane : AirPlane {

    public static BattlePlane instance;

    public bool isFlySuccess = false;
    public bool isWillFly = false;
    public bool isAutoTurn = false;
    public bool isExitRunway = false;
    public bool isAutoMove = false;
    public bool isPassingRing = false;
    public bool isEndPass = false;
    public bool hasEnd = false;
    public bool isMasterLevel = false;
    public bool isControlled = false;
    /// <summary>The speed the gauges show.</summary>
    public float showSpeed = 0f;

    /// <summary>Nose-up pitch taken from the TurnMark on and held while climbing out.</summary>
    private float flyUpAngle = 15;

    private float flyUpTime = 2;

    private float hasFlyUpTime;

    private float fallSpeed;

    private float gravityAcc = 9.8f;

    private void Awake()
    {
        instance = this;
        myTransform = this.transform;
        this.planeWheel = myTransform.FindChild("WheelCollider");
        this.battleCamera = GameManager.instance.battleCamera;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Runs after base.Init. The top speed is the table's for the plane's level.
    /// </summary>
    private void BattleInit()
    {
        this.maxFlySpeed = PlaneData.GetBattleMaxSpeed(GameData.currentBattlePlane, GameData.readBattlePlaneLevelId(GameData.currentBattlePlane));
        this.minFlyspeed = this.maxFlySpeed * 0.5f; //cruise speed
        this.minUpSpeed = 80; //below this speed the plane cannot leave a runway
        this.stopSpeed = 1;
        this.addspeed = 25; //acceleration on the deck and with the boost
        this.maxAnglez = 30;
        this.maxupAngle = 20;
        this.rotate_speed = 2;
        this.rotate_back_speed = 2;
        this.turn_speed = 30;
        this.up_speed = 1;
        this.fly_speed = 0;
        this.drag = 10;
        this.seaHeight = 0;
        this.maxHeight = 3000;
        this.shadowVisionDis = 1000;
        this.direct_control = Vector2.zero;
        this.isOnRunway = true; //on the deck
        this.isAdd_speed = false;
        this.isLeft = false;
        this.isRight = false;
        this.isTurn = false;
        this.isTurnDown = false;
        this.isLanding = false;
        this.isWill_landing = false;
        this.isSuccess = false;
        this.isFly = false;
        this.flyDistance = 0;

        this.isFlySuccess = false;
        this.isWillFly = false;
        this.isAutoTurn = false;
        this.isExitRunway = false;
        this.isAutoMove = true;
        this.isPassingRing = false;
        this.isEndPass = false;
        this.hasEnd = false;
        this.isMasterLevel = false;
        this.isControlled = false;
        this.showSpeed = 0;
        this.hasFlyUpTime = 0;
        this.fallSpeed = 0;
    }

    /// <summary>
    /// The boost, called every frame it is held: up to the top speed by addspeed a second.
    /// </summary>
    public void AddSpeed()
    {
        isAdd_speed = true;
        fly_speed = Mathf.MoveTowards(fly_speed, maxFlySpeed, addspeed * GameManager.deltaTime);
    }

    /// <summary>
    /// Called every frame the boost is not held: back to the cruise speed in the air. On a
    /// runway the wheels' drag (NormalControl) slows the plane instead.
    /// </summary>
    public void ReduceSpeed()
    {
        isAdd_speed = false;
        if (!isOnRunway)
        {
            fly_speed = Mathf.MoveTowards(fly_speed, minFlyspeed, addspeed * GameManager.deltaTime);
        }
    }

    /// <summary>
    /// The view goes back to the chase camera, which shakes, and the fail reason is a crash; the
    /// rest is the base's. Nothing happens once the game is over.
    /// </summary>
    public override void OnPlaneDestroy()
    {
        if (!GameManager.gameOver)
        {
            battleCamera.switchVision = 1;
            GameManager.instance.uiCtrl.uiplayBattle.SetVision(battleCamera.switchVision);
            battleCamera.StartShakeWhenPlaneDestroy();
            GameManager.instance.failReason = GameManager.FailReason.PlaneDestroy;
        }
        base.OnPlaneDestroy();
    }

    /// <summary>
    /// Back to the start pose on the deck before both inits, as in Start; OnPlaneDestroy hid the
    /// plane and its shadow.
    /// </summary>
    public void Reset()
    {
        this.gameObject.SetActiveRecursively(true);
        this.transform.eulerAngles = originAngle;
        this.transform.position = originPos;
        base.Init();
        BattleInit();
    }

    /// <summary>The battle plane has no throttle: the deck run and the boost set its speed.</summary>
    protected override void SpeedControl()
    {
    }

    private void Start()
    {
        base.Init();
        BattleInit();
        // Captured after init. Reset returns the plane to this pose.
        originPos = this.transform.position;
        originAngle = this.transform.eulerAngles;
    }

    /// <summary>
    /// On the deck the plane speeds up to cruise at the deck's height, nose rising past the
    /// TurnMark. Off the deck it climbs out if the player tapped in time, else it falls.
    /// </summary>
    private void TakeOff()
    {
        if (!isExitRunway)
        {
            isAdd_speed = fly_speed < minFlyspeed;
            fly_speed = Mathf.MoveTowards(fly_speed, minFlyspeed, addspeed * GameManager.deltaTime);
            if (isAutoTurn)
            {
                Pitch(-flyUpAngle);
            }
            deltaMove = myTransform.forward * fly_speed * GameManager.deltaTime;
            deltaMove = new Vector3(deltaMove.x, 0, deltaMove.z);
        }
        else
        {
            setExitRunway();
            isAdd_speed = false;
            if (isFlySuccess)
            {
                Pitch(-flyUpAngle);
                hasFlyUpTime += GameManager.deltaTime;
                if (hasFlyUpTime >= flyUpTime)
                {
                    isAutoMove = false;
                    isControlled = true;
                }
            }
            else
            {
                Pitch(flyUpAngle);
                fallSpeed += gravityAcc * GameManager.deltaTime;
            }
            deltaMove = myTransform.forward * fly_speed * GameManager.deltaTime - Vector3.up * fallSpeed * GameManager.deltaTime;
        }
        myTransform.position += deltaMove;
        plane_height = myTransform.position.y - seaHeight;
        if (myTransform.position.y <= seaHeight)
        {
            OnPlaneDestroy();
        }
    }

    private void Pitch(float angle)
    {
        next_anglex = Mathf.LerpAngle(myTransform.eulerAngles.x, angle, up_speed * GameManager.deltaTime);
        myTransform.eulerAngles = new Vector3(next_anglex, myTransform.eulerAngles.y, myTransform.eulerAngles.z);
    }

    /// <summary>
    /// In the ring race the stick does not pitch the plane: its nose eases toward the line to the
    /// next ring's centre, at most maxupAngle up or down.
    /// </summary>
    protected override void TurnBackFromUpDown()
    {
        if (PlayingMethod.method == PlayingMethod.Method.BattlePassRing && RingController.target != null)
        {
            Vector3 toRing = RingController.target.position - myTransform.position;
            float angle = Mathf.Atan2(toRing.y, new Vector2(toRing.x, toRing.z).magnitude) * Mathf.Rad2Deg;
            Pitch(-Mathf.Clamp(angle, -maxupAngle, maxupAngle));
        }
        else
        {
            base.TurnBackFromUpDown();
        }
    }

    /// <summary>
    /// A landing run ends on the target airport's runway at rest; the timed methods end when the
    /// level clock passes maxTime, the ring race with TimeNotEnough, the others with NoTime.
    /// </summary>
    private void CheckEnd()
    {
        if (GameManager.gameOver)
        {
            return;
        }
        // airportsId holds 1-based ids, hence the -1 when indexing getAirport.
        if (PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand && isOnRunway && fly_speed < 0.01f
            && getAirport[BattleSceneLoader.airportsId[0] - 1])
        {
            isSuccess = true;
            GameManager.instance.Complete(1f);
        }
        else if (UITimeCount.hasPassedTime > TaskData.battleTask[TaskData.currentBattleTask].maxTime)
        {
            if (PlayingMethod.method == PlayingMethod.Method.BattlePassRing)
            {
                GameManager.instance.failReason = GameManager.FailReason.TimeNotEnough;
            }
            else
            {
                GameManager.instance.failReason = GameManager.FailReason.NoTime;
            }
            GameManager.instance.Complete(1f);
        }
    }

    private void Update()
    {
        // Boundary checks run every 50th frame only.
        if (Time.frameCount % 50 == 0)
        {
            bounderJudge();
        }
        wheelControl();
        // The landing run shows its result on the runway; a fighting run's result waits for
        // GameManager.tempComplete.
        if (isSuccess && !GameManager.instance.isOriginComplete
            && PlayingMethod.method != PlayingMethod.Method.BattleFlyingLand && PlayingMethod.method != PlayingMethod.Method.BattleFighting)
        {
            controlAfterSuccess();
        }
        else
        {
            if (!isControlled)
            {
                TakeOff();
            }
            else
            {
                base.NormalControl();
                if (PlayingMethod.method == PlayingMethod.Method.BattlePassRing)
                {
                    isPassingRing = BattlePlaneBodyCollider.instance.isPassing;
                    isEndPass = !isPassingRing && RingController.hasGoByCount > 0;
                }
                CheckEnd();
            }
            if (PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand)
            {
                flyDistance += fly_speed * Time.deltaTime;
            }
            // The deck's sound until the TurnMark starts the take-off's.
            if (MonoInstance<AudioController>.instance != null && isOnRunway && !isAutoTurn && !MonoInstance<AudioController>.instance.isPlayBattleScene)
            {
                MonoInstance<AudioController>.instance.play(AudioType.BattleScene);
                MonoInstance<AudioController>.instance.isPlayBattleScene = true;
            }
            SetShadow();
        }
        showSpeed = fly_speed;
    }
}
