/*
 * Switches the in-flight UI between screens: the play HUD for passenger or battle tasks, pause,
 * completion, level-up, shop and the hint window. Most public methods follow one pattern. They
 * hide the task hint and other overlays through their static instance fields, usually setting each
 * field to null afterwards. They load the target panel from Resources when its instance is null,
 * parent it under this transform at unit scale, and show it. Some methods pick the HUD by
 * TaskData.isPassengerTask, others by whether BattlePlane.instance or PassengerPlane.instance
 * exists, and many end by unloading unused assets and forcing a garbage collection.
 */
using System.Collections.Generic;
using UnityEngine;

using System;

public class UICtroller : MonoBehaviour
{

    /// <summary>
    /// Inspector references to the HUD widgets. The shop, pause, completion, level-up, hint and
    /// rate fields are overwritten with the result of Instantiate when those panels are loaded, but
    /// visibility checks always go through each panel's static instance rather than these fields.
    /// </summary>
    public Radar radar;
    public UIPlayPassenger uiplayPassenger;
    public UIPlayBattle uiplayBattle;
    public UIAltitudeFirstVision uialtitudefirst;
    public UIHeightSecondVision uiheightsecond;
    public UIOil uioil;
    public UIPause uiPause;
    public UIReticle uireticle;
    public UIShop uishop;
    public UIShopValue uishopValue;
    public UISpeedFirstVision uispeedfirst;
    public UISpeedSecondVision uispeedsecond;
    public UIComplete uicomplete;
    public GravityCtrlButton gravityCtrl;
    public JoyStickCtrlBt joyCtrl;
    public SpeedPushBt speedBt;
    public UITimeCount uitimecount;
    public UITimeLeft uitimeleft;
    public UIbattlePlaneProcess uibattleplaneprocess;
	public UILevelUp uilevelup;
    /// <summary>
    /// Records why the hint window was last opened: each of HintAddOil, HintBuyAutoLanding and
    /// HintEnergyNotEnough sets its own flag and clears the other two before showing the window.
    /// </summary>
    public bool hintBuyAutoLanding = false;
    public bool hintAddOil = false;
    public bool hintEnergyNotEnough = false;
    public UIHintOnPlay uiHint;	
    public UIRate uirate;

    public GameObject hintScreenshot; // 截屏提示    
    public bool isInShop = false ;

    /// <summary>
    /// Filled once in Awake; DisableControl and EnableControl search the children again instead of
    /// using this list, so they also reach buttons created later.
    /// </summary>
    public List<UIButton> allBts = new List<UIButton>();

