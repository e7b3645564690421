/*
 * Keeps the player's saved progress, settings and per-plane state in static fields and mirrors
 * each value into Unity PlayerPrefs under a string key. Init must run before anything else: it
 * builds the per-plane, daily-task, tutorial and rate key arrays, loads every stored value into
 * the fields, marks a few starting planes as owned, and flushes to disk. After that the static
 * fields hold the live values, and each set method updates a field and its stored key together.
 * Most flags are kept twice, as a 0/1 int switch and a matching bool. saveAllData writes the
 * cached values back through those setters and then calls PlayerPrefs.Save.
 */
using UnityEngine;

/// <summary>
/// All members are static, so one copy of this state is shared by the whole game, whether or not
/// any GameData component exists in a scene.
/// </summary>
public class GameData : MonoBehaviour
{
	//basic data
	public static int money;
	public static int exp;
	/// <summary>
	/// Starts at 1, which is also the value readPlayerLevel returns when no level is stored.
	/// setPlayerLevel caps it at 30.
	/// </summary>
	public static int player_level = 1;
	public static int fly_number = 0;
	public static int success_number = 0;
	public static string playerTitle = string.Empty;
	public static int playerIcon = 0;
	public static int currentEnergy = 10;
	public static int currentDate = 0;
	public static float fly_time = 0;
	public static int gold = 0;
	public static int currentBattlePlane = 1;
	public static int currentPassengerPlane = 1;
	/// <summary>
	/// Loop bound for every passenger-plane pass in Init and saveAllData. The per-plane arrays
	/// below are sized with their own literal 12, so raising this count without resizing them would
	/// throw IndexOutOfRangeException.
	/// </summary>
	public static int passengerPlaneNum = 12;
	public static int battlePlaneNum = 12;
	/// <summary>
	/// Millisecond-scale or tick-scale longs do not fit PlayerPrefs' int setter, so these three
	/// times are stored as decimal strings and parsed back in their read methods.
	/// </summary>
	public static long leaveTime = 0;
	public static long startCountTime = 0;
	public static long startSaleTime = 0;
	public static int energyNeedTime = 0;
	public static int taskSuccessNum = 0;
	public static int todaySuccessNumber = 0;
	public static int todayPassengerLandNum = 0;
	public static int todayPassRingNum = 0;
	public static int todayPerfectNum =0;
	public static int todaySpecialNum = 0;
	public static int todayUpgradeNum = 0;
	public static int todayMaintainNum = 0;
	public static int todayBuyEnergyNum = 0;
	public static int todayBattleTaskNum = 0;
	public static int todayPassengerDis = 0;
	public static int soundSwitch = 1;
	public static int onSaleSwitch = 1;
	public static int startSaleSwitch = 0;
	public static int musicSwitch = 1;
	public static int notificationSwitch = 0;
	public static int unlimitedEnergySwitch = 0;
	public static int hintNotificationSwitch = 0;
	public static int hitMoreGameSwitch = 0;
	/// <summary>
	/// The per-plane arrays are indexed by planeId-1: plane 1 is element 0 and plane 12 is element
	/// 11. Every read and set method does this subtraction.
	/// </summary>
	public static int[] battlePlaneDurability = new int[12];
	public static int[] passengerPlaneDurability = new int[12];
	public static int[] battlePlaneLevelId=new int[12];
	public static int[] passengerLevelId = new int[12];
	public static int[] battleMaintainNeedTime = new int[12];
	public static int[] passengerMaintainNeedTime = new int[12];
	public static int[] battlePlaneMaintainSwitch = new int[12];
	public static int[] passengerPlaneMaintainSwitch = new int[12];
	public static int[] battlePlaneUpgradeNum = new int[12];
	public static int[] passengerPlaneUpgradeNum = new int[12];
	public static long[] battlePlaneStartMaintainTime = new long[12];
	public static long[] passengerPlaneStartMaintainTime = new long[12];
	/// <summary>
	/// The int mirror of isGetDailyTaskReward. Only readIsGetDailyTaskReward refreshes it;
	/// setIsGetDailyTaskReward updates just the bool.
	/// </summary>
	public static int[] getDailyTaskRewardSwitch=new int[3];
	public static bool isNotification = false;
	public static bool isSound = true;
	public static bool isOnSale = true;
	public static bool isMusic = true;
	public static bool hasHintNotification = false;
	public static bool hasHitMoreGame = false;
	public static bool	isStartSale = false;
	public static bool  isUnlimitedEnergy = false;
	public static bool hasRate = false;
	/// <summary>
	/// Indexed 0 to 2 directly, unlike the plane arrays, to match the hasshowrate0..2 keys that
	/// Init builds.
	/// </summary>
	public static bool[] hasShowRate=new bool[3];
	public static int hasgetTodayRewardSwitch = 0;
	public static bool	hasGetTodayReward = false;
	public static int buySaleSwitch = 0;
	public static bool hasBuySale = false;
	public  static int hasGetPlaneRewardwitch = 1;
	public static bool hasGetPlaneReward = false;
	public static bool[] isBattlePlaneMaintain = new bool[12];
	public static bool[] isPassengerPlaneMaintain = new bool[12];
	/// <summary>
	/// Tutorial flags are indexed by a 0-based id from 0 to 18, and each id maps to the key
	/// haspassturtorial(id+1).
	/// </summary>
	public static int[] hasTurTorialSwitch=new int[19];
	public static bool[] hasPassTurtorial = new bool[19]; //Record if the player has pass current turtirial
	public static bool[] isGetDailyTaskReward=new bool[3];
	public static int hasTutorialBattleFlyCount = 0;
	public static string leaveTimeString = string.Empty;
	public static string startSaleTimeString = string.Empty;
	public static string startCountTimeString = string.Empty;
	public static int gravitySwitch = 0;
	public static bool isGravityContrl = false;
	public static int[] isPassengerPlaneBuy = new int[12];
	public static int[] isBattlePlaneBuy = new int[12];
	public static bool isGoodDevice = true;

