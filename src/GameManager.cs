/*
 * Runs one level of play. On start it spawns the audio and FX prefabs, then builds the passenger
 * or battle scene that TaskData selects. After that it handles pause, resume, retry, reset,
 * screenshots and the end of a level. Most methods branch on TaskData.isPassengerTask, or on which
 * plane singleton exists, and forward to the matching UI, camera and timer objects. Other scripts
 * read the static instance, gameOver and deltaTime, and Retry and OnApplicationFocus share the
 * energy bookkeeping kept in GameData. The end of a level runs in stages: Complete saves the
 * results and may schedule tempComplete, which then schedules uiComplete.
 */
using UnityEngine;

public class GameManager : MonoBehaviour 
{
	/// <summary>
	/// Per-frame step copied from Time.deltaTime in Update and capped at 1/15 second while time
	/// runs, so movement code can read one clamped value.
	/// </summary>
	public static float deltaTime;
	
	public const int EndCountShowAds = 1;
	public SpeedPushBt speedBt;
	public MainCameraSmoothFollow mainCamera;			
	public BattlePlaneCamera battleCamera;			
	public RingController ringCtrl;			
	public GameObject flyTrigger;			
	public GameObject turnTrigger;			
	public UICtroller uiCtrl;			
	public SceneLoader sceenLoader;			
	public Sea sea;			
	public Sky sky;		
	public BattleSceneLoader battleSceenLoader;			
	public bool isPause;			
	
	public PassengerPlaneTime passengerTime;			
	public AnimationCurve curveCtrlX;			
	public GoodsMove goods;
	public Camera uiCamera;
	public Camera tutorialCamera;

	public Camera cameraMain;	
	public int standardWidth;	
	
	public bool isShowRate;
	
	private GameObject audioCtrl;
	
	public static int endCount;
	
	private string screenShotPath = string.Empty;
	
	private float startPassRingTime;
	
	private GameObject fxCtrl;
	
	/// <summary>
	/// Static, so it survives scene loads; Complete sets it, and Init, Reset and Retry clear it.
	/// </summary>
	public static bool gameOver;
	
	public enum FailReason
   	{
   		NULL = 0,
       	LackOil  = 1, 
       	PlaneDestroy = 2,
   		TimeNotEnough = 3,
		NoTime = 4
   	}
   	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null once the play scene is destroyed.
	/// </summary>
	public static GameManager instance;
	
	public FailReason failReason;			
	/// <summary>
	/// Chooses between the standard ending camera (switchVision) and setSuccessPos, and whether
	/// Complete schedules tempComplete; set by Complete or originComplete.
	/// </summary>
	public bool isOriginComplete;			

	void Awake()
	{
		// Assigned before anything else so other objects can reach the manager from their own
		// Start.
		instance = this;
		// The device class picks the full or the reduced FX prefab; fxCtrl holds the spawned copy.
		if(GameData.isGoodDevice)
		{
			fxCtrl = Instantiate( Resources.Load("gameResource/FXManager" ) ) as GameObject;
		}
		else
		{
			fxCtrl = Instantiate( Resources.Load("gameResource/FXManagerForSmallDevice" ) ) as GameObject;			
		}	
	}
	
	public void buyCoin()
	{
		// A time scale of 0 stops physics and scaled timers while the purchase UI is up; Play or
		// Resume sets it back to 1.
		Time.timeScale = 0;
		uiCtrl.buyCoin();
	}
	
