/*
 * A pause-time hint dialog for the flight scene offers three paid actions: refuelling the
 * passenger plane, unlocking auto landing, or refilling energy. Show pauses the game, disables the
 * other screens' buttons and flight controls, and picks the offer from whichever of the
 * controller's hint flags is set. The yes/no handler then spends coins, or opens the coin shop and
 * freezes time when gold is short. The No button and the Escape key both resume play and clear all
 * three flags. The energy price is computed in Show and kept in a field, so the yes handler
 * charges what was displayed.
 */
using UnityEngine;

public class UIHintOnPlay : MonoBehaviour
{
	public UICtroller uictrl;
	public GameObject yes;
	public GameObject no;
    public UILabel hintText;
	
	public Vector3 yesLeftPos;
	public Vector3 yesMiddlePos;

    public static UIHintOnPlay _instance;
    /// <summary>
    /// The energy refill price. Show writes it and the yes handler reads it, so Show must run
    /// first. It stays 10 when energy is not below 10.
    /// </summary>
    private int fullyGold = 10;
	/// <summary>
	/// Lazy accessor: when no instance has registered itself, it falls back to the uiHint field of
	/// the first UICtroller found in the scene.
	/// </summary>
	public static UIHintOnPlay instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<UICtroller>().uiHint;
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
		uictrl = GameManager.instance.uiCtrl;
		// Both buttons share one handler, which tells them apart by comparing the sender against
		// yes and no.
		UIEvent.AddClickEvent(yes, UIHintOnPlayEvent);
		UIEvent.AddClickEvent(no, UIHintOnPlayEvent);
	}
	
	/// <summary>
	/// Undoes what Show disabled, choosing the play panel by which plane singleton exists. The
	/// speed button is re-enabled only in the passenger case, matching Show.
	/// </summary>
	public void Hide()
    {
		if (UIComplete.instance != null)
		{
            UIComplete.instance.EnableButton();
		}
        if (UILevelUp.instance != null)
        {
            UILevelUp.instance.EnableButton();
        }
        if (BattlePlane.instance != null)
        {
            uictrl.uiplayBattle.EnableButton();
            uictrl.gravityCtrl.enabled = true;
            uictrl.joyCtrl.enabled = true;
        }
        else if (PassengerPlane.instance != null)
		{
			uictrl.uiplayPassenger.EnableButton();
			uictrl.gravityCtrl.enabled = true;
			uictrl.joyCtrl.enabled = true;
			uictrl.speedBt.enabled = true;
		}
		gameObject.SetActiveRecursively(false);
	}
	
	void OnDestroy()
	{
		// Clearing the static reference lets the getter resolve a fresh instance after a scene
		// reload instead of returning a destroyed object.
		instance = null;
	}
	
	public void Show()
	{
		gameObject.SetActiveRecursively(true);

        Platform.showFeatureView(FeatureViewPosType.MIDDLE);
        // The flag is set before the branches below, so the game counts as paused even when no
        // hint flag matches.
        GameManager.instance.isPause = true;

		if (UIComplete.instance != null)
		{
			UIComplete.instance.DisableButton();
		}
		
		if (UILevelUp.instance != null)
		{
            UILevelUp.instance.DisableButton();
		}
        // For the passenger plane the checks run in priority order: refuel, then auto landing,
        // then energy, so only the first set flag decides the text.
        if (PassengerPlane.instance != null)
        {
            uictrl.uiplayPassenger.DisableButton();
            uictrl.gravityCtrl.enabled = false;
            uictrl.joyCtrl.enabled = false;
            uictrl.speedBt.enabled = false;
            if (uictrl.hintAddOil)
            {
                yes.gameObject.active = true;
                no.gameObject.active = true;
                hintText.text = "Refuel the flying aircraft \nwith 2 coins?";
            }
            else if (uictrl.hintBuyAutoLanding)
            {
                yes.gameObject.active = true;
                no.gameObject.active = true;
                hintText.text = "Unlock auto landing function is \nonly cost 100 coins, buy it now?";
            }
            else if (uictrl.hintEnergyNotEnough)
            {
                int restEnergy = 10 - GameData.currentEnergy;
                fullyGold = 10;
                // When energy is already 10 or more, restEnergy is not positive and the price
                // stays at the full 10 coins.
                if (restEnergy > 0)
                {
                    float secondsLeft = EnergyTiming.instance.GetTimeLeft();
                    // Whole minutes left, because the float is truncated before dividing by 60.
                    int minutesLeft = (int)secondsLeft / 60;
                    // One coin per ten whole minutes. For example, 1500.5 seconds gives 25 minutes
                    // and 2 coins, and the test below raises it to 3.
                    fullyGold = minutesLeft / 10;
                    // Adds a coin unless the minutes are a multiple of ten and the seconds are
                    // whole. For example, 1200 seconds gives 20 minutes, (20 - 10) % 10 == 0 and
                    // 1200 % 60 == 0, so the price stays 2.
                    if ((minutesLeft - 10) % 10 != 0 || (secondsLeft % 60) > 0)
                    {
                        fullyGold++;
                    }
                }
                yes.gameObject.active = true;
                no.gameObject.active = true;
                hintText.text = "Cost " + fullyGold.ToString() + " coins to \nrecover full Energy now?";
            }
        }
        else if (BattlePlane.instance != null)
        {
            uictrl.uiplayBattle.DisableButton();
            uictrl.gravityCtrl.enabled = false;
            uictrl.joyCtrl.enabled = false;
            if (uictrl.hintEnergyNotEnough)
            {
                int restEnergy = 10 - GameData.currentEnergy;
                fullyGold = 10;
                if (restEnergy > 0)
                {
                    float secondsLeft = EnergyTiming.instance.GetTimeLeft();
                    int minutesLeft = (int)secondsLeft / 60;
                    fullyGold = minutesLeft / 10;
                    if ((minutesLeft - 10) % 10 != 0 || (secondsLeft % 60) > 0)
                    {
                        fullyGold++;
                    }
                }
                yes.gameObject.active = true;
                no.gameObject.active = true;
                hintText.text = "Cost " + fullyGold.ToString() + " coins to \nrecover full Energy now?";
            }
            else if (uictrl.hintBuyAutoLanding)
            {
                yes.gameObject.active = true;
                no.gameObject.active = true;
                hintText.text = "Unlock auto landing function is \nonly cost 100 coins, buy it now?";
            }
        }
    }
	
	public void UIHintOnPlayEvent(GameObject btn)
	{
		if (PassengerPlane.instance != null)
		{
			if(btn == yes)
			{
				if (uictrl.hintAddOil)
                {
				    // Refuelling costs 2 coins. The balance is checked through readGold, but the
				    // static gold field is decremented and then written back.
				    if (GameData.readGold() >= 2)
				    {
					    GameData.gold -= 2;
					    GameData.setGold(GameData.gold);
					    GameData.saveData();
					    PassengerPlane.instance.oil = PassengerPlane.instance.maxOil;
					    if(MonoInstance<AudioController>.instance != null)
					    {
					        MonoInstance<AudioController>.instance.play(AudioType.Get);
					    }
					
					    Platform.flurryEvent_onIterm(2);
					
					    // Clearing both the panel's and the controller's refuel flags stops the
					    // next Show from offering the refuel again.
					    uictrl.uiplayPassenger.hasHintAddOil = false;
					    uictrl.hintAddOil = false;
					    // Time scale is restored before Play so the resumed game actually
					    // advances.
					    Time.timeScale = 1.0f;
                        GameManager.instance.Play();
					
					    PassengerPlane.instance.isUseOil = true;
				    }
				    else
				    {
					    // With too little gold the coin purchase opens and time is frozen. The
					    // hint flag is left set, so the same offer is still selected afterwards.
					    GameManager.instance.buyCoin();
					    Time.timeScale = 0f;
				    }
                }
                else if (uictrl.hintBuyAutoLanding)
                {
                    if (GameData.readGold() >= 100)
                    {
                        GameData.gold -= 100;
                        GameData.setGold(GameData.gold);
                        GameData.hasBuyAutoLanding = true;
                        GameData.setHasBuyAutoLanding(true);
					    GameData.saveData();
					    if(MonoInstance<AudioController>.instance != null)
                        {
                            MonoInstance<AudioController>.instance.play(AudioType.Get);
					    }
					    // Auto landing is switched off on the plane before SetAutoLanding runs and
					    // the speed button is reset.
					    PassengerPlane.instance.canAutoLanding = false;
					    Platform.flurryEvent_onIterm(3);
                        PassengerPlane.instance.SetAutoLanding();
                        GameManager.instance.uiCtrl.uiplayPassenger.speedBt.Reset();
                        uictrl.hintBuyAutoLanding = false;
                        Time.timeScale = 1.0f;
                        GameManager.instance.Play();
                    }
                    else
                    {
                        GameManager.instance.buyCoin();
                        Time.timeScale = 0f;
                    }
                }
                else if (uictrl.hintEnergyNotEnough)
                {
                    // Compared against the price computed by the last Show call, not recomputed
                    // here.
                    if (GameData.readGold() >= fullyGold)
                    {
                        GameData.gold -= fullyGold;
                        GameData.setGold(GameData.gold);
                        // Energy is set to 10, the same maximum that Show's restEnergy is measured
                        // against.
                        GameData.currentEnergy = 10;
					    GameData.setEnergy(GameData.currentEnergy);
                        if (MonoInstance<AudioController>.instance != null)
                        {
                            MonoInstance<AudioController>.instance.play(AudioType.Get);
                        }

                        uictrl.hintEnergyNotEnough = false;
                        GameData.saveData();
					    GameData.saveAllData();
					    // The energy timer is reset and the level restarted through Retry rather
					    // than resumed with Play.
					    GameManager.instance.ResetTime();

                        Time.timeScale = 1.0f;
                        GameManager.instance.Retry();
                    }
                    else
                    {
                        GameManager.instance.buyCoin();
                        Time.timeScale = 0f;
                    }
                }
				// Runs after both the purchase and the short-of-gold path.
				uictrl.hideHintScreenshot();
			}
			else if(btn == no && !TurtorialManager.instance.isInTurtorial)
			{
				Time.timeScale = 1.0f;
                if (uictrl.hintEnergyNotEnough)
                {
                    // Declining an energy refill after the game has ended goes to the completion
                    // screen; otherwise the game stays paused.
                    if (GameManager.gameOver)
                    {
                        uictrl.SetComplete();
                    }
                    else
                    {
                        GameManager.instance.Pause();
                        GameManager.instance.isPause = true;
                    }
                }
                else
                {
                    GameManager.instance.Play();
                }
				// All three flags are cleared, whichever one was showing.
				uictrl.hintAddOil = false;
                uictrl.hintBuyAutoLanding = false;
                uictrl.hintEnergyNotEnough = false;
				uictrl.hideHintScreenshot();
			}
		}
        else if (BattlePlane.instance != null)
        {
            // In battle the yes handler checks auto landing before energy, the reverse of the
            // order Show uses for this plane.
            if (btn == yes)
            {
                if (uictrl.hintBuyAutoLanding)
                {
                    if (GameData.readGold() >= 100)
                    {
                        GameData.gold -= 100;
                        GameData.setGold(GameData.gold);
                        GameData.hasBuyAutoLanding = true;
                        GameData.setHasBuyAutoLanding(true);
                        GameData.saveData();
                        if (MonoInstance<AudioController>.instance != null)
                        {
                            MonoInstance<AudioController>.instance.play(AudioType.Get);
                        }
                        Platform.flurryEvent_onIterm(3);
                        uictrl.hintBuyAutoLanding = false;
                        Time.timeScale = 1.0f;
                        GameManager.instance.Play();
                    }
                    else
                    {
                        GameManager.instance.buyCoin();
                        Time.timeScale = 0f;
                    }
                }
                else if (uictrl.hintEnergyNotEnough)
                {
                    if (GameData.readGold() >= fullyGold)
                    {
                        GameData.gold -= fullyGold;
                        GameData.setGold(GameData.gold);
                        GameData.currentEnergy = 10;
                        GameData.setEnergy(GameData.currentEnergy);
                        if (MonoInstance<AudioController>.instance != null)
                        {
                            MonoInstance<AudioController>.instance.play(AudioType.Get);
                        }

                        uictrl.hintEnergyNotEnough = false;
                        GameData.saveData();
                        GameData.saveAllData();
                        GameManager.instance.ResetTime();

                        Time.timeScale = 1.0f;
                        GameManager.instance.Retry();
                    }
                    else
                    {
                        GameManager.instance.buyCoin();
                        Time.timeScale = 0f;
                    }
                }
                uictrl.hideHintScreenshot();
            }
            else if (btn == no && !TurtorialManager.instance.isInTurtorial)
            {
                Time.timeScale = 1.0f;
                if (uictrl.hintEnergyNotEnough)
                {
                    if (GameManager.gameOver)
                    {
                        uictrl.SetComplete();
                    }
                    else
                    {
                        GameManager.instance.Pause();
                        GameManager.instance.isPause = true;
                    }
                }
                else
                {
                    GameManager.instance.Play();
                }
                uictrl.hintAddOil = false;
                uictrl.hintBuyAutoLanding = false;
                uictrl.hintEnergyNotEnough = false;
                uictrl.hideHintScreenshot();
            }
        }
	}
	
	/// <summary>
	/// Escape mirrors the No button for whichever plane is active, and it is likewise ignored
	/// during the tutorial.
	/// </summary>
	void Update()
	{
		if(PassengerPlane.instance != null)
		{
			if(Input.GetKeyDown(KeyCode.Escape) && !TurtorialManager.instance.isInTurtorial)
			{
				Time.timeScale = 1.0f;
                if (uictrl.hintEnergyNotEnough)
                {
                    if (GameManager.gameOver)
                    {
                        uictrl.SetComplete();
                    }
                    else
                    {
                        GameManager.instance.Pause();
                        GameManager.instance.isPause = true;
                    }
                }
                else
                {
                    GameManager.instance.Play();
                }
				uictrl.hintAddOil = false;
                uictrl.hintBuyAutoLanding = false;
                uictrl.hintEnergyNotEnough = false;
                uictrl.hideHintScreenshot();
			}
		}
        else if (BattlePlane.instance != null)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && !TurtorialManager.instance.isInTurtorial)
            {
                Time.timeScale = 1.0f;
                if (uictrl.hintEnergyNotEnough)
                {
                    if (GameManager.gameOver)
                    {
                        uictrl.SetComplete();
                    }
                    else
                    {
                        GameManager.instance.Pause();
                        GameManager.instance.isPause = true;
                    }
                }
                else
                {
                    GameManager.instance.Play();
                }
                uictrl.hintAddOil = false;
                uictrl.hintBuyAutoLanding = false;
                uictrl.hintEnergyNotEnough = false;
                uictrl.hideHintScreenshot();
            }
        }
	}
}