	public static int firstDailyTAskSwitch = 1;
	public static bool isFirstDailyTask = true;
	public static int[] dailyTaskId=new int[3];
	public static int[] dailyTaskData=new int[3];
	public static int hasBuyAutoLandingSwitch = 0;
	public static bool hasBuyAutoLanding = false;
	public static int isFirstPlaySwitch = 1;
	public static bool isFirstPlay = true;
	public const int goodDevicesWidth=799;
	//======================================
	//Data key definition
	public static string PLAYER_LEVEL = "player_level";
	public static string EXPERENCE = "experence";
	public static string MONEY = "money";
	public static string FLY_NUMBER = "fly_times";
	public static string SUCCESS_NUMBER = "success_get_number";
	public static string PLAYER_TITLE = "player_title";
	public static string PLAYER_ICON = "player_icon";
	public static string ENERGY = "energy";
	public static string CURRENT_DATE = "currentdate";
	public static string FLY_TIME = "fly_time";
	public static string GOLD = "gold";
	public static string IS_SOUND = "isSound";
	public static string IS_ON_SALE = "isonsale";
	public static string IS_MUSIC="isMusic";
	public static string IS_NOTIFICATION="isNotification";
	public static string IS_GRAVITY="isGravity";
	public static string START_COUNT_TIME="startcounttime";
	public static string LEAVE_TIME="leaveTime";
	public static string START_SALE_TIME="startsaletime";
	public static string ENERGY_NEED_TIME="energyneedtime";
	public static string IS_START_SALE="isstartsale";
	/// <summary>
	/// The key arrays stay filled with null until Init builds their entries. Any per-plane,
	/// daily-task, tutorial or rate read or set that runs before Init therefore passes a null key.
	/// </summary>
	public static string[] IS_BATTLE_PLANE_BUY=new string[12];
	public static string[] IS_PASSENGER_PLANE_BUY=new string[12];
	public static string BATTLE_PLANE_ID="battlePlaneId";
	public static string PASSENGER_PLANE_ID="passengerPlaneId";
	public static string IS_UNLIMITED_ENERGY="unlimitedenergy";
	public static string TASK_SUCCESS_NUM="tasksuccessnum";
	public static string HAS_RATE="hasrate";
	public static string[] HAS_SHOW_RATE=new string[3];
	public static string HAS_HIT_MOREGAME="hashitmoregame";
	public static string HAS_GET_TODAY_REWARD="hasgettodayreward";
	public static string HAS_BUY_SALE="habuysale";
	public static string HAS_GET_PLANE_REWARD="hasGetPlaneReward";
	public static string HAS_HINT_NOTIFICATION="hashintnotification";
	public static string HAS_BUY_AUTO_LANDING="hasbuyautolanding";
	public static string IS_FIRST_DAILY_TASK="isfirstdailytask";
	public static string IS_FIRST_PLAY="isfirstplay";
	public static string TODAY_SUCCESS_NUMBER="todaysuccess";
	public static string TODAY_PASSENGER_LAND_NUMBER="todaypassengerlandnum";
	public static string TODAY_PASS_RING_NUMBER="todayPassringnum";
	public static string TODAY_PERFECT_NUMBER="todayperfectnum";
	public static string TODAY_SPECIAL_NUMBER="todayspecialnum";
	public static string TODAY_UPGRADE_NUMBER="todayupgradenum";
	public static string TODAY_MAINTAIN_NUMBER="todaymaintainnum";
	public static string TODAY_BUY_ENERGY_NUMBER="todaybuyenergynum";
	public static string TODAY_BATTLE_TASK_NUMBER="todaybattlenum";
	public static string TODAY_PASSENGER_DISTANCE="todaypassengerdis";
	public static string[] BATTLE_PLANE_LEVEL_ID=new string[12];
	public static string[] PASSENGER_PLANE_LEVEL_ID=new string[12];
	public static string[] BATTLE_MAINTAIN_NEED_TIME=new string[12];
	public static string[] PASSENGER_MAINTAIN_NEED_TIME=new string[12];
	public static string[] BATTLE_PLANE_DURABILITY=new string[12];
	public static string[] PASSENGER_PLANE_DURABILITY=new string[12];
	public static string[] BATTLE_PLANE_UPGRADE_NUMBER=new string[12];
	public static string[] PASSENGER_PLANE_UPGRADE_NUMBER=new string[12];
	public static string[] BATTLE_PLANE_START_MAINTAIN_TIME=new string[12];
	public static string[] PASSENGER_PLANE_START_MAINTAIN_TIME=new string[12];
	public static string[] IS_BATTLE_PLANE_MAINTAIN=new string[12];
	public static string[] IS_PASSENGER_PLANE_MAINTAIN=new string[12];
	public static string[] IS_GET_DAILYTASK_REWARD=new string[3];
	public static string[] DAILY_TASK_ID=new string[3];
	public static string[] DAILY_TASK_DATA=new string[3];
	public static string HAS_TUTORIAL_BATTLE_FLY_COUNT="hastutorial";
	public static string[] HAS_PASS_CURRENTTURTORIAL=new string[19]; //Record if the player has pass current turtirial
	//========================================

