/*
 * Scrolls this object's texture vertically in step with the battle plane's speed, making a moving
 * speed-line effect that Show and Hide switch on and off.
 */
using UnityEngine;

public class SpeedLine : MonoBehaviour
{
	private float height;

	public bool isShow = true;

	public static SpeedLine instance;

	public float multiple = 5f;

	private float offsetx;

	private float offsety;

	private float originanglex;

	private float originanglez;

	private Vector2 ratio;

	private void Awake()
	{
		SpeedLine.instance = this;
	}

	public void Hide()
	{
		this.gameObject.SetActiveRecursively(false);
		this.isShow = false;
	}

	private void LateUpdate()
	{
		if (BattlePlane.instance != null)
		{
			// Per-frame step is speed × deltaTime × texture tiling y × 0.0031 × multiple; for
			// example speed 100, deltaTime 0.02, tiling 1 and multiple 5 give 0.031.
			this.offsety += BattlePlane.instance.fly_speed * GameManager.deltaTime * this.ratio.y * 0.0031f * this.multiple;
		}
		base.renderer.sharedMaterial.mainTextureOffset = new Vector2(this.offsetx, this.offsety);
	}

	private void OnDestroy()
	{
		SpeedLine.instance = null;
	}

	public void Show()
	{
		this.gameObject.SetActiveRecursively(true);
		this.isShow = true;
	}

	private void Start()
	{
		this.offsetx = 0f;
		this.offsety = 0f;
		this.height = base.renderer.bounds.size.y;
		this.ratio = base.renderer.sharedMaterial.mainTextureScale;
		this.originanglex = base.transform.eulerAngles.x;
		this.originanglez = base.transform.eulerAngles.z;
	}
}