    /// <summary>
    /// The true argument makes GetComponentsInChildren include inactive children, so buttons on
    /// hidden panels are collected too.
    /// </summary>
    void Awake() {
        UIButton[] bts = GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < bts.Length; i++) {
            allBts.Add(bts[i]);
        }
    }

    /// <summary>
    /// Opens the shop over the flight. It closes the pause, completion, level-up and hint overlays
    /// and sets their instances to null, hides the play HUD for the task type, then loads UIShop
    /// and UIShopValue if needed and shows both. The money display is hidden only when the shop
    /// instance exists.
    /// </summary>
    public void buyCoin()
    {
		
        // Unlike Hide, this method dereferences UIHintTask.instance without a null check, so that
        // instance must exist when buyCoin is called.
        UIHintTask.instance.hide ();
        if (UIPause.instance != null)
        {
            UIPause.instance.Hide();
            UIPause.instance = null;
        }

        if (UIComplete.instance != null)
        {
            UIComplete.instance.Hide();
            UIComplete.instance = null;
        }

        if (UILevelUp.instance != null)
        {
            UILevelUp.instance.Hide();
            UILevelUp.instance = null;
        }

        if (TaskData.isPassengerTask)
        {
            uiplayPassenger.Hide();
        }
        else
        {
            uiplayBattle.Hide();
        }

        if (UIHintOnPlay.instance != null)
        {
            UIHintOnPlay.instance.Hide();
            UIHintOnPlay.instance = null;
        }

        // load UIShop
        if (UIShop.instance == null)
        {
            // Whether the panel is shown is decided later by UIShop.instance, not by this field,
            // so it appears only if UIShop.instance is non-null by then.
            uishop = UnityEngine.Object.Instantiate(Resources.Load("UI/Home/UIShop")) as UIShop;
        }
		
		
		//load new UIShopValue
		if (UIShopValue.instance == null)
        {
            uishopValue = UnityEngine.Object.Instantiate(Resources.Load("UI/Home/UIShopValue")) as UIShopValue;
        }
		
		
        if (UIShop.instance != null)
        {
            UIShop.instance.Show();
            UIMoney.instance.Hide();
        }
		
		if(UIShopValue.instance != null)
		{
			UIShopValue.instance.show();
		}
		
		// Releases assets no longer referenced after the panels were swapped; the same
		// unload-and-collect pair ends most screen changes in this class.
		Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void ContinueCountTime()
    {
        uitimecount.TimeCountContinue();
    }

    /// <summary>
    /// Turns off every UIButton below this object, including inactive ones, then the steering
    /// components of whichever plane exists. A battle plane is checked first, so if both instances
    /// are set only the battle HUD's controls change; if neither is set only the buttons change.
    /// The passenger HUD also loses its speed button.
    /// </summary>
    public void DisableControl()
    {
        UIButton[] buttons = GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < buttons.Length; i++)
        {
            UIButton bt = buttons[i];
            if (bt != null)
            {
                bt.isEnabled = false;
            }
        }

        if (BattlePlane.instance != null)
        {
            uiplayBattle.gravityControlBt.enabled = false;
            uiplayBattle.joyControlBt.enabled = false;
        }
        else if (PassengerPlane.instance != null)
        {
            uiplayPassenger.gravityControlBt.enabled = false;
            uiplayPassenger.joyControlBt.enabled = false;
            uiplayPassenger.speedBt.enabled = false;
        }
    }

    /// <summary>
    /// Undoes DisableControl on the same buttons and components, with the same battle-first choice
    /// of plane.
    /// </summary>
    public void EnableControl()
    {
        UIButton[] buttons = GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < buttons.Length; i++)
        {
            UIButton bt = buttons[i];
            if (bt != null)
            {
                bt.isEnabled = true;
            }
        }

        if (BattlePlane.instance != null)
        {
            uiplayBattle.gravityControlBt.enabled = true;
            uiplayBattle.joyControlBt.enabled = true;
        }
        else if (PassengerPlane.instance != null)
        {
            uiplayPassenger.gravityControlBt.enabled = true;
            uiplayPassenger.joyControlBt.enabled = true;
            uiplayPassenger.speedBt.enabled = true;
        }
    }

    /// <summary>
    /// Closes everything this controller shows except the pause panel: the task hint (only if
    /// present), the HUD of the plane that exists, and the completion, shop, shop value, hint and
    /// level-up overlays, with each overlay instance set to null. No asset unloading follows.
    /// </summary>
    public void Hide()
    {
        if(UIHintTask.instance != null)
        {
            UIHintTask.instance.hide();
        }
        if (BattlePlane.instance != null)
        {
            uiplayBattle.Hide();
        }
        else if (PassengerPlane.instance != null)
        {
            uiplayPassenger.Hide();
        }

        if (UIComplete.instance != null)
        {
            UIComplete.instance.Hide();
            UIComplete.instance = null;
        }

        if (UIShop.instance != null)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }
		
		if(UIShopValue.instance != null )
		{
			UIShopValue.instance.hide();
			UIShopValue.instance = null;
		}

        if (UIHintOnPlay.instance != null)
        {
            UIHintOnPlay.instance.Hide();
            UIHintOnPlay.instance = null;
        }

		if (UILevelUp.instance != null)
        {
            UILevelUp.instance.Hide();
            UILevelUp.instance = null;
        }
    }

    /// <summary>
    /// SetActiveRecursively deactivates the object and all its children; hintScreenshot must be
    /// assigned in the inspector. Loader and Resume call this.
    /// </summary>
    public void hideHintScreenshot()
    {
    	hintScreenshot.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Shows the hint window for the oil case. The shop, shop value and pause panels are closed and
    /// set to null, and the play HUD is hidden; a completion panel, unlike in HintEnergyNotEnough,
    /// stays open.
    /// </summary>
    public void HintAddOil()
    {
        UIHintTask.instance.hide();
        // The flags are set before the window is shown, so they already hold the new reason when
        // Show runs.
        hintAddOil = true;
        hintEnergyNotEnough = false;
        hintBuyAutoLanding = false;

        if (UIShop.instance != null)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }
		
		if(UIShopValue.instance != null )
		{
			UIShopValue.instance.hide();
			UIShopValue.instance = null;
		}
		
        if (UIPause.instance != null)
        {
            UIPause.instance.Hide();
            UIPause.instance = null;
        }

        if (TaskData.isPassengerTask)
        {
            uiplayPassenger.Hide();
        }
        else
        {
            uiplayBattle.Hide();
        }

        if (UIHintOnPlay.instance == null)
        {
            uiHint = UnityEngine.Object.Instantiate(Resources.Load("UI/Play/HintWindow")) as UIHintOnPlay;
        }
        if (UIHintOnPlay.instance != null)
        {
            // Assigning transform.parent keeps the world transform, which changes the local scale
            // under the new parent; setting localScale back to one restores the prefab's own size.
            UIHintOnPlay.instance.transform.parent = this.transform;
            UIHintOnPlay.instance.transform.localScale = Vector3.one;
            UIHintOnPlay.instance.Show();
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Same sequence as HintAddOil, but raises hintBuyAutoLanding and closes the pause panel before
    /// the shop panels; a completion panel likewise stays open.
    /// </summary>
    public void HintBuyAutoLanding()
    {
        UIHintTask.instance.hide();
        hintBuyAutoLanding = true;
        hintAddOil = false;
        hintEnergyNotEnough = false;
        
        if (UIPause.instance != null)
        {
            UIPause.instance.Hide();
            UIPause.instance = null;
        }

        if (UIShop.instance != null)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }
        if(UIShopValue.instance != null)
		{
			UIShopValue.instance.hide();
			UIShopValue.instance = null;
		}

        if (TaskData.isPassengerTask)
        {
            uiplayPassenger.Hide();
        }
        else
        {
            uiplayBattle.Hide();
        }

        if (UIHintOnPlay.instance == null)
        {
            uiHint = UnityEngine.Object.Instantiate(Resources.Load("UI/Play/HintWindow")) as UIHintOnPlay;
        }
        if (UIHintOnPlay.instance != null)
        {
            UIHintOnPlay.instance.transform.parent = this.transform;
            UIHintOnPlay.instance.transform.localScale = Vector3.one;
            UIHintOnPlay.instance.Show();
        }
		
		Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Raises hintEnergyNotEnough after closing the shop, shop value, completion and pause panels.
    /// Unlike the other two hint methods, it leaves the play HUD as it is and ends without
    /// unloading assets or collecting garbage.
    /// </summary>
    public void HintEnergyNotEnough()
    {
        if (UIShop.instance != null)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }
		
		if(UIShopValue.instance != null )
		{
			UIShopValue.instance.hide();
			UIShopValue.instance = null;
		}

        if (UIComplete.instance != null)
        {
            UIComplete.instance.Hide();
            UIComplete.instance = null;
        }

        if (UIPause.instance != null)
        {
            UIPause.instance.Hide();
            UIPause.instance = null;
        }

        UIHintTask.instance.hide();
        hintEnergyNotEnough = true;
        hintAddOil = false;
        hintBuyAutoLanding = false;

        if (UIHintOnPlay.instance == null)
        {
            uiHint = UnityEngine.Object.Instantiate(Resources.Load("UI/Play/HintWindow")) as UIHintOnPlay;
        }
        if (UIHintOnPlay.instance != null)
        {
            UIHintOnPlay.instance.transform.parent = this.transform;
            UIHintOnPlay.instance.transform.localScale = Vector3.one;
            UIHintOnPlay.instance.Show();
        }
    }

    /// <summary>
    /// Shows the level-up panel after hiding the HUD of the plane that exists and the pause,
    /// completion, hint, shop and shop value panels. Unlike the other transitions, it keeps those
    /// instance fields set, so a later method that loads only on null shows the existing object
    /// instead of a new one.
    /// </summary>
    public void LevelUp()
    {
        UIHintTask.instance.hide();
        if (BattlePlane.instance != null)
        {
            uiplayBattle.Hide();
        }
        else if (PassengerPlane.instance != null)
        {
            uiplayPassenger.Hide();
        }

        if (UIPause.instance != null)
        {
            UIPause.instance.Hide();
        }

        if (UIComplete.instance != null)
        {
            UIComplete.instance.Hide();
        }

        
        if (UIHintOnPlay.instance != null)
        {
            UIHintOnPlay.instance.Hide();
        }

        if (UIShop.instance != null)
        {
            UIShop.instance.Hide();
        }
		if(UIShopValue.instance != null )
		{
			UIShopValue.instance.hide();
		}

        if (UILevelUp.instance == null)
        {
        	uilevelup = UnityEngine.Object.Instantiate(Resources.Load("UI/Play/UILevelUp")) as UILevelUp;
        }
		
        if (UILevelUp.instance != null)
        {
            UILevelUp.instance.transform.parent = this.transform;
            UILevelUp.instance.transform.localScale = Vector3.one;
            UILevelUp.instance.Show();
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Initialises the HUD for the task type. Passenger tasks load the altitude, radar, oil, height
    /// and second-view speed widgets and take switchVision from the main camera; battle tasks load
    /// the progress widget and take it from the battle camera. The first-view speed widget loads
    /// for both.
    /// </summary>
    public void Loader()
    {
        if (TaskData.isPassengerTask)
        {
            uiplayPassenger.Loader();
            uialtitudefirst.Loader();
            radar.Loader();
            uioil.Loader();
            uiheightsecond.Loader();
            uispeedsecond.Loader();
            uiplayPassenger.SetVision(GameManager.instance.mainCamera.switchVision);
        }
        else
        {
            uiplayBattle.Loader();
            uibattleplaneprocess.Loader();
            uiplayBattle.SetVision(GameManager.instance.battleCamera.switchVision);
        }
        hideHintScreenshot();
		
      	uispeedfirst.Loader();
    }

    /// <summary>
    /// Loads the pause panel if needed and parents it first, then hides the HUD and closes the
    /// other overlays with their instances set to null, and shows the pause panel last.
    /// </summary>
    public void Pause()
    {
        UIHintTask.instance.hide();
        // load UIPause
        if (UIPause.instance == null)
        {
            uiPause = UnityEngine.Object.Instantiate(Resources.Load("UI/Play/UIPause")) as UIPause;
        }
        // UIPause.instance is used here without a null check, so after the load above it must
        // already be set.
        UIPause.instance.transform.parent = this.transform;
        UIPause.instance.transform.localScale = Vector3.one;

         if (TaskData.isPassengerTask)
        {
            uiplayPassenger.Hide();
        }
        else
        {
           uiplayBattle.Hide();
        }

        if (UIComplete.instance != null)
        {
            UIComplete.instance.Hide();
            UIComplete.instance = null;
        }

        if (UILevelUp.instance != null)
        {
            UILevelUp.instance.Hide();
            UILevelUp.instance = null;
        }

        if (UIHintOnPlay.instance != null)
        {
            UIHintOnPlay.instance.Hide();
            UIHintOnPlay.instance = null;
        }

        if (UIShop.instance != null)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }

        if (UIShopValue.instance != null)
		{
			UIShopValue.instance.hide();
			UIShopValue.instance = null;
		}
		
        if (UIPause.instance != null)
        {
            UIPause.instance.Show();
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Returns to flying: shows the task hint again if UIHintTask reports one, closes every overlay
    /// and sets its instance to null, then shows the HUD for the task type.
    /// </summary>
    public void Play()
    {
        if(UIHintTask.instance.isHintTask)
        {
            UIHintTask.instance.show();
        }

        if (UIPause.instance != null)
        {
            UIPause.instance.Hide();
            UIPause.instance = null;
        }

        if (UIComplete.instance != null)
        {
            UIComplete.instance.Hide();
            UIComplete.instance = null;
        }

        if (UILevelUp.instance != null)
        {
            UILevelUp.instance.Hide();
            UILevelUp.instance = null;
        }

        if (UIHintOnPlay.instance != null)
        {
            UIHintOnPlay.instance.Hide();
            UIHintOnPlay.instance = null;
        }

        if (UIShop.instance != null)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }

        if (UIShopValue.instance != null)
		{
			UIShopValue.instance.hide();
			UIShopValue.instance = null;
		}
		
        if (TaskData.isPassengerTask)
        {
            uiplayPassenger.Show();
            // The HUD logo is hidden each time Play runs; Resume shows the HUD without touching
            // the logo.
            uiplayPassenger.logo.gameObject.SetActiveRecursively(false);
        }
        else
        {
            uiplayBattle.Show();
            uiplayBattle.logo.gameObject.SetActiveRecursively(false);
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    
	/// <summary>
	/// Loads and shows the rating panel; only when it exists is entry 0 of GameData.hasShowRate set
	/// both in memory and through the setter, then saved.
	/// </summary>
	public void rate(){
		
		if(UIRate.instance == null)
		{
			uirate = UnityEngine.Object.Instantiate(Resources.Load("UI/Home/UIRate")) as UIRate;
		}
		if(UIRate.instance !=null)
		{
			UIRate.instance.transform.parent = this.transform;
			UIRate.instance.transform.localScale = Vector3.one;
			UIRate.instance.Show();
			
			GameData.hasShowRate[0] = true;
			GameData.setHasShowRate(0,true);
			GameData.saveData();		
		}
	} 
	
    /// <summary>
    /// Restarts the UI for a new attempt. The joystick is reset, then Play closes the overlays and
    /// shows the HUD, and only then are the widgets reset: passenger tasks reset altitude, radar,
    /// oil, height, speed, reticle and speed button; battle tasks reset the HUD, both timers and
    /// BattleRadar.instance. The first-view speed widget and gravity control are reset for both.
    /// </summary>
    public void Reset()
    {
        joyCtrl.Reset();
        Play();

        if (TaskData.isPassengerTask)
        {
            uiplayPassenger.Reset();
            uialtitudefirst.Reset();
            radar.Reset();
            uioil.Reset();
            uiheightsecond.Reset();
            uispeedsecond.Reset();
            uireticle.Reset();
            speedBt.Reset();
        }
        else
        {
            uiplayBattle.Reset();
            uitimecount.Reset();
            uitimeleft.reset();
            BattleRadar.instance.reset();
        }
		
        uispeedfirst.Reset();
        gravityCtrl.Reset();

        // Play already set these instances to null, so these checks act only if a panel was set
        // again by the resets above.
        if (UILevelUp.instance != null)
        {
            UILevelUp.instance.Hide();
            UILevelUp.instance = null;
        }

        if (UIHintOnPlay.instance != null)
        {
            UIHintOnPlay.instance.Hide();
            UIHintOnPlay.instance = null;
        }
        UIHintTask.instance.reset();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Resets only the two flight timers, leaving the rest of the HUD unchanged.
    /// </summary>
    public void ResetTime()
    {
        uitimecount.Reset();
        uitimeleft.reset();
    }

    /// <summary>
    /// Same overlay teardown as Play, but it keeps the HUD logo as it is and hides the screenshot
    /// hint in both branches.
    /// </summary>
    public void Resume()
    {
        if(UIHintTask.instance.isHintTask)
        {
            UIHintTask.instance.show();
        }

        if (UIPause.instance != null)
        {
            UIPause.instance.Hide();
            UIPause.instance = null;
        }

        if (UIComplete.instance != null)
        {
            UIComplete.instance.Hide();
            UIComplete.instance = null;
        }

        if (UILevelUp.instance != null)
        {
            UILevelUp.instance.Hide();
            UILevelUp.instance = null;
        }

        if (UIHintOnPlay.instance != null)
        {
            UIHintOnPlay.instance.Hide();
            UIHintOnPlay.instance = null;
        }

        if (UIShop.instance != null)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }

        if (UIShopValue.instance != null)
		{
			UIShopValue.instance.hide();
			UIShopValue.instance = null;
		}
		
        if (TaskData.isPassengerTask)
        {
            uiplayPassenger.Show();
            hideHintScreenshot();
        }
        else
        {
            uiplayBattle.Show();
            hideHintScreenshot();
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Shows the completion screen: controls are re-enabled first, the task hint and play HUD are
    /// hidden, every other overlay is closed with its instance set to null, and UIComplete is
    /// loaded if needed, parented at unit scale and shown.
    /// </summary>
    public void SetComplete()
    {
        UIHintTask.instance.hide();
        EnableControl();

        if (TaskData.isPassengerTask)
        {
            uiplayPassenger.Hide();
        }
        else
        {
            uiplayBattle.Hide();
        }

        if (UIPause.instance != null)
        {
            UIPause.instance.Hide();
            UIPause.instance = null;
        }

        if (UIShop.instance != null)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }

        if (UIShopValue.instance != null)
		{
			UIShopValue.instance.hide();
			UIShopValue.instance = null;
		}
		
        if (UILevelUp.instance != null)
        {
            UILevelUp.instance.Hide();
            UILevelUp.instance = null;
        }

        if (UIHintOnPlay.instance != null)
        {
            UIHintOnPlay.instance.Hide();
            UIHintOnPlay.instance = null;
        }

        if (UIComplete.instance == null)
        {
            uicomplete = UnityEngine.Object.Instantiate(Resources.Load("UI/Play/UIComplete")) as UIComplete;
            
        }
        if (UIComplete.instance != null)
        {
            UIComplete.instance.transform.parent = this.transform;
            UIComplete.instance.transform.localScale = Vector3.one;
            UIComplete.instance.Show();
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void StartCountTime()
    {
        uitimecount.TimeCountStart();
    }

    public void StopCountTime()
    {
        uitimecount.TimeCountStop();
    }
}
