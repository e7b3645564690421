/*
 * A hangar dialog appears when the chosen passenger or battle plane is under maintenance or has no
 * durability left. It offers to finish the repairs for coins. Show sums a coin cost for each plane
 * that needs repair, from its missing durability times its per-point repair time, and stores it in
 * finishCost. The yes handler charges that amount, ends maintenance and restores both planes'
 * durability to the maximum, or switches to the shop when gold is short. No and Escape return to
 * the MyPlane state. Hide re-enables gestures and clears the controller's hint flag.
 */
using UnityEngine;

public class UIHintOnTask : MonoBehaviour {
    public UIPlanShowController uictrl;
    public GameObject yes;
    public GameObject no;
    public UILabel hintText;
    /// <summary>
    /// The total repair price from the last Show; the yes handler charges exactly this.
    /// </summary>
    private int finishCost = 0;

    public static UIHintOnTask _instance;
	/// <summary>
	/// Lazy accessor falling back to the hint panel held by PlaneShowGameManager's UI controller.
	/// </summary>
	public static UIHintOnTask instance
	{
		get
		{
			if (_instance == null)
			{
                _instance = PlaneShowGameManager.instance.uicontroller.uihint;
			}
			return _instance;
		}
		
		set
		{
			_instance = value;
		}
	}
	
	void Awake()
	{
		instance = this;
        UIEvent.AddClickEvent(yes, UIHintOnTaskEvent);
		UIEvent.AddClickEvent(no, UIHintOnTaskEvent);
        uictrl = PlaneShowGameManager.instance.uicontroller;
	}
	
	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
        PlaneShowGameManager.instance.uicontroller.gesture.enabled = true;
        PlaneShowGameManager.instance.uicontroller.isHint = false;
	}
	
	void OnDestroy()
	{
		instance = null;
	}

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        transform.position = new Vector3(0.12f, 0.2f, 0);

        // Reset on every Show, so the price only counts planes that currently need repair.
        finishCost = 0;
        if (GameData.readIsPassengerPlaneMaintaining(GameData.readPassengerPlaneId()) || GameData.readPassengerPlaneDurability(GameData.readPassengerPlaneId()) <= 0)
        {
            int maxDurability = PlaneData.GetPassengerMaxDurability(GameData.readPassengerPlaneId(), GameData.readPassengerPlaneLevelId(GameData.readPassengerPlaneId()));
            int currentDurability = GameData.readPassengerPlaneDurability(GameData.readPassengerPlaneId());
            int missingDurability = maxDurability - currentDurability;
            // Durability above the maximum is clamped to zero missing points, so it never lowers
            // the price.
            if (missingDurability < 0)
            {
                missingDurability = 0;
            }
            // Seconds of repair still needed: missing points times the plane's maintain speed.
            float time = missingDurability * PlaneData.GetPassengerMaintainSpeed(GameData.readPassengerPlaneId(), GameData.readPassengerPlaneLevelId(GameData.readPassengerPlaneId()));
            int minutes = (int)time / 60;
            // One coin per three whole minutes, plus one whenever any time remains. For example,
            // 50 missing points at 12 seconds each gives 600 s, 10 minutes, 10 / 3 = 3, plus 1 = 4
            // coins. With no time left the plane costs nothing.
            int cost = minutes / 3;
            if (time > 0)
            {
                cost++;
            }

            finishCost += cost;
        }

        if (GameData.readIsBattlePlaneMaintaining(GameData.readBattlePlaneId()) || GameData.readBattlePlaneDurability(GameData.readBattlePlaneId()) <= 0)
        {
            int maxDurability = PlaneData.GetBattleMaxDurability(GameData.readBattlePlaneId(), GameData.readBattlePlaneLevelId(GameData.readBattlePlaneId()));
            int currentDurability = GameData.readBattlePlaneDurability(GameData.readBattlePlaneId());
            int missingDurability = maxDurability - currentDurability;
            if (missingDurability < 0)
            {
                missingDurability = 0;
            }
            float time = missingDurability * PlaneData.GetBattleMaintainSpeed(GameData.readBattlePlaneId(), GameData.readBattlePlaneLevelId(GameData.readBattlePlaneId()));
            int minutes = (int)time / 60;
            int cost = minutes / 3;
            if (time > 0)
            {
                cost++;
            }

            finishCost += cost;
        }
        
        hintText.text = "The airplane needs repair, \nplease fix or change airplane \nin hanger or use " + finishCost + " coins \nto finish now?";
    }

    private void UIHintOnTaskEvent(GameObject btn)
    {
        
        if (btn == yes)
        {
            
            // With enough gold both planes are restored, even when only one of them needed repair.
            if (GameData.readGold() >= finishCost)
            {
                uictrl.planeOK = true;
                GameData.gold -= finishCost;
                GameData.setGold(GameData.gold);
                if (MonoInstance<AudioController>.instance != null)
                {
                    MonoInstance<AudioController>.instance.play(AudioType.Get);
                }
                if (GameData.readIsPassengerPlaneMaintaining(GameData.readPassengerPlaneId()))
                {
                    GameData.setIsPassengerPlaneMaintaining(GameData.readPassengerPlaneId(), false);
                }
                if (GameData.readIsBattlePlaneMaintaining(GameData.readBattlePlaneId()))
                {
                    GameData.setIsBattlePlaneMaintaining(GameData.readBattlePlaneId(), false);
                }

                // The durability arrays are indexed by plane id minus one, so ids are treated as
                // starting at 1.
                GameData.passengerPlaneDurability[GameData.readPassengerPlaneId() - 1] = PlaneData.GetPassengerMaxDurability(GameData.readPassengerPlaneId(), GameData.readPassengerPlaneLevelId(GameData.readPassengerPlaneId()));
                GameData.setPassengerPlaneDurability(GameData.readPassengerPlaneId(), GameData.passengerPlaneDurability[GameData.readPassengerPlaneId() - 1]);
                GameData.battlePlaneDurability[GameData.readBattlePlaneId() - 1] = PlaneData.GetBattleMaxDurability(GameData.readBattlePlaneId(), GameData.readBattlePlaneLevelId(GameData.readBattlePlaneId()));
                GameData.setBattlePlaneDurability(GameData.readBattlePlaneId(), GameData.battlePlaneDurability[GameData.readBattlePlaneId() - 1]);
                GameData.saveData();
            }
            else
            {
                // The previous state is recorded only when not already in the shop, so a repeated
                // entry does not overwrite it with Shop.
                if (GameState.state != GameState.State.Shop)
                {
                    GameState.preState = GameState.state;
                    GameState.state = GameState.State.Shop;
                }
                uictrl.BuyCoin();
                // The start is given up, as no does, so the hint does not open again over the shop.
                uictrl.stateDetect = false;
            }

            Hide();
        }
        else if (btn == no && !TurtorialManager.instance.isInTurtorial)
        {
            // Declining returns to the plane view and the MyPlane state, and cancels the pending
            // start.
            uictrl.stateDetect = false;
            PlaneShowGameManager.instance.planeShowCamera.ShowPlane();
            PlaneShowGameManager.instance.SetState(GameState.State.MyPlane);
            Hide();
        }
    }

    void Update()
    {
        // Escape acts like No, except that it does not call ShowPlane on the camera.
        if (Input.GetKeyDown(KeyCode.Escape) && !TurtorialManager.instance.isInTurtorial)
        {
            uictrl.stateDetect = false;
            PlaneShowGameManager.instance.SetState(GameState.State.MyPlane);
            Hide();
        }
    }

}
