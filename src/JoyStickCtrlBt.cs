/*
 * Runs an on-screen GUITexture joystick. Touches on Android, or the mouse elsewhere, set isEnter
 * when they land on the button. While isEnter is set, Update moves the knob by the drag delta or
 * to the touch point, clamped to bounds around originPos. On release it restores the original look
 * and position once. DirectControl then turns the knob's offset from originPos into direction
 * flags and the 0..1 magnitudes ratiox and ratioy. Start must capture originPos before Init,
 * because Init derives the bounds from it.
 */
using UnityEngine;

public class JoyStickCtrlBt : MonoBehaviour {
	public bool isLeft = false;
	public bool isRight = false;
	public bool isUp = false;
	public bool isDown = false;
	public bool isMiddleOfLeftRight = false;
	public bool isMiddleOfUpDown = false;

	public Color32 normalColor , activedColor;
	public Vector3 nomalScale, activeScale;
	public float leftBound, rightBound, upBound, downBound;
	public float leftScale = 1 , rightScale = 1 , topScale = 1 , bottomScale = 1;

	public bool y_axis_switch;
	public float x_axis_sensitivity;
	public float y_axis_sensitivity;
	public bool isFollow, isForceFollow;

	public float playerHandShakeDistance;
	public float leftRightDistance;

	public Vector3 passengerPlaneJoyPos;
	public Vector3 battlePlaneJoyPos;

	private bool isGetTouch0 = false;
	private bool isGetTouch1 = false;

	private float updownDistance;
	private bool hasSetActive ;
	private bool hasSetNormal ;

	private float posx , posy , posz;
	private Vector3 originPos;
	private Rect normalPixelInset;
	private Vector2 touchPos , deltaMove;
	private bool isEnter;

	private float previousRatiox = 0, previousRatioy = 0;
	/// <summary>
	/// Static so other controllers can read the stick's magnitudes directly; they are reset to 0 in
	/// Init.
	/// </summary>
	public static float ratiox , ratioy;
	float lastRatiox = 0, lastRatioy = 0;

	/// <summary>
	/// Positions are viewport fractions. An offset at or beyond the axis sensitivity sets that
	/// axis's side flag; a smaller offset sets the middle flag and a ratio of 0.
	/// </summary>
	void DirectControl(){
		if(Mathf.Abs((transform.position.x - originPos.x)) >= x_axis_sensitivity){
			if(transform.position.x > originPos.x){ 

				if(!isRight){
					isRight = true;
				}
				if(isLeft || isMiddleOfLeftRight){
					isLeft = false;
					isMiddleOfLeftRight = false;
				}
			}else if(transform.position.x < originPos.x){ 

				if(!isLeft){
					isLeft = true;
				}
				if(isRight || isMiddleOfLeftRight){
					isRight = false;
					isMiddleOfLeftRight = false;
				}
			}
			// For example, with leftRightDistance 0.1 and the knob 0.05 right of origin, ratiox is
			// 0.5. Changes under 0.05 keep lastRatiox to suppress jitter.
			ratiox = Mathf.Abs((transform.position.x - originPos.x))/leftRightDistance;		
			// 去除噪声
			if(Mathf.Abs(ratiox - lastRatiox) < 0.05){
				ratiox = lastRatiox;
			}
			lastRatiox = ratiox;


		}else{
			if(isLeft || isRight){
				isLeft = false;
				isRight = false;
			}

			if(!isMiddleOfLeftRight){
				isMiddleOfLeftRight = true;
			}

			ratiox = 0;
		}

		if(Mathf.Abs((transform.position.y - originPos.y)) >= y_axis_sensitivity){
			if(transform.position.y > originPos.y){ 

				if(!isDown){
					isDown = true;
				}
				if(isUp || isMiddleOfUpDown){
					isUp = false;
					isMiddleOfUpDown = false;
				}
			}else if(transform.position.y < originPos.y){ 

				if(!isUp){
					isUp = true;
				}
				if(isDown || isMiddleOfUpDown){
					isDown = false;
					isMiddleOfUpDown = false;
				}
			}
			// updownDistance is the vertical range set in Init, so ratioy reaches 1 at upBound or
			// downBound.
			ratioy = Mathf.Abs((transform.position.y - originPos.y))/updownDistance;
			
			// 去除噪声
			if(Mathf.Abs(ratioy - lastRatioy) < 0.05){
				ratioy = lastRatioy;
			}
			lastRatioy = ratioy;
		}else{
			if(isUp || isDown){
				isUp = false;
				isDown = false;
			}
			
			if(!isMiddleOfUpDown){
				isMiddleOfUpDown = true;
			}
			ratioy = 0;
		}
	}

