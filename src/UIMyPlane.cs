/*
 * Drives the "my plane" screen, where the player browses plane slots, sees each plane's stats,
 * buys planes, upgrades them and repairs them. A slot index selects an entry in PlaneSelect, which
 * says whether it is a battle or passenger plane and gives its 1-based id. That id is kept in
 * tempBattlePlane or tempPassengerPlane, and GameData arrays are read at id - 1. Selection changes
 * flow through PlaneStateChange or RightOrLeftEvent into the stats view and the buy/upgrade/repair
 * layout, while PlaneControl handles the action buttons and writes money, gold, ownership,
 * durability and repair timers back to GameData. Each frame, Update runs updatemaintain, which
 * turns elapsed repair time into durability and keeps the buttons in step with the stored repair
 * flags.
 */
using System;using System.Collections;
using UnityEngine;

public class UIMyPlane : MonoBehaviour
{
    public UIPlanShowController uictrl;
    public PlaneShowCamera planeShowCamera;
    public float slideSpeed;
    public GameObject planeBt;
    public GameObject lightBox;

    public bool isBattleShow;

    public UIPlaneManager planeManager;
	/// <summary>
	/// itemPlaneBtn and itemPlaneSelect are parallel arrays: ItemPlaneClick matches slot i's
	/// button, and UpdateItemPlaneState toggles slot i's highlight, so both loops rely on the two
	/// arrays having the same length.
	/// </summary>
	public GameObject[] itemPlaneBtn=new GameObject[5];
	public GameObject[] itemPlaneSelect=new GameObject[5];
    
    /// <summary>
    /// Static, so the last chosen plane family outlives the panel. Show reads it to decide which
    /// family to display, and PlaneStateChange and RightOrLeftEvent write it.
    /// </summary>
    public static bool ispassenger = true;
  
    public GameObject oil_picture;

    public UILabel planeName;
    public UILabel speedValue;
    public UILabel durabilityValue;
    public UILabel oilValue;

    public UISprite speedprogress;
    public UISprite durabilityprogress;
    public UISprite oilprogress;

    public GameObject buy;
    public UILabel planePrice;
    public UISprite moneyBuy;
    public UISprite goldBuy;
    public UILabel moneyValue;
    public UILabel goldValue;

    public GameObject update;
    public UILabel levelUpPrice;
    public UISprite moneyUpdate;
    public UISprite goldUpdate;

	public UIPlaneLevelUpPopWindow levelUpWindow;

	public GameObject TextUpgradeMax;

	public GameObject maintain;

    public GameObject finishMaintain;
    public UILabel maintainTiming;
    public UILabel finishCost;
    public UISprite maintainceBack;
    public UISprite maintainceValue;
	public UISprite maintaincePic;
	public float maintainceFullWidth;


	public GameObject LeftselectBtn;
	public GameObject RightselectBtn;


    /// <summary>
    /// Show, PlaneStateChange and RightOrLeftEvent always set isPassengerShow and isBattleShow as
    /// opposites. Most methods test isPassengerShow first, so the passenger path wins if both are
    /// true.
    /// </summary>
    public bool isPassengerShow = true;

    /// <summary>
    /// PlaneChange rebuilds the panel only while this is false, and sets it back to true
    /// afterwards.
    /// </summary>
    public bool hasShow = true;

    /// <summary>
    /// Slot index into itemPlaneBtn and the PlaneSelect arrays. Show sets it through TranslateID,
    /// which yields -1 when the saved plane id has no slot.
    /// </summary>
    private int currentSelectPlaneIndex;

	public GameObject FreeGoldBtn;

    public UIScrollView scrollview;

    public static UIMyPlane _instance;

    private float maxPlaneBtx;

    private Texture selectedTexture;
    private Texture selectTexture;

    private float targetPosx;

    private float minBattlePlaneBtx = -1.4f;
    private float minPassengerPlaneBtx = -1.4f;


