/*
 * Keeps a shared throttle value, speedRatio, in step with a UI slider, and positions the control
 * for one of two layouts. Update copies the slider value into the static field every third frame,
 * so readers elsewhere may see a value up to two frames old. setVision chooses the layout's
 * origin, travel height and hit rectangle, then places the control at the height that matches the
 * current speedRatio. isTexturePos tests a screen point against that rectangle. The touch and
 * mouse handlers use it to track whether a press started on the control.
 */
using UnityEngine;

public class SpeedPushBt : MonoBehaviour
{
	private UnityEngine.Color32 activedColor = new UnityEngine.Color32(64, 64, 64, 128);

	public float bottomScale = 1f;

	private float currentPos;

	public UnityEngine.Rect firstVisionPixel;

	public float firstVisionMaxHeight;

	public UnityEngine.Vector3 firstVisionOriginPos;

	public UnityEngine.Rect forthVisionPixle;

	public float forthVisionMaxHeight;

	public UnityEngine.Vector3 forthVisionOriginPos;

	private bool hasSetActive;

	private bool hasSetNormal;

	private bool isEnter;

	private bool isGetTouch0;

	private bool isGetTouch1;

	public float leftScale = 1f;

	private float maxHeight;

	private float maxLength;

	private UnityEngine.Color32 normalColor = new UnityEngine.Color32(128, 128, 128, 128);

	private UnityEngine.Rect normalPixelInset;

	public UnityEngine.Vector3 originPos;

	private float pushRodLength;

	public float push_speed;

	public float rightScale = 1f;

	public static float speedRatio;

	public UISlider Slider;

	public float topScale = 1f;

	private Vector2 touchPos;

	public UISlider UISliderFirst;

	public UISlider UIsliderFour;

	private void Awake()
	{
		// Reset and Update use whichever slider this field points to.
		this.Slider = this.UISliderFirst;
	}

	private void HitEvent()
	{
		this.touchPos = Input.mousePosition;
		if (this.isTexturePos(this.touchPos) && Input.GetMouseButtonDown(0))
		{
			this.isEnter = true;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			this.isEnter = false;
		}
	}

	private bool isTexturePos(Vector2 pos)
	{
		// The transform position is treated as viewport coordinates; outside 0..1 on either axis
		// the control never reports a hit.
		if (base.transform.position.x < 0f || base.transform.position.x > 1f || base.transform.position.y < 0f || base.transform.position.y > 1f)
		{
			return false;
		}
		Vector3 position = base.transform.position;
		Vector2 bottomLeft = new Vector2(position.x * Screen.width, position.y * Screen.height);
		Vector2 topRight = new Vector2(position.x * Screen.width + this.normalPixelInset.width, position.y * Screen.height + this.normalPixelInset.height);
		// Each edge is scaled by its own factor and then shifted by the inset's x or y. For
		// example, position (0.1, 0.2) on 800×480 with inset (10, 5, 100, 50) and all scales 1
		// gives x 90..190 and y 101..151.
		return pos.x >= bottomLeft.x * this.leftScale + this.normalPixelInset.x && pos.x <= topRight.x * this.rightScale + this.normalPixelInset.x && pos.y >= bottomLeft.y * this.bottomScale + this.normalPixelInset.y && pos.y <= topRight.y * this.topScale + this.normalPixelInset.y;
	}

	private bool isTexturePos(Vector3 pos)
	{
		return this.isTexturePos(new Vector2(pos.x, pos.y));
	}

	public void Reset()
	{
		this.Slider.value = 0f;
		SpeedPushBt.speedRatio = 0f;
	}

	private void SetActived()
	{
		base.transform.GetComponent<UISprite>().color = this.activedColor;
	}

	private void SetNormal()
	{
		base.transform.GetComponent<UISprite>().color = this.normalColor;
	}

	public void setVision(int vision)
	{
		// Every vision other than 4 uses the first layout.
		if (vision != 4)
		{
			this.originPos = this.firstVisionOriginPos;
			this.maxHeight = this.firstVisionMaxHeight;
			// For example, max height 0.6 minus origin y 0.2 gives a travel of 0.4; with
			// speedRatio 0.5 the control then sits at y 0.4.
			this.maxLength = this.maxHeight - this.originPos.y;
			// Only the inset size is scaled to the screen; its x and y offsets stay in raw pixels.
			this.normalPixelInset = new Rect(this.firstVisionPixel.x, this.firstVisionPixel.y, this.firstVisionPixel.width * UIadjustScreen.screenScale.x, this.firstVisionPixel.height * UIadjustScreen.screenScale.y);
			base.transform.position = new Vector3(this.firstVisionOriginPos.x, SpeedPushBt.speedRatio * this.maxLength + this.originPos.y, this.firstVisionOriginPos.z);
			return;
		}
		this.maxHeight = this.forthVisionMaxHeight;
		this.originPos = this.forthVisionOriginPos;
		this.maxLength = this.maxHeight - this.originPos.y;
		this.normalPixelInset = new Rect(this.forthVisionPixle.x, this.forthVisionPixle.y, this.forthVisionPixle.width * UIadjustScreen.screenScale.x, this.forthVisionPixle.height * UIadjustScreen.screenScale.y);
		base.transform.position = new Vector3(this.forthVisionOriginPos.x, SpeedPushBt.speedRatio * this.maxLength + this.originPos.y, this.forthVisionOriginPos.z);
	}

	private void Start()
	{
	}

	private void TouchEvent(Touch touch)
	{
		this.touchPos = touch.position;
		if (touch.phase == TouchPhase.Began)
		{
			if (this.isTexturePos(this.touchPos))
			{
				this.isEnter = true;
			}
			else
			{
				this.isEnter = false;
			}
		}
		// Release or cancel clears the press and both touch flags.
		if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			this.isEnter = false;
			this.isGetTouch0 = false;
			this.isGetTouch1 = false;
		}
	}

	private void Update()
	{
		if (Time.frameCount % 3 == 0)
		{
			SpeedPushBt.speedRatio = this.Slider.value;
		}
	}
}
