/*
 * Shows occasional lightning flashes in cloudy weather. Update starts a flash with a 15% chance
 * per frame once more than 10 real seconds have passed since the last flash, or if none has
 * happened yet, and the level has run over 5 seconds. Show places a textured quad ahead of the
 * camera at height zero with a random sideways offset, sets full alpha, darkens the cloudy mask
 * and plays thunder. While isHide is set, Hide fades the lightning and raises the mask alpha in
 * step; isShow keeps the quad tracking the camera until the fade ends.
 */
using UnityEngine;

public class LightningControl : MonoBehaviour {

	public float hideSpeed;
	public float distanceToCamera;

	public Transform planeCamera;
	public Texture[] lightningTexture = new Texture[3];

	public bool isShow;
	public Vector3 dir;
	public float lightTime;
	public float cloudyMaskMinAlpha,cloudyMaskMaxAlpha;
	public float lightningMinAlpha , lightningMaxAlpha;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it points to the live instance of the current
	/// scene.
	/// </summary>
	public static LightningControl instance = null;

	private bool isHide = false;
	private Quaternion wantedRotation;

	void Awake(){
		instance = this;
	}

	public void Hide(){
		float alpha = gameObject.renderer.sharedMaterial.color.a;
		float alphaMask = 0;
		if(SkySeaWeather.instance.cloudyEffect != null)
			alphaMask = SkySeaWeather.instance.cloudyEffect.guiTexture.color.a;

		if(alpha <= lightningMinAlpha){
			isHide = false;
		}else{
			alpha -= GameManager.deltaTime*hideSpeed;
			// The mask rises at hideSpeed divided by the ratio of the two alpha ranges, so it
			// spans its whole range while the lightning fades across its own. For example, a
			// lightning range of 0.8 and a mask range of 0.4 make the mask move at half the speed.
			alphaMask += GameManager.deltaTime*hideSpeed/((lightningMaxAlpha - lightningMinAlpha)/(cloudyMaskMaxAlpha-cloudyMaskMinAlpha));
			if(alpha <= lightningMinAlpha){
				alpha = lightningMinAlpha;
				isHide = false; isShow = false;
			}
		}
		
		gameObject.renderer.sharedMaterial.color = new Color(1.0f,1.0f,1.0f,alpha);

		if(SkySeaWeather.instance.cloudyEffect != null)
			SkySeaWeather.instance.cloudyEffect.guiTexture.color = new Color(0,0,0,alphaMask);
	}

	void OnDestroy(){
		instance = null;
	}

	public void Show(){
		// 选定是否为左右，左右区间在-0.5,0.5
		dir =new Vector3(Random.Range(- 0.5f,0.5f),0,1);
		gameObject.renderer.sharedMaterial.color = new Color(1.0f, 1.0f, 1.0f, lightningMaxAlpha);
		
		// The integer Random.Range excludes 4, so textureNumber is 1 to 3 and lightningTexture needs
		// three entries.
		int textureNumber = Random.Range(1,4);
		gameObject.renderer.sharedMaterial.mainTexture = lightningTexture[textureNumber-1];
		
		// 计算相对位置
		wantedRotation = Quaternion.Euler(0,planeCamera.eulerAngles.y,0);
		transform.position = planeCamera.position;
		transform.position += wantedRotation * dir*distanceToCamera;
		
		transform.position = new Vector3(transform.position.x,0,transform.position.z);
		
		transform.eulerAngles = new Vector3(0,planeCamera.transform.eulerAngles.y,0);
		
		isHide = true;
		if(SkySeaWeather.instance.cloudyEffect != null)
			SkySeaWeather.instance.cloudyEffect.guiTexture.color = new Color(0,0,0,cloudyMaskMinAlpha);
		if(AudioController.instance != null)
			AudioController.instance.play(AudioType.Thunder);
	}

	void Start () {
		gameObject.renderer.sharedMaterial.color = new Color(1.0f,1.0f,1.0f,lightningMinAlpha);
		planeCamera = GameManager.instance.cameraMain.transform;
	}
	
	void Update () {

		// 阴雨模式下有概率出现闪电,闪电间隔时间大于10秒才会出现闪电
		if(isShow == false && SkySeaWeather.instance.isCloudy){
			// Uses realtimeSinceStartup so the 10-second gap counts real time; a lightTime of 0
			// lets the first flash through.
			if(Time.realtimeSinceStartup - lightTime > 10 || lightTime == 0){// Time.timeSinceLevelLoad运用了时间比例，在游戏暂停下时为0
				if(Time.timeSinceLevelLoad > 5 && Random.Range(0,100) < 15){
					Show();
					isShow = true;
					
					lightTime = Time.realtimeSinceStartup;
				}
			}
		}

		if(isHide){
			Hide();
		}

		if(isShow){	
			
			// Keeps the same yaw-relative offset chosen in Show, so the flash follows the camera's
			// movement but not its later turns.
			transform.position = planeCamera.position;
			transform.position += wantedRotation * dir*distanceToCamera;
			
			transform.position = new Vector3(transform.position.x,0,transform.position.z);

		}
	}
}
