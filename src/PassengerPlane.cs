/*
 * Flies the passenger plane as a per-frame state machine driven from Update. Each frame it spends
 * or refills oil, then picks one control path: base NormalControl, forceLanding in the
 * forced-landing mode, or controlWhenLackOil once oil reaches zero. Afterwards it updates audio,
 * tutorial hints, shadow and trail. The control paths share deltaMove, fly_speed, plane_height,
 * isOnRunway and isSuccess, and the deltaMove left by one frame's control step is what the next
 * frame's fuel use reads. PassengerInit loads limits from PlaneData and resets every tuning field;
 * Start and Reset both run it after base.Init, and a static instance lets other scripts reach the
 * live plane.
 */
using UnityEngine;
using System;

public class PassengerPlane : AirPlane {

    /// <summary>
    /// Fuel left. Update subtracts 0.025 per world unit moved and refills it to maxOil when the
    /// plane sits almost still on the runway.
    /// </summary>
    public float oil;

    public bool canAutoLanding;

    public float maxOil;

    private bool hasTutorialFlyUp;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before Awake and after the plane object
    /// is destroyed.
    /// </summary>
    public static PassengerPlane instance;

    /// <summary>
    /// gravityAcc, dragAcc, maxLandSpeed, shakeDis, maxDownSpeed, airDragAcc and minDownSpeed are
    /// all overwritten by PassengerInit, so inspector values for them do not survive Start.
    /// </summary>
    public float gravityAcc = 9.8f;

    public float dragAcc;

    public float maxLandSpeed = 80;

    public float landSpeed;

    public float shakeDis = 2f;

    public float maxDownSpeed = 80 ;
    public float downSpeed;
	public float airDragAcc = 8;
	public float minDownSpeed = 10;

    private float randomRotateAngle;

    private float maxRandomAngle = 60;

    private float maxTimeInterval = 4;

    private float minRandomAngle = 15;

    private float minTimeInterval = 1;

    /// <summary>
    /// Fuel cost factor, multiplied by 0.001 and by the distance moved in a frame.
    /// </summary>
    private float oil_reduce_speed = 25;

    private Vector3 oldPos = Vector3.zero;

    private Texture shadowPicture;

    private float timeInterval;

    private float wantedRandomAngle;

    /// <summary>
    /// Needs PlaneData.PassengerPlaneDataInit to have run already, because the shadow prefab and
    /// its texture are both looked up by the current plane's name under Resources/Shadow.
    /// </summary>
    private void Awake()
    {
        //set Instance
        instance = this;
        myTransform = this.transform;
        //get the wheel
        this.planeWheel = myTransform.FindChild("wheel");
        //shadow
        this.shadow = Instantiate(Resources.Load("Shadow/" + PlaneData.GetPassengerName(GameData.currentPassengerPlane))) as GameObject;
        this.shadowPicture = Resources.Load("Shadow/pic/" + PlaneData.GetPassengerName(GameData.currentPassengerPlane)) as Texture;
        // Assigning to sharedMaterial changes the material asset itself, so every renderer using
        // that material shows this texture.
        this.shadow.transform.FindChild("inner").renderer.sharedMaterial.mainTexture = this.shadowPicture;
        //get the mainCamera.
        this.main_camera = GameManager.instance.mainCamera;
    }

    /// <summary>
    /// Used by Update once oil is zero. The plane glides with speed decaying to minFlyspeed while
    /// landWhenLackOil lowers it, steering still works, and pitch is eased back to level each
    /// frame.
    /// </summary>
    public void controlWhenLackOil()
    {//fall down when the oil lask
        // The sea check runs on the position before this frame's sinking and forward step.
        if (myTransform.position.y <= seaHeight)
        {//the plane is destroyed when hit the see
            this.OnPlaneDestroy();
        }
        speedControlWhenLackOil();
        leftAndRightControl();
        landWhenLackOil();
        this.TurnBackFromUpDown();
        // plane_height is taken after the sink but before the forward step below.
        plane_height = this.myTransform.position.y-this.seaHeight;
        deltaMove = myTransform.forward * fly_speed * GameManager.deltaTime;

        // On the runway a slow plane, or one whose euler x angle reads under 5 degrees, only rolls
        // flat: the vertical part of the step is dropped.
        if (isOnRunway)
        {
            if (fly_speed <= minUpSpeed || transform.eulerAngles.x < 5)
            {//if plane cannot fly up, then delta_y will be 0
                deltaMove = new Vector3(deltaMove.x, 0, deltaMove.z);
            }
        }
        myTransform.position = myTransform.position + deltaMove;
    }