	public static void Init()
	{
		// Both reads use fixed scalar keys, so they work before the key arrays below are built.
		readIsGoodDevice();
		readHasHitMoreGame();
		//read the data from destination
		for (int i = 0; i < passengerPlaneNum; i++)
		{
			// Each iteration builds all seven keys for plane i+1 before any of its reads run,
			// because every read looks up its key by planeid-1. For i = 0 the level key is
			// "passengerPlane1Level". readPassengerPlaneDurability also reads the level itself, so
			// the level key has to exist first.
			PASSENGER_PLANE_LEVEL_ID[i]="passengerPlane"+(i+1)+"Level";
			IS_PASSENGER_PLANE_BUY[i]="ispassenger"+(i+1)+"Buy";
			PASSENGER_PLANE_DURABILITY[i]="passengerPlane"+(i+1)+"Durability";
			IS_PASSENGER_PLANE_MAINTAIN[i]="ispassenger"+(i+1)+"maintain";
			PASSENGER_PLANE_UPGRADE_NUMBER[i]="passengerplane"+(i+1)+"upgradenum";
			PASSENGER_PLANE_START_MAINTAIN_TIME[i]="passengerplane"+(i+1)+"startmaintaintime";
			PASSENGER_MAINTAIN_NEED_TIME[i]="passenger"+(i+1)+"maintaintime";
			// The read methods take 1-based plane ids, hence i+1.
			readIsPassengerPlaneBuy(i+1);
			readIsPassengerPlaneMaintaining(i+1);
			readPassengerPlaneDurability(i+1);
			readPassengerPlaneLevelId(i+1);
			readPassengerPlaneUpgradeNum(i+1);
			readPassengerPlaneStartMaintainTime(i+1);
			readPassengerMaintainNeedTime(i+1);
		}

		for (int i = 0; i < battlePlaneNum; i++)
		{
			BATTLE_PLANE_LEVEL_ID[i]="battlePlane"+(i+1)+"Level";
			IS_BATTLE_PLANE_BUY[i]="isbattlePlane"+(i+1)+"Buy";
			BATTLE_PLANE_DURABILITY[i]="battlePlane"+(i+1)+"Durability";
			IS_BATTLE_PLANE_MAINTAIN[i]="isbattleplane"+(i+1)+"maintain";
			BATTLE_PLANE_UPGRADE_NUMBER[i]="battleplane"+(i+1)+"upgradenum";
			BATTLE_PLANE_START_MAINTAIN_TIME[i]="battleplane"+(i+1)+"startmaintaintime";
			BATTLE_MAINTAIN_NEED_TIME[i]="battle"+(i+1)+"maintaintime";
			readIsBattlePlaneBuy(i+1);
			readIsBattlePlaneMaintaining(i+1);
			readBattlePlaneDurability(i+1);
			readBattlePlaneLevelId(i+1);
			readBattlePlaneUpgradeNum(i+1);
			readBattlePlaneStartMaintainTime(i+1);
			readBattleMaintainNeedTime(i+1);
		}
		// This loop only builds the daily-task keys. The reward flags are read further down, after
		// these keys exist, and the task ids and data are loaded by readTodayTask and
		// readTodayTaskData.
		for (int i = 0; i < DAILY_TASK_ID.Length; i++)
		{
			DAILY_TASK_ID[i]="dailytask"+(i+1)+"id";
			DAILY_TASK_DATA[i]="dailytask"+(i+1)+"data";
			IS_GET_DAILYTASK_REWARD[i]="isgetdailytask"+(i+1)+"reward";

		}


		for (int i = 0; i < HAS_PASS_CURRENTTURTORIAL.Length; i++)
		{
			HAS_PASS_CURRENTTURTORIAL[i]="haspassturtorial"+(i+1);
		}

		for (int i = 0; i < HAS_SHOW_RATE.Length; i++) {
			// These keys use a 0-based suffix (hasshowrate0, hasshowrate1, hasshowrate2), while
			// every other numbered key here starts at 1.
			HAS_SHOW_RATE[i]="hasshowrate"+i;
			readHasShowRate(i);	
		}
		// These calls run on every Init, after the stored ownership has been read. Passenger
		// planes 1, 2 and 9 and battle planes 1 and 2 end up owned even if 0 was stored for them,
		// and the new values are then flushed by saveData.
		setIsPassengerPlaneBuy(1,1);
		setIsPassengerPlaneBuy(2,1);
		setIsPassengerPlaneBuy(9,1);
		setIsBattlePlaneBuy(1,1);
		setIsBattlePlaneBuy(2,1);
		saveData();

	
		// Must stay after the loop that fills HAS_PASS_CURRENTTURTORIAL, since
		// readHasPassTurtorial looks up its key there.
		for (int i = 0; i < hasPassTurtorial.Length; i++)
		{
			readHasPassTurtorial(i);
		}
		for (int i = 0; i < isGetDailyTaskReward.Length; i++)
		{
			readIsGetDailyTaskReward(i+1);
		}



		// The remaining scalar reads are independent of each other. readOwnPassengerPlaneNumber
		// and readOwnBattlePlaneNumber count the cached ownership arrays, so they only give a full
		// count after the plane loops above; their results are not kept here.
		readBattlePlaneId();
		readCurrentDate();
		readEnergy();
		readEnergyNeedTime();
		readExperence();
		readFlyNumber();
		readFlyTime();
		readGold();
		readGravity();
		readHasBuyAutoLanding();
		readHasGetTodayReward();
		readIsFirstDailyTask();
		readIsOnSale();
		readHasBuySale();
		readIsStartSale();
		readMoney();
		readMusic();
		readPassengerPlaneId();
		readOwnPassengerPlaneNumber();
		readOwnBattlePlaneNumber();
		readPlayerIcon();
		readPlayerLevel();
		readPlayerTitle();
		readSound();
		readStartCountTime();
		readStartSaleTime();
		readSucessNumber();
		readTodayBattleTaskNum();
		readTodayBuyEnegyNum();
		readTodayMaintainNum();
		readTodayPassengerDis();
		readTodayPassengerLandNum();
		readTodayPassRingNum();
		readTodayPerfectNum();
		readTodaySpecialNum();
		readTodaySuccessNum();
		readTodayTask();
		readTodayTaskData();
		readTodayUpgradeNum();
		readUnlimitedEnergy();
		readTaskSuccessNum();
		readHasRate();
		readIsFirstPlay();
		readNotification();
		readHasGetPlaneReward();
		readHasTutorialBattleFlyCount();
		readLeaveTime();
		readHasHintNotification();

	}

	/// <summary>
	/// The default argument PlaneSelect.Instance.PlaneID[0] is evaluated on every call, even when a
	/// stored id exists.
	/// </summary>
	public static int readBattlePlaneId()
	{
		return currentBattlePlane = PlayerPrefs.GetInt(BATTLE_PLANE_ID,PlaneSelect.Instance.PlaneID[0]);
	}

	public static int readPassengerPlaneId()
	{
		return currentPassengerPlane =  PlayerPrefs.GetInt(PASSENGER_PLANE_ID,PlaneSelect.Instance.PlaneID[0]);
	}

	/// <summary>
	/// A fixed default is used when CURRENT_DATE has never been stored.
	/// </summary>
	public static int readCurrentDate()
	{
		return currentDate = PlayerPrefs.GetInt(CURRENT_DATE,20141210);
	}

	public static int readEnergyNeedTime()
	{
		return energyNeedTime = PlayerPrefs.GetInt(ENERGY_NEED_TIME,0);

	}

	/// <summary>
	/// A missing key yields "0" and thus 0. Stored text that is not a valid long makes long.Parse
	/// throw FormatException.
	/// </summary>
	public static long readStartCountTime()
	{
		return startCountTime = long.Parse(PlayerPrefs.GetString(START_COUNT_TIME,"0"));
	}

	public static long readStartSaleTime()
	{
		return startSaleTime = long.Parse(PlayerPrefs.GetString(START_SALE_TIME,"0"));
	}
	
	public static long readLeaveTime()
	{
		return leaveTime = long.Parse(PlayerPrefs.GetString(LEAVE_TIME,"0"));
	}

	/// <summary>
	/// Only a stored value of exactly 1 turns music on: 0, 2 or any other number gives false. The
	/// default of 1 means music is on for a new player.
	/// </summary>
	public static bool readMusic()
	{
		musicSwitch = PlayerPrefs.GetInt(IS_MUSIC,1);
		return GameData.isMusic = (musicSwitch == 1)? true:false;
	}

	/// <summary>
	/// Updates the bool and the stored key but not musicSwitch, which changes only when readMusic
	/// runs again. Like the other setters, it does not call PlayerPrefs.Save.
	/// </summary>
	public static void setMusic(bool temp)
	{
		GameData.isMusic = temp;
		PlayerPrefs.SetInt(IS_MUSIC, !GameData.isMusic ? 0 : 1);
	}

	public static bool readNotification()
	{
		notificationSwitch = PlayerPrefs.GetInt(IS_NOTIFICATION,0);
		return GameData.isNotification = (notificationSwitch == 1)? true:false;
	}

	public static void setNotification(bool temp)
	{
		GameData.isNotification = temp;
		PlayerPrefs.SetInt(IS_NOTIFICATION, !GameData.isNotification ? 0 : 1);
	}

	public static int readPlayerLevel() {
		return player_level = PlayerPrefs.GetInt(PLAYER_LEVEL, 1);
	}

	/// <summary>
	/// Levels above 30 are clamped before storing, so setPlayerLevel(35) stores 30. There is no
	/// lower bound: 0 or negative values are stored as given.
	/// </summary>
	public static void setPlayerLevel(int level) {
		if(level > 30)
		{
			level = 30;
		}
		player_level = level;
		PlayerPrefs.SetInt(PLAYER_LEVEL, player_level);
	}

	public static int readSucessNumber() {
		return success_number = PlayerPrefs.GetInt(SUCCESS_NUMBER, 0);
	}

	public static void setSuccessNumber(int number) {
		success_number = number;
		PlayerPrefs.SetInt(SUCCESS_NUMBER, success_number);
	}

