using UnityEngine;

/// <summary>
/// Shrinks a GUITexture mask over the shoot button from full height to zero across activeTime
/// seconds while activeRocket is called each frame.
/// </summary>
public class ShootBtMask : MonoBehaviour 
{
	public float standardHeight ;
	private float height;	//calculated height in different screen sizes
	private float activeTime;
	
	public void activeRocket()
	{
		float heightPerSecond = 0;	//Height spent on any time
		float currentHeight = guiTexture.pixelInset.height;
		
		// An activeTime under 0.01 s skips the countdown and shows the full mask, so there is no
		// division by a near-zero time.
		if(activeTime >= 0.01f)
		{
			// Example: height 100 and activeTime 10 s remove 10 px per second.
			heightPerSecond = height / activeTime;
			currentHeight -= heightPerSecond * Time.deltaTime;
			if( currentHeight < 0)
			{
				currentHeight = 0;
			}
			guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x,
										     guiTexture.pixelInset.y,
										     guiTexture.pixelInset.width,
										     currentHeight);
		}else{
			showMask();
		}
		
		
	}
	
	//Hide the mask when launch rockets is disabled
	public void hideMask()
	{
		guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x,
										     guiTexture.pixelInset.y,
										     guiTexture.pixelInset.width,
										     0);
	}
	
	//10s will spare after launch a rocket
	public void showMask()
	{
		guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x,
										     guiTexture.pixelInset.y,
										     guiTexture.pixelInset.width,
										     height);
	}
	
	void Start () 
	{
		// height and activeTime are set here, so before Start runs activeRocket only shows a
		// zero-height mask.
		height = standardHeight * UIadjustScreen.screenScale.y;
		activeTime = GameManager.instance.uiCtrl.uiplayBattle.rocketActiveTime;
	}
}
