/*
 * Runs the battle rocket pool and the target lock. loader creates the rockets parked out of sight,
 * launchRocket activates the current slot at the plane and aims it, and rocketDestroy or a
 * rocket's own timeout retires the slot and moves on. Update polls isLockGoal each frame to
 * recolour the reticle, and flyToGoal, read by every moving rocket, picks homing or falling
 * flight. State is shared through the static instance and GoalController's static goal list.
 */
using UnityEngine;

/// <summary>
/// Pools rocketNum rockets and keeps one current slot, currentRocket, which wraps to 0 after the
/// last. A goal is locked once it stays inside the reticle for maxAimTime seconds and within
/// shootDistance.
/// </summary>
public class RocketManager : MonoBehaviour {

	public static RocketManager instance;
	
	public int rocketNum = 10;
	public int currentRocket;
	/// <summary>
	/// loader fills only rocketNum slots, so rocketNum must stay at or below this length of 10.
	/// </summary>
	public GameObject[] rockets = new GameObject[10];


	public Color normalColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	public Color lockColor = new Color(1.0f, 0.0f, 0.0f, 1.0f);
	public bool isNormalColor = true;
	
	
	public float aimTime;
	public float maxAimTime = 1.0f;
	public int currentGoal;
	public float shootDistance = 2500.0f;
	public UISprite reticle;	//The lock-on sight of the game
	public bool hasLockGoal;
	public bool flyToGoal;
	public float baziHeight = 50.0f;
	
	private void Awake()
	{
		instance = this;
	}
	
	//Test whether the item on UI
	public bool isInUIVisible(Transform item, UISprite ui)
	{
		// The sprite's position is scaled by screen size to give the box's lower-left pixel, and
		// its width and height extend the box: at x 0.4 on a 1000-pixel-wide screen with width
		// 200, a hit needs screen x between 400 and 600. Inactive items never count.
		Vector3 objectRelativeToGameWindow = Camera.main.WorldToScreenPoint(item.transform.position);
		
		if(objectRelativeToGameWindow.x >= ui.transform.position.x * Screen.width &&
		   objectRelativeToGameWindow.x <= ui.transform.position.x * Screen.width + ui.width &&
		   objectRelativeToGameWindow.y >= ui.transform.position.y * Screen.height &&
		   objectRelativeToGameWindow.y <= ui.transform.position.y * Screen.height + ui.height &&
		   item.gameObject.active == true
		   )
		{
			return true;
		}else{
			return false;
		}
	}
	
	//Test whether locked on any goal(except the recovered goal)
	public bool isLockGoal()
	{
		// cantLockNum goes back to 0 whenever a goal is inside the reticle, so it reaches goalNum
		// only when no goal is inside.
		int cantLockNum = 0;
		if(GoalController.goals == null)
		{
			return false;
		}
		for(int i = 0; i < GoalController.goalNum; i++)
		{
			if(isInUIVisible(GoalController.goals[i].transform, reticle))
			{
				cantLockNum = 0;
				// Every call adds deltaTime; Update calls this once a frame.
				aimTime += Time.deltaTime;
				if(Vector3.Distance(GoalController.goals[i].transform.position, BattlePlane.instance.transform.position) <= shootDistance)
				{
					// A goal that is in the reticle and in range but has not been aimed at long
					// enough clears any earlier lock.
					hasLockGoal = false;
					if(aimTime >= maxAimTime)
					{
						currentGoal = i;
						hasLockGoal = true;
						return true;
					}
				}
			}else{
				cantLockNum ++;
			}
		}
		if(cantLockNum >= GoalController.goalNum)
		{
			// With nothing in the reticle the aim timer restarts, but a lock on currentGoal lasts
			// as long as that goal's renderer is still seen by a camera.
			aimTime = 0;
			if(GoalController.goals[currentGoal].renderer.isVisible == false)
			{
				hasLockGoal = false;
				return false;
			}
		}
		if(hasLockGoal == true && GoalController.goals[currentGoal].renderer.isVisible == false)
		{
			return false;
		}
		return hasLockGoal;
	}
	
	//Launch rocket
	public void launchRocket()
	{
		if(MonoInstance<AudioController>.instance != null)
			MonoInstance<AudioController>.instance.play(AudioType.Shoot);
		rocketSpawn();
		// This call also adds deltaTime to aimTime, on top of the call Update makes.
		if(isLockGoal())
		{
			flyToGoal = true;
			// Aims baziHeight units above the goal's pivot. flyToGoal is one shared flag, so it
			// switches the flight mode of every active rocket, not only this one.
			rockets[currentRocket].transform.LookAt(GoalController.goals[currentGoal].transform.position + Vector3.up * baziHeight);
		}else{
			flyToGoal = false;
			// Without a lock the rocket takes the plane's heading, and RocketMove lets it sink
			// toward the sea.
			rockets[currentRocket].transform.eulerAngles = BattlePlane.instance.transform.eulerAngles;
		}
	}
	
	//Load rockets
	public void loader()
	{
		if(PlayingMethod.method == PlayingMethod.Method.BattleFighting)
		{
			for(int i = 0; i < rocketNum;i++)
			{
				rockets[i] = Instantiate(Resources.Load("Model/Weapon/Rocket")) as GameObject;
				// Each rocket waits 100 units below the origin, inactive, until rocketSpawn uses
				// it.
				rockets[i].transform.position = new Vector3(0, -100, 0);
				rockets[i].gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	//Reset rocket
	public void reset()
	{
		if(PlayingMethod.method == PlayingMethod.Method.BattleFighting)
		{
			currentRocket = 0;
			for(int i = 0; i < rocketNum;i++)
			{
				rockets[i].transform.position = new Vector3(0, -100, 0);
				rockets[i].gameObject.SetActiveRecursively(false);
			}
			if(FXManager.instance != null)
			{
				FXManager.instance.stop(FXManager.ParticleType.ExplodeOnRocket);
				FXManager.instance.stop(FXManager.ParticleType.BattleSmokeWhenFighting);
			}
		}
	}
	
	//Destroy rocket
	public void rocketDestroy()
	{
		if(MonoInstance<AudioController>.instance != null)
			MonoInstance<AudioController>.instance.play(AudioType.PlaneDestroy);
		if(FXManager.instance != null)
			FXManager.instance.play(FXManager.ParticleType.ExplodeOnRocket, rockets[currentRocket].transform.position);
		rockets[currentRocket].gameObject.SetActiveRecursively(false);
		// The slot wraps: with rocketNum 10, slot 9 goes back to 0.
		currentRocket++;
		if(currentRocket >= rocketNum)
		{
			currentRocket = 0;
		}
	}
	
	//Launch a rocket
	public void rocketSpawn()
	{
		rockets[currentRocket].gameObject.SetActiveRecursively(true);
		
		// The rocket is moved to the plane here, and launchRocket sets its rotation afterwards.
		rockets[currentRocket].transform.position = BattlePlane.instance.transform.position;
	
		if(FXManager.instance != null)
			FXManager.instance.play(FXManager.ParticleType.BattleSmokeWhenFighting, BattlePlane.instance.transform.position);
	
	}
	
	//Change color of the sight to indicate whether can shoot the target
	void Update () 
	{
		bool isLock = isLockGoal();
		// isNormalColor records the colour in use, so the reticle colour is written only when the
		// lock state changes.
		if(isLock == true && isNormalColor == true)
		{
			isNormalColor = false;
			reticle.color = lockColor;
		}
		else if(isLock == false && isNormalColor == false)
		{
			isNormalColor = true;
			reticle.color = normalColor;
		}
	}
}
