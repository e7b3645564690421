/*
 * Tilts the object it is on to mirror the on-screen joystick. guiJoy's direction flags set a
 * target roll and, in three battle modes, a target pitch around the angle cached in Start. Each
 * frame the rotation moves toward that target at rotated_speed degrees per second.
 */
using UnityEngine;

public class BattleJoyStick : MonoBehaviour {
	public JoyStickCtrlBt guiJoy; 
	public float rotated_speed;
	public Transform myTransform;

	private Vector3 originAngle;
	private float currentAnglex;
	private float currentAnglez;
	private float wantedAnglex;
	private float wantedAnglez;
	private float maxDeltaAnglex;
	private float maxDeltaAnglez;
	private float tiltAnglex;
	private float tiltAnglez;


	public static BattleJoyStick instance;

	
	void Awake(){
		// Only the latest instance is reachable through the static field, and OnDestroy clears it.
		instance = this;
	}
	
	void OnDestroy(){
		instance = null;
	}

	/// <summary>
	/// Snaps back to the start angle and clears the targets, so no easing follows. It relies on
	/// Start having stored originAngle.
	/// </summary>
	public void Reset(){
		transform.eulerAngles = originAngle;
		wantedAnglez = originAngle.z;
		wantedAnglex = originAngle.x;
	}
	// Use this for initialization
	void Start () {
		maxDeltaAnglex = 45;
		maxDeltaAnglez = 30;
		myTransform = transform;
		originAngle = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		


		if(guiJoy.isLeft){
			// Roll swings up to 30 degrees. For example, a ratio of 0.5 while pushing left targets
			// the start roll plus 15.
			wantedAnglez =  originAngle.z + JoyStickCtrlBt.ratiox * maxDeltaAnglez;
		}else if(guiJoy.isRight){
			wantedAnglez =  originAngle.z - JoyStickCtrlBt.ratiox * maxDeltaAnglez;
		}else if(guiJoy.isMiddleOfLeftRight){
			wantedAnglez =  originAngle.z ;
		}

		// In other modes the pitch target stays at its previous value.
		if (PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal || PlayingMethod.method == PlayingMethod.Method.BattleFighting
		    || PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand) {
			if(guiJoy.isUp){
				wantedAnglex =  originAngle.x - JoyStickCtrlBt.ratioy * maxDeltaAnglex;
			}else if(guiJoy.isDown){
				wantedAnglex =  originAngle.x + JoyStickCtrlBt.ratioy * maxDeltaAnglex;
			}else if(guiJoy.isMiddleOfUpDown){
				wantedAnglex =  originAngle.x;
			}
		}
		
		currentAnglex = myTransform.eulerAngles.x;
		currentAnglez = myTransform.eulerAngles.z;

		// MoveTowardsAngle moves at a fixed rate and takes the short way across 0/360.
		currentAnglex = Mathf.MoveTowardsAngle(currentAnglex, wantedAnglex, rotated_speed * GameManager.deltaTime);
		currentAnglez = Mathf.MoveTowardsAngle(currentAnglez, wantedAnglez, rotated_speed * GameManager.deltaTime);


		myTransform.eulerAngles = new Vector3(currentAnglex, transform.eulerAngles.y,currentAnglez);
		tiltAnglex = myTransform.eulerAngles.x;
		tiltAnglez = myTransform.eulerAngles.z;

		// Readings above 300 fold to their distance from 360, so 330 becomes 30.
		if (tiltAnglex > 300) {
			tiltAnglex = 360 - tiltAnglex;
		}
		if (tiltAnglez > 300) {
			tiltAnglez = 360 - tiltAnglez;
		}

	}


}