	public static int readFlyNumber() {
		return fly_number = PlayerPrefs.GetInt(FLY_NUMBER, 0);
	}

	public static void setFlyNumber(int number) {
		fly_number = number;
		PlayerPrefs.SetInt(FLY_NUMBER, fly_number);
	}

	public static int readExperence() {
		return exp = PlayerPrefs.GetInt(EXPERENCE, 0);
	}

	public static void setExperence(int currentExp) {
		exp = currentExp;
		PlayerPrefs.SetInt(EXPERENCE, exp);
	}

	/// <summary>
	/// Platform.readMoney is tried first, and a negative result is treated as "no value". For
	/// example, -1 falls back to the PlayerPrefs MONEY key, or 0 if that key is missing.
	/// </summary>
	public static int readMoney() {
		money = Platform.readMoney();
		if (money < 0) {
			money = PlayerPrefs.GetInt(MONEY, 0);
		}
		return money;
	}

	/// <summary>
	/// PlayerPrefs is written only when Platform.saveMoney returns false. After a successful
	/// platform save, the MONEY key keeps whatever value it held before.
	/// </summary>
	public static void setMoney(int currentMoney) {
		money = currentMoney;
		if (!Platform.saveMoney(money)) {
			PlayerPrefs.SetInt(MONEY, money);
		}
	}

	public static string readPlayerTitle()
	{
		// A new player holds level 1's title.
		return playerTitle = PlayerPrefs.GetString(PLAYER_TITLE,PlayerLevel.GetPlayerTitle(1));
	}

	public static void setPlayerTitle(string title)
	{
		playerTitle = title;
		PlayerPrefs.SetString(PLAYER_TITLE,playerTitle);
	}

	public static int readPlayerIcon()
	{
		return playerIcon = PlayerPrefs.GetInt(PLAYER_ICON,0);

	}
	public static void setPlayerIcon(int icon)
	{
		playerIcon = icon;
		PlayerPrefs.SetInt(PLAYER_ICON,playerIcon);

	}

	public static int readEnergy()
	{
		return 100;
	}

	/// <summary>
	/// Updates the field and the ENERGY key. readEnergy does not consult that key.
	/// </summary>
	public static void setEnergy(int energy)
	{
		currentEnergy = energy;
		PlayerPrefs.SetInt(ENERGY,currentEnergy);
	}

	public static void setCurrentDate(int date)
	{
		currentDate = date;
		PlayerPrefs.SetInt(CURRENT_DATE,currentDate);
	}

	public static float readFlyTime()
	{
		return fly_time = PlayerPrefs.GetFloat(FLY_TIME,0);
	}

	public static void setFlyTime(float time)
	{
		fly_time = time;
		PlayerPrefs.SetFloat(FLY_TIME,fly_time);
	}

	/// <summary>
	/// Same order as readMoney: platform coins first, and a negative result falls back to the GOLD
	/// key.
	/// </summary>
	public static int readGold()
	{
		gold = Platform.readCoins();
		if (gold < 0) {
			gold = PlayerPrefs.GetInt(GOLD, 0);
		}
		return gold;
	}

	/// <summary>
	/// As with setMoney, the GOLD key is written only when Platform.saveCoins reports false.
	/// </summary>
	public static void setGold(int currentGold)
	{
		gold = currentGold;
		if (!Platform.saveCoins(gold)) {
			PlayerPrefs.SetInt(GOLD, gold);
		}
	}
	public static bool readIsGoodDevice()
	{
		isGoodDevice = false;

		return isGoodDevice;
	}

