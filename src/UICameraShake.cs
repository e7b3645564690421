/*
 * Shakes the camera viewport by sliding its rect offset back and forth, driven each frame from
 * Update by the battle plane's speed-boost state. StartShake and WillEndShake only set flags.
 * Shake moves the offset within leftRightRange and bottomTopRange, and ramps the speed up toward
 * maxShakeSpeed or down toward zero at changeSpeed per second. When the speed reaches zero while
 * ending, it recenters and sets isEndShake, which stops further Shake calls until StartShake
 * clears it.
 */
using UnityEngine;

public class UICameraShake : MonoBehaviour {
	
	public Vector2 leftRightRange;
	public Vector2 bottomTopRange;
	public float maxShakeSpeed;
	public float changeSpeed;
	
	private float currentShakeSpeed;
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null while no instance exists.
	/// </summary>
	public static UICameraShake instance;
	
	private bool     isEndShake;
	private bool     isShake;
	private bool     toRight;
	private bool     toTop;
	private bool     willEndShake;
	private float    x;
	private float    y;
	
	void Awake()
	{
		instance = this;
	}
	void OnDestroy()
	{
		instance = null;
	}
	
	public void reset()
	{
        // Restores the full-screen viewport and stops motion, but leaves x, y and the flags as
        // they are.
        camera.rect = new Rect(0,0,1,1);
		currentShakeSpeed = 0;
	}
	
	public void Shake()
	{
		// Each axis bounces on its own: when it passes a bound, the offset is clamped to that
		// bound and the direction flips.
		if(toRight)
		{
			x += currentShakeSpeed*GameManager.deltaTime;
			if(x>=leftRightRange.y)
			{
				toRight = false;
				x = leftRightRange.y;
			}
		}
		else
		{
			x -= currentShakeSpeed*GameManager.deltaTime;
			if(x<=leftRightRange.x)
			{
				toRight = true;;
				x = leftRightRange.x;
			}
		}
		
		if(toTop)
		{
			y += currentShakeSpeed*GameManager.deltaTime;
			if(y>=bottomTopRange.y)
			{
				toTop = false;;
				y = bottomTopRange.y;
			}
		}
		else
		{
			y -= currentShakeSpeed*GameManager.deltaTime;
			if(y<=bottomTopRange.x)
			{
				toTop = true;
				y = bottomTopRange.x;
			}
		}
		if(isShake)
		{
			// With changeSpeed 2 and maxShakeSpeed 1, the speed reaches its cap after about half a
			// second and then holds there.
			if(currentShakeSpeed<maxShakeSpeed)
			{
				currentShakeSpeed += GameManager.deltaTime*changeSpeed;
			}
			if(currentShakeSpeed>maxShakeSpeed)
			{
				currentShakeSpeed = maxShakeSpeed;
			}
		}
		else if(willEndShake)
		{
			if(currentShakeSpeed>0)
			{
				currentShakeSpeed -= GameManager.deltaTime*changeSpeed;
			}
			if(currentShakeSpeed<=0)
			{
				currentShakeSpeed = 0;
				x = 0;
				y = 0;
				isEndShake = true;
			}
		}
		// The rect keeps a size of 1 by 1, so x and y are viewport fractions that shift the whole
		// view.
		camera.rect = new Rect(x,y,1,1);
	}
	public void StartShake()
	{
		isShake = true;
		isEndShake = false;
		willEndShake = false;
	}
	
	void Update ()
	{		
		if(BattlePlane.instance!=null)
		{
			// When the battle ends, both flags are cleared and Shake is not called, so the camera
			// keeps its last rect.
			if(BattlePlane.instance.hasEnd)
			{
				willEndShake = false;
				isShake = false;
			}
			else
			{
				// On the first frame without boost, willEndShake is false, so WillEndShake runs;
				// with the speed already 0, the next Shake sets isEndShake at once and no visible
				// shake happens.
				if(BattlePlane.instance.isAdd_speed&&!isShake)
				{
					if(BattlePlane.instance.isAutoMove==false)
					{
						StartShake();
					}
				}
				else if(!BattlePlane.instance.isAdd_speed&&!willEndShake)
				{
					WillEndShake();
				}
				if(!isEndShake)
					Shake();
			}
		}
	}
	
	public void WillEndShake()
	{
		isEndShake = false;
		isShake = false;
		willEndShake = true;
	}
}