	public void Complete( float delayTime)
	{
		gameOver = true;
		isPause = false;
		
		if(PassengerPlane.instance != null)
		{
			// isOriginComplete becomes false only for a successful level outside the two passenger
			// landing modes; a failure or a landing mode makes it true. Example: a successful
			// PassengerCollectMedal gives false, and a successful PassengerForceLanding gives
			// true.
			if(PassengerPlane.instance.isSuccess && PlayingMethod.method != PlayingMethod.Method.PassengerFlyingLand
				&& PlayingMethod.method != PlayingMethod.Method.PassengerForceLanding)
			{
				isOriginComplete = false;
			}
			else if(!PassengerPlane.instance.isSuccess || PlayingMethod.method == PlayingMethod.Method.PassengerFlyingLand
						|| PlayingMethod.method == PlayingMethod.Method.PassengerForceLanding)
			{
				isOriginComplete = true;
			}
		}
		else
		{
			// Reached when PassengerPlane.instance is null; BattlePlane.instance is then read
			// without a check, and only BattleFlyingLand counts as a landing mode.
			if(BattlePlane.instance.isSuccess && PlayingMethod.method != PlayingMethod.Method.BattleFlyingLand)
			{
				isOriginComplete = false;
			}
			else if(!BattlePlane.instance.isSuccess || PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand)
			{
				isOriginComplete = true;
			}
		}
		//modify the camera vision to success
		uiCtrl.DisableControl();
		// Only a successful level changes the camera, the success count and the star record; a
		// failed level only stops its timer here.
		if(TaskData.isPassengerTask)
		{
			passengerTime.StopCountTime();							
			if(PassengerPlane.instance.isSuccess)					
			{
				if(isOriginComplete)
				{
					mainCamera.switchVision = 3;
				}
				else
				{
					mainCamera.setSuccessPos();					
				}
				
				GameData.success_number ++;					
				GameData.setSuccessNumber(GameData.success_number);					
				
				// The saved star flags are: passed, a mode-dependent flag, and not restarted. For
				// collect-medal and forced-landing the middle flag is not having used oil; for the
				// other passenger modes it is whether the star was collected.
				if(PlayingMethod.method == PlayingMethod.Method.PassengerCollectMedal || PlayingMethod.method == PlayingMethod.Method.PassengerForceLanding)
				ThreeStarTask.SaveLevelStarState(TaskData.passengerTask[TaskData.currentPassengerTask].levelID, true, !PassengerPlane.instance.isUseOil, !PassengerPlane.instance.isRestart);
				else
				ThreeStarTask.SaveLevelStarState(TaskData.passengerTask[TaskData.currentPassengerTask].levelID, true, PassengerPlane.instance.isCollectStar, !PassengerPlane.instance.isRestart);						
						
				uiCtrl.uiplayPassenger.SetVision(3);											
			}
		}
		else
		{
			StopCountTime();							
			if(BattlePlane.instance.isSuccess)
			{
				GameData.success_number ++;					
				GameData.setSuccessNumber(GameData.success_number);
				// BattleFighting moves its camera later, in tempComplete, instead of here.
				if(PlayingMethod.method != PlayingMethod.Method.BattleFighting)
				{
					if(isOriginComplete)
					{
						battleCamera.switchVision = 3;
					}
					else
					{
						battleCamera.setSuccessPos();					
					}						
				}
				
				// For battle collect-medal and pass-ring the middle star flag is whether
				// first-person view was used; otherwise it is whether the star was collected.
				if(PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal || PlayingMethod.method == PlayingMethod.Method.BattlePassRing)
				ThreeStarTask.SaveLevelStarState(TaskData.battleTask[TaskData.currentBattleTask].levelID, true, BattlePlane.instance.isUseFirstView, !BattlePlane.instance.isRestart);																	
				else
				ThreeStarTask.SaveLevelStarState(TaskData.battleTask[TaskData.currentBattleTask].levelID, true, BattlePlane.instance.isCollectStar, !BattlePlane.instance.isRestart);				
				
				uiCtrl.uiplayBattle.SetVision(3);										
			}
		}			
		
		//Save the game's data.
		GameData.saveData();		
		
		uiCtrl.hideHintScreenshot();
		// Only the standard ending and BattleFighting get the delayed tempComplete. Invoke finds
		// the method by its string name, so renaming tempComplete would stop the call.
		if(isOriginComplete || PlayingMethod.method == PlayingMethod.Method.BattleFighting)
		{
			Invoke("tempComplete", delayTime);									
		}
	}
	
	
    public void ContinueCountTime()
    {
    	uiCtrl.ContinueCountTime();
	}

	public void hideHintScreenshotPath()
	{
		if(!TaskData.isPassengerTask)
		{
			uiCtrl.uiplayBattle.hintScreenShotPath.gameObject.SetActiveRecursively(false);
		}
		else
		{
			uiCtrl.uiplayPassenger.hintScreenShotPath.gameObject.SetActiveRecursively(false);
		}
	}


	public void HintAddOil()
	{
		// Like buyCoin, freezes time while the offer is shown.
		Time.timeScale = 0;
		uiCtrl.HintAddOil();
	}


	public void HintBuyAutoLanding()
	{
		Time.timeScale = 0;
		uiCtrl.HintBuyAutoLanding();
	}

	public void HintEnergyNotEnough()
	{
		// Unlike the other hints, leaves the time scale unchanged.
		uiCtrl.HintEnergyNotEnough();
	}