    /// <summary>
    /// Vertical motion for the forced-landing mode. Net acceleration is gravityAcc - airDragAcc =
    /// 9.8 - 8 = 1.8 per second, so downSpeed rises toward maxDownSpeed (80) unless the stick is
    /// held fully up, taking about 44 seconds from 0. Held fully up, it falls back toward
    /// minDownSpeed (10); at or below 10 it stays unchanged.
    /// </summary>
    public void downForceLanding()
    {
        if (!isOnRunway) //falling down
        {
            if (downSpeed < maxDownSpeed && !isFloatEquel(1f, this.direct_control.y))//if up angle is not max. then the speed is increasing.
            {
                //up acc decrease to down acc
                this.downSpeed += (this.gravityAcc - this.airDragAcc) * GameManager.deltaTime;
            }
            else if (this.isFloatEquel(1f, this.direct_control.y) && this.downSpeed > this.minDownSpeed) //max_up_angle. the speed is decreasing
            {
                //down acc turns to up acc
                this.downSpeed -= (this.gravityAcc - this.airDragAcc) * GameManager.deltaTime;
            }
            // A full-down stick also pitches the nose down; a neutral or full-up stick eases pitch
            // back at the end instead.
            if (isFloatEquel(-1f, direct_control.y))//if down
            {
                TurnDown();
            }
            // The plane is lowered straight down in world space, whatever its heading.
            float newPoseY = this.myTransform.position.y - this.downSpeed * Time.deltaTime;
            this.myTransform.position = new Vector3(this.myTransform.position.x, newPoseY, this.myTransform.position.z);
        }
        if (isFloatEquel(0f, direct_control.y) || isFloatEquel(1f, direct_control.y))//if is not down
        {
            TurnBackFromUpDown();
        }
    }

    /// <summary>
    /// Per-frame control for the forced-landing mode. It applies speed and steering first, then
    /// forced sinking and a random jolt, then the forward step. Runway braking and the landing
    /// check come last.
    /// </summary>
    public void forceLanding()
    {
        if (plane_height <= seaHeight)
        {//the plane is destroyed when hit the see
            this.OnPlaneDestroy();
        }
        SpeedControl();
        leftAndRightControl();
        downForceLanding();
        // The jolt is applied before plane_height and deltaMove are computed, so it shifts the
        // plane without changing the forward step.
        randomForceWhenForceLanding();

        plane_height = this.transform.position.y - this.seaHeight;
        deltaMove = this.transform.forward * fly_speed * Time.deltaTime;

        if (isOnRunway)
        {
            if (fly_speed <= minUpSpeed || this.transform.eulerAngles.x < 5)
            {//if plane cannot fly up, then delta_y will be 0
                deltaMove = new Vector3(deltaMove.x, 0, deltaMove.z);
            }
        }
        this.transform.position += deltaMove;

        // With no throttle on the runway, SetDragOnLanding brakes the plane.
        if (isOnRunway && !isAdd_speed)
        {
            SetDragOnLanding();//add drag on wheel if runs out of control
        }
        // The plane counts as landed once its speed drops under 0.01 on the runway; isSuccess
        // makes Complete run only once.
        if (isOnRunway && fly_speed < 0.01f && !isSuccess)
        {
            isSuccess = true;
            GameManager.instance.Complete(1f);
        }
    }

