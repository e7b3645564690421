/*
 * Runs the in-battle HUD for a plane game built on Unity and NGUI. Awake collects every child
 * button and routes the pause, view-change and rocket clicks to UIplayBattleEvent. SetVision lays
 * out the HUD for camera view 1 to 4. It first calls PublicShow, which sets base visibility from
 * whether the plane has taken off and which PlayingMethod is active. Show, Loader, Reset and the
 * view-change click all lead into SetVision. While a BattlePlane exists, Update runs every frame:
 * it handles game-over hiding, radar toggling, the speed readout, take-off and boost input, and
 * then calls PlaneControl, PassRingResult and, in BattleFighting, launchRocketControl.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Nearly all public fields are references and layout values read by SetVision and PublicShow; the
/// private flags carry state between Update frames.
/// </summary>
public class UIPlayBattle : MonoBehaviour
{
    public Transform forthVision;
    public GameObject changeVision;
    public GameObject pause;
    public GameObject speed_up;
    public JoyStickCtrlBt joyControlBt;
    public GravityCtrlButton gravityControlBt;
    public GameObject joy;
    public GameObject speed_up_back;
    public BattlePlaneCamera battleCamera;
    /// <summary>
    /// Set true by Update on the first frame the plane is controlled. That frame also runs the
    /// one-time HUD setup. PlaneControl steers only while this is true. Reset clears it so the
    /// setup runs again on a restarted level.
    /// </summary>
    public bool active_mark;
    public GestureRecognition gesture;
    public UILabel timeCount;
    public UILabel speedValue;
    public UILabel timeLeft;
    public GameObject planeProcess;
    /// <summary>
    /// Shows one grade image per ring pass; PassRingResult swaps its texture, size and start
    /// position and then floats it upward.
    /// </summary>
    public UITexture passringResult;
    /// <summary>
    /// Grade textures, each paired with the Rect size and Pos start position of the same grade,
    /// used together by PassRingResult.
    /// </summary>
    public Texture bad;
    public Texture good;
    public Texture great;
    public Texture perfect;
    public Texture miss;
    public Vector2 badRect;
    public Vector2 goodRect;
    public Vector2 greatRect;
    public Vector2 perfectRect;
    public Vector2 missRect;
    public Vector3 badPos;
    public Vector3 goodPos;
    public Vector3 greatPos;
    public Vector3 perfectPos;
    public Vector3 missPos;
    /// <summary>
    /// Upward speed of the grade image per unit of GameManager.deltaTime; the image is hidden once
    /// its y reaches maxPosy.
    /// </summary>
    public float translate_speed;
    public float maxPosy;
    /// <summary>
    /// PublicShow shows timing02 in BattleCollectMedal and BattleFighting and timing in the other
    /// modes. View 4 hides both.
    /// </summary>
    public UISprite timing;
    public UISprite timing02;
    public RingController ringctrl;
    public Vector3 timeCountFirstVisionPos;
    public Vector3 timeCountFirstVisionScale;
    public Vector3 timeCountForthVisionScale;
    public Vector3 speedValueFirstVisionPos;
    public Vector3 speedValueFirstVisionScale;
    public Vector3 speedValueForthVisionPos;
    public Vector3 speedValueForthVisionScale;
    public Vector3 speedFirstPos;
    public Vector3 speedForthPos;
    public Vector2 speedFirstPixelInset;
    public Vector2 speedForthPixelInset;
    /// <summary>
    /// Tint of the speed_up sprite in view 4, chosen by whether the plane has taken off yet
    /// (isFlySuccess).
    /// </summary>
    public Color speedNotClickColorOnForth;
    public Color speedCanClickColorOnForth;
    public Transform speed;
    public UISprite logo;
    public UILabel hintScreenShotPath;
    public GameObject launchRocketBt;
    public UISprite reticle;
    public BattleRadar radar;
    /// <summary>
    /// HUD positions per view. The Forth values apply in view 4; the First values apply in views 1
    /// and 3. Bottom/Top are used in BattleCollectMedal and BattleFighting, Normal in the other
    /// modes.
    /// </summary>
    public Vector3 timeLeftPosInFirstVision;
    public Vector3 timeCountNormalPosInForthVision;
    public Vector3 timeCountBottomPosInForthVision;
    public Vector3 timeLeftNormalPosInForth;
    public Vector3 timeLeftTopPosInForth;
    public Vector3 shootBtPosInSecondVision;
    public Vector3 shootBtPosInForthVision;
    /// <summary>
    /// Seconds since the last rocket launch, counted by launchRocketControl and reset to 0 when it
    /// reaches rocketActiveTime.
    /// </summary>
    public float hasPassedTime;
    public ShootBtMask shootBtMask;
    /// <summary>
    /// Edge flags so that the N2O start/end flags are written only when boost changes between
    /// pressed and released, not on every frame.
    /// </summary>
    private bool hasChangeAddSpeedState;
    private bool hasChangeReduceSpeedState;
    private bool hasShow;

    private Transform planeHead;
    /// <summary>
    /// Set by the rocket click and cleared by launchRocketControl when the cooldown ends; while
    /// true the rocket button stays disabled.
    /// </summary>
    private bool startActive;
    /// <summary>
    /// Set by press() and cleared by release(). Update treats it the same as holding Space.
    /// </summary>
    private bool ispress;
    public float maxCanSpecialDis = 1000;

    /// <summary>
    /// Filled once in Awake; DisableButton and EnableButton walk this list.
    /// </summary>
    public List<UIButton> allBts = new List<UIButton>();

    private void Awake()
    {
        //获取所有的button按钮
        UIButton[] allBt = GetComponentsInChildren<UIButton>(true);

        for (int i = 0; i < allBt.Length; i++)
        {
            allBts.Add(allBt[i]);
        }

        // All three buttons share one handler, which tells them apart by comparing the sender
        // GameObject.
        UIEvent.AddClickEvent(pause, UIplayBattleEvent);
        UIEvent.AddClickEvent(changeVision, UIplayBattleEvent);
        UIEvent.AddClickEvent(launchRocketBt, UIplayBattleEvent);
    }

    /// <summary>
    /// Turns off every collected button. Entries destroyed since Awake compare equal to null in
    /// Unity and are skipped.
    /// </summary>
    public void DisableButton()
    {
        for (int i = 0; i < allBts.Count; i++)
        {
            UIButton button = allBts[i];

            if (button != null)
                button.isEnabled = false;
        }
    }

    /// <summary>
    /// Turns every collected button back on, with the same null skip as DisableButton.
    /// </summary>
    public void EnableButton()
    {
        for (int i = 0; i < allBts.Count; i++)
        {
            UIButton button = allBts[i];

            if (button != null)
                button.isEnabled = true;
        }
    }

    public void Hide()
    {
        // Deactivates this object and all its descendants, so Update on this component stops until
        // something reactivates it.
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Rocket cooldown length in seconds, measured with Time.deltaTime.
    /// </summary>
    public float rocketActiveTime = 2.0f;

    /// <summary>
    /// Runs each frame in BattleFighting. Nothing happens until a rocket click sets startActive.
    /// After that it keeps the button disabled, calls shootBtMask.activeRocket on every frame and
    /// adds Time.deltaTime. With the default of 2.0 s at 60 fps, the button comes back on after
    /// about 120 frames.
    /// </summary>
    public void launchRocketControl()
    {
        if (startActive)
        {
            if (launchRocketBt.transform.GetComponent<UIButton>().isEnabled)
            {
                launchRocketBt.transform.GetComponent<UIButton>().isEnabled = false;
            }
            hasPassedTime += Time.deltaTime;

            shootBtMask.activeRocket();

            // Once the cooldown ends, the counter resets so the next launch starts again from
            // zero.
            if (hasPassedTime >= rocketActiveTime)
            {
                hasPassedTime = 0.0f;
                startActive = false;
                launchRocketBt.transform.GetComponent<UIButton>().isEnabled = true;
            }
        }
    }

    public void Loader()
    {
        // battleCamera must be set before Show, because Show reads battleCamera.switchVision.
        battleCamera = GameManager.instance.battleCamera;
        // The plane lookup is skipped when no BattlePlane exists yet. Show below still
        // dereferences BattlePlane.instance through SetVision.
        if (BattlePlane.instance != null)
        {
            planeHead = BattlePlane.instance.transform.FindChild("planeHead");
        }
        Show();
        GameManager.instance.uiCtrl.hideHintScreenshot();
        // Frees loaded assets that nothing references any more, after the HUD is set up.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Called every frame. It reads the grade only when RingController.ispassring is set and clears
    /// that flag, so each pass is graded once. The per-frame float at the end runs whether or not a
    /// new pass came in.
    /// </summary>
    public void PassRingResult()
    {
        if (RingController.ispassring)
        {
            RingController.ispassring = false;
            passringResult.gameObject.active = true;
            // The latest passed ring's rate sits at index hasGoByCount - 1, so a pass must already
            // be counted when the flag is raised.
            float rate = RingController.rate[RingController.hasGoByCount - 1];
            // Thresholds: 0.9 and above is perfect, from 0.45 is great, from 0.33 is good, above
            // 0.01 is bad, and anything else is miss. For example, 0.5 gives great with no time
            // change, 0.2 gives bad and adds 2 to UITimeCount.hasPassedTime, and 0 gives miss and
            // adds 4.
            if (rate >= 0.9f)
            {
                // A perfect removes one second, but only when more than one second has passed and
                // the game is still running, so the count never drops to zero or below here.
                if (UITimeCount.hasPassedTime > 1 && !GameManager.gameOver)
                {
                    UITimeCount.hasPassedTime -= 1;
                }

                passringResult.mainTexture = perfect;
                passringResult.SetDimensions((int)perfectRect.x, (int)perfectRect.y);
                passringResult.transform.localPosition = perfectPos;
            }
            else if (rate < 0.9 && rate >= 0.45f)
            {
                passringResult.mainTexture = great;
                passringResult.SetDimensions((int)greatRect.x, (int)greatRect.y);
                passringResult.transform.localPosition = greatPos;
            }
            else if (rate < 0.45f && rate >= 0.33f)
            {
                passringResult.mainTexture = good;
                passringResult.SetDimensions((int)goodRect.x, (int)goodRect.y);
                passringResult.transform.localPosition = goodPos;
            }
            else if (rate < 0.33f && rate > 0.01f)
            {
                UITimeCount.hasPassedTime += 2;

                passringResult.mainTexture = bad;
                passringResult.SetDimensions((int)badRect.x, (int)badRect.y);
                passringResult.transform.localPosition = badPos;
            }
            else
            {
                UITimeCount.hasPassedTime += 4;

                passringResult.mainTexture = miss;
                passringResult.SetDimensions((int)missRect.x, (int)missRect.y);
                passringResult.transform.localPosition = missPos;
            }
        }

        // The image rises every frame. For example, translate_speed 100 with a deltaTime of 0.02
        // moves it up 2 units.
        float resultY = passringResult.transform.localPosition.y + translate_speed * GameManager.deltaTime;
        // Once hidden, the image keeps moving up; the next graded pass resets it to the grade's
        // start position.
        if (resultY >= maxPosy)
        {
            passringResult.gameObject.active = false;
        }
        passringResult.transform.localPosition = new Vector3(passringResult.transform.localPosition.x, resultY, passringResult.transform.localPosition.z);
    }

    /// <summary>
    /// Steers only after active_mark is set. It reads direction flags from either the gravity
    /// control or the joystick, chosen by GameData.isGravityContrl. Left/right applies in every
    /// mode. Up/down applies only in BattleCollectMedal, BattleFighting and BattleFlyingLand. In
    /// each else-if chain the first true flag wins (left over right, up over down). If no flag is
    /// set, no call is made and the plane keeps its last input state.
    /// </summary>
    public void PlaneControl()
    {
        if (active_mark)
        {
            if (GameData.isGravityContrl)
            {
                if (gravityControlBt.isLeft)
                {
                    BattlePlane.instance.setLeft();
                }
                else if (gravityControlBt.isRight)
                {
                    BattlePlane.instance.setRight();
                }
                else if (gravityControlBt.isMiddleOfLeftRight)
                {
                    BattlePlane.instance.CancleLeftRight();
                }

                if (PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal || PlayingMethod.method == PlayingMethod.Method.BattleFighting || PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand)
                {
                    if (gravityControlBt.isUp)
                    {
                        BattlePlane.instance.setUp();
                    }
                    else if (gravityControlBt.isDown)
                    {
                        BattlePlane.instance.setDown();
                    }
                    else if (gravityControlBt.isMiddleOfUpDown)
                    {
                        BattlePlane.instance.CancleUpDown();
                    }
                }
            }
            else//摇杆控制
            {
                if (joyControlBt.isLeft)
                {
                    BattlePlane.instance.setLeft();
                }
                else if (joyControlBt.isRight)
                {
                    BattlePlane.instance.setRight();
                }
                else if (joyControlBt.isMiddleOfLeftRight)
                {
                    BattlePlane.instance.CancleLeftRight();
                }

                if (PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal || PlayingMethod.method == PlayingMethod.Method.BattleFighting || PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand)
                {
                    //飞机上下
                    if (joyControlBt.isUp)
                    {
                        BattlePlane.instance.setUp();
                    }
                    else if (joyControlBt.isDown)
                    {
                        BattlePlane.instance.setDown();
                    }
                    else if (joyControlBt.isMiddleOfUpDown)
                    {
                        BattlePlane.instance.CancleUpDown();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets base visibility before SetVision adjusts it per view. Activating the root recursively
    /// also turns on every child, including the radar, reticle, rocket button and forthVision.
    /// SetVision therefore always calls this first and then hides what the current view and mode
    /// don't use.
    /// </summary>
    private void PublicShow()
    {
        // Before take-off only the bare HUD is shown: no joystick, boost, timers, timing sprites
        // or grade image.
        if (!BattlePlane.instance.isFlySuccess)
        {
            gameObject.SetActiveRecursively(true);
            joy.gameObject.SetActiveRecursively(false);
            speed_up.gameObject.SetActiveRecursively(false);
            speed_up_back.gameObject.SetActiveRecursively(false);
            timeCount.gameObject.SetActiveRecursively(false);
            timeLeft.gameObject.SetActiveRecursively(false);
            timing.gameObject.SetActiveRecursively(false);
            timing02.gameObject.SetActiveRecursively(false);
            passringResult.gameObject.active = false;
        }
        else
        {
            gameObject.SetActiveRecursively(true);

            if (PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal || PlayingMethod.method == PlayingMethod.Method.BattleFighting)
            {
                timeCount.gameObject.SetActiveRecursively(true);
                timeLeft.gameObject.SetActiveRecursively(true);
            }
            else if (PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand)
            {
                // In BattleFlyingLand only the label component of timeCount is disabled. Its
                // GameObject stays active from the recursive activation above, and timeLeft takes
                // its place in views 1 and 3.
                timeCount.enabled = false;
                timeLeft.gameObject.SetActiveRecursively(true);
            }
            else
            {
                timeCount.gameObject.SetActiveRecursively(true);
                timeLeft.gameObject.SetActiveRecursively(false);
            }
            speed_up_back.gameObject.SetActiveRecursively(false);
            planeProcess.gameObject.SetActiveRecursively(false);
            if (PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal || PlayingMethod.method == PlayingMethod.Method.BattleFighting)
            {
                timing.gameObject.SetActiveRecursively(false);
                timing02.gameObject.SetActiveRecursively(true);
            }
            else
            {
                timing.gameObject.SetActiveRecursively(true);
                timing02.gameObject.SetActiveRecursively(false);
            }

            // Only one control scheme is visible at a time, chosen by GameData.isGravityContrl.
            if (GameData.isGravityContrl)
            {
                gravityControlBt.gameObject.SetActiveRecursively(true);
                joyControlBt.gameObject.SetActiveRecursively(false);
                joy.gameObject.SetActiveRecursively(false);
            }
            else
            {
                gravityControlBt.gameObject.SetActiveRecursively(false);
                joyControlBt.gameObject.SetActiveRecursively(true);
                joy.gameObject.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// 重新开始一个关卡时，重置UIPlay数值
    /// </summary>
    public void Reset()
    {
        // Clearing active_mark makes Update rerun the controlled-plane setup, including
        // StartCountTime, once the plane is controlled again.
        active_mark = false;
        Show();
        GameManager.instance.uiCtrl.hideHintScreenshot();
        BattleJoyStick.instance.Reset();
    }

    /// <summary>
    /// Sprite names for speed_up. The first applies in view 1 and the second in view 4; each is
    /// also set as the button's normal sprite so hover and press don't restore another one.
    /// </summary>
    private string firstSpeedTexture = "[000045]speed_up";
    private string forthSpeedTexture = "first_t_3";

    /// <summary>
    /// 设置Ui正视角时每个组件的状态
    /// </summary>
    public void SetVision(int visionID)
    {
        PublicShow();

        // Controls are switched on in every view except 3, and only once the plane is controlled.
        // View 3 switches them off further down.
        if (visionID != 3 && BattlePlane.instance.isControlled)
        {
            if (GameData.isGravityContrl)
            {
                gravityControlBt.enabled = true;
            }
            else
            {
                joy.gameObject.SetActiveRecursively(true);
                joyControlBt.enabled = true;
            }
        }

        if (visionID == 1)
        {
            forthVision.gameObject.SetActiveRecursively(false);
            speed_up.transform.localPosition = speedFirstPos;
            speed_up.transform.GetComponent<UIButton>().normalSprite = firstSpeedTexture;
            speed_up.transform.GetComponent<UISprite>().spriteName = firstSpeedTexture;
            speed_up.transform.GetComponent<UISprite>().MakePixelPerfect();
            // In view 1, speed_up is tinted mid-grey at half alpha.
            speed_up.transform.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

            speedValue.transform.localPosition = speedValueFirstVisionPos;
            timeCount.transform.localPosition = timeCountFirstVisionPos;
            timeLeft.transform.localPosition = timeLeftPosInFirstVision;

            // timeCount is disabled in BattleFlyingLand by PublicShow, so timeLeft moves into its
            // slot.
            if (PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand)
            {
                timeLeft.transform.localPosition = timeCountFirstVisionPos;
            }
        }
        else if (visionID == 2)
        {
            // View 2 only hides forthVision and leaves label positions as the previous view left
            // them.
            forthVision.gameObject.SetActiveRecursively(false);
        }
        else if (visionID == 3)
        {
            forthVision.gameObject.SetActiveRecursively(false);
            speed_up.gameObject.SetActiveRecursively(false);
            speed_up_back.gameObject.SetActiveRecursively(false);
            gravityControlBt.enabled = false;
            speedValue.transform.localPosition = speedValueFirstVisionPos;
            timeCount.transform.localPosition = timeCountFirstVisionPos;
            timeLeft.transform.localPosition = timeLeftPosInFirstVision;

            if (PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand)
            {
                timeLeft.transform.localPosition = timeCountFirstVisionPos;
            }

            joyControlBt.enabled = false;
            joy.gameObject.SetActiveRecursively(false);
        }
        else if (visionID == 4)
        {
            forthVision.gameObject.SetActiveRecursively(true);
            speed.gameObject.SetActiveRecursively(false);
            // Uses the non-recursive active flag, so only speed_up itself is turned on, not its
            // children.
            speed_up.gameObject.active = true;
            speed_up.transform.localPosition = speedForthPos;
            speed_up.transform.GetComponent<UIButton>().normalSprite = forthSpeedTexture;
            speed_up.transform.GetComponent<UISprite>().spriteName = forthSpeedTexture;
            speed_up.transform.GetComponent<UISprite>().MakePixelPerfect();

            if (!BattlePlane.instance.isFlySuccess)
            {
                speed_up.transform.GetComponent<UISprite>().color = speedNotClickColorOnForth;
            }
            else
            {
                speed_up.transform.GetComponent<UISprite>().color = speedCanClickColorOnForth;
            }

            speed_up_back.gameObject.active = false;

            speedValue.transform.localPosition = speedValueForthVisionPos;

            if (PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal || PlayingMethod.method == PlayingMethod.Method.BattleFighting)
            {
                timeCount.transform.localPosition = timeCountBottomPosInForthVision;
                timeLeft.transform.localPosition = timeLeftTopPosInForth;
            }
            else
            {
                timeCount.transform.localPosition = timeCountNormalPosInForthVision;
                timeLeft.transform.localPosition = timeLeftNormalPosInForth;
            }
            timing.gameObject.active = false;
            timing02.gameObject.active = false;
        }

        //发射导弹按钮的现实
        if (PlayingMethod.method == PlayingMethod.Method.BattleFighting)
        {
            if (BattlePlane.instance.isFlySuccess)
            {
                if (GameManager.instance.battleCamera.switchVision == 4)
                {
                    launchRocketBt.gameObject.SetActiveRecursively(true);
                    launchRocketBt.transform.GetComponent<UIButton>().isEnabled = true;
                    launchRocketBt.transform.localPosition = shootBtPosInForthVision;
                    // The mask sits at the button's position plus one unit along local z.
                    shootBtMask.transform.localPosition = shootBtPosInForthVision + Vector3.forward;
                }
                else
                {
                    launchRocketBt.gameObject.SetActiveRecursively(true);
                    launchRocketBt.transform.GetComponent<UIButton>().isEnabled = true;
                    launchRocketBt.transform.localPosition = shootBtPosInSecondVision;
                    shootBtMask.transform.localPosition = shootBtPosInSecondVision + Vector3.forward;
                }

                reticle.gameObject.SetActiveRecursively(true);
            }
            else
            {
                // Before take-off in BattleFighting, view 4 shows the button disabled under its
                // mask, and the other views hide it.
                if (GameManager.instance.battleCamera.switchVision == 4)
                {
                    launchRocketBt.gameObject.SetActiveRecursively(true);
                    launchRocketBt.transform.GetComponent<UIButton>().isEnabled = false;
                    shootBtMask.showMask();
                    launchRocketBt.transform.localPosition = shootBtPosInForthVision;
                    shootBtMask.transform.localPosition = shootBtPosInForthVision + Vector3.forward;
                }
                else
                {
                    launchRocketBt.gameObject.SetActiveRecursively(false);
                    shootBtMask.hideMask();
                }

                reticle.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            // In modes other than BattleFighting, the button is never enabled. It is shown masked
            // and disabled only in view 4 while the game runs.
            if (GameManager.instance.battleCamera.switchVision == 4 && !GameManager.gameOver)
            {
                launchRocketBt.gameObject.SetActiveRecursively(true);
                launchRocketBt.transform.GetComponent<UIButton>().isEnabled = false;
                shootBtMask.showMask();
                launchRocketBt.transform.localPosition = shootBtPosInForthVision;
                shootBtMask.transform.localPosition = shootBtPosInForthVision + Vector3.forward;
            }
            else
            {
                launchRocketBt.gameObject.SetActiveRecursively(false);
                shootBtMask.hideMask();
            }
            reticle.gameObject.SetActiveRecursively(false);
        }

        //给前四个场景中的radar显示与否
        if (PlayingMethod.method == PlayingMethod.Method.BattlePassRing)
        {
            if (radar.gameObject.active)
            {
                radar.gameObject.SetActiveRecursively(false);
            }
        }
        else if (PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal || PlayingMethod.method == PlayingMethod.Method.BattleFighting)
        {
            if (!radar.gameObject.active && !radar.target.renderer.isVisible)
            {
                radar.gameObject.SetActiveRecursively(true);
                radar.setPos(visionID);
            }
            else if (radar.gameObject.active && radar.target.renderer.isVisible)
            {
                radar.gameObject.SetActiveRecursively(false);
            }
        }
        else if (PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand)
        {
            if (!radar.gameObject.active && !radar.targetArrow.renderer.isVisible)
            {
                radar.gameObject.SetActiveRecursively(true);
                radar.setPos(visionID);
            }
            else if (radar.gameObject.active && radar.targetArrow.renderer.isVisible)
            {
                radar.gameObject.SetActiveRecursively(false);
            }
        }
    }

    public void Show()
    {
        SetVision(battleCamera.switchVision);
    }

    /// <summary>
    /// Single click handler. Pause goes to GameManager. The view change is ignored after game over.
    /// The rocket click starts the cooldown that launchRocketControl runs.
    /// </summary>
    public void UIplayBattleEvent(GameObject btn)
    {
        if (btn == pause)
        {
            GameManager.instance.Pause();
        }
        else if (btn == changeVision)
        {
            if (!GameManager.gameOver)
            {
                // Views cycle 1→2→3→4→1. For example, from 4 the value becomes 5 and wraps to 1.
                // Reaching 2 sets isUseFirstView on the plane, and this handler never sets it back
                // to false.
                battleCamera.switchVision++;

                if (battleCamera.switchVision == 2)
                {
                    BattlePlane.instance.isUseFirstView = true;
                }

                if (battleCamera.switchVision > 4)
                {
                    battleCamera.switchVision = 1;
                }

                SetVision(battleCamera.switchVision);
                GameManager.instance.uiCtrl.hideHintScreenshot();
            }
        }
        else if (btn == launchRocketBt)
        {
            // Launches immediately. launchRocketControl then disables the button on the next frame
            // and counts down rocketActiveTime.
            startActive = true;
            RocketManager.instance.launchRocket();
            shootBtMask.showMask();
        }
    }

    public void press()
    {
        ispress = true;
    }

    public void release()
    {
        ispress = false;
    }

    /// <summary>
    /// Does nothing until a BattlePlane exists. The order of the steps matters: game-over hiding,
    /// then radar toggling, then the forced radar hide for view 3 or game over. That last step
    /// overrides the toggle earlier in the same frame.
    /// </summary>
    void Update()
    {
        if (BattlePlane.instance != null)
        {
            // After game over, the radar is turned off every frame. In BattleFighting the reticle
            // and rocket button are also turned off.
            if (GameManager.gameOver)
            {
                if (BattleRadar.instance != null && BattleRadar.instance.gameObject.active)
                {
                    BattleRadar.instance.gameObject.active = false;
                }

                if (PlayingMethod.method == PlayingMethod.Method.BattleFighting)
                {
                    if (reticle.gameObject.active)
                    {
                        reticle.gameObject.active = false;
                    }
                    if (launchRocketBt.gameObject.active)
                    {
                        launchRocketBt.gameObject.active = false;
                    }
                }
            }


            if (GameManager.gameOver)
            {
                // In BattleFlyingLand the radar's target arrow is turned off too once the game
                // ends.
                if (PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand)
                {
                    if (BattleRadar.instance.targetArrow != null && BattleRadar.instance.targetArrow.gameObject.active)
                        BattleRadar.instance.targetArrow.gameObject.SetActiveRecursively(false);
                }
            }

            // Frame-by-frame radar toggle by target visibility outside view 3. Unlike SetVision,
            // it doesn't call setPos, so the radar keeps the position set by the last SetVision.
            if (PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal || PlayingMethod.method == PlayingMethod.Method.BattleFighting)
            {
                if (GameManager.instance.battleCamera.switchVision != 3)//除了第三视角
                {
                    if (!radar.gameObject.active && !radar.target.renderer.isVisible)
                    {
                        radar.gameObject.SetActiveRecursively(true);
                    }
                    else if (radar.gameObject.active && radar.target.renderer.isVisible)
                    {
                        radar.gameObject.SetActiveRecursively(false);
                    }
                }
            }
            else if (PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand)
            {
                if (GameManager.instance.battleCamera.switchVision != 3)//除了第三视角
                {
                    if (!radar.gameObject.active && !radar.targetArrow.renderer.isVisible)
                    {
                        radar.gameObject.SetActiveRecursively(true);
                    }
                    else if (radar.gameObject.active && radar.targetArrow.renderer.isVisible)
                    {
                        radar.gameObject.SetActiveRecursively(false);
                    }
                }
            }

            if (radar.gameObject.active)
            {
                if (GameManager.instance.battleCamera.switchVision == 3 || GameManager.gameOver)
                {
                    radar.gameObject.SetActiveRecursively(false);
                }
            }

            // Refreshed every third frame. The value is scaled by 3.6 and shown as four
            // zero-padded digits; for example, showSpeed 50 shows "0180".
            if (Time.frameCount % 3 == 0)
            {
                speedValue.text = (BattlePlane.instance.showSpeed * 3.6f).ToString("0000");
            }

            // Escape pauses only when no tutorial is running and the game is not over.
            if (Input.GetKeyDown(KeyCode.Escape) && (MonoInstance<TurtorialManager>.instance == null || !MonoInstance<TurtorialManager>.instance.isInTurtorial) && !GameManager.gameOver)
            {
                GameManager.instance.Pause();
            }

            // While the plane is ready to fly, a gesture hit or enter marks take-off. The next
            // Show call then switches PublicShow to the full HUD.
            if (BattlePlane.instance.isWillFly)
            {
                if (gesture.isHit || gesture.isEnter)
                {
                    BattlePlane.instance.isFlySuccess = true;
                }
            }

            // One-time setup on the first controlled frame: hide the rocket mask, rebuild the
            // layout, start the level timer and, in the BattlePassRing tutorial, send its take-off
            // hint.
            if (BattlePlane.instance.isControlled && !active_mark)
            {
                active_mark = true;
                shootBtMask.hideMask();
                Show();
                GameManager.instance.uiCtrl.hideHintScreenshot();
                GameManager.instance.StartCountTime();

                if (MonoInstance<TurtorialManager>.instance != null)
                {
                    if (PlayingMethod.method == PlayingMethod.Method.BattlePassRing)
                    {
                        MonoInstance<TurtorialManager>.instance.onHintBattleFlySuccess();
                    }
                }
            }

            if (BattlePlane.instance.isControlled)
            {

                // Boost while press() is held or Space is down. The N2O flags flip only on the
                // first frame of the hold, and the plane gains speed every frame.
                if (ispress || Input.GetKey(KeyCode.Space))
                {
                    if(!hasChangeAddSpeedState)
                    {
                        hasChangeAddSpeedState = true;
                        hasChangeReduceSpeedState = false;
                        N2O.startAddSpeed = true;
                        N2O.endAddSpeed = false;
                    }

                    // The boost backdrop is shown outside view 4 only.
                    if (!speed_up_back.gameObject.active && battleCamera.switchVision != 4)
                    {
                        speed_up_back.gameObject.SetActiveRecursively(true);
                    }

                    BattlePlane.instance.AddSpeed();

                    // On the first held frame the AddSpeed sound plays. On the next frame MaxSpeed
                    // plays, once. Both stay flagged until release.
                    if(MonoInstance<AudioController>.instance != null)
                    {
                        if(!MonoInstance<AudioController>.instance.hasPlayAddSpeed)
                        {
                            MonoInstance<AudioController>.instance.hasPlayAddSpeed = true;
                            MonoInstance<AudioController>.instance.play(AudioType.AddSpeed);
                        }
                        else
                        {
                            if(!MonoInstance<AudioController>.instance.isPlayMaxSpeed)
                            {
                                MonoInstance<AudioController>.instance.isPlayMaxSpeed = true;
                                MonoInstance<AudioController>.instance.play(AudioType.MaxSpeed);
                            }
                        }
                    }
                }
                else 
                {
                    // On release, both boost sounds stop and their flags clear, so the next press
                    // starts again from AddSpeed.
                    if (MonoInstance<AudioController>.instance != null)
                    {
                        if (MonoInstance<AudioController>.instance.hasPlayAddSpeed || MonoInstance<AudioController>.instance.isPlayMaxSpeed)
                        {
                            MonoInstance<AudioController>.instance.hasPlayAddSpeed = false;
                            MonoInstance<AudioController>.instance.isPlayMaxSpeed = false;
                            MonoInstance<AudioController>.instance.stop(AudioType.AddSpeed);
                            MonoInstance<AudioController>.instance.stop(AudioType.MaxSpeed);
                        }
                    }

                    if (!hasChangeReduceSpeedState)
                    {
                        hasChangeReduceSpeedState = true;
                        hasChangeAddSpeedState = false;
                        N2O.endAddSpeed = true;
                        N2O.startAddSpeed = false;
                    }

                    // When boost isn't held, the plane loses speed every frame.
                    BattlePlane.instance.ReduceSpeed();

                    if (speed_up_back.gameObject.active)
                    {
                        speed_up_back.gameObject.SetActiveRecursively(false);
                    }
                }
            }
            // Runs whether or not the plane is controlled; PlaneControl returns early until
            // active_mark is set.
            PlaneControl();

            // Runs every frame so the grade image keeps floating up after a pass.
            PassRingResult();

            if (PlayingMethod.method == PlayingMethod.Method.BattleFighting)
            {
                launchRocketControl();
            }
        }
    }
}
