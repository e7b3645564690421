/*
 * Turns touch input on Android, and the left mouse button elsewhere, into public fields that other
 * scripts poll each frame. A tap sets isHit with hitPos, a drag sets isMove with deltaMove, and a
 * two-finger pinch sets isScale with deltaDistance. touch0Pos and touch1Pos keep the previous
 * frame's positions, so each delta is the change since the last frame. A press starts as a
 * possible tap and becomes a move once its per-frame movement passes a threshold.
 */
using UnityEngine;

public class GestureRecognition : MonoBehaviour 
{
    public Vector2 deltaMove; //移动的量
    public float deltaDistance; //两个指头的距离变化
    public bool isHit; //是否点击屏幕
    public bool isMove; //是否在移动
    public bool isScale; //是否缩放
    public bool isEnter;
    public bool isUp; //按钮是否抬起来
    public Vector2 beganPos; //开始滑动时的位置
    public Vector2 endPos; //滑动屏幕停止的位置
    public Vector2 hitPos; //点击的位置
	
	private Vector2 deltaMove1;
	private Vector2 deltaMove2;
	private float distance;
	private bool isPossibleHit;
	
	private Touch touch0;
	private Vector2 touch0Pos;
	
	private Touch touch1;
	private Vector2 touch1Pos;
	
	void Update () 
	{
		//手机
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount > 0)
			{
				touch0 = Input.GetTouch(0); //获取第一个手指状态
				if(Input.touchCount == 1)
				{
					if(touch0.phase == TouchPhase.Began)
					{
						touch0Pos = touch0.position;
						isPossibleHit = true;
						
						beganPos = touch0Pos;
						
						isMove = true;
						isEnter = true;
					}
					else if(touch0.phase == TouchPhase.Moved || touch0.phase == TouchPhase.Stationary)
					{
						deltaMove = touch0.position - touch0Pos; //两次触摸位置的改变值
						touch0Pos = touch0.position;
						
						// sqrMagnitude > 5 means moving more than about 2.24 pixels in one frame.
						if (isPossibleHit && deltaMove.sqrMagnitude > 5) //如果滑动值超过5个单位， 由点击变为移动
						{
							isPossibleHit = false; 
							isMove = true; 
						}						
					}
					else if(touch0.phase == TouchPhase.Ended)
					{						
						if (isPossibleHit)
		                {
		                    isPossibleHit = false; 
		                    
		                    endPos = touch0.position;
		                    // A tap also needs the start and end points within 5 pixels; a press
		                    // that has already become a move is never a tap.
		                    if (Vector2.Distance(beganPos, endPos) <= 5)
		                    {
		                        isHit = true;
		                        hitPos = beganPos;
		                       
		                        isEnter = false;
		                    }
		                }
						                		        		 
		        		isMove = false;
		        		deltaMove = Vector2.zero;  
					}
				}
				else if(Input.touchCount > 1)
				{
					// A second finger cancels any tap.
					isHit = false;
					
					touch1 = Input.GetTouch(1);
					
					if(touch0.phase == TouchPhase.Began)
					{
						touch0Pos = touch0.position;	
						beganPos = touch0Pos;
						
						isEnter = true;				
					}
					
					if(touch1.phase == TouchPhase.Began)
					{
						touch1Pos = touch1.position;
						 						 
						isEnter = true;
					}
					
					if(touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved)
					{
						// distance uses last frame's positions, so deltaDistance is this frame's
						// change. Example: fingers 100 apart moving to 110 give +10, and isScale
						// turns on once the change is at least 0.1.
						distance = Vector2.Distance(touch0Pos, touch1Pos);
						deltaDistance = Vector2.Distance(touch0.position, touch1.position) - distance;
						
						deltaMove1 = touch0.position - touch0Pos;
						deltaMove2 = touch1.position - touch1Pos;
						
						touch0Pos = touch0.position;
						touch1Pos = touch1.position;
						
						if(deltaMove1.sqrMagnitude >= 0.01 || deltaMove2.sqrMagnitude >= 0.01)
						{
							// deltaMove follows the first finger only.
							deltaMove = deltaMove1;
						}
						
						if(Mathf.Abs(deltaDistance) >= 0.1)
						{
							isScale = true;
						}						
					}
					else
					{
						// When neither finger moves, the move, scale and enter flags are cleared.
						if(isMove == true || isScale == true || isEnter == true)
						{
							isMove = false;
			        		isScale = false;
			        		isEnter = false;
			        		deltaMove = Vector2.zero;
						}			
					}
				}	
			}
			else
			{
				// A frame with no touches clears every flag, so a tap stays visible until the next
				// frame without fingers.
				if(isHit || isPossibleHit || isMove || isScale || isEnter)
				{
				 	isHit = false;
				    isPossibleHit = false;				    				    				     
				    isMove = false;
				    isScale = false;
			  	    isEnter = false;
				 	deltaMove = Vector2.zero;					  
				}	
			}
			
		}
		//PC端
		else
		{
			// On PC isHit lasts one frame, because it is cleared at the start of the next Update.
			if(isHit == true)
			{
				isHit = false;
			}
			
			if(Input.GetMouseButtonDown(0))
			{
				touch0Pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				isPossibleHit = true;
			
				beganPos = touch0Pos;
			
				isMove = true;
				isEnter = true;
			}
			else if(Input.GetMouseButton(0))
			{
				deltaMove = new Vector2(Input.mousePosition.x - touch0Pos.x, Input.mousePosition.y - touch0Pos.y);	
				touch0Pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				
				if (isPossibleHit && deltaMove.sqrMagnitude >= 0.01f) 
				{
					isPossibleHit = false; 
					isMove = true; 
				}
			}
			else if(Input.GetMouseButtonUp(0))
			{
				if (isPossibleHit)
                {
                    isPossibleHit = false; 
                    // A mouse tap needs the release within 0.1 pixels of the press; beganPos is
                    // compared as a Vector3 with z 0.
                    if (Vector3.Distance(Input.mousePosition, beganPos) <= 0.1f )
                    {	
                       isHit = true;
                       hitPos = beganPos;                                                                
                    }
                }
				
				isEnter = false;
				isMove = false;
				isScale = false;
				deltaMove = Vector2.zero; 	
			}
		}		
	}
}