    /// <summary>
    /// While airborne, landSpeed grows by gravityAcc - dragAcc = 9.8 - 5.8 = 4 per second, so from
    /// 0 it reaches maxLandSpeed 80 after about 20 seconds. The cap is checked before adding, so it
    /// can end one step above 80. On the runway nothing changes.
    /// </summary>
    public void landWhenLackOil()
    {
        if (!isOnRunway) //land down when lacks oil
        {
            if (landSpeed < maxLandSpeed)
            {
                landSpeed += (gravityAcc - dragAcc) * GameManager.deltaTime; //the acc is to big
            }
            float newPoseY = myTransform.position.y - landSpeed * GameManager.deltaTime;
            myTransform.position = new Vector3(myTransform.position.x, newPoseY, myTransform.position.z);
        }
    }

    private void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Runs unless the game is over and the level was already won. It hides the shadow, resets the
    /// camera to view 1 and shakes it, and plays the crash sound. It records the fail reason as
    /// fuel (oil under 0.001) or destruction, deactivates the plane, reports completion, then plays
    /// explosion and smoke at the plane's last position.
    /// </summary>
    public override void OnPlaneDestroy()
    {
        if (!GameManager.gameOver || !isSuccess)
        {
            if (this.shadow != null)
                this.shadow.gameObject.SetActive(false);

            //init the camera info
            main_camera.switchVision = 1;
            GameManager.instance.uiCtrl.uiplayPassenger.SetVision(main_camera.switchVision);

            //start Shake
            main_camera.StartShakeWhenPlaneDestroy();

            //destroy the plane
            if (MonoInstance<AudioController>.instance != null)
            {
                MonoInstance<AudioController>.instance.stopAll();
                MonoInstance<AudioController>.instance.play(AudioType.PlaneDestroy);
            }

            if (oil < 0.001f)
            {
                GameManager.instance.failReason = GameManager.FailReason.LackOil;
            }
            else
            {
                GameManager.instance.failReason = GameManager.FailReason.PlaneDestroy;
            }

            // The transform stays readable after deactivation; the effects below use it for their
            // position.
            this.gameObject.SetActiveRecursively(false);
            GameManager.instance.Complete(3f);

            if (FXManager.instance != null)
            {
                FXManager.instance.play(FXManager.ParticleType.Explode, this.transform.position);
                FXManager.instance.play(FXManager.ParticleType.Smoke, this.transform.position);
            }
        }
    }

    /// <summary>
    /// Restores all flight parameters for the current plane and mode. maxOil and maxFlySpeed come
    /// from PlaneData for the saved upgrade level. The forced-landing mode starts airborne at speed
    /// 100, with slower turning (turn_speed 10, rotate_speed 0.25) and drag 1 instead of 10.
    /// </summary>
    private void PassengerInit()
    {
        //reset plane Data
        this.maxOil = PlaneData.GetPassengerMaxOil(GameData.currentPassengerPlane, GameData.readPassengerPlaneLevelId(GameData.currentPassengerPlane));//oil
        this.minUpSpeed = 120; //if below this speed, then I cannot turn up
        this.maxFlySpeed = PlaneData.GetPassengerMaxSpeed(GameData.currentPassengerPlane, GameData.readPassengerPlaneLevelId(GameData.currentPassengerPlane));
        this.minFlyspeed = 50; //if below this speed, I will be stop
        this.stopSpeed = 1; //if below this speed, I will be stop;
        this.addspeed = 10; //acceleration
        this.maxAnglez = 20; //max turn angle
        this.maxupAngle = 20; //max up angle
        this.rotate_speed = 0.5f; //rotate angle speed when turning
        this.landSpeed = 0;
        this.rotate_back_speed = 0.5f;//rotate back angle speed when turning
        this.fly_speed = 0; //default fly speed
        this.canAutoLanding = false;
        this.landSpeed = 0;

        this.downSpeed = 0;
        this.turn_speed = 20;
        this.isWill_landing = false;
        this.isLanding = false;
        if (PlayingMethod.method == PlayingMethod.Method.PassengerForceLanding)
        {
            this.turn_speed = 10;
            this.rotate_speed = 0.25f;
        }
      
        this.up_speed = 0.5f;
        this.wantedUpAngleLerpSpeed = 200;
        this.isOnRunway = true; //on runway
        if (PlayingMethod.method == PlayingMethod.Method.PassengerForceLanding)
        {
            this.isOnRunway = false;
        }


        this.seaHeight = 0;
        this.isAdd_speed = false; //whether we add the speed
        this.isLeft = false; //turn left
        this.isRight = false; //turn right
        this.isTurnDown = false; //turn down
        this.isSuccess = false; //archive goals
        this.isFly = false; //if we move to fly
        this.isTurn = false;
        this.maxHeight = 2000; //max height we can reach
        // Must come after the maxOil assignment above so the tank starts full.
        this.oil = this.maxOil;
        if (PlayingMethod.method == PlayingMethod.Method.PassengerForceLanding)
        {
            this.isOnRunway = false;
            this.fly_speed = 100;
        }
       // set drag
        if (PlayingMethod.method == PlayingMethod.Method.PassengerForceLanding)
        {
           this.drag= 1;
        }
        else
        {
           this.drag = 10;
        }
        this.flyDistance = 0;
        this.gravityAcc = 9.8f;
        this.dragAcc = 5.8f;
        this.maxLandSpeed = 80;
        this.shakeDis = 2f;
        this.maxDownSpeed = 80;
        this.airDragAcc = 8;
        this.minDownSpeed = 10;
        this.hasTutorialFlyUp = false;
        this.shadowVisionDis = 1000;
    }