	/// <summary>
	/// Clears gameOver, sets PlayingMethod from the current task and loads that side's scene,
	/// camera and mode objects; Start calls it after the audio prefab is spawned.
	/// </summary>
	private void Init()
	{
		gameOver = false;
		// A task the level picker (TempButton) set up is kept; a level started with none flies line 0's.
		bool debugTask = PlaneShowGameManager.isDebuging && TaskData.taskData == null;
		
		// In debug runs the plane, daily task, player level and game data tables are initialised
		// here, before the task is read.
		if (PlaneShowGameManager.isDebuging)
		{
			if (debugTask)
			{
				TaskData.isPassengerTask = true;
				
				TaskData.Init();
				TaskData.GetPassengerTask();
				
				PlayingMethod.method = PlayingMethod.Method.PassengerCollectMedal; //游戏方式
			}
			
			PlaneData.BattlePlaneDataInit();
			PlaneData.PassengerPlaneDataInit();
			
			DailyTask.Init();
			PlayerLevel.Init();
			GameData.Init();
		}
		
		if(TaskData.isPassengerTask)
		{
			// The task's taskID is cast straight to a PlayingMethod value, so task IDs must follow
			// the enum's numbering.
			PlayingMethod.method = (PlayingMethod.Method)TaskData.passengerTask[TaskData.currentPassengerTask].taskID;
			PlayingMethod.previousMethod = PlayingMethod.method;
			
			// Runs after the task's method is read, so a debug run that had no task flies
			// PassengerFlyingLand, not the PassengerCollectMedal set above.
			if (debugTask)
			{
				PlayingMethod.method = PlayingMethod.Method.PassengerFlyingLand;
			}
			
			sceenLoader.Loader();
			mainCamera.Loader();	
		}
		else
		{
			PlayingMethod.method = (PlayingMethod.Method)TaskData.battleTask[TaskData.currentBattleTask].taskID;
			PlayingMethod.previousMethod = PlayingMethod.method;

			// The rocket manager is loaded and active only in BattleFighting; other battle modes
			// switch it off.
			if(PlayingMethod.method == PlayingMethod.Method.BattleFighting)
			{
				RocketManager.instance.gameObject.SetActiveRecursively(true);
				RocketManager.instance.loader();
			}
			else
			{
				RocketManager.instance.gameObject.SetActiveRecursively(false);	
			}
			
			battleSceenLoader.Loader();
			battleCamera.Loader();
			
			// Trail may be absent and is checked for null; BattleRadar.instance is used without a
			// check.
			if(Trail.instance != null)
			{
				Trail.instance.Loader();
			}
			
			BattleRadar.instance.loader();
		}
		
		// The UI and the sea load last, after PlayingMethod and the scene are set.
		uiCtrl.Loader();
		sea.Loader();
	}
	
	public void LevelUp()
	{
		isPause = false;
		
		uiCtrl.LevelUp();
	}
	
	private void loadAudioController()
	{
		if(TaskData.isPassengerTask)
		{
			audioCtrl = Instantiate( Resources.Load("gameResource/AudioInPassenger" ) ) as GameObject;	
		}
		else
		{
			audioCtrl = Instantiate( Resources.Load("gameResource/AudioInBattle" ) ) as GameObject;
		}	
	}
	
	public void Menu()
	{
		// Time scale is global and survives scene loads, so it goes back to 1 before leaving;
		// preState records that the player came from Play.
		Time.timeScale = 1;
		isPause = false;
		
		GameState.preState = GameState.State.Play;
		UnLoadSceneOnPlay.unLoadScene();
		Loading.LoadLevel("1.PlaneShow");
	}
	
