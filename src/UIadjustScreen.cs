using UnityEngine;

public class UIadjustScreen : MonoBehaviour {
	
	/// <summary>
	/// Static, so every Awake overwrites it with the same screen-derived value.
	/// </summary>
	public static Vector2 screenScale;
	
	public static float standard_height = 480;
	public static float standard_width = 800;
	
	private float newPosx;
	private float newPosy;
	private float newWidth;
	private float newHeight;
	
	
	void Awake(){
		//calculate the screen scale, the current width and height divides 800*480 respectively
		screenScale = new Vector2(Screen.width/standard_width, Screen.height/standard_height);
		
		//use the screen scale multiply the guitexture's position , weidth and height, the GUI will fit the screen
		if(guiTexture != null){
			newPosx = guiTexture.pixelInset.x*screenScale.x;
			newPosy = guiTexture.pixelInset.y*screenScale.y;
			newWidth = guiTexture.pixelInset.width*screenScale.x;
			newHeight = guiTexture.pixelInset.height*screenScale.y;
			
			guiTexture.pixelInset = new Rect(newPosx, newPosy, newWidth, newHeight);
		}
		
		
	}
}