    /// <summary>
    /// Invoked by name 0.5 s after Start and Reset, so renaming it breaks those Invoke calls; it
    /// plays only in the forced-landing mode.
    /// </summary>
    private void playWarning()
    {
        if (PlayingMethod.method == PlayingMethod.Method.PassengerForceLanding)
            if (MonoInstance<AudioController>.instance != null)
                MonoInstance<AudioController>.instance.play(AudioType.Warning);
    }

    /// <summary>
    /// Adds a random offset of length up to shakeDis (2) times the time scale each frame while
    /// airborne. The offset is applied per frame rather than per second, and it is zero while the
    /// time scale is 0.
    /// </summary>
    public void randomForceWhenForceLanding()
    {
        if (!isOnRunway)
        {
            transform.position = transform.position + UnityEngine.Random.insideUnitSphere * Time.timeScale * shakeDis;//generate an random vector from a unit shpere
        }
    }

    /// <summary>
    /// Returns the plane to the pose captured in Start and reruns initialisation. PassengerInit
    /// runs after base.Init, so for any field both set, its value is the one kept.
    /// </summary>
    public void Reset()
    {
        this.gameObject.SetActiveRecursively(true);
        this.transform.eulerAngles = originAngle;
        this.transform.position = originPos;
        base.Init();
        PassengerInit();
        this.shadow.gameObject.active = true;
        this.shadow.transform.position = this.transform.position;
        this.shadow.transform.eulerAngles = this.transform.eulerAngles;
        this.Invoke("playWarning", 0.5f);
    }

    /// <summary>
    /// Airport ids in SceneLoader.airportsId start at 1, hence the -1 when indexing the airport
    /// tables with the radar's selected entry. The plane is placed stopped on that runway, and the
    /// airport is marked as reached.
    /// </summary>
    public void SetAutoLanding()
    {
        transform.position = AirportAndPlaneData.targetPos[SceneLoader.airportsId[Radar.cursor] - 1];
        transform.eulerAngles = AirportAndPlaneData.planeInitAngleOnAirport[SceneLoader.airportsId[Radar.cursor] - 1];
        fly_speed = 0;
        isOnRunway = true;
        isWill_landing = false;
        getAirport[SceneLoader.airportsId[Radar.cursor] - 1] = true;
        GameManager.instance.speedBt.transform.position = GameManager.instance.speedBt.originPos;
    }


    public void speedControlWhenLackOil() //when plane out of the runway
    {
        if (!isOnRunway)
        {
            if (fly_speed > minFlyspeed)
            {
                fly_speed = fly_speed - GameManager.deltaTime * dragAcc;
            }
            else
            {
                fly_speed = minFlyspeed;
            }
        }
        else
        {
            SetDragOnLanding();
        }
    }