	/// <summary>
	/// Losing focus saves the leave time in whole seconds; regaining focus may return to the menu
	/// when isShowRate is set, then credits the energy earned while away.
	/// </summary>
	void OnApplicationFocus( bool focus )
	 {
	 if ( focus == false )
	 {
		GameData.leaveTime = System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond;
     	GameData.setLeaveTime(GameData.leaveTime);
     	GameData.saveData();
	 }
	 else
	 {	 	
	 	if(isShowRate)
		{
			onRateButtonClick();
		}
		
	 	
	 	long currentTime = System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond;
     	// Energy refills only below the cap of 10, and only if the clock has moved past the saved
     	// leave time.
     	if(currentTime > GameData.readLeaveTime() && GameData.readEnergy() < 10)
     	{
	 		// Seconds still needed for the next energy, minus the time counted up to now.
	 		// Zero or less means the wait is over, and energy is set straight to the cap of 10.
	 		float remainingTime = GameData.readEnergyNeedTime() - (currentTime - GameData.readStartCountTime()); 
			
			if(remainingTime <= 0)
			{
				GameData.currentEnergy = 10;								
				GameData.setEnergy(GameData.currentEnergy);
			}
			else
			{
				float passedTimeSenceLeave = currentTime - GameData.readStartCountTime(); 
				// Example: energyNeedTime 2400 and 1500 seconds since counting started give
				// remainingTime 900 and extraEnergy 1500/1200 = 1, so energy rises by one (capped
				// at 10) and 900 becomes the new wait.
				int extraEnergy = (int)(passedTimeSenceLeave/1200.0f);
				if(extraEnergy > 0)
				{
					GameData.currentEnergy = GameData.readEnergy() + extraEnergy;
					if(GameData.currentEnergy > 10)
					{
						GameData.currentEnergy = 10;
					}										
					GameData.setEnergy(GameData.currentEnergy);																
				}
				
				// The remainder becomes the new wait, and the count restarts from now.
				GameData.energyNeedTime = (int)remainingTime;
				GameData.setEnergyNeedTime(GameData.energyNeedTime);
				GameData.startCountTime = currentTime;
				GameData.setStartCountTime(GameData.startCountTime);
			}			
			
			GameData.saveData();
	 	}
	 }
	}
	

	void OnDestroy()
	{
		instance = null;
	}
	
	/// <summary>
	/// Saves everything, clears the level timer and leaves to the menu; OnApplicationFocus calls it
	/// when isShowRate is set.
	/// </summary>
	private void onRateButtonClick()
	{
        GameData.saveData();
        GameData.saveAllData();  		
		ResetTime();
		Menu();
	}

	public bool originComplete()
	{
		// Random.Range with int bounds excludes the upper bound, so result is 0 or 1, a 50/50
		// choice.
		int result = Random.Range(0, 2);
		
		if(result == 0)
			isOriginComplete = true;
		else
			isOriginComplete = false;
		
		// && binds tighter than ||, so this reads as (passenger task and plane failed) or (battle
		// task and plane failed); either case forces true.
		if(TaskData.isPassengerTask && !PassengerPlane.instance.isSuccess || 
			(!TaskData.isPassengerTask && !BattlePlane.instance.isSuccess))
		{
			isOriginComplete = true;
		}
		
		return isOriginComplete;
	}
	
	public void Pause()
	{
		Time.timeScale = 0;
		// Stops the timer that belongs to the current task type.
		if(TaskData.isPassengerTask)
		{
			passengerTime.StopCountTime();											
		}
		else
		{
			StopCountTime();								
		}			
		uiCtrl.Pause();
		isPause = true;
	}
	
	
	/// <summary>
	/// Play restores only the time scale and the UI; unlike Resume, it does not restart the level
	/// timer.
	/// </summary>
	public void Play()
	{
		Time.timeScale = 1;
		isPause = false;
		uiCtrl.Play();
	}
	
	
	/// <summary>
	/// Restarts the level in place. It stops effects and clears the flags, then resets whichever
	/// plane exists with its camera and timers, then the sea, UI, goals and audio. Last it unloads
	/// unused assets and forces a garbage collection.
	/// </summary>
	public void Reset()
	{
		if(FXManager.instance != null)
		FXManager.instance.stopAll();
	
		gameOver = false;
		isPause = false;
		
		// Which plane singleton exists decides the branch; if neither does, only the shared parts
		// below are reset.
		if(PassengerPlane.instance != null)
		{
		    PassengerPlane.instance.Reset();				
		    mainCamera.Reset();	
			passengerTime.Reset();
		}
		else if(BattlePlane.instance != null)
		{
			BattlePlane.instance.Reset();
			
			// Both battle triggers are switched back on for the restarted run.
			turnTrigger.gameObject.active = true;
			flyTrigger.gameObject.active = true;
			
			ringCtrl.Reset();
			battleCamera.Reset();
			if(PlayingMethod.method == PlayingMethod.Method.BattleFighting)
			{
				RocketManager.instance.reset();
			}
			
			if(N2O.instance != null)
			{
				N2O.instance.reset();
			}
			
			UICameraShake.instance.reset();
		}		
			
		sea.Reset();
		
		uiCtrl.hideHintScreenshot();
		
		uiCtrl.Reset();
		
		GoalController.reset();
		
		//reset the background audio
		if(MonoInstance<AudioController>.instance != null)
			MonoInstance<AudioController>.instance.reset();
		
		//Get the garabage
		Resources.UnloadUnusedAssets();
		System.GC.Collect();		
		
	}
	