	/// <summary>
	/// Mouse path: deltaMove is the pointer movement since the previous frame. isEnter turns on
	/// only while the left button is held over the button, and turns off on release.
	/// </summary>
	void HitEvent(){

		deltaMove = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - touchPos;
		
		if(!y_axis_switch){ // 约束在横向的触点滑动
			deltaMove = new Vector2(deltaMove.x, 0f);
		}
		touchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		
		if(isTexturePos(touchPos) && Input.GetMouseButton(0)){ // touch场景焦点是否与按钮重合 
			isEnter = true;
		}else if(Input.GetMouseButtonUp(0)){
			isEnter = false;
		}
	}

	void Init(){
		posx = transform.position.x;
		posy = transform.position.y;
		posz = transform.position.z;
		isEnter = false;
		isLeft = false;
		isRight = false;
		isUp = false;
		isDown = false;
		isMiddleOfLeftRight = false;
		isMiddleOfUpDown = false;
		
		isGetTouch0 = false;
		isGetTouch1 = false;
		
		leftBound = originPos.x - leftRightDistance;
		rightBound = originPos.x + leftRightDistance;
		
		// Scales the vertical range by the aspect ratio so that equal fractions cover the same
		// pixel distance. For example, at 1920x1080 with leftRightDistance 0.1, updownDistance is
		// about 0.178.
		updownDistance = ((float)Screen.width/Screen.height)*leftRightDistance;
		upBound = originPos.y+updownDistance;
		downBound = originPos.y - updownDistance;
		
		ratiox = 0;
		ratioy = 0;




		// DirectControl runs here so the flags and ratios match the reset position at once.
		SetNormal();
		DirectControl();
	}

	/// <summary>
	/// Hit test in pixels. The button's lower-left corner is its viewport position times the screen
	/// size plus the pixelInset offset, and each edge is scaled by its own scale factor. A position
	/// outside 0..1 never hits.
	/// </summary>
	bool isTexturePos(Vector2 pos){
		if(transform.position.x < 0 || transform.position.x > 1 || transform.position.y < 0 || transform.position.y > 1)
			return false;
		Vector3 p = transform.position;
		Vector2 textureLD = new Vector2(p.x*Screen.width , p.y*Screen.height);
		Vector2 textureRU = new Vector2(p.x*Screen.width + normalPixelInset.width , p.y*Screen.height + normalPixelInset.height);
		
		return pos.x >= ( textureLD.x * leftScale + normalPixelInset.x ) && pos.x <= (textureRU.x * rightScale + normalPixelInset.x) && pos.y >= (textureLD.y * bottomScale + normalPixelInset.y) && pos.y <= (textureRU.y * topScale + normalPixelInset.y);
	}
	bool isTexturePos(Vector3 pos){
		return isTexturePos(new Vector2(pos.x , pos.y));
	}



	public void Reset(){
		transform.position = originPos;
		Init();
	}

	void SetActived(){
		guiTexture.color = activedColor;
		transform.localScale = activeScale;
	}
	void SetNormal(){
		guiTexture.color = normalColor;
		transform.localScale = nomalScale;
	}