    /// <summary>
    /// originPos and originAngle are captured here, after the first init, and Reset returns the
    /// plane to them.
    /// </summary>
    private void Start()
    {
        base.Init();
        PassengerInit();
        originPos = this.transform.position;
        originAngle = this.transform.eulerAngles;
        shadow.transform.position = transform.position;
        shadow.transform.eulerAngles = transform.eulerAngles;
        this.Invoke("playWarning", 0.5f);
    }

    /// <summary>
    /// Acts only while moving. The stick ratio from gravity or joystick input goes through
    /// curveCtrlX and is scaled by maxAnglez (20) to a target roll. Airborne, roll eases toward
    /// that target at rate deltaTime × rotate_speed. On the runway next_anglez is not recomputed,
    /// so roll is set to the field's last value.
    /// </summary>
    protected override void TurnLeft()
    {
        if (fly_speed != 0)
        {
            if (GameData.isGravityContrl)
            {
                leftRightRatio = GravityCtrlButton.ratiox;
            }
            else
            {
                leftRightRatio = JoyStickCtrlBt.ratiox;
            }
            wantedAnglez = GameManager.instance.curveCtrlX.Evaluate(leftRightRatio) * maxAnglez;
            next_anglex = this.transform.eulerAngles.x;
            if (!isOnRunway)
            {
                next_anglez = Mathf.LerpAngle(transform.eulerAngles.z, wantedAnglez, Time.deltaTime * rotate_speed); //滚筒
            }
            this.transform.eulerAngles = new Vector3(next_anglex, transform.eulerAngles.y, next_anglez);
        }
    }

