/*
 * Runs the on-screen cockpit display for passenger-plane flights. Awake gathers every child button
 * and routes the pause, view-change and auto-landing buttons to one shared handler. Start and
 * Reset call Init, which clears per-run flags and sets the mission label. SetVision lays out
 * dials, controls and the auto-landing button for camera views 1 to 4. Each frame, Update polls
 * PassengerPlane to refresh labels, oil warnings, tutorial hints and the auto-landing button, then
 * passes joystick or gravity input to the plane through PlaneControl.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPlayPassenger : MonoBehaviour {
	
	public GameObject changeVisionBt;
	public GameObject pauseBt;
	public GameObject autoLanding;
	public SpeedPushBt speedBt;
	public GameObject joy;
	public JoyStickCtrlBt joyControlBt;
	public GravityCtrlButton gravityControlBt;
	public Vector2 speedSlotFirstPixel;
	public Vector2 speedSlotForthPixel;
	public Vector3 speedSlotFirstPos;
	public Vector3 speedSlotForthPos;
	public MainCameraSmoothFollow passengerCamera;
	public GameObject secondVision;	
	public GameObject forthVision;
	public int add_oil_cost;
	public GameObject oilHint;
	/// <summary>
	/// Oil level at or below which the warning blinks and the alarm repeats. Below half of it, the
	/// add-oil prompt is raised once per run.
	/// </summary>
	public float startHintValue;
	public UILabel distanceLeft;
	public UISprite distanceBackOnFirstVision;
	public Vector3 radarFirstVisionPos;
	public Vector3 radarForthVisionPos;
	public Vector3 altitudeFirstVisionPos;
	public Vector3 altitudeForthVisionPos;
	public Vector3 oilFirstVisionPos;
	public Vector3 oilForthVisionPos;
	public Vector3 heightFirstVisionPos;
	public Vector3 heightForthVisionPos;
	public UISprite canFlyHint;
	public Vector3 autoLandingFirstVisionPos;
	public Vector3 autoLandingForthVisionPos;
	private string autoLandingFirst;
	private string autoLandingForth;
	public Vector2 autoLandingFirstVisionPixelInset;
	public Vector2 autoLandingForthVisionPixelInset;
	
	public Transform radarDial;
	public Transform altitudeDial;
	public Transform oilDial;
	public Transform speedDial;
	public UILabel speedValueOnForthVision;
	public Vector3 distanceLeftFirstVisionPos;
	public Vector3 distanceLeftForthVisoinPos;
	public Color canAutoLandingColor;
	public Color notAutoLandingColor;
	private bool canAutoLandingClick=true;
	
	private string firstSpeedPush;
	private string firstSpeedSlot;
	private string forthSpeedPush;
	private string forthSpeeedSlot;
	public UILabel height;
	public UISprite logo;
	public UILabel hintScreenShotPath;
	/// <summary>
	/// Seconds built up toward the next low-oil alarm sound. Paired with timeDelay, so the sound
	/// repeats once per timeDelay while oil stays low.
	/// </summary>
	private float hasDelay = 0;
	private float timeDelay = 1.0f;
	
	public UIarriveGoalBtCtrl arriveGoal;
	public bool canArriveGoalBtShow = false;
	public UISprite speedUpTutorial;
	private string runwayHint;
	/// <summary>
	/// Separate timer for blinking the oil hint. It flips the hint every half of timeDelay (0.5 s
	/// with the default of 1), so the hint flashes twice as often as the alarm sounds.
	/// </summary>
	private float oilHintTimeDelay = 0;
	
	/// <summary>
	/// Filled in Awake and read by DisableButton and EnableButton.
	/// </summary>
	public List<UIButton> allBts = new List<UIButton>();
	/// <summary>
	/// Records which runway hint sprite is showing, so Update swaps the sprite only when take-off
	/// readiness changes, not on every frame.
	/// </summary>
	private bool canFly = false;
	private string canFlyUpHint;
	
	
	
	void Awake()
	{	
		// The true argument also collects buttons under inactive objects, so buttons belonging to
		// hidden views are included.
		UIButton[] buttons = this.GetComponentsInChildren<UIButton>(true);
		for(int i=0;i<buttons.Length;i++)
		{
			allBts.Add(buttons[i]);
		}
		
		// All three buttons share one handler, which tells them apart by comparing the sender with
		// each field.
		UIEvent.AddClickEvent(pauseBt, UIpalypassengerEvent);
		UIEvent.AddClickEvent(changeVisionBt, UIpalypassengerEvent);
		UIEvent.AddClickEvent(autoLanding, UIpalypassengerEvent);
		
	}
	
	void Start () {
		Init();
	}
	
	/// <summary>
	/// Called from Start and from Reset. Show runs first, so the layout is rebuilt for the current
	/// view before the flags and labels below are cleared.
	/// </summary>
	void Init()
	{		
		Show();
		
		hasHintAddOil = false;
		hasTutorialFlyUp = false;
		logo.gameObject.SetActiveRecursively(false);
		hintScreenShotPath.gameObject.SetActiveRecursively(false);
		
		// Only the four objective modes get a task counter starting at zero, for example
		// "TASK:0/3" when GoalController.goalNum is 3. Forced landing shows a warning instead. In
		// the flying-land mode, Update overwrites the label with the distance.
		if(PlayingMethod.method==PlayingMethod.Method.PassengerCollectMedal ||
			 PlayingMethod.method==PlayingMethod.Method.PassengerFlyToGoal	||
			 PlayingMethod.method==PlayingMethod.Method.PassengerSavePerson ||
			 PlayingMethod.method==PlayingMethod.Method.PassengerTransportGoods	)
		 {
			 distanceLeft.text = "TASK:0/"+GoalController.goalNum;
		 }else if(PlayingMethod.method==PlayingMethod.Method.PassengerForceLanding)
		 {
			 distanceLeft.text = "WARNING!";
		 }
		
		Resources.UnloadUnusedAssets();
			
		// The hint sprite and canFly are reset together, so Update's take-off check starts from
		// the not-ready state.
		canFlyHint.spriteName=runwayHint;
		canFly = false;
		canAutoLandingClick=true;
	}
	
	/// <summary>
	/// Points passengerCamera at the game manager's main camera. The view-change button and Show
	/// read switchVision from it.
	/// </summary>
	public void Loader()
	{
		passengerCamera = GameManager.instance.mainCamera;
		arriveGoal.loader();
	}
	
	/// <summary>
	/// Called every half timeDelay from Update while oil is low, so each call flips the hint's
	/// visibility.
	/// </summary>
	public void ChangeHintState()
	{
		if(oilHint.gameObject.active==true)
		{
			oilHint.gameObject.active = false;
		}else
		{
			oilHint.gameObject.active = true;
		}
	}
	
	public void DisableButton()
	{
		// Entries that are null are skipped, so buttons destroyed since Awake do not stop the
		// loop.
		for(int i=0;i<allBts.Count;++i)
		{
			UIButton bt = allBts[i];
			if(bt!=null)
			{
				bt.isEnabled=false;
			}
		}
	}
	
	public void EnableButton()
	{
		for(int i=0;i<allBts.Count;++i)
		{
			UIButton bt = allBts[i];
			if(bt!=null)
			{
				bt.isEnabled=true;
			}
		}
	}
	
	
	public void UIpalypassengerEvent(GameObject btn)
	{
		
		if(btn==pauseBt)
		{
			GameManager.instance.Pause();
		}else if(btn == changeVisionBt)
		{
			if(GameManager.gameOver==false)
			{
				// Steps the view 1→2→3→4→1. The button does nothing once the game is over.
				passengerCamera.switchVision++;
				if(passengerCamera.switchVision>4)
				{
					passengerCamera.switchVision = 1;
				}
				this.SetVision(passengerCamera.switchVision);
			}
		}else if(btn == autoLanding)
		{
			//自动降落
			if(GameData.readHasBuyAutoLanding()==true)
			{
				// With auto-landing owned, the button hides, the plane starts landing and the
				// speed control resets. Setting canAutoLanding false keeps the button hidden
				// afterwards through Update. Without it, play is frozen with timeScale 0 while the
				// purchase prompt shows.
				autoLanding.gameObject.active = false;
				PassengerPlane.instance.SetAutoLanding();
				PassengerPlane.instance.canAutoLanding=false;
				speedBt.Reset();
			}else
			{
				Time.timeScale=0;
				GameManager.instance.HintBuyAutoLanding();
			}
			
			
			
		}
		
	}
	
	void playLackOilAudio()
	{
		if(MonoInstance<AudioController>.instance!=null)
		{
			MonoInstance<AudioController>.instance.play(AudioType.LackOfOil);
		}
	}
	
	/// <summary>
	/// 视角变化时，切换控制按钮
	/// </summary>
	public void SetVision(int visionID)
	{
		// For every view, gravity mode shows the tilt control and hides the joystick, and joystick
		// mode does the reverse. The branches below then adjust this, and view 3 hides both.
		if(GameData.isGravityContrl)
		{
			gravityControlBt.gameObject.SetActiveRecursively(true);
			joy.gameObject.SetActiveRecursively(false);
		}else{
			gravityControlBt.gameObject.SetActiveRecursively(false);
			joy.gameObject.SetActiveRecursively(true);
		}
		// View 1: dials go to their first-view positions, the speed dial shows, the auto-landing
		// button takes its first-view sprite and size, and the speed button drives UISliderFirst.
		if(visionID==1)
		{
			if(GameData.isGravityContrl)
			{
				gravityControlBt.enabled=true;
			}else{
				joy.gameObject.SetActiveRecursively(true);
				joyControlBt.gameObject.SetActiveRecursively(true);
			}
			secondVision.gameObject.SetActiveRecursively(false);
			forthVision.gameObject.SetActiveRecursively(false);
			
			radarDial.localPosition=radarFirstVisionPos;
			oilDial.localPosition=oilFirstVisionPos;
			altitudeDial.localPosition=altitudeFirstVisionPos;
			
			speedDial.gameObject.SetActiveRecursively(true);
			
			autoLanding.transform.localPosition = autoLandingFirstVisionPos;
			
			autoLanding.GetComponent<UIButton>().normalSprite=autoLandingFirst;
			autoLanding.GetComponent<UISprite>().spriteName=autoLandingFirst;
			autoLanding.GetComponent<UISprite>().SetDimensions((int)autoLandingFirstVisionPixelInset.x, (int)autoLandingFirstVisionPixelInset.y);
			
			
			distanceBackOnFirstVision.gameObject.active=true;
			distanceLeft.transform.localPosition=distanceLeftFirstVisionPos;
			
			height.transform.localPosition = heightFirstVisionPos;
			
			passengerCamera.SetFirstVision();
			
			arriveGoal.setBtPos(visionID);
			// Frees assets that the sprite swap left unreferenced.
			Resources.UnloadUnusedAssets();
			
			
			speedBt.UISliderFirst.gameObject.SetActive(true);
			
			speedBt.UIsliderFour.gameObject.SetActive(false);
			speedBt.Slider = speedBt.UISliderFirst;
		}else if(visionID==2)
		{		
			if(GameData.isGravityContrl)
			{
				gravityControlBt.enabled=true;
			}else{
				joy.gameObject.SetActiveRecursively(true);
				joyControlBt.gameObject.SetActiveRecursively(true);
			}
			secondVision.gameObject.SetActiveRecursively(true);
			forthVision.gameObject.SetActiveRecursively(false);
			//this table dont show
			speedDial.gameObject.SetActiveRecursively(false);
			altitudeDial.gameObject.SetActiveRecursively(false);
			arriveGoal.setBtPos(visionID);
		}else if(visionID==3)
		{
			// View 3 removes every flight control, including the speed button, and disables the
			// gravity control. Dials return to their first-view positions.
			secondVision.gameObject.SetActiveRecursively(false);
			forthVision.gameObject.SetActiveRecursively(false);
			//no control
			speedBt.gameObject.active=false;
			gravityControlBt.enabled=false;
			joy.gameObject.SetActiveRecursively(false);
			joyControlBt.gameObject.SetActiveRecursively(false);
			
			radarDial.localPosition=radarFirstVisionPos;
			oilDial.localPosition=oilFirstVisionPos;
			altitudeDial.localPosition=altitudeFirstVisionPos;
			
			speedDial.gameObject.SetActiveRecursively(true);
			
			distanceBackOnFirstVision.gameObject.active=true;
			distanceLeft.transform.localPosition=distanceLeftFirstVisionPos;
			
			height.transform.localPosition = heightFirstVisionPos;
			arriveGoal.setBtPos(visionID);
		}else if(visionID==4)
		{
			// View 4 restores the speed button, shows the altitude dial instead of the speed dial,
			// moves everything to the fourth-view positions and switches the speed button to
			// UIsliderFour.
			if(GameData.isGravityContrl)
			{
				gravityControlBt.enabled=true;
			}else{
				joy.gameObject.SetActiveRecursively(true);
				joyControlBt.gameObject.SetActiveRecursively(true);
			}
			secondVision.gameObject.SetActiveRecursively(false);
			forthVision.gameObject.SetActiveRecursively(true);
			
			speedBt.gameObject.active=true;
		
			
			speedDial.gameObject.SetActiveRecursively(false);
			altitudeDial.gameObject.SetActiveRecursively(true);
			
			height.transform.localPosition = heightForthVisionPos;
			
			radarDial.localPosition=radarForthVisionPos;
			altitudeDial.localPosition=altitudeForthVisionPos;
			oilDial.localPosition=oilForthVisionPos;
			
			
			distanceBackOnFirstVision.gameObject.active=false;
			distanceLeft.transform.localPosition=distanceLeftForthVisoinPos;
			
			autoLanding.transform.localPosition = autoLandingForthVisionPos;
			autoLanding.GetComponent<UIButton>().normalSprite=autoLandingForth;
			autoLanding.GetComponent<UISprite>().spriteName=autoLandingForth;
			autoLanding.GetComponent<UISprite>().SetDimensions((int)autoLandingForthVisionPixelInset.x, (int)autoLandingForthVisionPixelInset.y);
			arriveGoal.setBtPos(visionID);
			Resources.UnloadUnusedAssets();
			
			
			speedBt.UISliderFirst.gameObject.SetActive(false);
			
			speedBt.UIsliderFour.gameObject.SetActive(true);
			speedBt.Slider = speedBt.UIsliderFour;
			
		}
		
		// When auto-landing is unavailable, the button is hidden outside view 4. In view 4 it
		// stays visible, tinted notAutoLandingColor and disabled. When it is available, the button
		// is shown in every view, and view 4 also restores its colour and click.
		if(PassengerPlane.instance.canAutoLanding==false)
		{
			if(visionID!=4)
			{
				autoLanding.gameObject.active=false;
			}else
			{
				autoLanding.gameObject.active=true;
				autoLanding.GetComponent<UISprite>().color=notAutoLandingColor;
				autoLanding.GetComponent<UIButton>().isEnabled = false;
			}
		}else
		{
			if(visionID!=4)
			{
				autoLanding.gameObject.active=true;
			}else
			{
				autoLanding.gameObject.active=true;
				autoLanding.GetComponent<UISprite>().color=canAutoLandingColor;
				autoLanding.GetComponent<UIButton>().isEnabled = true;
			}
		}
	}
	
	public void Show()
	{
		
		// SetActiveRecursively(true) turns on every child, including panels the current view
		// should hide. SetVision at the end therefore reapplies the view layout.
		gameObject.SetActiveRecursively(true);
		if(canArriveGoalBtShow)
		{
			// The arrive-goal button's bottom strip shows only in view 4.
			if(GameManager.instance.mainCamera.switchVision==4)
			{
				arriveGoal.showBottom();
			}else
			{
				arriveGoal.hideBottom();
			}
			arriveGoal.showArriveGoalBt();
			arriveGoal.setBtPos(GameManager.instance.mainCamera.switchVision);
		}else
		{
			arriveGoal.hideBottom();
			arriveGoal.hideArriveGoalBt();
		}
		this.SetVision(passengerCamera.switchVision);
	}
	
	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void Reset()
	{
		// Init rebuilds the HUD and flags first, then the joystick and arrive-goal button reset
		// their own state.
		Init();
		PassengerJoystick.instance.Reset();
		arriveGoal.reset();
	}
	
	/// <summary>
	/// Latched once the plane leaves the runway. After that the fly-up hand tutorial is not started
	/// again until Init clears it.
	/// </summary>
	private bool hasTutorialFlyUp=  false;
	/// <summary>
	/// 停止飞机向上飞的动画教程
	/// </summary>
	private void stopTutorailFlyUp()
	{
		if(MonoInstance<TurtorialManager>.instance!=null)
		{
			// Stops the hand animation only if it is currently showing, so repeated calls on later
			// frames do nothing.
			if(MonoInstance<TurtorialManager>.instance.ojHand.active==true)
			{
				MonoInstance<TurtorialManager>.instance.stopAnimation(MonoInstance<TurtorialManager>.instance.ojHand.animation,"handMoveDown");
				MonoInstance<TurtorialManager>.instance.ojHand.active=false;
			}
		}
	}
	
	void Update () {
		
		
		// The whole update is skipped until a passenger plane exists.
		if(PassengerPlane.instance!=null)
		{
			if(PlayingMethod.method==PlayingMethod.Method.PassengerFlyingLand
				&&Time.frameCount%3==0)
			{
				// Refreshed every third frame and truncated, so a distance of 152.7 shows as
				// "D:152M".
				distanceLeft.text = "D:"+((int)Radar.instance.DistancePlaneTarget()).ToString()+"M";
			}
			
			if(speedValueOnForthVision.gameObject.active==true&&Time.frameCount%6==0)
			{
				// Refreshed every sixth frame, showing fly_speed times 3.6 truncated: a speed of
				// 50 shows as 180.
				speedValueOnForthVision.text = ""+((int)(PassengerPlane.instance.fly_speed*3.6f));
			}
			
			// Escape pauses only outside tutorials and before game over.
			if (Input.GetKeyDown(KeyCode.Escape) && !MonoInstance<TurtorialManager>.instance.isInTurtorial && !GameManager.gameOver)
	        {
	            GameManager.instance.Pause();
	        }
			
			//when on the runway and speed reaches the take-off speed, the plane can take off, so hint
			if(canFly==false&&PassengerPlane.instance.isOnRunway==true&&
			   PassengerPlane.instance.fly_speed>=PassengerPlane.instance.minUpSpeed)
			{
				// Off the runway neither branch runs, so the last hint stays. Each change swaps
				// the sprite once.
				canFly = true;
				Resources.UnloadUnusedAssets();
				canFlyHint.spriteName=canFlyUpHint;
			}else if(canFly==true&&PassengerPlane.instance.fly_speed<PassengerPlane.instance.minUpSpeed&&
					PassengerPlane.instance.isOnRunway==true)
			{
				canFly = false;
				Resources.UnloadUnusedAssets();
				canFlyHint.spriteName=runwayHint;
			}
			
			// Blinking and the alarm run only during active play. Pause or game over hides the
			// hint but keeps both timers, so the timing resumes where it stopped.
			if(PassengerPlane.instance.oil<=startHintValue&&GameManager.instance.isPause==false
				&&GameManager.gameOver==false)
			{
				
				hasDelay+=Time.deltaTime;
				oilHintTimeDelay+=Time.deltaTime;
				// Example: with timeDelay 1, the alarm plays after one second of low oil, and the
				// hint has flipped once by then.
				if(hasDelay>=timeDelay)
				{
					hasDelay=0;
					playLackOilAudio();
				}
				
				if(oilHintTimeDelay>0.5f*timeDelay)
				{
					oilHintTimeDelay=0;
					ChangeHintState();
				}
				
			}else if(oilHint.gameObject.active==true )
			{
				oilHint.gameObject.active = false;
			}
			
			// The speed-up hint is forced off during game over, pause or a tutorial. Otherwise it
			// follows the rule below.
			if(GameManager.gameOver==true
				||GameManager.instance.isPause==true
				||MonoInstance<TurtorialManager>.instance.isInTurtorial==true)
			{
				if(speedUpTutorial.gameObject.active==true)
				{
					speedUpTutorial.gameObject.active=false;
				}
			}else
			{
				if(speedUpTutorial.gameObject.active==true)
				{
					// The speed-up hint shows only when the plane is stopped (below 0.001) in
					// views 1–2. A speed of 0.001 or more, or view 3 or 4, hides it.
					if(PassengerPlane.instance.fly_speed>=0.001f||GameManager.instance.mainCamera.switchVision>2)
					{
						speedUpTutorial.gameObject.active=false;
					}
				}else
				{
					if(speedUpTutorial.gameObject.active==false&&
						PassengerPlane.instance.fly_speed<0.001f&&GameManager.instance.mainCamera.switchVision<=2)
					{
						speedUpTutorial.gameObject.active=true;	
					}
				}
			}
			
			// The hand tutorial plays only on the runway at take-off speed, with joystick
			// steering, outside view 3 and during active play. Any other runway state stops it.
			// The first frame off the runway sets hasTutorialFlyUp, so the tutorial does not come
			// back.
			if(MonoInstance<TurtorialManager>.instance!=null&&
				MonoInstance<TurtorialManager>.instance.isInTurtorial==false)
			{
				if(hasTutorialFlyUp==false)
				{
					if(PassengerPlane.instance.isOnRunway==true)
					{
						if(PassengerPlane.instance.fly_speed>=PassengerPlane.instance.minUpSpeed&&
						GameData.isGravityContrl==false&&GameManager.gameOver==false&&
						GameManager.instance.isPause==false&&GameManager.instance.mainCamera.switchVision!=3)
						{
							if(MonoInstance<TurtorialManager>.instance.ojHand.active==false)
							{
								MonoInstance<TurtorialManager>.instance.ojHand.active=true;
								MonoInstance<TurtorialManager>.instance.ojHand.transform.localScale = Vector3.one;
								MonoInstance<TurtorialManager>.instance.playAnimation(MonoInstance<TurtorialManager>.instance.ojHand.animation,"handMoveDown");
							}
						}else
						{
							stopTutorailFlyUp();
						}
					}else
					{
						//when finished,can not run the tutorial
						hasTutorialFlyUp = true;
						stopTutorailFlyUp();
					}
				}else
				{
					stopTutorailFlyUp();	
				}
			}
			
			
			// This is the per-frame version of the auto-landing rule in SetVision. In view 4,
			// isEnabled is checked first, so tinting and disabling happen once rather than every
			// frame. When auto-landing is available, pause or game over hides the button, and it
			// is restored once play resumes.
			if(PassengerPlane.instance.canAutoLanding==false)
			{
				if(passengerCamera.switchVision!=4)
				{
					if(autoLanding.gameObject.active==true)
					{
						autoLanding.gameObject.active=false;
					}
				}else if(passengerCamera.switchVision==4)
				{
					if(autoLanding.GetComponent<UIButton>().isEnabled==true)
					{
						autoLanding.gameObject.active=true;
						autoLanding.GetComponent<UISprite>().color = notAutoLandingColor;
						autoLanding.GetComponent<UIButton>().isEnabled = false;
					}
				}
			}else
			{
				if(passengerCamera.switchVision!=4)
				{
					if(autoLanding.gameObject.active==false&&GameManager.instance.isPause==false
						&&GameManager.gameOver==false)
					{
						autoLanding.gameObject.active=true;
						autoLanding.GetComponent<UISprite>().color = canAutoLandingColor;
						autoLanding.GetComponent<UIButton>().isEnabled = true;
					}else if(GameManager.instance.isPause==true||GameManager.gameOver==true)
					{
						if(autoLanding.gameObject.active==true)
						{
							autoLanding.gameObject.active = false;
						}
					}
				}else if(passengerCamera.switchVision==4)
				{
					if(autoLanding.GetComponent<UIButton>().isEnabled==false&&
						GameManager.instance.isPause==false&&GameManager.gameOver==false)
					{
						autoLanding.gameObject.active=true;
						autoLanding.GetComponent<UISprite>().color = canAutoLandingColor;
						autoLanding.GetComponent<UIButton>().isEnabled = true;
					}else if(GameManager.instance.isPause==true||GameManager.gameOver==true)
					{
						if(autoLanding.gameObject.active==true)
						{
							autoLanding.gameObject.active = false;
						}
					}
				}
			}
			
			
			//油量不够提示
			if(hasHintAddOil==false&&PassengerPlane.instance.oil<startHintValue*0.5f)
			{
				// Raised once when oil drops below half of startHintValue, for example under 10
				// when startHintValue is 20. Init clears hasHintAddOil for the next run.
				GameManager.instance.HintAddOil();
				hasHintAddOil=true;
			}
			
			PlaneControl();
		}

	}
	public bool hasHintAddOil = false;
	/// <summary>
	/// Reads the active control's flags every frame. For each axis, one direction wins in the order
	/// left, right, centre (or up, down, centre). If no flag is set, no call is made and the plane
	/// keeps its previous command.
	/// </summary>
	public void PlaneControl(){
		if(GameData.isGravityContrl){
			if(gravityControlBt.isLeft){
				PassengerPlane.instance.setLeft();
			}else if(gravityControlBt.isRight){
				PassengerPlane.instance.setRight();
			}else if(gravityControlBt.isMiddleOfLeftRight){
				PassengerPlane.instance.CancleLeftRight();
			}
			if(gravityControlBt.isUp){
				PassengerPlane.instance.setUp();
			}else if(gravityControlBt.isDown){
				PassengerPlane.instance.setDown();
			}else if(gravityControlBt.isMiddleOfUpDown){
				PassengerPlane.instance.CancleUpDown();
			}
			
		}else{
			if(joyControlBt.isLeft){
				PassengerPlane.instance.setLeft();
			}else if(joyControlBt.isRight){
				PassengerPlane.instance.setRight();
			}else if(joyControlBt.isMiddleOfLeftRight){
				PassengerPlane.instance.CancleLeftRight();
			}
			if(joyControlBt.isUp){
				PassengerPlane.instance.setUp();
			}else if(joyControlBt.isDown){
				PassengerPlane.instance.setDown();
			}else if(joyControlBt.isMiddleOfUpDown){
				PassengerPlane.instance.CancleUpDown();
			}
		}
		
	}
}