	/// <summary>
	/// Counts entries equal to exactly 1 in the cached ownership array, without touching
	/// PlayerPrefs. Right after Init this is at least 2, because battle planes 1 and 2 are forced
	/// to owned.
	/// </summary>
	public static int readOwnBattlePlaneNumber()
	{
		int count = 0;
		for (int i = 0; i < battlePlaneNum; i++) {
			if (isBattlePlaneBuy[i] == 1) {
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Counts cached passenger ownership. After Init, planes 1, 2 and 9 are owned, so the result is
	/// at least 3.
	/// </summary>
	public static int readOwnPassengerPlaneNumber()
	{
		int count = 0;
		for (int i = 0; i < passengerPlaneNum; i++) {
			if (isPassengerPlaneBuy[i] == 1) {
				count++;
			}
		}
		return count;
	}
	
	public static bool readSound()
	{
		soundSwitch = PlayerPrefs.GetInt(IS_SOUND,1);
		return GameData.isSound = (soundSwitch == 1)? true:false;
	}
	public static void setSound(bool temp)
	{
		GameData.isSound = temp;
		PlayerPrefs.SetInt(IS_SOUND,!isSound?0:1);
	}
	public static bool readGravity()
	{
		gravitySwitch=PlayerPrefs.GetInt(IS_GRAVITY,0);
		return isGravityContrl=(gravitySwitch == 1)? true:false;
	}
	public static void	setGravity(bool temp)
	{
		isGravityContrl =temp;
		PlayerPrefs.SetInt(IS_GRAVITY, !isGravityContrl ? 0 : 1);
		
	}
	public static bool readIsOnSale()
	{
		onSaleSwitch = PlayerPrefs.GetInt(IS_ON_SALE,1);
		return  isOnSale = (onSaleSwitch == 1)?true:false;
	}
	
	/// <summary>
	/// planeid is 1-based. Passing 0 or a value above 12 throws IndexOutOfRangeException.
	/// </summary>
	public static int readIsPassengerPlaneBuy(int planeid)
	{
		return isPassengerPlaneBuy[planeid-1]=PlayerPrefs.GetInt(IS_PASSENGER_PLANE_BUY[planeid-1],0);
	}

	public static int readIsBattlePlaneBuy(int planeid)
	{
		return isBattlePlaneBuy[planeid-1]=PlayerPrefs.GetInt(IS_BATTLE_PLANE_BUY[planeid-1],0);
		
	}
	/// <summary>
	/// Loads the 0/1 switch first and derives the bool from it, so both arrays agree after a read.
	/// </summary>
	public static bool readIsPassengerPlaneMaintaining(int planeid)
	{
		passengerPlaneMaintainSwitch[planeid-1]=PlayerPrefs.GetInt(IS_PASSENGER_PLANE_MAINTAIN[planeid-1],0);	
		return isPassengerPlaneMaintain[planeid-1] = (passengerPlaneMaintainSwitch[planeid-1] == 1)? true:false;
	}
	public static bool readIsBattlePlaneMaintaining(int planeid)
	{
		battlePlaneMaintainSwitch[planeid-1]=PlayerPrefs.GetInt(IS_BATTLE_PLANE_MAINTAIN[planeid-1],0);	
		return isBattlePlaneMaintain[planeid-1] = (battlePlaneMaintainSwitch[planeid-1] == 1)? true:false;
	}
	/// <summary>
	/// A plane with no stored durability starts at the maximum for its stored level. For plane 3 at
	/// level 2, the default is PlaneData.GetBattleMaxDurability(3, 2). The level read also
	/// refreshes battlePlaneLevelId[2] from storage.
	/// </summary>
	public static int readBattlePlaneDurability(int planeid)
	{
		int levelId = readBattlePlaneLevelId(planeid);
		int maxBattle = PlaneData.GetBattleMaxDurability(planeid,levelId);
		return battlePlaneDurability[planeid-1]= PlayerPrefs.GetInt(BATTLE_PLANE_DURABILITY[planeid-1],maxBattle);		
	}

	/// <summary>
	/// Same as the battle version: the default durability is the maximum for the plane's stored
	/// level, and the level cache is refreshed as a side effect.
	/// </summary>
	public static int readPassengerPlaneDurability(int planeid)
	{
		int levelId = readPassengerPlaneLevelId(planeid);
		int maxPassenger = PlaneData.GetPassengerMaxDurability(planeid,levelId);
		
		 return 	passengerPlaneDurability[planeid-1]= PlayerPrefs.GetInt(PASSENGER_PLANE_DURABILITY[planeid-1],maxPassenger);

	}

	/// <summary>
	/// Only 0 and 1 are accepted. Any other value is logged and ignored, and both the cache and the
	/// stored key are left unchanged.
	/// </summary>
	public static void setIsPassengerPlaneBuy(int planeid,int isbuy)
	{
		if ((isbuy != 1)&&(isbuy != 0)) {
			Debug.Log("param is not valid");
			return;
		}
		isPassengerPlaneBuy[planeid-1]=isbuy;
		PlayerPrefs.SetInt(IS_PASSENGER_PLANE_BUY[planeid-1],isbuy);
		
	}
	
	public static void setIsBattlePlaneBuy(int planeid,int isbuy)
	{
		if ((isbuy != 1)&&(isbuy != 0)) {
			Debug.Log("param is not valid");
			return;
		}
		isBattlePlaneBuy[planeid-1]=isbuy;
		PlayerPrefs.SetInt(IS_BATTLE_PLANE_BUY[planeid-1],isbuy);
		
	}
	/// <summary>
	/// Sets the bool and the stored 0/1 but not passengerPlaneMaintainSwitch, which follows only on
	/// the next read.
	/// </summary>
	public static void setIsPassengerPlaneMaintaining(int planeid,bool temp)
	{
		isPassengerPlaneMaintain[planeid-1] = temp;
		PlayerPrefs.SetInt(IS_PASSENGER_PLANE_MAINTAIN[planeid-1], !temp ? 0 : 1);
	}
	public static void setIsBattlePlaneMaintaining(int planeid,bool temp)
	{
		isBattlePlaneMaintain[planeid-1] = temp;
		PlayerPrefs.SetInt(IS_BATTLE_PLANE_MAINTAIN[planeid-1], !temp ? 0 : 1);
	}
	public static void setBattlePlaneDurability(int planeid, int dur)
	{
		battlePlaneDurability[planeid-1] = dur;
		PlayerPrefs.SetInt(BATTLE_PLANE_DURABILITY[planeid-1], dur);
	}
	
	
	public static void setPassengerPlaneDurability(int planeid, int dur)
	{
		passengerPlaneDurability[planeid-1] = dur;
		PlayerPrefs.SetInt(PASSENGER_PLANE_DURABILITY[planeid-1], dur);
	} 

	/// <summary>
	/// isFirstPlay has no int mirror. It is true when the key is missing, because the default is 1.
	/// </summary>
	public static bool readIsFirstPlay()
	{
		return isFirstPlay= PlayerPrefs.GetInt(IS_FIRST_PLAY,1)==1;
	}



	public static void setIsfirstPlay(bool temp)
	{
		isFirstPlay=temp;
		PlayerPrefs.SetInt(IS_FIRST_PLAY, temp ? 1 : 0);
	}



	/// <summary>
	/// Besides the battle plane id, this records 1 under LastSelectStyle. setPassengerPlaneId
	/// records 0 there instead.
	/// </summary>
	public static void setBattlePlaneId(int id)
	{
		currentBattlePlane=id;	
		PlayerPrefs.SetInt(BATTLE_PLANE_ID,currentBattlePlane);
		PlayerPrefs.SetInt("LastSelectStyle",1);
	}
	
	public static void setPassengerPlaneId(int id)
	{
		currentPassengerPlane=id;	
		PlayerPrefs.SetInt(PASSENGER_PLANE_ID,currentPassengerPlane);
		PlayerPrefs.SetInt("LastSelectStyle",0);

	}

	/// <summary>
	/// A plane with no stored level reads as level 1.
	/// </summary>
	public static int readBattlePlaneLevelId(int planeID)
	{
		return battlePlaneLevelId[planeID-1] = PlayerPrefs.GetInt(BATTLE_PLANE_LEVEL_ID[planeID-1],1);
	}
	
	public static int readPassengerPlaneLevelId(int planeID)
	{
		return passengerLevelId[planeID-1] = PlayerPrefs.GetInt(PASSENGER_PLANE_LEVEL_ID[planeID-1],1);
	}
	
	
	public static void setBattlePlaneLevelId(int planeID,int levelID)
	{
		battlePlaneLevelId[planeID-1] = levelID;
		PlayerPrefs.SetInt(BATTLE_PLANE_LEVEL_ID[planeID-1],battlePlaneLevelId[planeID-1]);
	}
	
	public static void setPassengerPlaneLevelId(int planeID,int levelID)
	{
		passengerLevelId[planeID-1] = levelID;
		PlayerPrefs.SetInt(PASSENGER_PLANE_LEVEL_ID[planeID-1],passengerLevelId[planeID-1]);
	}
	
	public static void setEnergyNeedTime(int time)
	{
		energyNeedTime = time;
		PlayerPrefs.SetInt(ENERGY_NEED_TIME,energyNeedTime);
	}
	
	public static void setBattleMaintainNeedTime(int planeId,int time)
	{
		battleMaintainNeedTime[planeId-1] = time;
		PlayerPrefs.SetInt(BATTLE_MAINTAIN_NEED_TIME[planeId-1],battleMaintainNeedTime[planeId-1]);
	}
	
	public static int readBattleMaintainNeedTime(int planeId)
	{
		return battleMaintainNeedTime[planeId-1] = PlayerPrefs.GetInt(BATTLE_MAINTAIN_NEED_TIME[planeId-1],0);
	}
	
	public static void setPassengerMaintainNeedTime(int planeId,int time)
	{
		passengerMaintainNeedTime[planeId-1] = time;
		PlayerPrefs.SetInt(PASSENGER_MAINTAIN_NEED_TIME[planeId-1],passengerMaintainNeedTime[planeId-1]);
	}
	
	public static int readPassengerMaintainNeedTime(int planeId)
	{
		return passengerMaintainNeedTime[planeId-1] = PlayerPrefs.GetInt(PASSENGER_MAINTAIN_NEED_TIME[planeId-1],0);
	}
	
	public static void setBattlePlaneUpgradeNum(int planeId,int num)
	{
		battlePlaneUpgradeNum[planeId-1] = num;
		PlayerPrefs.SetInt(BATTLE_PLANE_UPGRADE_NUMBER[planeId-1],num);
	}
	public static void setPassengerPlaneUpgradeNum(int planeId,int num)
	{
		passengerPlaneUpgradeNum[planeId-1] = num;
		PlayerPrefs.SetInt(PASSENGER_PLANE_UPGRADE_NUMBER[planeId-1],num);
	}
	public static int readBattlePlaneUpgradeNum(int planeId)
	{
		return battlePlaneUpgradeNum[planeId-1] = PlayerPrefs.GetInt(BATTLE_PLANE_UPGRADE_NUMBER[planeId-1],0);
	}
	public static int readPassengerPlaneUpgradeNum(int planeId)
	{
		return passengerPlaneUpgradeNum[planeId-1] = PlayerPrefs.GetInt(PASSENGER_PLANE_UPGRADE_NUMBER[planeId-1],0);
	}
	/// <summary>
	/// The long is stored as its decimal string and parsed back by
	/// readBattlePlaneStartMaintainTime.
	/// </summary>
	public static void setBattlePlaneStartMaintainTime(int planeId,long startTime)
	{
		battlePlaneStartMaintainTime[planeId-1] = startTime;

		PlayerPrefs.SetString(BATTLE_PLANE_START_MAINTAIN_TIME[planeId-1],startTime.ToString());
	}
	
	public static void setPassengerPlaneStartMaintainTime(int planeId ,long startTime)
	{
		passengerPlaneStartMaintainTime[planeId-1] = startTime;
		
		PlayerPrefs.SetString(PASSENGER_PLANE_START_MAINTAIN_TIME[planeId-1],startTime.ToString());
	}
	/// <summary>
	/// A missing key reads as 0. Malformed stored text makes long.Parse throw.
	/// </summary>
	public static long readBattlePlaneStartMaintainTime(int planeId)
	{
		return battlePlaneStartMaintainTime[planeId-1] = long.Parse(PlayerPrefs.GetString(BATTLE_PLANE_START_MAINTAIN_TIME[planeId-1],"0"));
	}
	
	public static long readPassengerPlaneStartMaintainTime(int planeId)
	{
		return passengerPlaneStartMaintainTime[planeId-1] = long.Parse(PlayerPrefs.GetString(PASSENGER_PLANE_START_MAINTAIN_TIME[planeId-1],"0"));
	}
	/// <summary>
	/// dailytaskId is 1-based, from 1 to 3, matching the keys isgetdailytask1reward..3reward.
	/// </summary>
	public static bool readIsGetDailyTaskReward(int dailytaskId)
	{
		getDailyTaskRewardSwitch[dailytaskId-1]=PlayerPrefs.GetInt(IS_GET_DAILYTASK_REWARD[dailytaskId-1],0);
		return isGetDailyTaskReward[dailytaskId-1]=(getDailyTaskRewardSwitch[dailytaskId-1] == 1)? true:false ;
	}

	public static void setIsGetDailyTaskReward(int dailytaskId,bool temp)
	{

		isGetDailyTaskReward[dailytaskId-1] = temp;
		PlayerPrefs.SetInt(IS_GET_DAILYTASK_REWARD[dailytaskId-1], !temp ? 0 : 1);
	}


	/// <summary>
	/// Returns the shared dailyTaskId array itself, so a caller that changes the returned array
	/// also changes the cached task ids without storing them.
	/// </summary>
	public static int[] readTodayTask()
	{
		for (int i = 0; i < dailyTaskId.Length; i++) {
			dailyTaskId[i]=PlayerPrefs.GetInt(DAILY_TASK_ID[i],0);
		}
		return dailyTaskId;
	}
	/// <summary>
	/// Returns the shared dailyTaskData array; missing entries read as 0.
	/// </summary>
	public static int[] readTodayTaskData()
	{
		for (int i = 0; i < dailyTaskData.Length; i++) {
			dailyTaskData[i]=PlayerPrefs.GetInt(DAILY_TASK_DATA[i],0);
		}
		return dailyTaskData;
	}
	/// <summary>
	/// Copies exactly three entries from taskid. A shorter array throws IndexOutOfRangeException
	/// partway through, after the first entries are already stored. Extra entries are ignored.
	/// </summary>
	public static void setTodayTask(int[] taskid)
	{
		for (int i=0; i<dailyTaskId.Length; i++) {
			dailyTaskId[i]=taskid[i];
			PlayerPrefs.SetInt(DAILY_TASK_ID[i],dailyTaskId[i]);
		}
	}
	/// <summary>
	/// Same copy rule as setTodayTask: three entries are copied and stored one by one.
	/// </summary>
	public static void setTodayTaskData(int[] taskData)
	{
		for ( int i=0;i<dailyTaskData.Length; i++) {
			dailyTaskData[i]=taskData[i];
			PlayerPrefs.SetInt(DAILY_TASK_DATA[i],dailyTaskData[i]);
		}
	}

	/// <summary>
	/// The today counters all follow one pattern: a read with a default of 0 and a setter that
	/// overwrites both the field and the key. Nothing in this class resets them.
	/// </summary>
	public static int readTodaySuccessNum()
	{
		return todaySuccessNumber = PlayerPrefs.GetInt(TODAY_SUCCESS_NUMBER,0);
	}
	public static void setTodaySuccessNum(int num)
	{
		todaySuccessNumber = num;
		PlayerPrefs.SetInt(TODAY_SUCCESS_NUMBER,todaySuccessNumber);
	}
	
	public static int readTodayPassengerLandNum()
	{
		return todayPassengerLandNum = PlayerPrefs.GetInt(TODAY_PASSENGER_LAND_NUMBER,0);
	}
	public static void setTodayPassengerLandNum(int num)
	{
		todayPassengerLandNum = num;
		PlayerPrefs.SetInt(TODAY_PASSENGER_LAND_NUMBER,todayPassengerLandNum);
	}

	public static int readTodayPassRingNum()
	{
		return todayPassRingNum = PlayerPrefs.GetInt(TODAY_PASS_RING_NUMBER,0);
	}
	public static void setTodayPassRingNum(int num)
	{
		todayPassRingNum = num;
		PlayerPrefs.SetInt(TODAY_PASS_RING_NUMBER,todayPassRingNum);
	}

	public static int readTodayPerfectNum()
	{
		return todayPerfectNum = PlayerPrefs.GetInt(TODAY_PERFECT_NUMBER,0);
	}
	public static void setTodayPerfectNum(int num)
	{
		todayPerfectNum = num;
		PlayerPrefs.SetInt(TODAY_PERFECT_NUMBER,todayPerfectNum);
	}

	public static int readTodaySpecialNum()
	{
		return todaySpecialNum = PlayerPrefs.GetInt(TODAY_SPECIAL_NUMBER,0);
	}
	public static void setTodaySpecialNum(int num)
	{
		todaySpecialNum = num;
		PlayerPrefs.SetInt(TODAY_SPECIAL_NUMBER,todaySpecialNum);
	}

	public static int readTodayUpgradeNum()
	{
		return todayUpgradeNum = PlayerPrefs.GetInt(TODAY_UPGRADE_NUMBER,0);
	}
	public static void setTodayUpgradeNum(int num)
	{
		todayUpgradeNum = num;
		PlayerPrefs.SetInt(TODAY_UPGRADE_NUMBER,todayUpgradeNum);
	}

	public static int readTodayMaintainNum()
	{
		return todayMaintainNum = PlayerPrefs.GetInt(TODAY_MAINTAIN_NUMBER,0);
	}
	public static void setTodayMaintainNum(int num)
	{
		todayMaintainNum = num;
		PlayerPrefs.SetInt(TODAY_MAINTAIN_NUMBER,todayMaintainNum);
	}

	public static int readTodayBuyEnegyNum()
	{
		return todayBuyEnergyNum = PlayerPrefs.GetInt(TODAY_BUY_ENERGY_NUMBER,0);
	}
	public static void setTodayBuyEnergyNum(int num)
	{
		todayBuyEnergyNum = num;
		PlayerPrefs.SetInt(TODAY_BUY_ENERGY_NUMBER,todayBuyEnergyNum);
	}
	
	public static int readTodayBattleTaskNum()
	{
		return todayBattleTaskNum = PlayerPrefs.GetInt(TODAY_BATTLE_TASK_NUMBER,0);
	}
	public static void setTodayBattleTaskNum(int num)
	{
		todayBattleTaskNum = num;
		PlayerPrefs.SetInt(TODAY_BATTLE_TASK_NUMBER,todayBattleTaskNum);
	}

	public static int readTodayPassengerDis()
	{
		return todayPassengerDis = PlayerPrefs.GetInt(TODAY_PASSENGER_DISTANCE,0);
	}
	public static void setTodayPassengerDis(int dis)
	{
		todayPassengerDis = dis;
		PlayerPrefs.SetInt(TODAY_PASSENGER_DISTANCE,todayPassengerDis);
	}
	
	public static bool readHasGetTodayReward()
	{
		hasgetTodayRewardSwitch = PlayerPrefs.GetInt(HAS_GET_TODAY_REWARD,0);
		return hasGetTodayReward = (hasgetTodayRewardSwitch == 1)? true:false;
	}
	
	public static void setHasGetTodayReward(bool temp)
	{
		hasGetTodayReward = temp;	
		PlayerPrefs.SetInt(HAS_GET_TODAY_REWARD,(!temp)?0:1);
	}
	/// <summary>
	/// A new player reads 0 here, which replaces the field's initial 1, so hasGetPlaneReward
	/// becomes false.
	/// </summary>
	public static bool readHasGetPlaneReward()
	{
		hasGetPlaneRewardwitch = PlayerPrefs.GetInt(HAS_GET_PLANE_REWARD,0);
		return hasGetPlaneReward = (hasGetPlaneRewardwitch == 1)? true:false;
	}
	
	public static void setHasGetPlaneReward(bool temp)
	{
		hasGetPlaneReward = temp;	
		PlayerPrefs.SetInt(HAS_GET_PLANE_REWARD,(!temp)?0:1);
	}
	public static bool readHasBuySale()
	{
		buySaleSwitch = PlayerPrefs.GetInt(HAS_BUY_SALE,0);
		return hasBuySale = (buySaleSwitch == 1)? true:false;
	}
	
	public static void setHasBuySale(bool temp)
	{
		hasBuySale = temp;	
		PlayerPrefs.SetInt(HAS_BUY_SALE,(!hasBuySale)?0:1);
	}

	/// <summary>
	/// Only a stored 1 enables unlimited energy; a missing key gives false.
	/// </summary>
	public static bool readUnlimitedEnergy()
	{
		unlimitedEnergySwitch=PlayerPrefs.GetInt(IS_UNLIMITED_ENERGY,0);
		return isUnlimitedEnergy =(unlimitedEnergySwitch == 1)? true:false;
	}
	
	public static void setUnlimitedEnergy(bool temp)
	{
		isUnlimitedEnergy = temp;
		PlayerPrefs.SetInt(IS_UNLIMITED_ENERGY, (!isUnlimitedEnergy)?0:1);
	}
	public static void setIsOnSale(bool temp)
	{
		isOnSale = temp;
		PlayerPrefs.SetInt(IS_ON_SALE,!isOnSale?0:1);
	}
	
	/// <summary>
	/// Reads the sale-started flag. startSaleTime is kept separately, as a string-backed long.
	/// </summary>
	public static bool readIsStartSale()
	{
		startSaleSwitch = PlayerPrefs.GetInt(IS_START_SALE,0);
		return isStartSale = (startSaleSwitch == 1)? true : false;
	}
	
	public static void setIsStartSale(bool temp)
	{
		isStartSale = temp;	
		PlayerPrefs.SetInt(IS_START_SALE,(!temp)?0:1);
	}

	
	public static void setStartSaleTime(long temp)
	{
		startSaleTime = temp;
		PlayerPrefs.SetString(START_SALE_TIME,temp.ToString());
	}
	public static void setStartCountTime(long temp)
	{
		startCountTime = temp;
		PlayerPrefs.SetString(START_COUNT_TIME,startCountTime.ToString());
	}
	public static void setLeaveTime(long temp)
	{
		leaveTime = temp;
		PlayerPrefs.SetString(LEAVE_TIME,leaveTime.ToString());
	}

	public static bool readHasBuyAutoLanding()
	{
		hasBuyAutoLandingSwitch = PlayerPrefs.GetInt(HAS_BUY_AUTO_LANDING,0);
		return hasBuyAutoLanding = (hasBuyAutoLandingSwitch == 1) ? true:false;
	}
	
	public static void setHasBuyAutoLanding(bool temp)
	{
		hasBuyAutoLanding = temp;	
		PlayerPrefs.SetInt(HAS_BUY_AUTO_LANDING,(!hasBuyAutoLanding)?0:1);
	}
	
	
	
	public static void setIsfirstDailyTask(bool temp)
	{
		isFirstDailyTask = temp;	
		PlayerPrefs.SetInt(IS_FIRST_DAILY_TASK,!isFirstDailyTask?0:1);
	}
	
	/// <summary>
	/// Defaults to 1, so a new player reads as being on the first daily task.
	/// </summary>
	public static bool readIsFirstDailyTask()
	{
		firstDailyTAskSwitch = PlayerPrefs.GetInt(IS_FIRST_DAILY_TASK,1);
		return isFirstDailyTask = (firstDailyTAskSwitch == 1)? true:false;
	}

	public static void setHasRate(bool temp)
	{
		hasRate = temp;
		PlayerPrefs.SetInt(HAS_RATE,(!temp)?0:1);
	}

	/// <summary>
	/// Has no int mirror; the bool is derived straight from the stored value.
	/// </summary>
	public static bool readHasRate()
	{
		return  hasRate = (PlayerPrefs.GetInt(HAS_RATE,0) == 1)? true:false;
	}
	
	public static void setHasShowRate(int i, bool temp)
	{
		hasShowRate[i] = temp;
		PlayerPrefs.SetInt(HAS_SHOW_RATE[i],(!temp)?0:1);
	}

	/// <summary>
	/// i is 0-based, from 0 to 2, matching the hasshowrate0..2 keys.
	/// </summary>
	public static bool readHasShowRate(int i)
	{
		int hasShowRateStatus = PlayerPrefs.GetInt(HAS_SHOW_RATE[i],0);
		return hasShowRate[i] = (hasShowRateStatus == 1)? true:false;
	}
	
	public static void setTaskSuccessNum(int temp)
	{
		taskSuccessNum = temp;
		PlayerPrefs.SetInt(TASK_SUCCESS_NUM,taskSuccessNum);
	}
	
	public static int readTaskSuccessNum()
	{
		return taskSuccessNum = PlayerPrefs.GetInt(TASK_SUCCESS_NUM,0);
	}
	
	public static void setHasTutorialBattleFlyCount(int temp)
	{
		hasTutorialBattleFlyCount = temp;
		PlayerPrefs.SetInt(HAS_TUTORIAL_BATTLE_FLY_COUNT,hasTutorialBattleFlyCount);
	}
	
	public static int readHasTutorialBattleFlyCount()
	{
		
		return hasTutorialBattleFlyCount = PlayerPrefs.GetInt(HAS_TUTORIAL_BATTLE_FLY_COUNT,0);

	}
	
	

	/// <summary>
	/// id is 0-based, from 0 to 18. Unlike the plane and daily-task reads, no 1 is subtracted.
	/// </summary>
	public static bool readHasPassTurtorial(int id)
	{
		hasTurTorialSwitch[id]=PlayerPrefs.GetInt(HAS_PASS_CURRENTTURTORIAL[id],0);
		return hasPassTurtorial[id] = (hasTurTorialSwitch[id] == 1)?true:false;
	}
	
	public static void setHasPassTurtorial(int id,bool temp)
	{ 
		hasPassTurtorial[id]=temp;
		PlayerPrefs.SetInt(HAS_PASS_CURRENTTURTORIAL[id],(!temp)?0:1);
	}
	
	public static bool readHasHintNotification()
	{
		hintNotificationSwitch=PlayerPrefs.GetInt(HAS_HINT_NOTIFICATION,0);
		return hasHintNotification = (hintNotificationSwitch == 1)?true:false;
	}
	
	public static void setHasHintNotification(bool temp)
	{ 
		hasHintNotification=temp;
		PlayerPrefs.SetInt(HAS_HINT_NOTIFICATION,(!hasHintNotification)?0:1);

	}
	
	/// <summary>
	/// Called at the start of Init, before any key array is built; it needs only its fixed key.
	/// </summary>
	public static bool readHasHitMoreGame()
	{
		hitMoreGameSwitch=PlayerPrefs.GetInt(HAS_HIT_MOREGAME,0);
		return GameData.hasHitMoreGame = (hitMoreGameSwitch == 1)?true:false;
	}
	
	public static void setHasHitMoreGame(bool temp)
	{ 
		hasHitMoreGame=temp;
		PlayerPrefs.SetInt(HAS_HIT_MOREGAME,(!hasHitMoreGame)?0:1);
		
	}








	/// <summary>
	/// Writes the cached fields back through their setters, then flushes once at the end. Values
	/// not listed here, such as the today counters, daily task arrays, sale purchase, hint
	/// notification and more-game flags, reach PlayerPrefs only through their own setters. setMoney
	/// and setGold here also go through the Platform save path.
	/// </summary>
	public static void saveAllData()
	{
		setMusic(GameData.isMusic);
		setGravity(isGravityContrl);
		setSound(isSound);	
		// Both plane setters write LastSelectStyle, so the player's last choice is kept around them.
		int lastSelectStyle = PlayerPrefs.GetInt("LastSelectStyle", 0);
		setBattlePlaneId(currentBattlePlane);
		setPassengerPlaneId(currentPassengerPlane);
		PlayerPrefs.SetInt("LastSelectStyle", lastSelectStyle);
		setExperence(exp);
		setEnergy(currentEnergy);
		setNotification(isNotification);
		setUnlimitedEnergy(isUnlimitedEnergy);
		setMoney(money);
		setGold(gold);
		setPlayerLevel(player_level);
		setFlyNumber(fly_number);
		setFlyTime(fly_time);
		setSuccessNumber(success_number);
		setPlayerTitle(playerTitle);
		setPlayerIcon(playerIcon);
		setCurrentDate(currentDate);
		setHasGetPlaneReward(hasGetPlaneReward);
		setHasGetTodayReward(hasGetTodayReward);
		setStartCountTime(startCountTime);
		setHasBuyAutoLanding(hasBuyAutoLanding);
		setStartSaleTime(startSaleTime);
		setIsOnSale(isOnSale);
		setIsStartSale(isStartSale);
		setEnergyNeedTime(energyNeedTime);
		setHasRate(hasRate);
		setTaskSuccessNum(taskSuccessNum);
		setIsfirstPlay(isFirstPlay);
		setHasTutorialBattleFlyCount(hasTutorialBattleFlyCount);
		
		// setIsPassengerPlaneBuy revalidates the cached value. An ownership entry other than 0 or
		// 1 is logged and not written.
		for ( int i = 0; i < passengerPlaneNum; i++)
		{
				
			setPassengerPlaneLevelId(i+1,passengerLevelId[i]);
			setIsPassengerPlaneBuy(i+1,isPassengerPlaneBuy[i]);
			setPassengerPlaneDurability(i+1,passengerPlaneDurability[i]);

			setIsPassengerPlaneMaintaining(i+1,isPassengerPlaneMaintain[i]);
			setPassengerPlaneUpgradeNum(i+1,passengerPlaneUpgradeNum[i]);
			setPassengerPlaneStartMaintainTime(i+1,passengerPlaneStartMaintainTime[i]);
			setPassengerMaintainNeedTime(i+1,passengerMaintainNeedTime[i]);

		}
		
		for (int i =0; i< battlePlaneNum; i++)
		{
			setBattlePlaneLevelId(i+1,battlePlaneLevelId[i]);

			setIsBattlePlaneBuy(i+1,isBattlePlaneBuy[i]);
			setBattlePlaneDurability(i+1,battlePlaneDurability[i]);

			setIsBattlePlaneMaintaining(i+1,isBattlePlaneMaintain[i]);
			setBattlePlaneUpgradeNum(i+1,battlePlaneUpgradeNum[i]);
			setBattlePlaneStartMaintainTime(i+1,battlePlaneStartMaintainTime[i]);
			setBattleMaintainNeedTime(i+1,battleMaintainNeedTime[i]);
		}

		// Rewrites all 19 tutorial flags with 0-based ids, matching readHasPassTurtorial.
		for (int i=0; i<hasPassTurtorial.Length; i++)
		{

			setHasPassTurtorial(i,hasPassTurtorial[i]);
		}

		for (int i=0; i< HAS_SHOW_RATE.Length; i++) {
			setHasShowRate(i,hasShowRate[i]);		
		}
		
	
		
		// A single flush commits every key written above.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Only flushes keys that setters have already written; no cached field is rewritten first.
	/// </summary>
	public static void saveData()
	{
		PlayerPrefs.Save();
	}
}