	/// <summary>
	/// The start position depends on the task type and becomes originPos, the centre that all
	/// bounds and ratios are measured from.
	/// </summary>
	void Start () {
		if(TaskData.isPassengerTask){
			transform.position = passengerPlaneJoyPos;
		}else{
			transform.position = battlePlaneJoyPos;
		}
		originPos = transform.position;
		normalPixelInset = guiTexture.pixelInset;
		Init();
	}

	/// <summary>
	/// Began decides whether the touch grabbed the button. Moved and Stationary measure the delta
	/// from the last touch point; Ended and Canceled release everything.
	/// </summary>
	void TouchEvent(Touch touch){
		if(touch.phase == TouchPhase.Began){
			if(isTexturePos(touch.position)){
				isEnter = true;
				touchPos = touch.position;
			}else{
				isEnter = false;
			}
		}else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary){
			deltaMove = touch.position - touchPos;
		}else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
			isEnter = false;
			isGetTouch0 = false;
			isGetTouch1 = false;
			
			deltaMove = Vector2.zero;
		}
		
		
		if(!y_axis_switch){ // 约束在横向的触点滑动
			deltaMove = new Vector2(deltaMove.x, 0f);
		}
		touchPos = touch.position;
	}

	void Update () {

		if(Application.platform == RuntimePlatform.Android){
			
			// With two touches, whichever touch first lands on the button is latched through
			// isGetTouch0 or isGetTouch1, and only that touch drives the stick until the touches
			// end.
			if(Input.touchCount > 0){
				if(Input.touchCount == 1){
					if(isTexturePos(Input.GetTouch(0).position)){
						TouchEvent(Input.GetTouch(0));
					}
				}else if(Input.touchCount == 2){
					if(isTexturePos(Input.GetTouch(0).position)){
						isGetTouch0 = true;
					}else if(isTexturePos(Input.GetTouch(1).position)){
						isGetTouch1 = true;
					}
					
					if(isGetTouch0){
						TouchEvent(Input.GetTouch(0));
					}else if(isGetTouch1){
						TouchEvent(Input.GetTouch(1));
					}
				}
			}else if(isEnter || isGetTouch0 || isGetTouch1){
				isEnter = false;
				isGetTouch0 = false;
				isGetTouch1 = false;
			}
		}else{
			HitEvent();
		}
		
		if(isEnter){
			if(!hasSetActive){
				SetActived();
				hasSetActive = true;
				hasSetNormal = false;
			}
			
			float newPosx = transform.position.x;
			float newPosy = transform.position.y;
			// In force-follow mode the knob moves by the pixel delta converted to a viewport
			// fraction, but only when the delta is larger than the sensitivity in pixels. Follow
			// mode instead puts the knob under the touch.
			if(isForceFollow){
				if(Mathf.Abs(deltaMove.x) > x_axis_sensitivity*Screen.width){
					newPosx = transform.position.x + deltaMove.x/Screen.width;
				}
				if(Mathf.Abs(deltaMove.y) > y_axis_sensitivity*Screen.height){
					newPosy = transform.position.y + deltaMove.y/Screen.height;
				}
			}else if(isFollow){
				newPosx = touchPos.x/Screen.width;
				newPosy = touchPos.y/Screen.height;
			}
			
			if(newPosx > rightBound){
				newPosx = rightBound;
			}else if(newPosx < leftBound){
				newPosx = leftBound;
			}
			
			if(newPosy > upBound){
				newPosy = upBound;
			}else if(newPosy < downBound){
				newPosy = downBound;
			}
			
			posx = newPosx; posy = newPosy; posz = 0;
			// With the y axis switched off, the knob keeps its current height.
			if(!y_axis_switch){
				posy = transform.position.y;
			}
			transform.position = new Vector3(posx,posy,posz);
		}else{
			// hasSetNormal makes the restore happen once per release instead of every idle frame.
			if(!hasSetNormal){
				hasSetNormal = true;
				hasSetActive = false;
				
				SetNormal();	
				transform.position = originPos; 
				
			}
		}
		
		// Runs every frame, including while idle, so the ratios fall back to 0 as soon as the knob
		// returns to origin.
		DirectControl();
		
	
	}
	
}