    /// <summary>
    /// Mirrors TurnLeft, easing roll toward the negated target.
    /// </summary>
    protected override void TurnRight()
    { //渐变到目标倾角
        if (fly_speed != 0)
        {
            if (GameData.isGravityContrl)
            {
                leftRightRatio = GravityCtrlButton.ratiox;
            }
            else
            {
                leftRightRatio = JoyStickCtrlBt.ratiox;
            }
            wantedAnglez = GameManager.instance.curveCtrlX.Evaluate(leftRightRatio) * maxAnglez;

            next_anglex = this.transform.eulerAngles.x;
            if (!isOnRunway)
            {
                next_anglez = Mathf.LerpAngle(transform.eulerAngles.z, -wantedAnglez, Time.deltaTime * rotate_speed); //滚筒
            }
            this.transform.eulerAngles = new Vector3(next_anglex, transform.eulerAngles.y, next_anglez);

        }
    }
    /// <summary>
    /// Order matters here. The oil update reads deltaMove before this frame's control step replaces
    /// it, so fuel is charged for the previous frame's movement.
    /// </summary>
    private void Update()
    {
        // The boundary check runs only on every 50th frame.
        if (Time.frameCount % 50 == 0)
        {
            bounderJudge();
        }
        // In every mode except the three listed, the shadow is hidden once the game is over.
        if (GameManager.gameOver && PlayingMethod.method != PlayingMethod.Method.BattleFlyingLand && 
            PlayingMethod.method != PlayingMethod.Method.PassengerFlyingLand && PlayingMethod.method != PlayingMethod.Method.PassengerForceLanding)
        {
            if (this.shadow.gameObject.active)
                this.shadow.gameObject.active = false;
        }

        wheelControl();
        // After success, controlAfterSuccess takes over flight control, except in the two landing
        // modes, where normal control continues.
        if (isSuccess && !GameManager.instance.isOriginComplete && 
            PlayingMethod.method != PlayingMethod.Method.PassengerFlyingLand && PlayingMethod.method != PlayingMethod.Method.PassengerForceLanding)
        {
            controlAfterSuccess(); //after complete()
        }
        else//control the plane
        {
            //the oil will decrease or increase
            if (isOnRunway && (this.oil < this.maxOil) && fly_speed < 0.5f)
            {//if on runway and almost stopped, the oil is refilled
                this.oil = this.maxOil;
            }
            else//falling down(lack of oil)
            {
                if (oil > 0)
                {//the oil acc with the speed, but the slower the plane flies, the lower the oil acc speed.
                    // Example: a 4-unit step costs 25 × 0.001 × 4 = 0.1 oil.
                    oil -= oil_reduce_speed * 0.001f * deltaMove.magnitude;
                }
            }

            //make the plane falllllllllllll!!!!
            if (oil <= 0)
            {//the oil is empty
                this.oil = 0;
                controlWhenLackOil();
            }
            else
            {//the oil is enough
                if (PlayingMethod.method != PlayingMethod.Method.PassengerForceLanding)
                {
                    base.NormalControl();
                }
                else
                {
                    forceLanding();
                }
                if (PlayingMethod.method == PlayingMethod.Method.PassengerFlyingLand)
                {
                    flyDistance += fly_speed * Time.deltaTime;
                }
                //hint
                if (MonoInstance<TurtorialManager>.instance != null)
                {
                    if (fly_speed >= minUpSpeed)
                    {
                        MonoInstance<TurtorialManager>.instance.onHintFlyUp();
                    }
                    if (!isOnRunway && plane_height > 400 && !MonoInstance<TurtorialManager>.instance.isInTurtorial)
                    {
                        MonoInstance<TurtorialManager>.instance.onHintRadar();
                    }
                }
                //localAudio
                if (MonoInstance<AudioController>.instance != null)
                {
                    // isPlayEngine and isPlayFlyUp on the audio controller work as flags so each
                    // sound is started once. The engine plays on the runway, and the fly-up sound
                    // plays once speed passes minUpSpeed with isFly set. The engine plays again
                    // when airborne, after the fly-up clip has ended and while the game is not
                    // paused.
                    if (isOnRunway && !MonoInstance<AudioController>.instance.isPlayEngine && !isSuccess)
                    {
                        MonoInstance<AudioController>.instance.play(AudioType.PassengerPlaneEngine);
                        MonoInstance<AudioController>.instance.isPlayFlyUp = false;
                        MonoInstance<AudioController>.instance.isPlayEngine = true;
                    }


                    if (isOnRunway && fly_speed > minUpSpeed && !MonoInstance<AudioController>.instance.isPlayFlyUp && isFly)
                    {
                        MonoInstance<AudioController>.instance.play(AudioType.PassengerFlyUp);
                        MonoInstance<AudioController>.instance.stop(AudioType.PassengerPlaneEngine);
                        MonoInstance<AudioController>.instance.isPlayFlyUp = true;
                        MonoInstance<AudioController>.instance.isPlayEngine = false;
                    }

                    if (!isOnRunway && !MonoInstance<AudioController>.instance.audioSources[(int)AudioType.PassengerFlyUp].isPlaying && !MonoInstance<AudioController>.instance.isPlayEngine
                        && !isFloatEquel(Time.timeScale, 0f))
                    {
                        MonoInstance<AudioController>.instance.play(AudioType.PassengerPlaneEngine);
                        MonoInstance<AudioController>.instance.isPlayEngine = true;
                    }
                }
            }
            // SetShadow runs only on this control branch, while SetTrail runs every frame.
            SetShadow();
        }

        SetTrail();
    }

    /// <summary>
    /// The trail shows above height 80, except in forced landing. The speed effect shows within 40
    /// of maxFlySpeed, e.g. above 160 when the maximum is 200.
    /// </summary>
    private void SetTrail()
    {
        if (TrailObj != null)
        {
            if (plane_height > 80 && PlayingMethod.method != PlayingMethod.Method.PassengerForceLanding)
            {
                TrailObj.SetActive(true);
            }
            else
            {
                TrailObj.SetActive(false);
            }
        }
        if (Flyeffect != null) // if the speed is fast up to limitation, then add the Fly Effect.
        {
            if (fly_speed > maxFlySpeed - 40)
            {
                Flyeffect.SetActive(true);
            }
            else
            {
                Flyeffect.SetActive(false);
            }
        }
    }
}