    /// <summary>
    /// When nothing has registered yet, the getter falls back to the UIMyPlane held by
    /// PlaneShowGameManager's UI controller. Awake sets the value and OnDestroy clears it.
    /// </summary>
    public static UIMyPlane instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = PlaneShowGameManager.instance.uicontroller.uimyplane;
            }

            return _instance;
        }

        set { _instance = value; }
    }

	/// <summary>
	/// 1-based ids of the passenger and battle planes on screen. GameData arrays are indexed with
	/// id - 1, so an id of 0 would read index -1.
	/// </summary>
	public int tempPassengerPlane=1;

	public int tempBattlePlane=1;

	/// <summary>
	/// Modulus for the left/right wrap in RightOrLeftEvent. It must not exceed the length of
	/// PlaneSelect's isBattlePlane and PlaneID arrays, or the index runs past them.
	/// </summary>
	public int PlaneSum=5;
    
	void Awake()
    {
        instance = this;
        uictrl = PlaneShowGameManager.instance.uicontroller;
        planeShowCamera = PlaneShowGameManager.instance.planeShowCamera;

        planeManager = PlaneShowGameManager.instance.uicontroller.planeManager;

        selectedTexture = Resources.Load("pictures/myairplane_SELECTED") as Texture;
        selectTexture = Resources.Load("pictures/myairplane_Choose") as Texture;
		for (int i =0; i<itemPlaneBtn.Length;i++){
			// Every slot button shares ItemPlaneClick, which finds the clicked slot by comparing
			// the GameObject against this array.
			UIEvent.AddClickEvent(itemPlaneBtn[i],ItemPlaneClick);
		}

		// All four action buttons share PlaneControl, which dispatches on the current plane family
		// and then on which GameObject was clicked.
		UIEvent.AddClickEvent(buy, PlaneControl);
		UIEvent.AddClickEvent(update, PlaneControl);
		UIEvent.AddClickEvent(maintain, PlaneControl);
        UIEvent.AddClickEvent(finishMaintain, PlaneControl);

	    UIPlanShowController.Instance.taskAddEvent();

		UIEvent.AddClickEvent(FreeGoldBtn,freegoldbtnEvent);
    }

	private void freegoldbtnEvent(GameObject btn)
	{
		// Only requests a rewarded ad with argument 0; no gold is granted in this method.
		RiseSdk.Instance.ShowRewardAd(0);
	}
    /// <summary>
    /// On success, adds a fixed 5 gold, persists it, and refreshes whichever gold label exists,
    /// preferring UIPlanShowPublic over UIShopValue. On failure nothing changes.
    /// </summary>
    private void GetFreeGoldSuccess(bool success,int gold)
	{
        if (success == true)
        {
			GameData.gold += 5;
			GameData.setGold (GameData.gold);
			GameData.saveData ();
			if(UIPlanShowPublic.instance!=null)
			{
				UIPlanShowPublic.instance.goldValue.text=GameData.gold.ToString();
			}else if(UIShopValue.instance!=null)
			{
				UIShopValue.instance.goldValue.text=GameData.gold.ToString();
			}
		}

	}
    /// <summary>
    /// Clears leftover camera drag, then redisplays the plane whose id is saved for the current
    /// family before entering the PlaneShow state. The saved id only changes when an owned plane is
    /// viewed or a plane is bought, so a browsed unowned plane is replaced by the last owned one.
    /// </summary>
    void backToPlaneShow()
    {
        planeShowCamera.deltaMove = Vector2.zero;

        if (isBattleShow)
        {
            tempBattlePlane = GameData.readBattlePlaneId();

            planeManager.HideBattlePlane();
            planeManager.ShowBattlePlane(tempBattlePlane);
        }
        else
        {
            tempPassengerPlane = GameData.readPassengerPlaneId();

            planeManager.HidePassengerPlane();
            planeManager.ShowPassengerPlane(tempPassengerPlane);
        }


        PlaneShowGameManager.instance.SetState(GameState.State.PlaneShow);
    }

    public void BattlePlaneAttShow(int planeID)
    {
        // Battle planes have no fuel stat, so the oil icon, value and bar are hidden here.
        // PassengerAttShow turns them back on.
        oil_picture.gameObject.active = false;
        oilValue.gameObject.active = false;
        oilprogress.gameObject.SetActive(false);

        planeName.text = PlaneData.GetBattleName(planeID);
        
        int battlePlaneLevelID = GameData.readBattlePlaneLevelId(planeID);
        // The factor 3.6 converts metres per second to km/h, and the result is truncated. For
        // example, 50 is shown as "180km/h".
        speedValue.text = ((int) (PlaneData.GetBattleMaxSpeed(planeID, battlePlaneLevelID) *3.6f)).ToString() + "km/h";
        durabilityValue.text = PlaneData.GetBattleMaxDurability(planeID, battlePlaneLevelID).ToString();

        // Bars are scaled against the level-10 value, so a fully upgraded plane fills 85% of the
        // speed bar and 75% of the durability bar. For example, speed 40 with a level-10 speed of
        // 80 gives 40 * 0.85 / 80 = 0.425.
        float speedProgress = PlaneData.GetBattleMaxSpeed(planeID, battlePlaneLevelID) * 0.85f /
                              PlaneData.GetBattleMaxSpeed(planeID, 10);

        float durabilityProgress = PlaneData.GetBattleMaxDurability(planeID, battlePlaneLevelID) * 0.75f /
                                   PlaneData.GetBattleMaxDurability(planeID, 10);


        speedprogress.fillAmount = speedProgress;
        durabilityprogress.fillAmount = durabilityProgress;


    }



    /// <summary>
    /// Lays out the panel for tempBattlePlane. An unowned plane (flag 0) gets only the buy button
    /// and price. An owned plane becomes the saved battle plane and gets the repair and upgrade
    /// controls.
    /// </summary>
    void BattlePlaneBuyAndUpdate()
    {
        if (GameData.isBattlePlaneBuy[tempBattlePlane - 1] == 0)
        {
            BuyButtonShow();
            NextButtonHide();
            ChooseButtonHide();
            UpdateButtonHide();
            MaintainceButtonHide();
            MaintainceValueAndBackHide();
            FinishMaintainceBTHide();


            // A gold price of 0 means the plane sells for money, so the money icon and money price
            // are shown. Any other gold price is shown with the gold icon. PlaneControl charges by
            // the same rule.
            if (PlaneData.GetBattleGoldPrice(tempBattlePlane) == 0)
            {
                moneyBuy.gameObject.SetActiveRecursively(true);
                goldBuy.gameObject.SetActiveRecursively(false);

                planePrice.text = PlaneData.GetBattleMoneyPrice(tempBattlePlane).ToString();
            }
            else
            {
                moneyBuy.gameObject.SetActiveRecursively(false);
                goldBuy.gameObject.SetActiveRecursively(true);

                planePrice.text = PlaneData.GetBattleGoldPrice(tempBattlePlane).ToString();
            }
        }
        else
        {
            // Viewing an owned plane makes it the saved battle plane, which is what
            // backToPlaneShow later reads.
            GameData.setBattlePlaneId(tempBattlePlane);
            GameData.saveData();

            BuyButtonHide();
            NextButtonShow();

            // The repair flag chooses between the start-repair button with durability bar and the
            // finish-now button with timer and cost. The call after this block then shows the
            // durability bar in both cases.
            if (!GameData.isBattlePlaneMaintain[tempBattlePlane - 1])
            {
                MaintainceButtonShow();
                MaintainceValueAndBackShow();
                FinishMaintainceBTHide();
            }
            else
            {
                MaintainceButtonHide();
                MaintainceValueAndBackHide();
                FinishMaintainceBTShow();
            }
            MaintainceValueAndBackShow();

            // Level 10 is treated as the top: below it the upgrade button appears, and at it the
            // max-level text replaces the button.
            if (GameData.readBattlePlaneLevelId(tempBattlePlane) < 10)
            {
                UpdateButtonShow();
                TextUpgradeMax.SetActive(false);
            }
            else
            {
                UpdateButtonHide();
                TextUpgradeMax.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Refreshes stats and sets upgrade-button visibility from the upgrade count; 9 or more shows
    /// the max-level text instead.
    /// </summary>
    public void BattleShow()
    {
        BattlePlaneAttShow(tempBattlePlane);

        if (GameData.readBattlePlaneUpgradeNum(tempBattlePlane) < 9)
        {
            UpdateButtonShow();
            TextUpgradeMax.SetActive(false);
        }
        else
        {
            UpdateButtonHide();
            TextUpgradeMax.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the buy button, both currency icons and the price. BuyButtonShow turns on only the
    /// button and price, leaving the icon choice to the caller.
    /// </summary>
    void BuyButtonHide()
    {
        buy.gameObject.active = false;
        moneyBuy.gameObject.active = false;
        goldBuy.gameObject.active = false;

        PlanePriceHide();
    }

    void BuyButtonShow()
    {
        buy.gameObject.active = true;
        PlanePriceShow();

        TextUpgradeMax.SetActive(false);
    }

    void NextButtonShow()
    {

    }

    void NextButtonHide()
    {

    }

    void ChooseButtonHide()
    {
        
    }

    /// <summary>
    /// Hides or shows the finish button together with its cost and countdown labels, so the three
    /// always match.
    /// </summary>
    public void FinishMaintainceBTHide()
    {
        finishMaintain.gameObject.active = false;
        finishCost.gameObject.active = false;
        maintainTiming.gameObject.active = false;
    }

    void FinishMaintainceBTShow()
    {
        finishMaintain.gameObject.active = true;
        finishCost.gameObject.active = true;
        maintainTiming.gameObject.active = true;
    }

    /// <summary>
    /// Besides deactivating the whole panel, stops the show camera from auto-rotating, rotating by
    /// hand and showing the current plane.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActiveRecursively(false);


        PlaneShowGameManager.instance.planeShowCamera.isAutoRotate = false;
        PlaneShowGameManager.instance.planeShowCamera.isRotateByHand = false;
        PlaneShowGameManager.instance.planeShowCamera.isShowCurrent = false;
    }


    /// <summary>
    /// Treats floats within 0.001 as equal. For example, 1.0005 and 1.0 compare equal, while 1.002
    /// and 1.0 do not.
    /// </summary>
    public bool IsfloatEqual(float a,float b)
    {
        return Mathf.Abs(a - b) <= 0.001f;
    }

	public void MaintainceButtonHide()
	{
        maintain.gameObject.active = false;
	}

    /// <summary>
    /// Changes the button only on a transition. It shows the button when hidden and durability is
    /// below the level's maximum, and hides it when shown and durability equals the maximum. For
    /// example, a hidden button at 70 of 100 is shown, a shown button at 100 of 100 is hidden, and
    /// anything else is left alone.
    /// </summary>
    void MaintainceButtonShow()
    {
        if (isPassengerShow)
        {
            if (!maintain.gameObject.active && GameData.passengerPlaneDurability[tempPassengerPlane - 1] < PlaneData.GetPassengerMaxDurability(tempPassengerPlane, GameData.readPassengerPlaneLevelId(tempPassengerPlane)))
            {
                maintain.gameObject.active = true;
            }
            else if (maintain.gameObject.active && GameData.passengerPlaneDurability[tempPassengerPlane - 1] == PlaneData.GetPassengerMaxDurability(tempPassengerPlane, GameData.readPassengerPlaneLevelId(tempPassengerPlane)))
            {
                maintain.gameObject.active = false;
            }
        }
        else if (isBattleShow)
        {
            if (!maintain.gameObject.active && GameData.battlePlaneDurability[tempBattlePlane - 1] < PlaneData.GetBattleMaxDurability(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane)))
            {
                maintain.gameObject.active = true;
            }
            else if (maintain.gameObject.active && GameData.battlePlaneDurability[tempBattlePlane - 1] == PlaneData.GetBattleMaxDurability(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane)))
            {
                maintain.gameObject.active = false;
            }
        }
        
    }

    void MaintainceValueAndBackHide()
    {
        maintainceBack.gameObject.active = false;
        maintainceValue.gameObject.active = false;
		maintaincePic.gameObject.active =false;
    }

    /// <summary>
    /// Fills the durability bar with current / max for the current family's plane; for example, 70
    /// of 100 fills 0.7. Multiplying by 1.0f forces float division, and if neither family flag is
    /// set the bar stays full.
    /// </summary>
    public void MaintainceValueAndBackShow()
    {
        maintainceBack.gameObject.active = true;
		maintaincePic.gameObject.active = true;
        maintainceValue.gameObject.active = true;


        float progress = 1.0f;
        if (isPassengerShow)
        {
            progress = GameData.readPassengerPlaneDurability(tempPassengerPlane)*1.0f /
                       PlaneData.GetPassengerMaxDurability(tempPassengerPlane, GameData.readPassengerPlaneLevelId(tempPassengerPlane));

        }
        else if (isBattleShow)
        {
            progress = GameData.readBattlePlaneDurability(tempBattlePlane)*1.0f /
                       PlaneData.GetBattleMaxDurability(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane));
        }

        maintainceValue.fillAmount = progress;
    }

    void OnDestroy()
    {
        // Clears the static field so the getter fetches a live object again after this one is
        // destroyed.
        instance = null;
    }

    public void PassengerAttShow(int planeID)
    {
        // Passenger planes show fuel, so the oil widgets hidden by BattlePlaneAttShow come back
        // here.
        oil_picture.gameObject.active = true;
        oilValue.gameObject.active = true;
        oilprogress.gameObject.SetActive(true);

        planeName.text = PlaneData.GetPassengerName(planeID);

        int passengerPlaneLevelID = GameData.readPassengerPlaneLevelId(planeID);

        speedValue.text = ((int)(PlaneData.GetPassengerMaxSpeed(planeID, passengerPlaneLevelID)*3.6f)).ToString() + "km/h";
        durabilityValue.text = PlaneData.GetPassengerMaxDurability(planeID, passengerPlaneLevelID).ToString();
        oilValue.text = PlaneData.GetPassengerMaxOil(planeID, passengerPlaneLevelID).ToString();


		// Uses the same level-10 scaling as the battle view: speed tops out at 85%, durability and
		// oil at 75%. For example, oil 300 with a level-10 oil of 600 gives 300 * 0.75 / 600 =
		// 0.375.
		float speedProgress = PlaneData.GetPassengerMaxSpeed(planeID, passengerPlaneLevelID)*0.85f/
			PlaneData.GetPassengerMaxSpeed(planeID, 10);
		float durabilityProgress = PlaneData.GetPassengerMaxDurability(planeID, passengerPlaneLevelID)*0.75f/
			PlaneData.GetPassengerMaxDurability(planeID, 10);
		float oilProgress = PlaneData.GetPassengerMaxOil(planeID, passengerPlaneLevelID)*0.75f/
			PlaneData.GetPassengerMaxOil(planeID, 10);

        speedprogress.fillAmount = speedProgress;
        durabilityprogress.fillAmount = durabilityProgress;
        oilprogress.fillAmount = oilProgress;
    }


    /// <summary>
    /// Passenger counterpart of BattlePlaneBuyAndUpdate, with the same layout rules but reading the
    /// passenger arrays and price tables.
    /// </summary>
    void PassengerPlaneBuyAndUpdate()
    {
        if (GameData.isPassengerPlaneBuy[tempPassengerPlane - 1] == 0)
        {
            BuyButtonShow();
            NextButtonHide();
            ChooseButtonHide();
            UpdateButtonHide();
            MaintainceButtonHide();
            MaintainceValueAndBackHide();
            FinishMaintainceBTHide();

            if (PlaneData.GetPassengerGoldPrice(tempPassengerPlane) == 0)
            {
                moneyBuy.gameObject.SetActiveRecursively(true);
                goldBuy.gameObject.SetActiveRecursively(false);

                planePrice.text = PlaneData.GetPassengerMoneyPrice(tempPassengerPlane).ToString();
            }
            else
            {
                moneyBuy.gameObject.SetActiveRecursively(false);
                goldBuy.gameObject.SetActiveRecursively(true);

                planePrice.text = PlaneData.GetPassengerGoldPrice(tempPassengerPlane).ToString();
            }
        }
        else
        {
            // Viewing an owned passenger plane writes it as the saved passenger plane.
            GameData.setPassengerPlaneId(tempPassengerPlane);
            GameData.saveData();

            BuyButtonHide();
            NextButtonShow();

            if (!GameData.isPassengerPlaneMaintain[tempPassengerPlane - 1])
            {
                MaintainceButtonShow();
                MaintainceValueAndBackShow();
                FinishMaintainceBTHide();
            }
            else
            {
                MaintainceButtonHide();
                MaintainceValueAndBackHide();
                FinishMaintainceBTShow();
            }
            MaintainceValueAndBackShow();

            if (GameData.readPassengerPlaneLevelId(tempPassengerPlane) < 10)
            {
                UpdateButtonShow();

                TextUpgradeMax.SetActive(false);
            }
            else
            {
                UpdateButtonHide();

                TextUpgradeMax.SetActive(true);
            }
        }
    }

    public void PassengerShow()
    {
        PassengerAttShow(tempPassengerPlane);

        if (GameData.readPassengerPlaneUpgradeNum(tempPassengerPlane) < 9)
        {
            UpdateButtonShow();
            TextUpgradeMax.SetActive(false);
        }
        else
        {
            UpdateButtonHide();
            TextUpgradeMax.SetActive(true);
        }
    }

    void CurrentSelectLightBox()
    {
        if (isBattleShow)
        {
           
        }

        if (isPassengerShow)
        {
           
        }
    }

    /// <summary>
    /// Ignored while the camera is in the middle of a plane change. Otherwise it rebuilds stats and
    /// layout only while hasShow is false, then sets hasShow so repeat calls do nothing.
    /// </summary>
    public void PlaneChange(GameObject btn)
    {

        if (PlaneShowGameManager.instance.planeShowCamera.isChangePlane)
        {
            return;
        }

        if (!hasShow)
        {
            if (isBattleShow)
            {
                BattleShow();
                BattlePlaneBuyAndUpdate();
            }
            else if (isPassengerShow)
            {
                PassengerShow();
                PassengerPlaneBuyAndUpdate();
            }
			hasShow=true;
        }
    }

	/// <summary>
	/// Clicking the slot that is already selected does nothing. Another slot becomes current, the
	/// model and panel are rebuilt, and then the highlights move.
	/// </summary>
	public void ItemPlaneClick(GameObject btn){
		for (int i=0;i<itemPlaneBtn.Length;i++){
			if (btn==itemPlaneBtn[i])
			{
                if (i != currentSelectPlaneIndex)
                {
                    currentSelectPlaneIndex = i;
                    PlaneStateChange();

                    UpdateItemPlaneState();


                }
				
			}
		}
	}

	/// <summary>
	/// Turns on only the highlight at currentSelectPlaneIndex. When the index is -1 from
	/// TranslateID, every highlight is off.
	/// </summary>
	public void UpdateItemPlaneState()
	{
		for (int i=0;i<itemPlaneBtn.Length;i++){
			if (i==currentSelectPlaneIndex){
				itemPlaneSelect[i].SetActive(true);
			}
			else{
				itemPlaneSelect[i].SetActive(false);
			}
		}
	}


	/// <summary>
	/// Handles buy, upgrade, start-repair and finish-repair clicks, branching first by plane family
	/// and then by which button was clicked.
	/// </summary>
	public void PlaneControl(GameObject btn)
    {
		if (isPassengerShow)
		{
			if (btn == buy)
			{
				// num holds the price. goldNeed or moneyNeed records which currency fell short
				// when the purchase fails.
				int num = 0;
				bool isBuy = false;
				bool goldNeed = false;
				bool moneyNeed = false;
				if (PlaneData.GetPassengerGoldPrice(tempPassengerPlane) == 0)
				{
					  num = PlaneData.GetPassengerMoneyPrice(tempPassengerPlane);
					// Money is deducted only when the balance covers the price; otherwise the
					// money shortfall is flagged.
					if (GameData.readMoney() >= num)
					{

						GameData.money = GameData.money - PlaneData.GetPassengerMoneyPrice(tempPassengerPlane);
						isBuy = true;
					}
					else
					{
						isBuy = false;
						goldNeed = false;
						moneyNeed = true;
					}
				}
				else
				{
						num = PlaneData.GetPassengerGoldPrice(tempPassengerPlane);
					if (GameData.readGold() >= num)
					{

						GameData.gold = GameData.gold - PlaneData.GetPassengerGoldPrice(tempPassengerPlane);
						isBuy = true;
					}
					else
					{
						isBuy = false;
						goldNeed = true;
						moneyNeed = false;
					}
				}
				
				// On success, the plane becomes the saved passenger plane and its owned flag is
				// set both in the GameData array and through the setter. Balances are then stored,
				// labels are refreshed from UIPlanShowPublic when it exists, and the data is saved
				// again.
				if (isBuy)
				{
					GameData.setPassengerPlaneId(tempPassengerPlane);
					GameData.saveAllData();
                    GameData.isPassengerPlaneBuy[tempPassengerPlane - 1] = 1;
                    GameData.setIsPassengerPlaneBuy(tempPassengerPlane, 1);
                    GameData.setGold(GameData.gold);
					GameData.setMoney(GameData.money);

					if (UIPlanShowPublic.instance!=null)
					{
						moneyValue= UIPlanShowPublic.instance.moneyValue;
					}
					if (moneyValue!=null)
					{
						moneyValue.text = GameData.money.ToString ();
					}
					if (UIPlanShowPublic.instance!=null)
					{
						goldValue= UIPlanShowPublic.instance.goldValue;
					}
					if (goldValue!=null)
					{
						goldValue.text = GameData.gold.ToString ();
					}

					GameData.saveData ();
					if (MonoInstance<AudioController>.instance != null)
					{
						MonoInstance<AudioController>.instance.play(AudioType.Get);
					}
					Platform.flurryEvent_onBuyPlane(true,tempPassengerPlane);
					uictrl.isClick = true;
					isBuy = false;
				}
				else if (!goldNeed)
				{
					if (GameState.state != GameState.State.Shop)
					{
						GameState.preState = GameState.state;
						GameState.state = GameState.State.Shop;
					}
					uictrl.BuyMoney();
				}
				else if (!moneyNeed)
				{
					if (GameState.state != GameState.State.Shop)
					{
						GameState.preState = GameState.state;
						GameState.state = GameState.State.Shop;
					}
					uictrl.BuyCoin();
				}

				// Runs whether or not the purchase went through, so a newly owned plane switches
				// from the buy layout to the owner layout at once.
				PassengerPlaneBuyAndUpdate();
			}
			else if (btn == update)
			{
                // Creates the level-up window from Resources only when none exists, then parents
                // it under the UI controller at unit scale and opens it. isShowPlaneLevelUp is
                // what Show checks later to reopen it.
                if (UIPlaneLevelUpPopWindow.instance == null)
                {
                    levelUpWindow = Instantiate(Resources.Load("UI/Home/LevelUpPopWindow")) as UIPlaneLevelUpPopWindow;
                }
				
				if (UIPlaneLevelUpPopWindow.instance != null)
				{
                    UIPlaneLevelUpPopWindow.instance.transform.parent = PlaneShowGameManager.instance.uicontroller.transform;
                    UIPlaneLevelUpPopWindow.instance.transform.localScale = Vector3.one; 

					UIPlaneLevelUpPopWindow.instance.show();
					uictrl.isShowPlaneLevelUp = true;
				}
			}
			else if (btn == maintain)
			{
				// Starting a repair swaps to the finish layout and sets the repair flag in memory
				// and storage before the timer is computed.
				MaintainceButtonHide();

				FinishMaintainceBTShow();

				GameData.isPassengerPlaneMaintain[tempPassengerPlane - 1] = true;
                GameData.setIsPassengerPlaneMaintaining(tempPassengerPlane, true);

				int currentPassengerDura = GameData.readPassengerPlaneDurability(tempPassengerPlane);
				
				// Repair time is the missing durability times the per-point maintenance speed. For
				// example, max 100, current 70 and speed 6 give 30 * 6 = 180, stored truncated to
				// int as the needed time.
				int dropPassengerDura = (PlaneData.GetPassengerMaxDurability(tempPassengerPlane, GameData.readPassengerPlaneLevelId(tempPassengerPlane)) - currentPassengerDura);
				PlaneMaintainTiming.instance.passengerMaintainTiming[tempPassengerPlane - 1].allTime =  (dropPassengerDura * (PlaneData.GetPassengerMaintainSpeed(tempPassengerPlane, GameData.passengerLevelId[tempPassengerPlane - 1])));
				GameData.passengerMaintainNeedTime[tempPassengerPlane - 1] = (int)PlaneMaintainTiming.instance.passengerMaintainTiming[tempPassengerPlane - 1].allTime;
                GameData.setPassengerMaintainNeedTime(tempPassengerPlane, GameData.passengerMaintainNeedTime[tempPassengerPlane - 1]);

                // Adds this repair to the day's maintenance count, which is saved with the rest
                // below.
                GameData.todayMaintainNum++;
                GameData.setTodayMaintainNum(GameData.todayMaintainNum);

				GameData.saveData();

			    PlaneMaintainTiming.instance.StartPassengerCountTime(tempPassengerPlane);

			    if (GameData.isNotification)
			    {
			        // The needed time is multiplied by 1000 for the notification delay; for
			        // example, 180 becomes 180000.
			        Platform.setNotification(3, false, GameData.passengerMaintainNeedTime[tempPassengerPlane - 1] * 1000,
			            "Plane Simulator", Platform.notification[3]);
			    }
                Platform.flurryEvent_onMaintenance(true, tempPassengerPlane);
			}
			// 瞬间完成飞机维修
            else if (btn == finishMaintain)
            {
				float time = PlaneMaintainTiming.instance.GetPassengerTimeLeft(tempPassengerPlane);
				// The passenger instant finish costs the full 180 blocks of time left plus one
				// whenever time remains: 100 costs 1, 200 costs 2 and 360 costs 3.
				int num=(int)time / 180;
				// The clamp only matters when time is -180 or less. Any time at or below zero
				// leaves the price at 0; for example, -5 gives 0.
				if (num < 0)
				{
					num = 0;
				}
				if (time > 0)
				{
					num++;
				}
                // With enough gold, the plane is restored to full durability at once, the repair
                // flag is cleared and setNotification is called with a delay of 0. Without enough
                // gold, the player is sent to the shop's coin purchase.
                if (GameData.readGold() >= num)
                {
                    GameData.gold = GameData.gold - num;
                    GameData.setGold(GameData.gold);


                    GameData.passengerPlaneDurability[tempPassengerPlane - 1] =  PlaneData.GetPassengerMaxDurability(tempPassengerPlane, GameData.readPassengerPlaneLevelId(tempPassengerPlane));
                    GameData.setPassengerPlaneDurability(tempPassengerPlane, GameData.passengerPlaneDurability[tempPassengerPlane - 1]);

					GameData.isPassengerPlaneMaintain[tempPassengerPlane - 1] = false;
					GameData.setIsPassengerPlaneMaintaining(tempPassengerPlane, false);

					if (GameData.isNotification)
					{
						Platform.setNotification(3, false, 0, "Plane Simulator", Platform.notification[3]);
					}

                    if (UIPlanShowPublic.instance != null)
                    {
                        goldValue = UIPlanShowPublic.instance.goldValue;
                    }
                    if (goldValue != null)
                    {
                        goldValue.text = GameData.gold.ToString();
                    }

					if (MonoInstance<AudioController>.instance != null)
					{
						MonoInstance<AudioController>.instance.play(AudioType.Get);
					}
                    
                }
                else
                {
                    if (GameState.state != GameState.State.Shop)
                    {
                        GameState.preState = GameState.state;
                        GameState.state = GameState.State.Shop;
                    }

                    uictrl.BuyCoin();
                }

              }

		}
		else if (isBattleShow)
		{
			// Battle buy follows the passenger flow, using the battle price tables, owned flags
			// and saved id.
			if (btn == buy)
			{
				int num = 0;
				bool isBuy = false;
				bool goldNeed = false;
				bool moneyNeed = false;
				if (PlaneData.GetBattleGoldPrice(tempBattlePlane) == 0)
				{
					num=PlaneData.GetBattleMoneyPrice(tempBattlePlane);
					if (GameData.readMoney() >= num)
					{

						GameData.money = GameData.money - PlaneData.GetBattleMoneyPrice(tempBattlePlane);
						isBuy = true;
					}
					else
					{
						isBuy = false;
						goldNeed = false;
						moneyNeed = true;
					}
				}
				else
				{
					num=PlaneData.GetBattleGoldPrice(tempBattlePlane);
					if (GameData.readGold() >= num)
					{

						GameData.gold = GameData.gold - PlaneData.GetBattleGoldPrice(tempBattlePlane);
						isBuy = true;
					}
					else
					{
						isBuy = false;
						goldNeed = true;
						moneyNeed = false;
					}
				}
				
				if (isBuy)
				{
					GameData.setBattlePlaneId(tempBattlePlane);
					GameData.saveAllData();
                    GameData.isBattlePlaneBuy[tempBattlePlane - 1] = 1;
                    GameData.setIsBattlePlaneBuy(tempBattlePlane, 1);
                    GameData.setGold(GameData.gold);
					GameData.setMoney(GameData.money);

					if (UIPlanShowPublic.instance!=null)
					{
						moneyValue= UIPlanShowPublic.instance.moneyValue;
					}
					if (moneyValue!=null)
					{
						moneyValue.text = GameData.money.ToString ();
					}
					if (UIPlanShowPublic.instance!=null)
					{
						goldValue= UIPlanShowPublic.instance.goldValue;
					}
					if (goldValue!=null)
					{
						goldValue.text = GameData.gold.ToString ();
					}

					GameData.saveData ();
					if (MonoInstance<AudioController>.instance != null)
					{
						MonoInstance<AudioController>.instance.play(AudioType.Get);
					}

					Platform.flurryEvent_onBuyPlane(false,tempBattlePlane);
					uictrl.isClick = true;
					isBuy = false;
				}
				else if (!goldNeed)
				{
					if (GameState.state != GameState.State.Shop)
					{
						GameState.preState = GameState.state;
						GameState.state = GameState.State.Shop;
					}
					uictrl.BuyMoney();
				}
				else if (!moneyNeed)
				{
					if (GameState.state != GameState.State.Shop)
					{
						GameState.preState = GameState.state;
						GameState.state = GameState.State.Shop;
					}
					uictrl.BuyCoin();
				}

				BattlePlaneBuyAndUpdate();
			}
			else if (btn == update)
			{
                if (UIPlaneLevelUpPopWindow.instance == null)
                {
                    levelUpWindow = Instantiate(Resources.Load("UI/Home/LevelUpPopWindow")) as UIPlaneLevelUpPopWindow;
                }

                if (UIPlaneLevelUpPopWindow.instance != null)
				{
                    // Unlike the passenger branch, this branch also centres the window by zeroing
                    // its local position.
                    UIPlaneLevelUpPopWindow.instance.transform.parent = PlaneShowGameManager.instance.uicontroller.transform;
                    UIPlaneLevelUpPopWindow.instance.transform.localScale = Vector3.one; 
                    UIPlaneLevelUpPopWindow.instance.transform.localPosition = Vector3.zero; 

					UIPlaneLevelUpPopWindow.instance.show();
					uictrl.isShowPlaneLevelUp = true;
				}
			}

			else if (btn == maintain)
			{
				MaintainceButtonHide();

				FinishMaintainceBTShow();

				GameData.isBattlePlaneMaintain[tempBattlePlane - 1] = true;
                GameData.setIsBattlePlaneMaintaining(tempBattlePlane, true);

				int currentBattleDura = GameData.readBattlePlaneDurability(tempBattlePlane);

                int dropBattleDura = (PlaneData.GetBattleMaxDurability(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane)) - currentBattleDura);
				// Same timer formula as the passenger repair: missing durability times the
				// per-point speed at the plane's current level.
				PlaneMaintainTiming.instance.battleMaintainTiming[tempBattlePlane - 1].allTime = dropBattleDura * PlaneData.GetBattleMaintainSpeed(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane));
				GameData.battleMaintainNeedTime[tempBattlePlane - 1] = (int)PlaneMaintainTiming.instance.battleMaintainTiming[tempBattlePlane - 1].allTime;
                GameData.setBattleMaintainNeedTime(tempBattlePlane, GameData.battleMaintainNeedTime[tempBattlePlane - 1]);

                GameData.saveData();

			    PlaneMaintainTiming.instance.StartBattleCountTime(tempBattlePlane);

                if (GameData.isNotification)
                {
                    Platform.setNotification(3, false, GameData.battleMaintainNeedTime[tempBattlePlane - 1] * 1000,
                        "Plane Simulator", Platform.notification[3]);
                }
                Platform.flurryEvent_onMaintenance(false, tempBattlePlane);
			}
			else if (btn == finishMaintain)
			{

				// Same pricing as the passenger finish: one gold per full 180 of time left, plus
				// one while any remains. For example, 360 costs 3 and 0 costs 0.
				float time = PlaneMaintainTiming.instance.GetBattleTimeLeft(tempBattlePlane);
				int num=(int)time / 180;
				if (num < 0)
				{
					num = 0;
				}
				if (time > 0)
				{
					num++;
				}
				if (GameData.readGold() >= num)
				{
					GameData.gold = GameData.gold - num;
					GameData.setGold(GameData.gold);
				

					GameData.battlePlaneDurability[tempBattlePlane - 1] =  PlaneData.GetBattleMaxDurability(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane));
					GameData.setBattlePlaneDurability(tempBattlePlane,GameData.battlePlaneDurability[tempBattlePlane-1]);

					GameData.isBattlePlaneMaintain[tempBattlePlane - 1] = false;
					GameData.setIsBattlePlaneMaintaining(tempBattlePlane, false);

					if (GameData.isNotification)
					{
						Platform.setNotification(3, false, 0, "Plane Simulator", Platform.notification[3]);
					}

                    if (UIPlanShowPublic.instance != null)
                    {
                        goldValue = UIPlanShowPublic.instance.goldValue;
                    }
                    if (goldValue != null)
                    {
                        goldValue.text = GameData.gold.ToString();
                    }

					if (MonoInstance<AudioController>.instance != null)
					{
						MonoInstance<AudioController>.instance.play(AudioType.Get);
					}
				}
				else
				{
					if (GameState.state != GameState.State.Shop)
					{
						GameState.preState = GameState.state;
						GameState.state = GameState.State.Shop;
					}

					uictrl.BuyCoin();
				}
			}
		}
	}

    void PlanePriceHide()
    {
        planePrice.gameObject.active = false;
    }

    void PlanePriceShow()
    {
        planePrice.gameObject.active = true;
    }




    public void StartGameEvent(GameObject btn)
    {
    }


    /// <summary>
    /// Reads the family and plane id for currentSelectPlaneIndex from PlaneSelect and publishes the
    /// family to the static flags read by Show and UITask. It then swaps the displayed model and
    /// rebuilds stats and the action layout.
    /// </summary>
    public void PlaneStateChange()
    {
        isBattleShow = PlaneSelect.Instance.isBattlePlane[currentSelectPlaneIndex];
        isPassengerShow = !isBattleShow;
        UIMyPlane.ispassenger = isPassengerShow;
        UITask.ispassengerTask = !isBattleShow;
        if (isBattleShow)
        {
            tempBattlePlane = PlaneSelect.Instance.PlaneID[currentSelectPlaneIndex];
            planeManager.HideBattlePlane();
            planeManager.ShowBattlePlane(tempBattlePlane);
            BattlePlaneAttShow(tempBattlePlane);
            BattlePlaneBuyAndUpdate();

        }
        else
        {
            tempPassengerPlane =PlaneSelect.Instance.PlaneID[currentSelectPlaneIndex];
            planeManager.HidePassengerPlane();
            planeManager.ShowPassengerPlane(tempPassengerPlane);
            PassengerAttShow(tempPassengerPlane);
            PassengerPlaneBuyAndUpdate();
        }

    }
	/// <summary>
	/// Any button other than RightselectBtn moves left. Steps wrap within PlaneSum: with 5, right
	/// from 4 goes to 0, and left from 0 gives (5 + 0 - 1) % 5 = 4. Adding PlaneSum before
	/// subtracting keeps the left operand non-negative, since C# % keeps its sign.
	/// </summary>
	public void RightOrLeftEvent(GameObject btn)
    {
		if (btn == RightselectBtn)
		{
            currentSelectPlaneIndex = (currentSelectPlaneIndex + 1) % PlaneSum;

		}
		else
		{
            currentSelectPlaneIndex = (PlaneSum + currentSelectPlaneIndex - 1) % PlaneSum;
		}
       
        // From here the code repeats PlaneStateChange for the new index.
        isBattleShow = PlaneSelect.Instance.isBattlePlane[currentSelectPlaneIndex];
        isPassengerShow = !isBattleShow;
        UIMyPlane.ispassenger = isPassengerShow;
        UITask.ispassengerTask = !isBattleShow;
        if (isBattleShow)
        {
            tempBattlePlane = PlaneSelect.Instance.PlaneID[currentSelectPlaneIndex];
            planeManager.HideBattlePlane();
            planeManager.ShowBattlePlane(tempBattlePlane);
            BattlePlaneAttShow(tempBattlePlane);
            BattlePlaneBuyAndUpdate();

        }
        else
        {
            tempPassengerPlane = PlaneSelect.Instance.PlaneID[currentSelectPlaneIndex];
            planeManager.HidePassengerPlane();
            planeManager.ShowPassengerPlane(tempPassengerPlane);
            PassengerAttShow(tempPassengerPlane);
            PassengerPlaneBuyAndUpdate();
        }
		
	}

    /// <summary>
    /// Linear search of PlaneSelect.PlaneID for the slot holding ID; returns the first match, or -1
    /// when none matches.
    /// </summary>
    private int TranslateID(int ID)
    {
        for (int i = 0; i < PlaneSelect.Instance.PlaneID.Length; i++)
        {
            if (PlaneSelect.Instance.PlaneID[i] == ID)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Activates the panel and picks the family from the static ispassenger. It then finds the slot
    /// from the saved plane id and builds stats and layout.
    /// </summary>
    public void Show()
    {
        gameObject.SetActiveRecursively(true);

        transform.position = Vector3.zero;

		// The current ids come from the models the plane manager is displaying, while
		// currentSelectPlaneIndex below comes from the saved ids.
		tempPassengerPlane=planeManager.showingPassengerPlane;
		tempBattlePlane=planeManager.showingBattlePlane;

        if (ispassenger)
        {
            isPassengerShow = true;
            isBattleShow = false;
          
            currentSelectPlaneIndex = TranslateID(GameData.readPassengerPlaneId());
            UITask.ispassengerTask = true;

        }
        else
        {
            isPassengerShow = false;
            isBattleShow = true;

            currentSelectPlaneIndex = TranslateID( GameData.readBattlePlaneId());
            UITask.ispassengerTask = false;

        }


        if (ispassenger)
        {
            PassengerAttShow(tempPassengerPlane);
			PassengerPlaneBuyAndUpdate();

        }
        else 
        {
            BattlePlaneAttShow(tempBattlePlane);
            BattlePlaneBuyAndUpdate();
        }

		// Reopens the level-up window when it is marked as shown but no instance exists.
		if (uictrl.isShowPlaneLevelUp && UIPlaneLevelUpPopWindow.instance ==null)
        {
            if (UIPlaneLevelUpPopWindow.instance == null)
            {
                levelUpWindow = Instantiate(Resources.Load("UI/Home/LevelUpPopWindow")) as UIPlaneLevelUpPopWindow;
            }
            
            if (UIPlaneLevelUpPopWindow.instance != null)
            {
                UIPlaneLevelUpPopWindow.instance.transform.parent = PlaneShowGameManager.instance.uicontroller.transform;
                UIPlaneLevelUpPopWindow.instance.transform.localScale = Vector3.one;

                UIPlaneLevelUpPopWindow.instance.show();
                uictrl.isShowPlaneLevelUp = true;
            }
        }

        UpdateItemPlaneState();

        // Returns the slot list's scroll view to its start position.
        scrollview.ResetPosition();
	}


    /// <summary>
    /// Ignored while a level-up is in progress; otherwise restores the saved plane and leaves for
    /// PlaneShow.
    /// </summary>
    public void BackClickEvent()
    {
        if (!PlaneShowGameManager.instance.uicontroller.isPlaneLevelUp)
        {
            backToPlaneShow();

            uictrl.isClick = true;
        }
    }


    void Update()
    {

        
		// Escape goes straight to HomePage unless a tutorial or level-up is running. Repair
		// progress is updated every frame either way.
		if (Input.GetKeyDown (KeyCode.Escape) && !TurtorialManager.instance.isInTurtorial) {

			if(!PlaneShowGameManager.instance.uicontroller.isPlaneLevelUp)
			{
                PlaneShowGameManager.instance.SetState(GameState.State.HomePage);
                
                uictrl.isClick = true;
			}
		}


		updatemaintain();
    }

    void updatemaintain()
    {
        if (isPassengerShow)
        {
            if (GameData.isPassengerPlaneMaintain[tempPassengerPlane - 1])
            {
                // If the start-repair button is still showing while the repair flag is set, the
                // layout switches to the finish controls once.
                if (maintain.gameObject.active)
                {
                    MaintainceButtonHide();
                    FinishMaintainceBTShow();
                    MaintainceValueAndBackShow();
                    maintainTiming.gameObject.active = true;
                }
                  
                // The timer work runs only on every fifth frame.
                if (Time.frameCount % 5 == 0)
                {

                    // Elapsed time becomes whole durability points, with the speed truncated to
                    // int. For example, 13 seconds at speed 6 gives 2 points, and the remainder is
                    // dropped.
                    int repairedPoints = (int)PlaneMaintainTiming.instance.GetPassengerPassedTime(tempPassengerPlane) / (int)PlaneData.GetPassengerMaintainSpeed(tempPassengerPlane, GameData.readPassengerPlaneLevelId(tempPassengerPlane));

                    if (repairedPoints > 0)
                    {
                        // Durability is raised, capped at the level maximum and saved. The
                        // remaining repair time is then recomputed from the new gap and the count
                        // is started again, and reaching the maximum clears the repair flag.
                        GameData.passengerPlaneDurability[tempPassengerPlane - 1] = GameData.readPassengerPlaneDurability(tempPassengerPlane) + repairedPoints;
                        repairedPoints = 0;
                        if (GameData.passengerPlaneDurability[tempPassengerPlane - 1] > PlaneData.GetPassengerMaxDurability(tempPassengerPlane, GameData.readPassengerPlaneLevelId(tempPassengerPlane)))
                        {
                            GameData.passengerPlaneDurability[tempPassengerPlane - 1] = PlaneData.GetPassengerMaxDurability(tempPassengerPlane, GameData.readPassengerPlaneLevelId(tempPassengerPlane));
                        }

                        GameData.setPassengerPlaneDurability(tempPassengerPlane, GameData.passengerPlaneDurability[tempPassengerPlane - 1]);

                        int currentPassengerDura = GameData.readPassengerPlaneDurability(tempPassengerPlane);
                        int dropPassengerDura = (PlaneData.GetPassengerMaxDurability(tempPassengerPlane, GameData.readPassengerPlaneLevelId(tempPassengerPlane)) - currentPassengerDura);
                        PlaneMaintainTiming.instance.passengerMaintainTiming[tempPassengerPlane - 1].allTime = dropPassengerDura * PlaneData.GetPassengerMaintainSpeed(tempPassengerPlane, GameData.passengerLevelId[tempPassengerPlane - 1]);
                        GameData.passengerMaintainNeedTime[tempPassengerPlane - 1] = (int)PlaneMaintainTiming.instance.passengerMaintainTiming[tempPassengerPlane - 1].allTime;
                        GameData.setPassengerMaintainNeedTime(tempPassengerPlane, GameData.passengerMaintainNeedTime[tempPassengerPlane - 1]);

                        GameData.saveData();

                        PlaneMaintainTiming.instance.StartPassengerCountTime(tempPassengerPlane);

                        if (GameData.passengerPlaneDurability[tempPassengerPlane - 1] == PlaneData.GetPassengerMaxDurability(tempPassengerPlane, GameData.readPassengerPlaneLevelId(tempPassengerPlane)))
                        {
                            GameData.isPassengerPlaneMaintain[tempPassengerPlane - 1] = false;
                            GameData.setIsPassengerPlaneMaintaining(tempPassengerPlane, false);
                        }
                    }

                    float timeLeft = PlaneMaintainTiming.instance.GetPassengerTimeLeft(tempPassengerPlane);
                    // Clears the flag once no time is left, even if durability has not yet reached
                    // the maximum.
                    if (timeLeft <= 0)
                    {
                        GameData.isPassengerPlaneMaintain[tempPassengerPlane - 1] = false;
                        GameData.setIsPassengerPlaneMaintaining(tempPassengerPlane, false);

                        GameData.saveData();
                    }

                    // Shows minutes and seconds; for example, 125 left reads "02:05". The cost
                    // uses the same rule as the finish button, so 125 shows 1.
                    maintainTiming.text = ((int)timeLeft / 60).ToString("00") + ":" + ((int)timeLeft % 60).ToString("00");
                    int passengerCost = (int)timeLeft / 180;
                    if (timeLeft > 0)
                    {
                        passengerCost++;
                    }
                    finishCost.text = passengerCost.ToString();
                }
            }
            else if (GameData.isPassengerPlaneBuy[tempPassengerPlane - 1] == 1)
            {
                // For an owned plane not under repair, a visible finish button means the repair
                // just ended, so the layout switches back to start-repair with the bar.
                if (finishMaintain.gameObject.active)
                {
                    MaintainceButtonShow();
                    MaintainceValueAndBackShow();
                    FinishMaintainceBTHide();
                }
            }

        }
        else if (isBattleShow)
        {
            if (GameData.isBattlePlaneMaintain[tempBattlePlane - 1])
            {
                if (maintain.gameObject.active)
                {
                    MaintainceButtonHide();
                    MaintainceValueAndBackShow();
                    FinishMaintainceBTShow();
                    maintainTiming.gameObject.active = true;
                }

                if (Time.frameCount % 5 == 0)
                {
                    // Battle counterpart of the passenger tick: elapsed time becomes whole points,
                    // durability is capped and saved, and the timer is recomputed and restarted.
                    int repairedPoints = (int)PlaneMaintainTiming.instance.GetBattlePassedTime(tempBattlePlane) / (int)PlaneData.GetBattleMaintainSpeed(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane));

                    if (repairedPoints > 0)
                    {
                        GameData.battlePlaneDurability[tempBattlePlane - 1] = GameData.readBattlePlaneDurability(tempBattlePlane) + repairedPoints;
                        repairedPoints = 0;
                        if (GameData.battlePlaneDurability[tempBattlePlane - 1] > PlaneData.GetBattleMaxDurability(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane)))
                        {
                            GameData.battlePlaneDurability[tempBattlePlane - 1] = PlaneData.GetBattleMaxDurability(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane));
                        }

                        GameData.setBattlePlaneDurability(tempBattlePlane, GameData.battlePlaneDurability[tempBattlePlane - 1]);

                        int currentBattleDura = GameData.battlePlaneDurability[tempBattlePlane - 1];

                        int dropBattleDura = (PlaneData.GetBattleMaxDurability(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane)) - currentBattleDura);
                        PlaneMaintainTiming.instance.battleMaintainTiming[tempBattlePlane - 1].allTime = dropBattleDura * PlaneData.GetBattleMaintainSpeed(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane));
                        GameData.battleMaintainNeedTime[tempBattlePlane - 1] = (int)PlaneMaintainTiming.instance.battleMaintainTiming[tempBattlePlane - 1].allTime;
                        GameData.setBattleMaintainNeedTime(tempBattlePlane, GameData.battleMaintainNeedTime[tempBattlePlane - 1]);

                        GameData.saveData();

                        PlaneMaintainTiming.instance.StartBattleCountTime(tempBattlePlane);

                        if (GameData.battlePlaneDurability[tempBattlePlane - 1] == PlaneData.GetBattleMaxDurability(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane)))
                        {
                            GameData.isBattlePlaneMaintain[tempBattlePlane - 1] = false;
                            GameData.setIsBattlePlaneMaintaining(tempBattlePlane, false);
                        }
                    }

                    float timeLeft = PlaneMaintainTiming.instance.GetBattleTimeLeft(tempBattlePlane);
                    if (timeLeft <= 0)
                    {
                        GameData.isBattlePlaneMaintain[tempBattlePlane - 1] = false;
                        GameData.setIsBattlePlaneMaintaining(tempBattlePlane, false);
                    }

                    maintainTiming.text = ((int)timeLeft / 60).ToString("00") + ":" + ((int)timeLeft % 60).ToString("00");

                    int battleCost = (int)timeLeft / 180;
                    if (timeLeft > 0)
                    {
                        battleCost++;
                    }
                    finishCost.text = battleCost.ToString();
                }
            }
            else if(GameData.isBattlePlaneBuy[tempBattlePlane - 1] == 1)
            {
                if (finishMaintain.gameObject.active)
                {
                    MaintainceValueAndBackShow();

                    FinishMaintainceBTHide();
                }
                // On each frame, an owned battle plane not under repair goes through
                // MaintainceButtonShow's transition rules or is hidden at full durability.
                if (!maintain.gameObject.active && (GameData.battlePlaneDurability[tempBattlePlane - 1] <= PlaneData.GetBattleMaxDurability(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane))))
                {
                    MaintainceButtonShow();
                }
                else if (maintain.gameObject.active && GameData.battlePlaneDurability[tempBattlePlane - 1] == PlaneData.GetBattleMaxDurability(tempBattlePlane, GameData.readBattlePlaneLevelId(tempBattlePlane)))
                {
                    MaintainceButtonHide();
                }
            }
        }
    }

    void UpdateButtonHide()
    {
        update.gameObject.active = false;

        levelUpPrice.gameObject.active = false;
        moneyUpdate.gameObject.active = false;
        goldUpdate.gameObject.active = false;
    }

    /// <summary>
    /// Shows the upgrade button and the price for the current plane's next level. A price under 200
    /// is shown with the gold icon and 200 or more with the money icon; for example, 150 shows gold
    /// and 500 shows money.
    /// </summary>
    void UpdateButtonShow()
    {
        update.gameObject.active = true;

        levelUpPrice.gameObject.active = true;

        if (isPassengerShow)
        {
            int levelUpPriceValue = PlaneData.GetPassengerLevelUpPrice(tempPassengerPlane, GameData.passengerLevelId[tempPassengerPlane - 1]);
            if (levelUpPriceValue < 200)
            {
                moneyUpdate.gameObject.SetActiveRecursively(false);
                goldUpdate.gameObject.SetActiveRecursively(true);
            }
            else
            {
                moneyUpdate.gameObject.SetActiveRecursively(true);
                goldUpdate.gameObject.SetActiveRecursively(false);
            }
            levelUpPrice.text = levelUpPriceValue.ToString();
        }
        else if(isBattleShow)
        {
            int levelUpPriceValue = PlaneData.GetBattleLevelUpPrice(tempBattlePlane, GameData.battlePlaneLevelId[tempBattlePlane - 1]);
            if (levelUpPriceValue < 200)
            {
                moneyUpdate.gameObject.SetActiveRecursively(false);
                goldUpdate.gameObject.SetActiveRecursively(true);
            }
            else
            {
                moneyUpdate.gameObject.SetActiveRecursively(true);
                goldUpdate.gameObject.SetActiveRecursively(false);
            }
            levelUpPrice.text = PlaneData.GetBattleLevelUpPrice(tempBattlePlane, GameData.battlePlaneLevelId[tempBattlePlane - 1]).ToString();
        }
    }
}
