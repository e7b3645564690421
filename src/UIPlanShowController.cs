/*
 * Drives the plane-viewing scene's menus. Most navigation methods close other panels by calling
 * Hide() and clearing their static instance, load the wanted prefab from Resources if none is
 * live, parent it under this object at unit scale and show it, then free unused assets and force a
 * garbage collection. Clicks on the arrow, back, hangar and task buttons go through one handler.
 * The task button only raises stateDetect; Update then runs StateDetect each frame to check energy
 * and plane condition before loading the task preview level. Modal popups use disableBtExcept to
 * lock every other button and the swipe gesture until enableBt runs. Start restores the saved
 * plane type, clears leftover panels, sets the sale flag and picks the first state through
 * PlaneShowGameManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPlanShowController : MonoBehaviour
{
	public UIHomePage uihome;
	public UIPlaneShow uiplaneshow;
	public GameObject leftBt;
	public GameObject rightBt;
	public GameObject back;
	public GameObject hanger;
	public GameObject task;
	public GestureRecognition gesture;
	public UISetting uisetting;
	public UIPlanShowPublic uipublic;
	public UIMyPlane uimyplane;
	/// <summary>
	/// Other code may set this. On the next Update, currentUIPlaneShow clears it and clears
	/// gesture.isHit at the same time.
	/// </summary>
	public bool isClick = false;
	public UIPlaneManager planeManager;
	public UISettingPublic uisettingpublic;
	public UIPlaneLevelUpPopWindow uiplaneleveluppopwindow;
	public UIHintStartNotification uihintstart;
	public UIEnergy uienergy;
	public UIShop uishop;
	public UIPersonalInfo uiperson;
	public UIRate uirate;
	public UIDailyReward uidailyreward;
	public UISale uisale;
	public UIExit uiexit;
	public UIHintOnTask uihint;

	/// <summary>
	/// Both disableBtExcept and enableBt append to this list, and nothing here clears it. It
	/// therefore holds every button found by any earlier call, duplicates included. Destroyed
	/// buttons compare equal to null in Unity, and the loops skip them.
	/// </summary>
	public List<UIButton> allBts = new List<UIButton>();

	public bool isBuyEnergy;

	public bool isSetting;
	public bool isPersonalInfo;
	public bool isRate;
	public bool isSale;
	public bool isDailyReward;
	public bool isExit = false;
	public bool isPlaneLevelUp;
	/// <summary>
	/// StateDetect sets energyOk and planeOK. A level loads only when both are true on the same
	/// frame.
	/// </summary>
	public bool energyOk = false;
	public bool planeOK = false;
	/// <summary>
	/// The task button sets this when no plane change is running. While it stays true, Update runs
	/// StateDetect every frame. Only a passing check sets it back to false.
	/// </summary>
	public bool stateDetect = false;

	public bool isShowPlaneLevelUp = false;
	public bool isHintStartNotification = false;
	public bool saleCauseShop;
	public bool energyCauseShop = false;
	public bool isHint = false;

	private bool isShow;

	public static UIPlanShowController Instance;

	public float minMoveDis;
	public static bool hasPopDailyReward=false;
	public static bool hasPopSale=false;
	void Awake ()
	{
		// Each Awake overwrites this field, so if two controllers exist, other code reaches the
		// one that woke last.
		Instance = this;
		
	}
	
	/// <summary>
	/// All five buttons share one handler, which tells them apart by comparing the clicked object
	/// to these fields. Each field must reference the exact object the click event is attached to.
	/// </summary>
	public void DynamicAddEvent ()
	{
		UIEvent.AddClickEvent (leftBt, UIPlanShowControllerEvent);
		UIEvent.AddClickEvent (rightBt, UIPlanShowControllerEvent);
		UIEvent.AddClickEvent (back, UIPlanShowControllerEvent);
		UIEvent.AddClickEvent (hanger, UIPlanShowControllerEvent);
		UIEvent.AddClickEvent (task, UIPlanShowControllerEvent);
	}
	
	/// <summary>
	/// Registers only the task button with the same shared handler that DynamicAddEvent uses.
	/// </summary>
	public void taskAddEvent ()
	{
		UIEvent.AddClickEvent (task, UIPlanShowControllerEvent);
	}
	
	/// <summary>
	/// Every branch clears gesture.isHit first, so the click is not also read as a tap on the
	/// scene. The left and right branches mark a plane change and re-show UIPlaneShow. Back, hangar
	/// and task act only while no plane change is running.
	/// </summary>
	private void UIPlanShowControllerEvent (GameObject btn)
	{
		if (btn == leftBt) {
			gesture.isHit = false;
			// Back, hangar and task test isChangePlane below. While it stays true, those three
			// buttons do nothing.
			PlaneShowGameManager.instance.planeShowCamera.isChangePlane = true;
			if (UIPlaneShow.instance != null) {
				UIPlaneShow.instance.Show ();
			}
		} else if (btn == rightBt) {
            // The tutorial is told about a click only when one exists. Only the right arrow and
            // the task button report to it.
            if (MonoInstance<TurtorialManager>.instance != null)
            {
                MonoInstance<TurtorialManager>.instance.onButtonClick();
            }
            gesture.isHit = false;
			PlaneShowGameManager.instance.planeShowCamera.isChangePlane = true;
			if (UIPlaneShow.instance != null) {
				UIPlaneShow.instance.Show ();
			}
		} else if (btn == back) {

			gesture.isHit = false;
			// Back is ignored during a plane change. Otherwise the move to the home page is
			// requested through PlaneShowGameManager.SetState rather than by calling HomePage
			// here.
			if (!PlaneShowGameManager.instance.planeShowCamera.isChangePlane) {
				PlaneShowGameManager.instance.SetState (GameState.State.HomePage);
			}
		} else if (btn == hanger) {
			gesture.isHit = false;
			if (!PlaneShowGameManager.instance.planeShowCamera.isChangePlane) {
				PlaneShowGameManager.instance.SetState (GameState.State.MyPlane);
			}
		} else if (btn == task) {
			gesture.isHit = false;
			// This runs before the isChangePlane test, so the feature view is hidden even when the
			// rest of the click is ignored.
			Platform.hideFeatureView ();
            if (MonoInstance<TurtorialManager>.instance != null)
            {
                MonoInstance<TurtorialManager>.instance.onButtonClick();
            }
            if (!PlaneShowGameManager.instance.planeShowCamera.isChangePlane) {
				// No check runs here. Update sees this flag on the next frame and calls
				// StateDetect.
				stateDetect = true;
			}

		}
	}
	
	void ButtonResponse ()
	{
	
	}
	
	/// <summary>
	/// Opens the shop. It re-enables every button and the gesture, shows the shared top bar and the
	/// shop, hides the coin display and closes the other panels. Each "instance == null" then
	/// "instance != null" pair depends on the new prefab setting its own static instance while it
	/// is instantiated. If the prefab does not set it, the second test fails and nothing is
	/// parented or shown.
	/// </summary>
	public void BuyCoin ()
	{
		enableBt ();
		if (UIPlanShowPublic.instance == null) {
			uipublic = Instantiate (Resources.Load ("UI/Home/UIPlanShowPublic")) as UIPlanShowPublic;
		}
		
		if (UIPlanShowPublic.instance != null) {
			UIPlanShowPublic.instance.transform.parent = gameObject.transform;
			UIPlanShowPublic.instance.transform.localScale = Vector3.one;
			UIPlanShowPublic.instance.Show ();
		}
		
		if (UIShop.instance == null) {
			uishop = Instantiate (Resources.Load ("UI/Home/UIShop")) as UIShop;
		}
		
		if (UIShop.instance != null) {
			UIShop.instance.transform.parent = gameObject.transform;
			UIShop.instance.transform.localScale = Vector3.one;
			UIShop.instance.Show ();
			
			// UICoin.instance is used here without a null test, so a coin display must exist
			// whenever the shop opens.
			UICoin.instance.Hide ();
		}
		
		if (UIPlaneLevelUpPopWindow.instance != null) {
			UIPlaneLevelUpPopWindow.instance.hide ();
			// Clearing the static instance makes later null tests treat the panel as gone, so its
			// next opener loads a fresh copy.
			UIPlaneLevelUpPopWindow.instance = null;
		}
		
		if (UIPlaneShow.instance != null) {
			UIPlaneShow.instance.Hide ();
			UIPlaneShow.instance = null;
		}
		
		if (UIHomePage.instance != null) {
			UIHomePage.instance.Hide ();
			UIHomePage.instance = null;
		}
		
		if (UISetting.instance != null) {
			UISetting.instance.Hide ();
			UISetting.instance = null;
		}
		
		if (UIEnergy.instance != null) {
			UIEnergy.instance.Hide ();
			UIEnergy.instance = null;
		}
		
		if (UIPersonalInfo.instance != null) {
			UIPersonalInfo.instance.Hide ();
			UIPersonalInfo.instance = null;
		}
		
		if (UIRate.instance != null) {
			UIRate.instance.Hide ();
			UIRate.instance = null;
		}
		
		if (UISale.instance != null) {
			UISale.instance.Hide ();
			UISale.instance = null;
		}
		
		if (UIDailyReward.instance != null) {
			UIDailyReward.instance.Hide ();
			UIDailyReward.instance = null;
		}
		
		if (UISettingPublic.instance != null) {
			UISettingPublic.instance.Hide ();
			UISettingPublic.instance = null;
		}
		
		if (UIMyPlane.instance != null) {
			UIMyPlane.instance.Hide ();
			UIMyPlane.instance = null;
		}

		// Runs after each panel swap. It releases assets that no object references any more, then
		// collects managed objects that nothing references.
		Resources.UnloadUnusedAssets ();
		GC.Collect ();

	}

	/// <summary>
	/// Swaps the scene's panels for the energy panel plus the settings top bar. Unlike BuyCoin, it
	/// does not call enableBt, so buttons locked by an earlier popup stay locked.
	/// </summary>
	public void BuyEnergy ()
	{
		if (UIPlaneShow.instance != null) {
			UIPlaneShow.instance.Hide ();
			UIPlaneShow.instance = null;
		}
		
		if (UIPlaneLevelUpPopWindow.instance != null) {
			UIPlaneLevelUpPopWindow.instance.hide ();
			UIPlaneLevelUpPopWindow.instance = null;
		}
		
		if (UIPlanShowPublic.instance != null) {
			UIPlanShowPublic.instance.Hide ();
			UIPlanShowPublic.instance = null;
		}
		
		if (UIHomePage.instance != null) {
			UIHomePage.instance.Hide ();
			UIHomePage.instance = null;
		}
		
		if (UIShop.instance != null) {
			UIShop.instance.Hide ();
			UIShop.instance = null;
		}
		
		if (UIMyPlane.instance != null) {
			UIMyPlane.instance.Hide ();
			UIMyPlane.instance = null;
		}
		
		if (UISetting.instance != null) {
			UISetting.instance.Hide ();
			UISetting.instance = null;
		}
		
		if (UISale.instance != null) {
			UISale.instance.Hide ();
			UISale.instance = null;
		}
		
		
		if (UIRate.instance != null) {
			UIRate.instance.Hide ();
			UIRate.instance = null;
		}
		
		
		if (UIDailyReward.instance != null) {
			UIDailyReward.instance.Hide ();
			UIDailyReward.instance = null;
		}
		
		if (UIPersonalInfo.instance != null) {
			UIPersonalInfo.instance.Hide ();
			UIPersonalInfo.instance = null;
		}
		
		
		if (UIEnergy.instance == null) {
			uienergy = Instantiate (Resources.Load ("UI/Home/UIEnergy")) as UIEnergy;
		}
		
		if (UIEnergy.instance != null) {
			UIEnergy.instance.transform.parent = gameObject.transform;
			UIEnergy.instance.transform.localScale = Vector3.one;
			UIEnergy.instance.Show ();
		}
		
		if (UISettingPublic.instance == null) {
			uisettingpublic = Instantiate (Resources.Load ("UI/Home/UISettingpublic")) as UISettingPublic;
		}
		if (UISettingPublic.instance != null) {
			UISettingPublic.instance.transform.parent = gameObject.transform;
			UISettingPublic.instance.transform.localScale = Vector3.one;
			UISettingPublic.instance.Show ();
		}

		Resources.UnloadUnusedAssets ();
		GC.Collect ();
	}

	/// <summary>
	/// Follows the same steps in the same order as BuyCoin, except that UISale is not closed here.
	/// An open sale panel is left as it is.
	/// </summary>
	public void BuyMoney ()
	{
		enableBt ();
		
		if (UIPlanShowPublic.instance == null) {
			uipublic = Instantiate (Resources.Load ("UI/Home/UIPlanShowPublic")) as UIPlanShowPublic;
		}
		
		if (UIPlanShowPublic.instance != null) {
			UIPlanShowPublic.instance.transform.parent = gameObject.transform;
			UIPlanShowPublic.instance.transform.localScale = Vector3.one;
			UIPlanShowPublic.instance.Show ();
		}
		
		if (UIShop.instance == null) {
			uishop = Instantiate (Resources.Load ("UI/Home/UIShop")) as UIShop;
		}
		
		if (UIShop.instance != null) {
			UIShop.instance.transform.parent = gameObject.transform;
			UIShop.instance.transform.localScale = Vector3.one;
			UIShop.instance.Show ();
			
			UICoin.instance.Hide ();
		}
		
		if (UIPlaneLevelUpPopWindow.instance != null) {
			UIPlaneLevelUpPopWindow.instance.hide ();
			UIPlaneLevelUpPopWindow.instance = null;
		}
		
		if (UIPlaneShow.instance != null) {
			UIPlaneShow.instance.Hide ();
			UIPlaneShow.instance = null;
		}
		
		if (UIHomePage.instance != null) {
			UIHomePage.instance.Hide ();
			UIHomePage.instance = null;
		}
		
		if (UISetting.instance != null) {
			UISetting.instance.Hide ();
			UISetting.instance = null;
		}
		
		if (UIPersonalInfo.instance != null) {
			UIPersonalInfo.instance.Hide ();
			UIPersonalInfo.instance = null;
		}
		
		if (UIEnergy.instance != null) {
			UIEnergy.instance.Hide ();
			UIEnergy.instance = null;
		}
		
		if (UIRate.instance != null) {
			UIRate.instance.Hide ();
			UIRate.instance = null;
		}
		
		if (UIDailyReward.instance != null) {
			UIDailyReward.instance.Hide ();
			UIDailyReward.instance = null;
		}
		if (UISettingPublic.instance != null) {
			UISettingPublic.instance.Hide ();
			UISettingPublic.instance = null;
		}
		
		if (UIMyPlane.instance != null) {
			UIMyPlane.instance.Hide ();
			UIMyPlane.instance = null;
		}

		Resources.UnloadUnusedAssets ();
		GC.Collect ();

	}

	/// <summary>
	/// This is the per-frame work called from Update. It is the only place in this class that calls
	/// StateDetect, and it does so only while stateDetect is true.
	/// </summary>
	public void currentUIPlaneShow ()
	{	
		

		if(isClick){
		    gesture.isHit = false;
			isClick = false;
		}
		ButtonResponse ();

		if (stateDetect) {

			StateDetect ();
		}

	}
	
	/// <summary>
	/// Closes the other panels, then always instantiates a new daily reward panel. Unlike the other
	/// openers, it does not test UIDailyReward.instance first, so each call loads another copy of
	/// the prefab.
	/// </summary>
	public void DailyReward ()
	{
		if (UIRate.instance != null) {
			UIRate.instance.Hide ();
			UIRate.instance = null;
		}
		
		if (UIEnergy.instance != null) {
			UIEnergy.instance.Hide ();
			UIEnergy.instance = null;
		}
		
		if (UISettingPublic.instance != null) {
			UISettingPublic.instance.Hide ();
			UISettingPublic.instance = null;
		}
		
		if (UIPlaneShow.instance != null) {
			UIPlaneShow.instance.Hide ();
			UIPlaneShow.instance = null;
		}
		
		if (UIPlanShowPublic.instance != null) {
			UIPlanShowPublic.instance.Hide ();
			UIPlanShowPublic.instance = null;
		}
		
		if (UIHomePage.instance != null) {
			UIHomePage.instance.Hide ();
			UIHomePage.instance = null;
		}
		
		if (UIShop.instance != null) {
			UIShop.instance.Hide ();
			UIShop.instance = null;
		}
		
		if (UIMyPlane.instance != null) {
			UIMyPlane.instance.Hide ();
			UIMyPlane.instance = null;
		}
		
		if (UISetting.instance != null) {
			UISetting.instance.Hide ();
			UISetting.instance = null;
		}
		
		if (UIPersonalInfo.instance != null) {
			UIPersonalInfo.instance.Hide ();
			UIPersonalInfo.instance = null;
		}
		
		
		uidailyreward = Instantiate (Resources.Load ("UI/Home/UIDailyReward")) as UIDailyReward;
		if (UIDailyReward.instance != null) {
			// This runs before the panel is parented here. Its buttons are therefore outside the
			// disable pass and are still re-enabled by popup.
			disableBtExcept (UIDailyReward.instance.transform);
			UIDailyReward.instance.transform.parent = gameObject.transform;
			UIDailyReward.instance.transform.localScale = Vector3.one;
			UIDailyReward.instance.Show ();
		}

		Resources.UnloadUnusedAssets ();
		GC.Collect ();

	}
	
	/// <summary>
	/// Makes a popup modal. The swipe gesture and every button under this object are turned off,
	/// except those under popup. enableBt undoes it.
	/// </summary>
	public void disableBtExcept (Transform popup)
	{
		gesture.enabled = false;
		// Passing true includes buttons on inactive objects, so panels hidden by deactivation are
		// locked as well.
		UIButton[] btArray = GetComponentsInChildren < UIButton> (true);
		for (int i = 0; i < btArray.Length; i++) {
			// Buttons are appended on every call, so the loop below walks buttons gathered by all
			// earlier calls too.
			allBts.Add (btArray [i]);
		}
		for (int i = 0; i < allBts.Count; i++) {
			UIButton bt = allBts [i];
			if (bt != null) {
				// For example, Exit parents its dialog under this object before calling here. The
				// dialog's buttons are disabled in this loop along with the rest, and the popup
				// loop below turns them back on.
				bt.isEnabled = false;
			}
		}
		
		// The popup's own buttons are turned back on after the blanket disable, so the two loops
		// must stay in this order. A null popup leaves everything locked.
		if (popup != null) {
			UIButton[] newBts = popup.GetComponentsInChildren < UIButton> (true);
			for (int j = 0; j < newBts.Length; j++) {
				UIButton bt = newBts [j];
				if (bt != null) {
					bt.isEnabled = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Turns on the gesture and every button in allBts and under this object, whether or not
	/// disableBtExcept turned it off. A button that some panel disabled on its own is enabled here
	/// as well. In this class, BuyCoin, BuyMoney, HomePage, MyPlane and PlaneShow call it.
	/// </summary>
	public void enableBt ()
	{
		gesture.enabled = true;
		UIButton[] btArray = GetComponentsInChildren < UIButton> (true);
		for (int i = 0; i < btArray.Length; i++) {
			allBts.Add (btArray [i]);
		}
		
		for (int i = 0; i < allBts.Count; i++) {
			UIButton bt = allBts [i];
			if (bt != null) {
				bt.isEnabled = true;
			}
		}
	}

	/// <summary>
	/// Opens the exit dialog as a modal without closing any other panel. It is parented before the
	/// lock, so its buttons are found by both passes of disableBtExcept.
	/// </summary>
	public void Exit ()
	{
		if (UIExit.instance == null) {
			uiexit = Instantiate (Resources.Load ("UI/Home/UIexit")) as UIExit;
		}
		
		if (UIExit.instance != null) {
			UIExit.instance.transform.parent = gameObject.transform;
			UIExit.instance.transform.localScale = Vector3.one;
			disableBtExcept (UIExit.instance.transform);
			UIExit.instance.Show ();
		}
	}

	/// <summary>
	/// Sets isHint, which nothing in this class clears, then opens the hint window as a modal. It
	/// is parented first, as in Exit.
	/// </summary>
	public void HintDurability ()
	{ 
		isHint = true;

		if (UIHintOnTask.instance == null) {
			uihint = Instantiate (Resources.Load ("UI/Home/HintWindow")) as UIHintOnTask;
		}
		
		if (UIHintOnTask.instance != null) {
			UIHintOnTask.instance.transform.parent = gameObject.transform;
			UIHintOnTask.instance.transform.localScale = Vector3.one;
			disableBtExcept (UIHintOnTask.instance.transform);
			gesture.enabled = false;
			UIHintOnTask.instance.Show ();
		}

	}

	/// <summary>
	/// Lifts any button lock, closes the panels it tracks except the sale, exit and hint windows,
	/// then loads the home page if it is missing and shows it.
	/// </summary>
	public void HomePage ()
	{
		enableBt ();
		if (UIPlaneLevelUpPopWindow.instance != null) {
			UIPlaneLevelUpPopWindow.instance.hide ();
			UIPlaneLevelUpPopWindow.instance = null;
		}
		
		if (UIPlaneShow.instance != null) {
			UIPlaneShow.instance.Hide ();
			UIPlaneShow.instance = null;
		}
		
		if (UIPlanShowPublic.instance != null) {
			UIPlanShowPublic.instance.Hide ();
			UIPlanShowPublic.instance = null;
		}
		
		if (UISetting.instance != null) {
			UISetting.instance.Hide ();
			UISetting.instance = null;
		}
		
		if (UIEnergy.instance != null) {
			UIEnergy.instance.Hide ();
			UIEnergy.instance = null;
		}
		
		if (UIMyPlane.instance != null) {
			UIMyPlane.instance.Hide ();
			UIMyPlane.instance = null;
		}
		
		if (UISettingPublic.instance != null) {
			UISettingPublic.instance.Hide ();
			UISettingPublic.instance = null;
		}
		
		if (UIShop.instance != null) {
			UIShop.instance.Hide ();
			UIShop.instance = null;
		}
		
		
		if (UIRate.instance != null) {
			UIRate.instance.Hide ();
			UIRate.instance = null;
		}

		if (UIPersonalInfo.instance != null) {
			UIPersonalInfo.instance.Hide ();
			UIPersonalInfo.instance = null;
		}
		if (UIDailyReward.instance != null) {
			UIDailyReward.instance.Hide ();
			UIDailyReward.instance = null;
		}
		
		
		// If the home page was kept open, the existing instance is reparented and shown again
		// instead of a new one being loaded.
		if (UIHomePage.instance == null) {
			uihome = Instantiate (Resources.Load ("UI/Home/UIHomePage")) as UIHomePage;
		}
		
		if (UIHomePage.instance != null) {
			UIHomePage.instance.transform.parent = gameObject.transform;
			UIHomePage.instance.transform.localScale = Vector3.one;
			UIHomePage.instance.Show ();
		}

		Resources.UnloadUnusedAssets ();
		GC.Collect ();

	}
	
	/// <summary>
	/// Builds the hangar from two panels. The shared top bar UIPlanShowPublic comes first, then
	/// UIMyPlane, both under this object. Calling enableBt at the start lifts any lock left by a
	/// modal popup.
	/// </summary>
	public void MyPlane ()
	{
		enableBt ();
		if (UIPlaneLevelUpPopWindow.instance != null) {
			UIPlaneLevelUpPopWindow.instance.hide ();
			UIPlaneLevelUpPopWindow.instance = null;
		}
		
		if (UIHomePage.instance != null) {
			UIHomePage.instance.Hide ();
			UIHomePage.instance = null;
		}
		
		if (UIPlaneShow.instance != null) {
			UIPlaneShow.instance.Hide ();
			UIPlaneShow.instance = null;
		}
		
		if (UIEnergy.instance != null) {
			UIEnergy.instance.Hide ();
			UIEnergy.instance = null;
		}
		
		if (UIPersonalInfo.instance != null) {
			UIPersonalInfo.instance.Hide ();
			UIPersonalInfo.instance = null;
		}
		
		if (UIShop.instance != null) {
			UIShop.instance.Hide ();
			UIShop.instance = null;
		}
		
		if (UIRate.instance != null) {
			UIRate.instance.Hide ();
			UIRate.instance = null;
		}
		
		if (UISetting.instance != null) {
			UISetting.instance.Hide ();
			UISetting.instance = null;
		}

		if (UIDailyReward.instance != null) {
			UIDailyReward.instance.Hide ();
			UIDailyReward.instance = null;
		}
		
		if (UISettingPublic.instance != null) {
			UISettingPublic.instance.Hide ();
			UISettingPublic.instance = null;
		}
		
		if (UIPlanShowPublic.instance == null) {
			uipublic = Instantiate (Resources.Load ("UI/Home/UIPlanShowPublic")) as UIPlanShowPublic;
		}
		
		if (UIPlanShowPublic.instance != null) {
			UIPlanShowPublic.instance.transform.parent = gameObject.transform;
			UIPlanShowPublic.instance.transform.localScale = Vector3.one;
			UIPlanShowPublic.instance.Show ();
		}
		
		
		if (UIMyPlane.instance == null) {
			uimyplane = Instantiate (Resources.Load ("UI/Home/UIMyPlane")) as UIMyPlane;
		}
		
		if (UIMyPlane.instance != null) {
			UIMyPlane.instance.transform.parent = gameObject.transform;
			UIMyPlane.instance.transform.localScale = Vector3.one;
			UIMyPlane.instance.Show ();
		}

		Resources.UnloadUnusedAssets ();
		GC.Collect ();

	}

	/// <summary>
	/// Opens the info panel as a modal after closing the other panels. All other buttons and the
	/// gesture stay off until BuyCoin, BuyMoney, HomePage, MyPlane or PlaneShow runs enableBt.
	/// </summary>
	public void PersonalInfo ()
	{
		if (UIPlaneLevelUpPopWindow.instance != null) {
			UIPlaneLevelUpPopWindow.instance.hide ();
			UIPlaneLevelUpPopWindow.instance = null;
		}
		
		if (UISetting.instance != null) {
			UISetting.instance.Hide ();
			UISetting.instance = null;
		}
		
		if (UISettingPublic.instance != null) {
			UISettingPublic.instance.Hide ();
			UISettingPublic.instance = null;
		}
		
		if (UIPlaneShow.instance != null) {
			UIPlaneShow.instance.Hide ();
			UIPlaneShow.instance = null;
		}
		
		if (UIPlanShowPublic.instance != null) {
			UIPlanShowPublic.instance.Hide ();
			UIPlanShowPublic.instance = null;
		}
		
		if (UIEnergy.instance != null) {
			UIEnergy.instance.Hide ();
			UIEnergy.instance = null;
		}
		
		if (UIHomePage.instance != null) {
			UIHomePage.instance.Hide ();
			UIHomePage.instance = null;
		}
		
		if (UIShop.instance != null) {
			UIShop.instance.Hide ();
			UIShop.instance = null;
		}
		
		if (UIRate.instance != null) {
			UIRate.instance.Hide ();
			UIRate.instance = null;
		}
		
		if (UIDailyReward.instance != null) {
			UIDailyReward.instance.Hide ();
			UIDailyReward.instance = null;
		}
		
		if (UIMyPlane.instance != null) {
			UIMyPlane.instance.Hide ();
			UIMyPlane.instance = null;
		}
		
		
		if (UIPersonalInfo.instance == null) {
			uiperson = Instantiate (Resources.Load ("UI/Home/UIPersonalInfo")) as UIPersonalInfo;
		}
		
		if (UIPersonalInfo.instance != null) {
			UIPersonalInfo.instance.transform.parent = gameObject.transform;
			UIPersonalInfo.instance.transform.localScale = Vector3.one;
			disableBtExcept (UIPersonalInfo.instance.transform);
			UIPersonalInfo.instance.Show ();
		}

		Resources.UnloadUnusedAssets ();
		GC.Collect ();

	}
	
	/// <summary>
	/// Shows the plane viewer: the top bar first, then UIPlaneShow, both parented here at unit
	/// scale. The left and right buttons later call Show on the same UIPlaneShow instance.
	/// </summary>
	public void PlaneShow ()
	{
		enableBt ();
		
		if (UIPlaneLevelUpPopWindow.instance != null) {
			UIPlaneLevelUpPopWindow.instance.hide ();
			UIPlaneLevelUpPopWindow.instance = null;
		}
		
		if (UIHomePage.instance != null) {
			UIHomePage.instance.Hide ();
			UIHomePage.instance = null;
		}
		
		if (UISetting.instance != null) {
			UISetting.instance.Hide ();
			UISetting.instance = null;
		}
		
		if (UIEnergy.instance != null) {
			UIEnergy.instance.Hide ();
			UIEnergy.instance = null;
		}
		
		if (UISettingPublic.instance != null) {
			UISettingPublic.instance.Hide ();
			UISettingPublic.instance = null;
		}
		
		if (UIMyPlane.instance != null) {
			UIMyPlane.instance.Hide ();
			UIMyPlane.instance = null;
		}
		
		if (UIShop.instance != null) {
			UIShop.instance.Hide ();
			UIShop.instance = null;
		}
		
		if (UIRate.instance != null) {
			UIRate.instance.Hide ();
			UIRate.instance = null;
		}
		
		if (UIPersonalInfo.instance != null) {
			UIPersonalInfo.instance.Hide ();
			UIPersonalInfo.instance = null;
		}
		if (UIDailyReward.instance != null) {
			UIDailyReward.instance.Hide ();
			UIDailyReward.instance = null;
		}
		
		
		if (UIPlanShowPublic.instance == null) {
			uipublic = Instantiate (Resources.Load ("UI/Home/UIPlanShowPublic")) as UIPlanShowPublic;
		}
		
		if (UIPlanShowPublic.instance != null) {
			UIPlanShowPublic.instance.transform.parent = gameObject.transform;
			UIPlanShowPublic.instance.transform.localScale = Vector3.one;
			UIPlanShowPublic.instance.Show ();
		}

		if (UIPlaneShow.instance == null) {
			uiplaneshow = Instantiate (Resources.Load ("UI/Home/UIPlaneShow")) as UIPlaneShow;
		}

		if (UIPlaneShow.instance != null) {
			UIPlaneShow.instance.transform.parent = gameObject.transform;
			UIPlaneShow.instance.transform.localScale = Vector3.one;
			UIPlaneShow.instance.Show ();
		}

		Resources.UnloadUnusedAssets ();
		GC.Collect ();

	}

	/// <summary>
	/// Closes the listed panels and frees memory. An open sale panel or level-up popup is left as
	/// it is.
	/// </summary>
	public void Sale ()
	{
		if (UIDailyReward.instance != null) {
			UIDailyReward.instance.Hide ();
			UIDailyReward.instance = null;
		}
		
		if (UIRate.instance != null) {
			UIRate.instance.Hide ();
			UIRate.instance = null;
		}
		
		if (UIEnergy.instance != null) {
			UIEnergy.instance.Hide ();
			UIEnergy.instance = null;
		}

		if (UISettingPublic.instance != null) {
			UISettingPublic.instance.Hide ();
			UISettingPublic.instance = null;
		}
		
		if (UIPlaneShow.instance != null) {
			UIPlaneShow.instance.Hide ();
			UIPlaneShow.instance = null;
		}
		
		if (UIPlanShowPublic.instance != null) {
			UIPlanShowPublic.instance.Hide ();
			UIPlanShowPublic.instance = null;
		}
		
		if (UIHomePage.instance != null) {
			UIHomePage.instance.Hide ();
			UIHomePage.instance = null;
		}
		
		if (UIShop.instance != null) {
			UIShop.instance.Hide ();
			UIShop.instance = null;
		}
		
		if (UIMyPlane.instance != null) {
			UIMyPlane.instance.Hide ();
			UIMyPlane.instance = null;
		}
		
		if (UISetting.instance != null) {
			UISetting.instance.Hide ();
			UISetting.instance = null;
		}
		
		if (UIPersonalInfo.instance != null) {
			UIPersonalInfo.instance.Hide ();
			UIPersonalInfo.instance = null;
		}

		Resources.UnloadUnusedAssets ();
		GC.Collect ();
	}

	/// <summary>
	/// Opens the settings panel together with the settings top bar, the same top bar BuyEnergy
	/// pairs with the energy panel. UIRate and UISale are not closed here. An existing settings top
	/// bar is reused rather than closed.
	/// </summary>
	public void Setting ()
	{
		if (UIPlaneLevelUpPopWindow.instance != null) {
			UIPlaneLevelUpPopWindow.instance.hide ();
			UIPlaneLevelUpPopWindow.instance = null;
		}
		
		if (UIPlaneShow.instance != null) {
			UIPlaneShow.instance.Hide ();
			UIPlaneShow.instance = null;
		}
		
		if (UIPlanShowPublic.instance != null) {
			UIPlanShowPublic.instance.Hide ();
			UIPlanShowPublic.instance = null;
		}
		
		if (UIEnergy.instance != null) {
			UIEnergy.instance.Hide ();
			UIEnergy.instance = null;
		}
		
		if (UIPersonalInfo.instance != null) {
			UIPersonalInfo.instance.Hide ();
			UIPersonalInfo.instance = null;
		}
		
		if (UIHomePage.instance != null) {
			UIHomePage.instance.Hide ();
			UIHomePage.instance = null;
		}
		
		if (UIShop.instance != null) {
			UIShop.instance.Hide ();
			UIShop.instance = null;
		}

		if (UIDailyReward.instance != null) {
			UIDailyReward.instance.Hide ();
			UIDailyReward.instance = null;
		}
		
		if (UIMyPlane.instance != null) {
			UIMyPlane.instance.Hide ();
			UIMyPlane.instance = null;
		}
		
		if (UISetting.instance == null) {
			uisetting = Instantiate (Resources.Load ("UI/Home/UISetting")) as UISetting;
		}
		
		if (UISetting.instance != null) {
			UISetting.instance.transform.parent = gameObject.transform;
			UISetting.instance.transform.localScale = Vector3.one;
			UISetting.instance.Show ();
		}
		
		if (UISettingPublic.instance == null) {
			uisettingpublic = Instantiate (Resources.Load ("UI/Home/UISettingpublic")) as UISettingPublic;
		}
		if (UISettingPublic.instance != null) {
			UISettingPublic.instance.transform.parent = gameObject.transform;
			UISettingPublic.instance.transform.localScale = Vector3.one;
			UISettingPublic.instance.Show ();
		}

		Resources.UnloadUnusedAssets ();
		GC.Collect ();
	}

	
	/// <summary>
	/// Turns gesture state into camera flags. Escape while the current plane is shown leaves that
	/// view and clears the drag delta. A tap closes the close-up view, or opens it when the touch
	/// began between 20% and 85% of the screen height. On a 1000-pixel-high screen, that means a
	/// beganPos.y from 200 to 850.
	/// </summary>
	private void SlideScreen ()
	{
		if (PlaneShowGameManager.instance.planeShowCamera.isShowCurrent && Input.GetKeyDown (KeyCode.Escape)) {
			PlaneShowGameManager.instance.planeShowCamera.isShowCurrent = false;
			PlaneShowGameManager.instance.planeShowCamera.showToFalse = true;
			PlaneShowGameManager.instance.planeShowCamera.deltaMove = Vector2.zero;
		}
		
		if (gesture.isHit) {
			if (!PlaneShowGameManager.instance.planeShowCamera.isChangePlane) {
				if (PlaneShowGameManager.instance.planeShowCamera.isShowCurrent) {
					PlaneShowGameManager.instance.planeShowCamera.isShowCurrent = false;
					PlaneShowGameManager.instance.planeShowCamera.showToFalse = true;
					
				} else {
					if ((gesture.beganPos.y / Screen.height >= 0.2f) && (gesture.beganPos.y / Screen.height <= 0.85f)) {
						PlaneShowGameManager.instance.planeShowCamera.isShowCurrent = true;
					}
				}
			}
		} else if (gesture.isMove) {
			if (PlaneShowGameManager.instance.planeShowCamera.isShowCurrent) {
				if (PlaneShowGameManager.instance.planeShowCamera.isAutoRotate) {
					
					PlaneShowGameManager.instance.planeShowCamera.isAutoRotate = false;
					PlaneShowGameManager.instance.planeShowCamera.isRotateByHand = true;
				}
				// During a drag in the close-up view, control passes from auto-rotation to manual
				// rotation, and the drag delta drives the camera.
				PlaneShowGameManager.instance.planeShowCamera.deltaMove = gesture.deltaMove;
			} else {
				// Outside the close-up view, a drag counts only inside the same height band. Both
				// rotation modes are then off while deltaMove is passed on.
				if ((gesture.beganPos.y / Screen.height >= 0.2f) && (gesture.beganPos.y / Screen.height <= 0.85f)) {
					PlaneShowGameManager.instance.planeShowCamera.isAutoRotate = false;
					PlaneShowGameManager.instance.planeShowCamera.isRotateByHand = false;
					PlaneShowGameManager.instance.planeShowCamera.deltaMove = gesture.deltaMove;
				}
			}
		} else {
			// With no tap and no drag, the close-up view falls back to auto-rotation.
			if (PlaneShowGameManager.instance.planeShowCamera.isShowCurrent) {
				if (PlaneShowGameManager.instance.planeShowCamera.isRotateByHand) {
					PlaneShowGameManager.instance.planeShowCamera.isRotateByHand = false;
				}
				PlaneShowGameManager.instance.planeShowCamera.isAutoRotate = true;
				
			}
		}
	}
	
	/// <summary>
	/// Runs once when the scene starts. A saved LastSelectStyle of 0, or none at all, selects
	/// passenger mode for both the hangar and the tasks. Any other value selects battle mode. The
	/// chosen plane is shown before any panel is touched.
	/// </summary>
	void Start ()
	{
		if (PlayerPrefs.GetInt ("LastSelectStyle", 0) == 0) {
			UIMyPlane.ispassenger = true;
			UITask.ispassengerTask = true;
		} else {
			UIMyPlane.ispassenger = false;
			UITask.ispassengerTask = false;
		}
		if (UIMyPlane.ispassenger) {
			planeManager.ShowPassengerPlane (GameData.readPassengerPlaneId ());
		} else {
			planeManager.ShowBattlePlane (GameData.readBattlePlaneId ());
		}
		
		// The state is set directly here and changes again through SetState at the end, so
		// GameState.state reads HomePage while leftover panels are being cleared.
		GameState.state = GameState.State.HomePage;
		
		// When Platform.hasWaitFakeLoadingOver is false, a home page left over from earlier is
		// closed. When it is true, the existing home page is kept.
		if (!Platform.hasWaitFakeLoadingOver) {//对应一开始showhome的addchild之后，然后下次进来判断
			if (UIHomePage.instance != null) {
				UIHomePage.instance.Hide ();
				UIHomePage.instance = null;
			}
		}
		
		if (UIPlaneShow.instance != null) {
			UIPlaneShow.instance.Hide ();
			UIPlaneShow.instance = null;
		}
		
		if (UISetting.instance != null) {
			UISetting.instance.Hide ();
			UISetting.instance = null;
		}
		
		if (UIPlanShowPublic.instance != null) {
			UIPlanShowPublic.instance.Hide ();
			UIPlanShowPublic.instance = null;
		}
		
		if (UIMyPlane.instance != null) {
			UIMyPlane.instance.Hide ();
			UIMyPlane.instance = null;
		}
		
		if (UISettingPublic.instance != null) {
			UISettingPublic.instance.Hide ();
			UISettingPublic.instance = null;
		}
		
		if (UIPersonalInfo.instance != null) {
			UIPersonalInfo.instance.Hide ();
			UIPersonalInfo.instance = null;
		}
		
		if (UIShop.instance != null) {
			UIShop.instance.Hide ();
			UIShop.instance = null;
		}
		
		if (UIRate.instance != null) {
			UIRate.instance.Hide ();
			UIRate.instance = null;
		}
		
		if (UIExit.instance != null) {
			UIExit.instance.Hide ();
			UIExit.instance = null;
		}
		
		if (UIDailyReward.instance != null) {
			UIDailyReward.instance.Hide ();
			UIDailyReward.instance = null;
		}
		// Runs once per saved game. The flag is saved as true right after the timer starts, so
		// later launches skip this block.
		if (!GameData.readIsStartSale ()) {
			SaleTiming.instance.StartCountTime ();
			GameData.setIsStartSale (true);
			GameData.saveData ();
			if (GameData.isNotification) {
				// The delay is 42 × 60 × 60 × 1000 = 151,200,000 milliseconds, which is 42 hours.
				// The L suffix makes the multiplication use long arithmetic.
				Platform.setNotification (4, false, (42L * 60 * 60 * 1000), "Plane Simulator", Platform.notification [4]);
			}
		}
		
		// The sale is on only while time is left and it has not been bought. A time left of 0 or
		// less, or a past purchase, both turn it off.
		if ((SaleTiming.instance.GetTimeLeft () <= 0f) || GameData.readHasBuySale()) {
			GameData.isOnSale = false;
		} else {
			GameData.isOnSale = true;
		}
		GameData.setIsOnSale (GameData.isOnSale);
		GameData.saveData ();
		
		PlaneShowGameManager.canShowDailyBonus = Platform.canShowDailyBonus ();
        // Coming back from play or from the hangar lands on the plane viewer. Any other previous
        // state lands on the home page.
        if (GameState.preState == GameState.State.Play||GameState.preState==GameState.State.MyPlane) {
			PlaneShowGameManager.instance.SetState (GameState.State.PlaneShow);
		} else {
			PlaneShowGameManager.instance.SetState (GameState.State.HomePage);
		}
	}
	
	/// <summary>
	/// Runs from Update on every frame while stateDetect is true. The order is energy first, then
	/// closing finished repairs, then durability. A level loads only when both energy and plane
	/// pass, and that load ends the detection.
	/// </summary>
	private void StateDetect ()
	{
		//energy or fuel
		if (GameData.readEnergy () <= 0) {
			energyOk = false;
			
			// stateDetect stays true after this. On every following frame where energy is still 0
			// or less, the manager's BuyEnergy is called again.
			PlaneShowGameManager.instance.BuyEnergy ();
			
		} else {
			energyOk = true;
		}
		
		if (energyOk) {
			//battle
			
			
			if (GameData.readIsBattlePlaneMaintaining (GameData.readBattlePlaneId ()) && PlaneMaintainTiming.instance.GetBattleTimeLeft (GameData.currentBattlePlane) <= 0) {
				GameData.isBattlePlaneMaintain [GameData.currentBattlePlane - 1] = false;
				GameData.setIsBattlePlaneMaintaining (GameData.currentBattlePlane, false);
				
				// A finished repair restores durability to the maximum for the plane's current
				// level. That value is written to the array, to storage and then saved.
				GameData.battlePlaneDurability [GameData.currentBattlePlane - 1] = PlaneData.GetBattleMaxDurability (GameData.currentBattlePlane, GameData.readBattlePlaneLevelId (GameData.currentBattlePlane));
				GameData.setBattlePlaneDurability (GameData.currentBattlePlane, GameData.battlePlaneDurability [GameData.currentBattlePlane - 1]);
				GameData.saveData ();
			}
			
			//passenger
			if (GameData.readIsPassengerPlaneMaintaining (GameData.readPassengerPlaneId ()) && PlaneMaintainTiming.instance.GetPassengerTimeLeft (GameData.currentPassengerPlane) <= 0) {
				GameData.isPassengerPlaneMaintain [GameData.currentPassengerPlane - 1] = false;
				GameData.setIsPassengerPlaneMaintaining (GameData.currentPassengerPlane, false);
				
				GameData.passengerPlaneDurability [GameData.currentPassengerPlane - 1] = PlaneData.GetPassengerMaxDurability (GameData.currentPassengerPlane, GameData.readPassengerPlaneLevelId (GameData.currentPassengerPlane));
				GameData.setPassengerPlaneDurability (GameData.currentPassengerPlane, GameData.passengerPlaneDurability [GameData.currentPassengerPlane - 1]);
				GameData.saveData ();
			}
			
			//durability
			if (UITask.ispassengerTask ? (GameData.readPassengerPlaneDurability (GameData.readPassengerPlaneId ()) <= 0 || GameData.readIsPassengerPlaneMaintaining (GameData.readPassengerPlaneId ())) : (GameData.readIsBattlePlaneMaintaining (GameData.readBattlePlaneId ()) || GameData.readBattlePlaneDurability (GameData.readBattlePlaneId ()) <= 0)) {
				// Only the plane of the selected mode is tested. It being broken or under repair
				// stops the mission and opens the hint.
				planeOK = false;
				// stateDetect is not cleared here, so this call repeats every frame while the
				// plane stays unfit.
				PlaneShowGameManager.instance.HintDurability ();
			} else {
				planeOK = true;
			}
		} 
		
		// If energy failed this frame, planeOK keeps its value from an earlier frame, but energyOk
		// alone still blocks the load.
		if (energyOk && planeOK) {
			stateDetect = false;
			GameState.state = GameState.State.SelectTask;
			// Setting preState to MyPlane means that when this scene starts again, Start sends it
			// to the plane viewer.
			GameState.preState = GameState.State.MyPlane;
			
			GameData.saveData ();
			
			Loading.LoadLevel ("2.TaskPreview");//在这里loading
		}
	}
	
	void Update ()
	{
		// Each frame goes through currentUIPlaneShow. This is the only path by which stateDetect
		// leads to StateDetect.
		currentUIPlaneShow ();
	}
}
