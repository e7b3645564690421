/*
 * Tracks one pointer inside a screen region given as fractions of screen size. It sets isEnter on
 * a press inside the region, isMove once the pointer travels, isHit for a release with no travel
 * and isUp on release. deltaMove holds the per-frame displacement. Android reads touch 0 only
 * while exactly one finger is down, and other platforms use the left mouse button.
 */
using UnityEngine;

public class ScreenSlide : MonoBehaviour 
{
	public Vector2 leftBottomPos;
	public Vector2 rightTopPos;
	
	public Vector2 deltaMove;
	public bool isHit;
	public bool isMove;
	public bool isEnter;
	public bool isUp;
	
	public Vector2 beganPos;
	public Vector2 endPos;
	
	private bool isPossibleHit;

	private Touch touch0;
	private Vector2 touch0Pos;

	
	private bool IsPosIn(Vector2 pos)
	{
		// Example: leftBottomPos (0,0) and rightTopPos (0.5,1) on a 1000-pixel-wide screen accept
		// x up to 500.
		if(pos.x / Screen.width >= leftBottomPos.x && pos.x / Screen.width <= rightTopPos.x &&
		   pos.y / Screen.height >= leftBottomPos.y && pos.y / Screen.height <= rightTopPos.y)
		{
			return true;
		}
		return false;
	}
	
	private bool IsPosIn(Vector3 pos)
	{
		return IsPosIn(new Vector2(pos.x, pos.y));
	}

	void Update () 
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount > 0)
			{
				touch0 = Input.GetTouch(0);
				
				if(Input.touchCount == 1)
				{
					if(touch0.phase == TouchPhase.Began && IsPosIn(touch0.position))
					{
						touch0Pos = touch0.position;
						isPossibleHit = true;
						beganPos = touch0Pos;
						isEnter = true;
						isUp = false;
					}
					else if(touch0.phase == TouchPhase.Moved)
					{
						deltaMove = touch0.position - touch0Pos;
						touch0Pos = touch0.position;
						
						// A squared step of 0.1 means about 0.32 pixels; the mouse path uses 0.01,
						// about 0.1 pixels.
						if(isPossibleHit == true && deltaMove.sqrMagnitude >= 0.1f)
						{
							isPossibleHit = false;
							isMove = true;
							isEnter = false;
						}
					}
					else if(touch0.phase == TouchPhase.Ended)
					{
						if(isPossibleHit == true)
						{
							isPossibleHit = false;
							endPos = touch0.position;
							if(Vector2.Distance(beganPos, endPos) <= 0.1f)
							{
								isHit = true;
							}
						}
						
						isUp = true;
						isMove = false;
						isEnter = false;
						deltaMove = Vector2.zero;
					}
				}
			}else{
				
				// On Android every flag, including isUp and isHit, stays set until the first frame
				// with no touches.
				if(isEnter == true || isHit == true || isPossibleHit == true || isMove == true || isUp == true)
				{
					isEnter = false;
					isHit = false;
					isPossibleHit = false;
					isMove = false;
					isUp = false;
					deltaMove = Vector2.zero;
				}
			}
		}
		else
		{
			// With the mouse, isHit is cleared at the start of the next Update, so it is true for
			// exactly one frame.
			if(isHit == true)
			{
				isHit = false;
			}
			
			if(Input.GetMouseButtonDown(0) && IsPosIn(Input.mousePosition))
			{
				touch0Pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				isPossibleHit = true;
				beganPos = touch0Pos;
				isEnter = true;
				isUp = false;
			}
			else if(Input.GetMouseButton(0))
			{
				deltaMove = new Vector2( Input.mousePosition.x - touch0Pos.x , Input.mousePosition.y - touch0Pos.y);
				touch0Pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				
				if(isPossibleHit == true && (deltaMove.sqrMagnitude >= 0.01f) )
				{
					isPossibleHit = false;
					isMove = true;
					isEnter = false;
				}
			}
			else if(Input.GetMouseButtonUp(0))
			{
				if(isPossibleHit == true)
				{
					isPossibleHit = false;
					
					if(Vector3.Distance(Input.mousePosition, beganPos) <= 0.1f)
					{
						isHit = true;
					}
				}
				
				isUp = true;
				isEnter = false;
				isMove = false;
				deltaMove = Vector2.zero;
			}
		}
	}
}
