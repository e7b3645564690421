/*
 * Keeps a sea plane under the active plane, the passenger plane in passenger tasks and the battle
 * plane otherwise, at a fixed height. It scrolls the sea texture against the plane's movement so
 * the water seems to pass by. Init runs on Start and again through Loader or Reset, which sets the
 * offsets back to zero.
 */
using UnityEngine;

public class Sea : MonoBehaviour {	
	
	private float width;
	private float length;
	private float offsetx;
	private float offsety;
	public Vector2 ratio;
	
	private float leftBound;
	private float rightBound;
	private float upBound;
	private float downBound;
	
	
	private float seaHeight;
	
	
	//Initialize parameters
	private void Init()
	{
		offsetx = 0;
		offsety = 0;
		
		width = renderer.bounds.size.x;
		length = renderer.bounds.size.z;
		ratio = Vector2.one;
		
		if(GameData.readIsGoodDevice() == true)
		{
			seaHeight = 0.0f;
		}
		else
		{
			seaHeight = -403.5f;
		}
	}
	
	//Move the sea
	void LateUpdate () 
	{
		if(TaskData.isPassengerTask == true)
		{
			if(PassengerPlane.instance != null)
			{
				// Example: with width 10000 and deltaMove.x of 20, the offset drops by 20 × 500 /
				// 10000 = 1, one full texture repeat.
				offsetx -= PassengerPlane.instance.deltaMove.x * ratio.x* 500 / width;
				offsety -= PassengerPlane.instance.deltaMove.z * ratio.y * 500 / length;
				transform.position = new Vector3(PassengerPlane.instance.transform.position.x, seaHeight, PassengerPlane.instance.transform.position.z);
			}
		}
		else
		{
			if(BattlePlane.instance != null)
			{
				offsetx -= BattlePlane.instance.deltaMove.x * ratio.x * 500 / width;
				offsety -= BattlePlane.instance.deltaMove.z * ratio.y * 500 / length;
				transform.position = new Vector3(BattlePlane.instance.transform.position.x, seaHeight, BattlePlane.instance.transform.position.z);
			}
		}
		
		// sharedMaterial changes the material asset, so every renderer using it scrolls too.
		renderer.sharedMaterial.mainTextureOffset = new Vector2(offsetx, offsety);
	}
	
	public void Loader()
	{
		Init();
	}
	
	public void Reset()
	{
		Loader();
	}
	// Use this for initialization
	void Start () {
		Init();
	}

}