	public void ResetTime()
	{
		// Battle levels keep their timer in the UI; passenger levels keep it in passengerTime.
		if(BattlePlane.instance != null)
		{
			uiCtrl.ResetTime();
		}
		else if(PassengerPlane.instance != null)
		{
			passengerTime.Reset();						
		}
	}
	
	
	public void Resume()
	{
		Time.timeScale = 1;
		isPause = false;
		
		if(TaskData.isPassengerTask)
		{
			passengerTime.ContinueCountTime();									
		}
		else
		{
			ContinueCountTime();								
		}	
		uiCtrl.Resume();
		
		uiCtrl.hideHintScreenshot();
	}

	public void Retry()
    {
	    // Unlimited energy refills to 10 first, so the check below passes and the retry still
	    // costs one.
	    if (GameData.readUnlimitedEnergy())
	    {
	        GameData.currentEnergy = 10;
	        GameData.setEnergy(GameData.currentEnergy);

	        GameData.saveData();
	    }
    	// With no energy, only the hint is shown and the level is not restarted; the screenshot
    	// hint is hidden in both cases.
    	if(GameData.readEnergy() <= 0)
	    {
	        HintEnergyNotEnough();
	    }
	    else
	    {
		    gameOver = false;
		    isPause = false;
		    Time.timeScale = 1;
		    GameData.currentEnergy = GameData.readEnergy() - 1;
		    GameData.setEnergy(GameData.currentEnergy);
		    
		    // Energy 9 after spending means it was full, so the regeneration clock starts now and
		    // the wait restarts from 0 before 1200 is added.
		    if(GameData.currentEnergy == 9)
		    {
		    	GameData.startCountTime = System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond;
		    	GameData.setStartCountTime(GameData.startCountTime);
		    	GameData.saveData();
		    }
		    
		    float passedTime = EnergyTiming.instance.GetPassedTime();
		    // Otherwise the time already counted comes off the wait, and each spent energy adds
		    // 1200 seconds. Example: energyNeedTime 1000, 200 seconds passed, energy 8 after
		    // spending: 1000 - 200 + 1200 = 2000.
		    GameData.energyNeedTime -= (int)passedTime;
		    if(GameData.currentEnergy == 9)
		    {
		    	GameData.energyNeedTime = 0;
		    }
		    GameData.energyNeedTime += 1200; 
		    GameData.setEnergyNeedTime(GameData.energyNeedTime);
		    EnergyTiming.instance.StartCountTime();
		    
		    GameData.saveData();
	  
	  	 	// Reset restarts the level only after the energy change is saved.
	  	 	Reset();	    
	    }

		uiCtrl.hideHintScreenshot();
	}
	
	public void ScreenShot()
	{
		uiCtrl.Hide();
		if(!TaskData.isPassengerTask)
		{
			uiCtrl.uiplayBattle.logo.gameObject.SetActiveRecursively(true);
		}
		else
		{
			uiCtrl.uiplayPassenger.logo.gameObject.SetActiveRecursively(true);
		}

		// The name joins the current time fields with no separators and no zero padding.
		string fileName = "Airplane" + System.DateTime.Now.Year + System.DateTime.Now.Month + 
						System.DateTime.Now.Day + System.DateTime.Now.Hour + 
						System.DateTime.Now.Minute + System.DateTime.Now.Second ;
		
		string path = string.Empty;	
				
		// On Android the path is the bare file name; other platforms write into a fixed absolute
		// folder.
		if(Application.platform == RuntimePlatform.Android)
		{
			path = fileName + ".png";
		}
		else
		{ 
			path = "E:\\AirplaneScreenShot\\" + fileName + ".png";			
		}
		Application.CaptureScreenshot(path);
		
		// These three methods run by string name. Play and showHintScreenshotPath run one frame
		// later, so the capture is taken with the UI hidden and the logo shown. The path hint
		// hides after 1 second.
		Invoke("Play", Time.deltaTime);
		
		Invoke("showHintScreenshotPath", Time.deltaTime);	
		Invoke("hideHintScreenshotPath", 1);	
		
		if(MonoInstance<AudioController>.instance != null)
		AudioController.instance.play(AudioType.ScreenShot);
	}

