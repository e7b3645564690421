/*
 * End-of-level result panel for both passenger and battle levels. Show reads the active plane to
 * fill in the time, distance or task progress, rewards, fail text and stars. It adds experience,
 * money and fly time to GameData, runs at most one level-up through playerLevelShow, saves, and
 * requests ads. The panel then slides down from y = 1 to 0 in Update until hasShow is set. The
 * retry and complete buttons and the Escape key route back to GameManager, where a pending
 * level-up from Show takes priority over retrying or returning to the menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIComplete : MonoBehaviour {
	
	public GameObject retry;
	public GameObject complete;
	public UILabel playerLevel;
	public UILabel playerTitle;
	public UILabel cash;
	public UILabel time;
	public UILabel exp;
	public UILabel hitrate;
	public float add_reward;
	
	public Transform fail;
	public Transform success;
	public float add_speed;
	
	public GameObject ace;
	public UILabel aceValue;
	public UISprite activeLevel;
	public UILabel failReason;
	
	public float fullWidth;
	
	public GameObject SuccessStarObj;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	
	private float currentSpeed;
	private bool hasShow;
	public List<UIButton> allBts = new List<UIButton>();
	
	public static UIComplete _instance;
	public static UIComplete instance{
		get{
			// Falls back to the uicomplete field of the scene's UICtroller when no instance has
			// registered yet or OnDestroy has cleared it.
			if(_instance==null)
			{
				_instance = UICtroller.FindObjectOfType<UICtroller>().uicomplete;
			}
			return _instance;
		}
		set{
			_instance = value;
		}
	}
	/// <summary>
	/// Set to true when the player leaves through complete or Escape with a pending level-up, and
	/// to false on retry.
	/// </summary>
	public static bool isComplete;
	
	private bool isLevelUp;
	/// <summary>
	/// Starting height for the slide; Show moves the panel here and ItemDown brings it down to 0.
	/// </summary>
	private float originPosy = 1;
	private float wantedPosy;
	void Awake()
	{
		instance = this;
		// The true argument includes buttons on inactive children, so DisableButton and
		// EnableButton reach all of them.
		UIButton[] bts = GetComponentsInChildren<UIButton>(true);
		for(int i=0;i<bts.Length;i++)
		{
			allBts.Add(bts[i]);
		}
		UIEvent.AddClickEvent(retry,UICompleteEvent);
		UIEvent.AddClickEvent(complete,UICompleteEvent);
	}
	public void DisableButton()
	{
		for(int i=0;i<allBts.Count;i++)
		{
			UIButton bt = allBts[i];
			if(bt!=null)
			{
				bt.isEnabled = false;
			}
		}
	}
	public void EnableButton()
	{
		for(int i=0;i<allBts.Count;i++)
		{
			UIButton bt = allBts[i];
			if(bt!=null)
			{
				bt.isEnabled = true;
			}
		}
	}
	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	void ItemDown()
	{
		float y = transform.position.y;
		// Accelerating drop: the speed gains add_speed per second and y falls by speed times frame
		// time; x and z are forced to 0.
		currentSpeed += GameManager.deltaTime*add_speed;
		
		y -= currentSpeed*GameManager.deltaTime;
		// y is clamped only once it would go below 0, which sets hasShow and ends the slide.
		if(y<0)
		{
			y = 0;
			hasShow = true;
		}
		transform.position = new Vector3(0,y,0);
	}
	void levelUp()
	{
		// Raises the level by at most one per call. On a level-up it also grants one gold, adopts
		// the new title only when it is non-empty and the new icon only when it is non-zero,
		// resets experience for the new level, and sets isLevelUp for the button handlers.
		if(PlayerLevel.IsLevelUp(GameData.player_level))
		{
			GameData.player_level++;
			GameData.setPlayerLevel(GameData.player_level);
			Platform.flurryEvent_onPlayerLevel(GameData.player_level);
			GameData.gold ++;
			GameData.setGold(GameData.gold);
			if(PlayerLevel.GetPlayerTitle(GameData.player_level).CompareTo(string.Empty) !=0)
			{
				GameData.playerTitle = PlayerLevel.GetPlayerTitle(GameData.player_level);
				GameData.setPlayerTitle(GameData.playerTitle);
			}
			if(PlayerLevel.GetPlayerIcon(GameData.player_level) != 0)
			{
				GameData.playerIcon = PlayerLevel.GetPlayerIcon(GameData.player_level);
				GameData.setPlayerIcon(GameData.playerIcon);
			}
			
			PlayerLevel.ResetExpAfterLevelUp(GameData.player_level);
			isLevelUp = true;
			GameData.saveData();
		}
	}
	void OnDestroy()
	{
		instance = null;
	}
	void playerLevelShow()
	{
		levelUp();
		playerLevel.text = GameData.player_level.ToString();
		playerTitle.text = GameData.playerTitle;
		activeLevel.fillAmount = PlayerLevel.GetLevelUpRate(GameData.player_level);
	}
	public void Show()
	{
		gameObject.SetActiveRecursively(true);
		hasShow = false;
		if(FXManager.instance!=null)
		{
			FXManager.instance.stopAll();
		}
		// Each showing restarts the slide from originPosy.
		transform.position = new Vector3(0,originPosy,0);
		if(PassengerPlane.instance!=null)
		{
			float time_value = GameManager.instance.passengerTime.hasPassTime;
			// The cast applies before the division: 75.437 s gives minute 1, second 15 and
			// hundredths (int)7543.7 % 100 = 43, shown as 01:15:43.
			int minute = (int)time_value/60;
			int second = (int)time_value % 60;
			int hundredths = (int)(time_value*100) % 100;
			if(hundredths>=100)
			{
				hundredths = 0;
			}
			time.text = "Time      "+minute.ToString("00")+":"+second.ToString("00")+":"+hundredths.ToString("00");
			if(PlayingMethod.method==PlayingMethod.Method.PassengerFlyingLand)
			{
				hitrate.text = "Distance  "+((int)PassengerPlane.instance.flyDistance).ToString();
			}
			else if(PlayingMethod.method==PlayingMethod.Method.PassengerForceLanding)
			{
				
			}
			else
			{
				hitrate.text = "Task  "+GoalController.hasGotGoalNum +" / "+ GoalController.goalNum;
			}
			if(PassengerPlane.instance.isSuccess)
			{
				if(MonoInstance<AudioController>.instance!=null)
				{
					MonoInstance<AudioController>.instance.stopAll();
					MonoInstance<AudioController>.instance.play(AudioType.Complete);
				}
				// Extra cash of 50 when star state 2 of the current line's level is set and 100
				// when state 3 is, added both to the label and to GameData.money.
				int passengerStarBonus = ThreeStarTask.ReadLevelStarState(TaskData.passengerlineNum[TaskData.currentPassengerTask],2)?50:0; 
				int passengerQuickBonus = ThreeStarTask.ReadLevelStarState(TaskData.passengerlineNum[TaskData.currentPassengerTask],3)?100:0; 
				
				
				cash.text = "+"+(TaskData.passengerTask[TaskData.currentPassengerTask].reward_cash+passengerStarBonus+passengerQuickBonus).ToString();
				exp.text = "EXP   +"+TaskData.passengerTask[TaskData.currentPassengerTask].reward_xp.ToString();
				
				
				success.gameObject.SetActiveRecursively(true);
				// Centers the complete button horizontally, since retry is hidden on success.
				complete.transform.localPosition = new Vector3(0,complete.transform.localPosition.y,complete.transform.localPosition.z);
				fail.gameObject.SetActiveRecursively(false);
				
				if(PlayingMethod.method==PlayingMethod.Method.PassengerForceLanding)
				{
					hitrate.gameObject.SetActiveRecursively(false);
				}
				
				retry.gameObject.active = false;
				GameData.exp += TaskData.passengerTask[TaskData.currentPassengerTask].reward_xp;
				// Experience is capped at 189999 while the player is at level 30.
				if((GameData.player_level==30)&&(GameData.exp>=189999))
				{
					GameData.exp = 189999;
				}
				GameData.money += TaskData.passengerTask[TaskData.currentPassengerTask].reward_cash+passengerStarBonus+passengerQuickBonus;
				GameData.taskSuccessNum++;
				GameData.setTaskSuccessNum(GameData.taskSuccessNum);
				
				Platform.flurryEvent_onGameVictory(TaskData.passengerTask[TaskData.currentPassengerTask].levelID);
				SuccessStarObj.SetActive(true);
				// Stars start at 1. ForceLanding and CollectMedal add one when isUseOil is not
				// set, other modes add one for isCollectStar, and a run without restart adds one
				// more. For example, a collected star with a restart gives 2, which lights star1
				// and star2.
				int starNum = 1;
				if(PlayingMethod.method==PlayingMethod.Method.PassengerForceLanding||
					PlayingMethod.method==PlayingMethod.Method.PassengerCollectMedal)
				{
					if(!PassengerPlane.instance.isUseOil)
					{
						starNum ++;
					}
				}
				else if(PassengerPlane.instance.isCollectStar)
				{
					starNum ++;					
				}
				if(!PassengerPlane.instance.isRestart)
				{
					starNum ++;
				}
				star1.SetActive(starNum>0);
				star2.SetActive(starNum-1>0);
				star3.SetActive(starNum-2>0);
					
			}
			else
			{
				if(MonoInstance<AudioController>.instance!=null)
				{
					MonoInstance<AudioController>.instance.stopAll();
					MonoInstance<AudioController>.instance.play(AudioType.Fail);
				}
				fail.gameObject.SetActiveRecursively(true);
				success.gameObject.SetActiveRecursively(false);
				// The fail text depends on the reason and the mode: landing modes report the
				// missed airport, other modes the task count.
				if(GameManager.instance.failReason == GameManager.FailReason.LackOil)
				{
					if(PlayingMethod.method==PlayingMethod.Method.PassengerFlyingLand||
						PlayingMethod.method==PlayingMethod.Method.PassengerForceLanding)
					{
						failReason.text = "Aircraft fuel shortage!\nFailed to reach target airport!";
					}
					else
					{
						failReason.text = "Aircraft fuel shortage!\nTask:"+GoalController.hasGotGoalNum +"/"+ GoalController.goalNum;
					}
				}
                else
				{
					if(PlayingMethod.method==PlayingMethod.Method.PassengerFlyingLand||
						PlayingMethod.method==PlayingMethod.Method.PassengerForceLanding)
					{
						failReason.text = "Airplane Crashed!\nFailed to reach target airport!";
					}
					else
					{
						failReason.text = "Airplane Crashed!\nTask:"+GoalController.hasGotGoalNum +"/"+ GoalController.goalNum;
					}
				}
				Platform.flurryEvent_onGameFail(TaskData.passengerTask[TaskData.currentPassengerTask].levelID);
			}
			// The ace label is hidden for every passenger result.
			ace.gameObject.SetActiveRecursively(false);
			
			// Money and experience are stored for both success and failure; on failure this method
			// leaves their values unchanged.
			GameData.setMoney(GameData.money);
			GameData.setExperence(GameData.exp);
			
			GameData.fly_time += time_value;
			GameData.setFlyTime(GameData.fly_time);
			
		}
		else if(BattlePlane.instance!=null)
		{
			float time_value = UITimeCount.hasPassedTime;
			int minute = (int)time_value/60;
			int second = (int)time_value % 60;
			int hundredths = (int)(time_value*100) % 100;
			if(hundredths>=100)
			{
				hundredths = 0;
			}
			time.text = "Time      "+minute.ToString("00")+":"+second.ToString("00")+":"+hundredths.ToString("00");
			if(PlayingMethod.method==PlayingMethod.Method.BattleFlyingLand)
			{
				hitrate.text = "Distance  "+((int)BattlePlane.instance.flyDistance).ToString();
			}
			else
			{
				hitrate.text = "Task  "+GoalController.hasGotGoalNum +" / "+ GoalController.goalNum;
			}
			if(BattlePlane.instance.isSuccess)
			{
				if(MonoInstance<AudioController>.instance!=null)
				{
					MonoInstance<AudioController>.instance.stopAll();
					MonoInstance<AudioController>.instance.play(AudioType.Complete);
				}
				success.gameObject.SetActiveRecursively(true);
				complete.transform.localPosition = new Vector3(0,complete.transform.localPosition.y,complete.transform.localPosition.z);
				fail.gameObject.SetActiveRecursively(false);
				
				if(PlayingMethod.method==PlayingMethod.Method.BattlePassRing)
				{
					hitrate.gameObject.SetActiveRecursively(false);
				}
				
				retry.gameObject.active = false;
				exp.text = "EXP   +"+TaskData.battleTask[TaskData.currentBattleTask].reward_xp.ToString();
				int cashOfGame = TaskData.battleTask[TaskData.currentBattleTask].reward_cash;
				// Master levels add add_reward as a share of the base cash: with reward_cash 200
				// and add_reward 0.5, the ace label shows 100 and 300 is paid.
				if(BattlePlane.instance.isMasterLevel)
				{
					ace.SetActiveRecursively(true);
					aceValue.text = ((int)(cashOfGame*add_reward)).ToString();
					cashOfGame = (int)(cashOfGame*(1+add_reward));
				}
				else
				{
					ace.SetActiveRecursively(false);
				}
				// These modes hide the time and ace labels, but any master bonus stays in
				// cashOfGame.
				if(PlayingMethod.method==PlayingMethod.Method.BattleCollectMedal||
					PlayingMethod.method == PlayingMethod.Method.BattleFighting)
				{
					time.gameObject.SetActiveRecursively(false);
					ace.gameObject.SetActiveRecursively(false);
				}
				cash.text = "+"+cashOfGame.ToString();
				GameData.exp += TaskData.battleTask[TaskData.currentBattleTask].reward_xp;
				if((GameData.player_level==30)&&(GameData.exp>=189999))
				{
					GameData.exp = 189999;
				}
				GameData.money += cashOfGame;
				GameData.taskSuccessNum++;
				GameData.setTaskSuccessNum(GameData.taskSuccessNum);
				
				Platform.flurryEvent_onGameVictory(TaskData.battleTask[TaskData.currentBattleTask].levelID);
				SuccessStarObj.SetActive(true);
				// Same star rule as for passenger levels, except that PassRing and CollectMedal
				// give their extra star when isUseFirstView is set.
				int starNum = 1;
				if(PlayingMethod.method==PlayingMethod.Method.BattlePassRing||
					PlayingMethod.method==PlayingMethod.Method.BattleCollectMedal)
				{
					if(BattlePlane.instance.isUseFirstView)
					{
						starNum ++;
					}
				}
				else if(BattlePlane.instance.isCollectStar)
				{
					starNum ++;					
				}
				if(!BattlePlane.instance.isRestart)
				{
					starNum ++;					
				}
				star1.SetActive(starNum>0);
				star2.SetActive(starNum-1>0);
				star3.SetActive(starNum-2>0);
					
			}
			else
			{
				if(MonoInstance<AudioController>.instance!=null)
				{
					MonoInstance<AudioController>.instance.stopAll();
					MonoInstance<AudioController>.instance.play(AudioType.Fail);
				}
				fail.gameObject.SetActiveRecursively(true);
				success.gameObject.SetActiveRecursively(false);
				// PlaneDestroy and NoTime get fixed messages, and PassRing leaves out the task
				// line.
				if(GameManager.instance.failReason == GameManager.FailReason.PlaneDestroy)
				{
					if(PlayingMethod.method==PlayingMethod.Method.BattleFlyingLand)
					{
						failReason.text = "Airplane Crashed!\nFailed to reach target airport!";
					}
					else if(PlayingMethod.method==PlayingMethod.Method.BattlePassRing)
					{
						failReason.text = "Airplane Crashed!";
					}
					else
					{
						failReason.text = "Airplane Crashed!\nTask:"+GoalController.hasGotGoalNum +"/"+ GoalController.goalNum;
					}
				}
                else if (GameManager.instance.failReason == GameManager.FailReason.NoTime)
				{
					failReason.text = "You are out of time\nquest failed!";
				}
				else
				{
					// Any other fail reason compares the target time with the player's time,
					// reusing minute, second and hundredths from above.
					float time_should_end = TaskData.battleTask[TaskData.currentBattleTask].maxTime;
					int targetMinute = (int)time_should_end/60;
					int targetSecond = (int)time_should_end % 60;
					int targetHundredths = (int)(time_should_end*100) % 100;
					failReason.text = "Target time:  "+targetMinute.ToString("00")+":"+targetSecond.ToString("00")+":"+targetHundredths.ToString("00")
						+"\nYour time:    "+minute.ToString("00")+":"+second.ToString("00")+":"+hundredths.ToString("00");
				}
				Platform.flurryEvent_onGameFail(TaskData.battleTask[TaskData.currentBattleTask].levelID);
			}
			GameData.setExperence(GameData.exp);
			GameData.setMoney(GameData.money);
			
			GameData.fly_time += time_value;
			GameData.setFlyTime(GameData.fly_time);
		}
		// Must follow the experience update above so that levelUp sees the new total; the label
		// and fill bar then show the possibly raised level.
		playerLevelShow();
		GameData.saveData();
		
		GameManager.endCount ++;
		// endCount is at least 1 after the increment, so once tutorial flag 6 is passed, the small
		// full-screen ad shows on each call and the counter returns to 0.
		if(GameManager.endCount>=1&&GameData.hasPassTurtorial[6])
		{
			GameManager.endCount = 0;
			Platform.showFullScreenSmall();
		}
		// Both ads are requested for every result, success or failure.
		Platform.showFeatureView(FeatureViewPosType.MIDDLE);
        RiseSdk.Instance.ShowAd("passlevel");
	}
	public void UICompleteEvent(GameObject btn)
	{
		// Retry logs the current level from whichever task list is active; a pending level-up goes
		// to GameManager.LevelUp instead of restarting the level.
		if(btn==retry)
		{
			isComplete = false;
			if(TaskData.isPassengerTask)
			{
				Platform.flurryEvent_onRetry(TaskData.passengerTask[TaskData.currentPassengerTask].levelID);
			}
			else
			{
				Platform.flurryEvent_onRetry(TaskData.battleTask[TaskData.currentBattleTask].levelID);
			}
			if(isLevelUp)
			{
				isLevelUp = false;
				GameManager.instance.LevelUp();
			}
			else
			{
				GameData.saveData();
				GameData.saveAllData();
				GameManager.instance.ResetTime();
				GameManager.instance.Retry();
			}
		}
		else if((btn==complete)&&(!MonoInstance<TurtorialManager>.instance.isInTurtorial))
		{
            Platform.hideFeatureView();
			if(isLevelUp)
			{
				isLevelUp = false;
				isComplete = true;
				GameManager.instance.LevelUp();
			}
			// Until the player has rated or been asked once, UIRate asks first; its no then runs the lines below.
			else if(!GameData.hasRate&&!GameData.hasShowRate[0])
				GameManager.instance.uiCtrl.rate();
			else
			{
				GameData.saveData();
				GameData.saveAllData();
				GameManager.instance.ResetTime();
				GameManager.instance.Menu();
			}
		}
	}
	void Update(){
		// On a frame where Escape closes the full-screen ad, nothing else runs, not even the
		// slide. Otherwise Escape acts like complete, but without the rate prompt.
		if(Input.GetKeyDown(KeyCode.Escape) && Platform.isFullScreenSmallShowing())
        {
                Platform.hideFullScreenSmall();
        }else {
			if(Input.GetKeyDown(KeyCode.Escape)&&!MonoInstance<TurtorialManager>.instance.isInTurtorial)
			{
                Platform.hideFeatureView();
				if(isLevelUp)
				{
					isLevelUp = false;
					isComplete = true;
					GameManager.instance.LevelUp();
				}
				else
				{
					GameData.saveData();
					GameData.saveAllData();
					GameManager.instance.ResetTime();
					GameManager.instance.Menu();
				}
			}
			// Keeps sliding each frame until ItemDown reaches 0.
			if(!hasShow)
				ItemDown();
		}
		
	}
}
