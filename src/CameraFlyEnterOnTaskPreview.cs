/*
 * After StartFlyEnter, moves the camera along z with growing speed, then leaves the preview by
 * unloading its assets and loading the next level.
 */
using UnityEngine;
/// <summary>
/// 摄像机飞入
/// 在任务预览界面 摄像机会明显的飞入任务详细界面 本脚本挂在摄像机上
/// </summary>
public class CameraFlyEnterOnTaskPreview:MonoBehaviour {

	//摄像机飞入内部速度
	public float startSpeed;
	//加速度
	public float acceleration;
	
	float currentSpeed;
	
	public float maxPosz;

    public static CameraFlyEnterOnTaskPreview instance;
	
	float posz;
	
	bool runnning;

    void Awake() {
        instance = this;
    }

    void OnDestroy() {
        instance = null;
    }

	void Start () {
		currentSpeed = startSpeed;
	}

	
	public void StartFlyEnter(){
		runnning = true;	
	}
	
	void  Update () {
		if(runnning){
			posz = transform.position.z;
			// Speed is raised before the step, so after t seconds the speed is about
			// startSpeed+acceleration*t. The x and y positions are forced to 0.
			currentSpeed += acceleration * Time.deltaTime;
			posz += currentSpeed * Time.deltaTime;
			transform.position = new Vector3(0,0,posz);
			if(posz>=maxPosz){	
				runnning = false;
                UnLoadSceneOnPreview.unloadAssets();
                // Passenger tasks go to "4.level" and all others to "3.level".
                if(TaskData.isPassengerTask) {
                    Loading.LoadLevel("4.level");
                } else {
                    Loading.LoadLevel("3.level");
                }
			}
		}
		
	}
}
