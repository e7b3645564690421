/*
 * Turns device tilt on Android, or W/A/S/D keys elsewhere, into steering state: left/right and
 * up/down flags, each with a centred "middle" flag, plus the magnitudes ratiox and ratioy. Each
 * Android frame sorts accelerometer x against ±minDeviceAngle and y against middleX ± xSensity. It
 * then clamps the tilt, zeroes it inside the dead zone and divides it by the clamp range. Reset
 * clears the four direction flags but leaves the middle flags as they were.
 */
using UnityEngine;

public class GravityCtrlButton : MonoBehaviour {
	
	public float minDeviceAngle;
	public float maxDeviceAngle;
	public float middleX;
	public float xSensity;
	public float xMaxChange;

	public bool isLeft = false;
	public bool isRight = false;
	public bool isUp = false;
	public bool isDown = false;
	public bool isMiddleOfLeftRight = false;
	public bool isMiddleOfUpDown = false;

	private float deltaRatiox = 0, deltaRatioy = 0;
	/// <summary>
	/// Static, so steering code can read the latest magnitudes without a reference to this
	/// component; both stay in 0..1.
	/// </summary>
	public static float ratiox , ratioy;

	public void Reset(){
		isLeft = false;
		isRight = false;
		isUp = false;
		isDown = false;
	}

	void Start () {
		isLeft = false;
		isRight = false;
		isUp = false;
		isDown = false;
		isMiddleOfUpDown = false;
		isMiddleOfLeftRight = false;
	}

	Vector2 lastRatio = Vector2.zero;

	void Update () {

		if(Application.platform == RuntimePlatform.Android){
			if(Input.acceleration.x < -minDeviceAngle){ //向左倾斜
				if(!isLeft){
					isLeft = true;
				}
				if(isRight || isMiddleOfLeftRight){
					isRight = false;
					isMiddleOfLeftRight = false;
				}
			}else if(Input.acceleration.x > minDeviceAngle){ //向右倾斜
				if(!isRight){
					isRight = true;
				}
				if(isLeft||isMiddleOfLeftRight){
					isLeft = false;
					isMiddleOfLeftRight = false;
				}
			}else if((Input.acceleration.x >= -minDeviceAngle)&&(Input.acceleration.x <= minDeviceAngle)){
				
				if(isLeft || isRight){
					isLeft = false;
					isRight = false;
				}

				if(!isMiddleOfLeftRight){
					isMiddleOfLeftRight = true;
				}
			}

			// Accelerometer y above the neutral middleX counts as "down" and below it as "up", so
			// the y axis is measured around a resting angle rather than around zero.
			if(Input.acceleration.y > middleX + xSensity){
				if(!isDown){
					isDown = true;

				}
				if(isUp || isMiddleOfUpDown){
					isUp = false;
					isMiddleOfUpDown = false;
				}
			}else if(Input.acceleration.y < middleX - xSensity){
				if(!isUp){
					isUp = true;
					
				}
				if(isDown||isMiddleOfUpDown){
					isDown = false;
					isMiddleOfUpDown = false;
				}
			}else if(Input.acceleration.y >= middleX - xSensity && Input.acceleration.y <= middleX + xSensity){
				if(isUp || isDown){
					isUp = false;
					isDown = false;
				}
				
				if(!isMiddleOfUpDown){
					isMiddleOfUpDown = true;
				}
			}

			float tiltY = Input.acceleration.y;
			float tiltX = Input.acceleration.x;
			// Clamping keeps ratioy at most 1. For example, middleX -0.5, xSensity 0.1, xMaxChange
			// 0.4 and y -0.8 gives |(-0.8) - (-0.5)| / 0.4 = 0.75.
			if(tiltY > middleX + xMaxChange){
				tiltY = middleX + xMaxChange;
			}
			if(tiltY < middleX - xMaxChange){
				tiltY = middleX - xMaxChange;
			}
			
			// Only the magnitude matters here, because ratiox below takes Abs, so a clamped tilt
			// on either side gives ratiox 1.
			if(Mathf.Abs(tiltX) > maxDeviceAngle){
				tiltX = maxDeviceAngle;
			}

			//判断是否在死区
			if(tiltY > (middleX + xSensity) || tiltY < (middleX-xSensity)){
				ratioy = Mathf.Abs(tiltY - middleX) / xMaxChange;
			}else{
				ratioy = 0;
			}

			//判断是否在死区
			if(Mathf.Abs(tiltX) > minDeviceAngle )
				ratiox = Mathf.Abs(tiltX)/maxDeviceAngle;
			else ratiox = 0;

			// Changes smaller than 0.05 keep the previous frame's value, so sensor jitter doesn't
			// make the ratios flicker. The stored ratios only move in steps of at least 0.05.
			deltaRatiox = Mathf.Abs(ratiox - lastRatio.x);
			deltaRatioy = Mathf.Abs(ratioy - lastRatio.y);
			//消除噪声
			if(deltaRatiox < 0.05){
				ratiox = lastRatio.x;
			}
			if(deltaRatioy < 0.05){
				ratioy = lastRatio.y;
			}

			lastRatio = new Vector2(ratiox, ratioy);
		}else{
			// Keys only change flags on press or release edges; a held key is a full tilt.
			if(Input.GetKeyDown(KeyCode.A)){
				isLeft = true;
				isRight = false;
				isMiddleOfLeftRight = false;
				ratiox = 1;
			}else if(Input.GetKeyDown(KeyCode.D)){
				isRight = true;
				isLeft = false;
				isMiddleOfLeftRight = false;
				ratiox = 1;
			}else if(Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D)){
				isLeft = false;
				isRight = false;
				isMiddleOfLeftRight = true;
				ratiox = 0;
			}

			// W maps to isDown and S to isUp, matching the tilt mapping where positive y means
			// down.
			if(Input.GetKeyDown(KeyCode.W)){
				isDown = true;
				isUp = false;
				isMiddleOfUpDown = false;
				ratioy = 1;
			}else if(Input.GetKeyDown(KeyCode.S)){
				isUp = true;
				isDown = false;
				isMiddleOfUpDown = false;
				ratioy = 1;
			}else if(Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.S)){
				isUp = false;
				isDown = false;
				isMiddleOfUpDown = true;
				ratioy = 0;
			}
		}
	}
}