	private void showHintScreenshotPath()
	{
		if(!TaskData.isPassengerTask)
		{
			uiCtrl.uiplayBattle.hintScreenShotPath.gameObject.SetActiveRecursively(true);
		}
		else
		{
			uiCtrl.uiplayPassenger.hintScreenShotPath.gameObject.SetActiveRecursively(true);
		}
	}
	
	void Start()
	{
		// Replaces any inspector value with the sea from SkySeaWeather before Init calls
		// sea.Loader.
		sea = SkySeaWeather.instance.sea.transform.GetComponent<Sea>();
		
		// Init must run before the timer and the hints because it sets PlayingMethod.method, which
		// the hint choice below reads.
		loadAudioController();
		Init();	
		
		if(TaskData.isPassengerTask)
        {						
			passengerTime.StartCountTime();						
			if(MonoInstance<TurtorialManager>.instance != null)
				MonoInstance<TurtorialManager>.instance.onHintEnterPassenger();								
			Platform.flurryEvent_onEnterGame
							(
								TaskData.passengerTask[TaskData.currentPassengerTask].levelID
							);
		}
		else
		{
			if(MonoInstance<TurtorialManager>.instance != null)
				MonoInstance<TurtorialManager>.instance.onBattlePlaneEnter();						
			
			Platform.flurryEvent_onEnterGame
							(
								TaskData.battleTask[TaskData.currentBattleTask].levelID
							);			
		}
		
		// At most one mode-specific tutorial hint is shown, chosen from the method Init set; modes
		// not listed get none.
		if(PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal
				 || PlayingMethod.method == PlayingMethod.Method.PassengerCollectMedal)
		{
			MonoInstance<TurtorialManager>.instance.onHintCollectMedal();
		}
		else if(PlayingMethod.method == PlayingMethod.Method.BattleFighting)
		{
			MonoInstance<TurtorialManager>.instance.onHintFighting();
		}
		else if(PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand 
					|| PlayingMethod.method == PlayingMethod.Method.PassengerFlyingLand) 
		{
			MonoInstance<TurtorialManager>.instance.onHintFlyingLand(); 
		}
		else if(PlayingMethod.method == PlayingMethod.Method.PassengerForceLanding)		
		{
			MonoInstance<TurtorialManager>.instance.onHintForceLanding();					
		}
		else if(PlayingMethod.method == PlayingMethod.Method.PassengerSavePerson)		
		{
			MonoInstance<TurtorialManager>.instance.onHintRescue();			
		}
		else if(PlayingMethod.method == PlayingMethod.Method.PassengerTransportGoods)		
		{
			MonoInstance<TurtorialManager>.instance.onHintTransportGoods();			
		}
	}
	

		
	public void StartCountTime()
    {
    	uiCtrl.StartCountTime();
	}
	
    public void StopCountTime()
    {
    	uiCtrl.StopCountTime();
    }
	
	/// <summary>
	/// Second stage of Complete. In BattleFighting the camera moves now: vision 1 for the standard
	/// ending, otherwise setSuccessPos. uiComplete is then scheduled 2 seconds later for
	/// BattleFighting and at once otherwise.
	/// </summary>
	public void tempComplete()
	{
		if(PlayingMethod.method == PlayingMethod.Method.BattleFighting)
		{
			if(isOriginComplete)
			{
				battleCamera.switchVision = 1;	
			}
			else
			{
				battleCamera.setSuccessPos();					
			}												
		}
		
		float delayTime = 0;
		// delayTime starts at 0, so only BattleFighting changes it.
		if(!isOriginComplete && PlayingMethod.method != PlayingMethod.Method.BattleFighting)
		{				
			delayTime = 0.0f;	
		}
		else if(PlayingMethod.method == PlayingMethod.Method.BattleFighting)
		{
			delayTime = 2;			
		}
		Invoke("uiComplete", delayTime); 			
	}
	
	private void uiComplete()
	{
		uiCtrl.SetComplete();
	}
	
	
	
	void Update ()
	{
		// Example: a 0.1 second frame gives deltaTime 0.0667; a 0.05 second frame passes through
		// unchanged.
		deltaTime = Time.deltaTime;
	    //cap the step at 1/15 second
	    if( deltaTime > 0.06666667f )
	    {
		  // The cap is skipped while the time scale is 0.
		  if( Time.timeScale != 0 )
	      {
			 deltaTime = 0.06666667f;
          }
	    }
	}
}
