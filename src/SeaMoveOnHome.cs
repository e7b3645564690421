/*
 * Scrolls the home sea texture vertically by seaMoveSpeed per PlaneShowGameManager.deltaTime.
 * Because sharedMaterial is changed, every renderer using that material moves too.
 */
using UnityEngine;

public class SeaMoveOnHome : MonoBehaviour 
{
	
	private float offsetx;
	private float offsety;
	private Color baseColor = new Color(0.0625f, 0.382f, 0.585f, 0.886f);
	private Color reflectColor = new Color(0.71f, 0.941f, 0.953f, 0.82f);
	
	public float seaMoveSpeed;
	
	// Use this for initialization
	void Start () 
	{
		offsetx = 0;
		offsety = 0;
		
		if(GameData.readIsGoodDevice() == true)
		{
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		offsety -= seaMoveSpeed * PlaneShowGameManager.deltaTime;
		renderer.sharedMaterial.mainTextureOffset = new Vector2(offsetx, offsety);
	}
}
