/*
 * Positions the globe, the passenger and battle plane models, and a forced-landing icon for the
 * selected task on the task screen. changeCurrentTask picks one of three layouts: fly-and-land,
 * forced landing, or a random spiral pose. Each layout only sets wantedEulerAngle. Update then
 * turns the globe toward that angle at earthRotateSpeed degrees per second while
 * earthGetWantedRotation is false. The six-entry pose arrays share one index, so a single random
 * draw picks a matching globe pose, holder pose and plane pose.
 */
using UnityEngine;

/// <summary>
/// 地球和飞机 在 UITask 界面显示和 飞机飞行任务界面 的切换控制脚本
/// </summary>
public class EarthAndPlaneControl:MonoBehaviour {

    public static EarthAndPlaneControl instance;
    
    /// <summary>
    /// 地球在 UITask 界面显示的角度
    /// </summary>
    public Vector3[] earthRandomRotation = new Vector3[randomPosNum];
	
    /// <summary>
    /// 地球上的平面变换
    /// </summary>
    public Vector3[] planeHolderPos = new Vector3[randomPosNum];
    public Vector3[] planeHolderRotation = new Vector3[randomPosNum];
    public Transform planeHolderWhenSpiral;
    public Transform planeHolderWhenFlyLand;
    
    /// <summary>
    /// 两个飞机引用
    /// </summary>
    public Transform passengerPlane;
    public Transform battlePlane;
    
    /// <summary>
    /// 地球/迫降icon
    /// </summary>
    public Transform earth;
    public Transform forceLandingIcon;
    
    /// <summary>
    /// 上述两个飞机的位置和角度 均只进行UITask界面的变换
    /// </summary>
    public Vector3[] planePos = new Vector3[randomPosNum];
	/// <summary>
	/// Holds the local angles of the visible plane, indexed together with earthRandomRotation and
	/// the holder arrays.
	/// </summary>
	public Vector3[] planeRotation = new Vector3[randomPosNum];
    
    /// <summary>
    /// 迫降icon的 parent localPosition localRotation localScale
    /// </summary>
    public Vector3[] forceLandingIconTranform = new Vector3[3];
	
    /// <summary>
    /// 地球变换控制
    /// </summary>
    public Vector3[] earthRotationWhenFlyLand = new Vector3[14];

    /// <summary>
    /// 随机数
    /// </summary>
    public const int randomPosNum = 6;

	public float earthRotateSpeed;
	Vector3 wantedEulerAngle = Vector3.zero;
	/// <summary>
	/// Acts as a public stop switch for the globe rotation. changeCurrentTask resets it to false,
	/// and this class never sets it to true.
	/// </summary>
	public bool earthGetWantedRotation;
	Quaternion currentRotation;
	Quaternion wantedRotation;


    void Awake() {
        instance = this;
    }

    /// <summary>
    /// 点击对应任务编号的按钮后 地球和飞机响应
    /// </summary>
    /// <param name="taskID"></param>
    public void changeCurrentTask(int taskID) {
        RouteController.instance.hideAll();
		earthGetWantedRotation = false;
    	//因为是第一个任务 或者 后续任务收集勋章界面
        if(UITask.ispassengerTask) {
            // Branches on the task's own taskID field, not on the array index passed in. Passenger
            // task 1 shows fly-and-land, task 6 shows the forced landing, and other passenger
            // tasks show the random spiral; battle task 7 shows fly-and-land.
            if(TaskData.passengerTask[taskID].taskID == 1) {
                showOnPlaneFlyLand();
            }else if(TaskData.passengerTask[taskID].taskID == 6) {
            	showForceLanding();
            }else{
    		    setEarthAndPlaneTranform(true);
            }
        } else {
            if(TaskData.battleTask[taskID].taskID == 7) {
                showOnPlaneFlyLand();
            } else {
                setEarthAndPlaneTranform(false);
            }
        }
    }

    void OnDestroy() {
        instance = null;
    }

    /// <summary>
    /// 设置地球和飞机1随机角度
    /// </summary>
    /// <param name="isPassengerTask"></param>
    public void setEarthAndPlaneTranform(bool isPassengerTask) {
        showOnPlaneSpiral(isPassengerTask);
        // Integer Range excludes the upper bound, giving 0 to 5. showOnPlaneSpiral runs first
        // because it zeroes the plane transforms that are overwritten here.
        int i = UnityEngine.Random.Range(0, randomPosNum);
		wantedEulerAngle = earthRandomRotation[i];
        planeHolderWhenSpiral.transform.localPosition = planeHolderPos[i];
        planeHolderWhenSpiral.transform.localEulerAngles = planeHolderRotation[i];
		if(isPassengerTask) {
            passengerPlane.transform.localPosition = planePos[i];
            passengerPlane.transform.localEulerAngles = planeRotation[i];
   
        } else {
            battlePlane.transform.localPosition = planePos[i];
            battlePlane.transform.localEulerAngles = planeRotation[i];
        }
        
    }

    public void showForceLanding() {
        forceLandingIcon.gameObject.SetActiveRecursively(true);
        // Reads TaskData.currentPassengerTask rather than the argument given to changeCurrentTask.
        // The task's first airport id is 1-based, so id 4 uses airportIcon[3] and
        // earthRotationWhenFlyLand[3].
        forceLandingIcon.transform.parent = TaskPreview.instance.airportIcon[TaskData.passengerTask[TaskData.currentPassengerTask].airports[0]-1];
        forceLandingIcon.transform.localPosition = forceLandingIconTranform[0];
        forceLandingIcon.transform.localEulerAngles = forceLandingIconTranform[1];
        forceLandingIcon.transform.localScale = forceLandingIconTranform[2];
        planeHolderWhenFlyLand.gameObject.SetActiveRecursively(false);
        planeHolderWhenSpiral.gameObject.SetActiveRecursively(false);
        wantedEulerAngle = earthRotationWhenFlyLand[(TaskData.passengerTask[TaskData.currentPassengerTask].airports[0]-1)];
    }
    


    /// <summary>
    /// UITask界面 飞机飞行任务展示
    /// </summary>
    public void showOnPlaneFlyLand() {
        forceLandingIcon.gameObject.SetActiveRecursively(false);
        planeHolderWhenSpiral.gameObject.SetActiveRecursively(false);
        battlePlane.transform.parent = planeHolderWhenFlyLand;
        passengerPlane.transform.parent = planeHolderWhenFlyLand;
        battlePlane.transform.localPosition = Vector3.zero;
        battlePlane.transform.localEulerAngles = Vector3.zero;
        passengerPlane.transform.localPosition = Vector3.zero;
        passengerPlane.transform.localEulerAngles = Vector3.zero;
        // Activating the holder recursively also activates both planes, so the unused plane is
        // switched off only afterward.
        planeHolderWhenFlyLand.gameObject.SetActiveRecursively(true);
        TaskPreview.instance.initCurrentTask(TaskData.isPassengerTask);
        if(TaskData.isPassengerTask) {
            battlePlane.gameObject.SetActiveRecursively(false);
            wantedEulerAngle = earthRotationWhenFlyLand[(TaskData.passengerTask[TaskData.currentPassengerTask].airports[0]-1)];
        } else {
            passengerPlane.gameObject.SetActiveRecursively(false);
            // Index 13 is the battle slot; indices 0 to 12 follow passenger airport ids 1 to 13.
            wantedEulerAngle = earthRotationWhenFlyLand[13];
        }
    }

    /// <summary>
    /// UITask界面 飞机螺旋上升展示
    /// </summary>
    /// <param name="isPassenger"></param>
    public void showOnPlaneSpiral(bool isPassenger) {
        planeHolderWhenFlyLand.gameObject.SetActiveRecursively(false);
        forceLandingIcon.gameObject.SetActiveRecursively(false);
        battlePlane.transform.parent = planeHolderWhenSpiral;
        passengerPlane.transform.parent = planeHolderWhenSpiral;
        battlePlane.transform.localPosition = Vector3.zero;
        battlePlane.transform.localEulerAngles = Vector3.zero;
        passengerPlane.transform.localPosition = Vector3.zero;
        passengerPlane.transform.localEulerAngles = Vector3.zero;
        // Uses the same order as the fly-and-land layout: activate the holder first, then hide the
        // plane of the other task type.
        planeHolderWhenSpiral.gameObject.SetActiveRecursively(true);
        if(isPassenger) {
            battlePlane.gameObject.SetActiveRecursively(false);
        } else {
            passengerPlane.gameObject.SetActiveRecursively(false);
        }
    }

	void Update(){
		if(!earthGetWantedRotation){
			currentRotation = Quaternion.Euler(earth.transform.localEulerAngles);
			wantedRotation = Quaternion.Euler(wantedEulerAngle);
			// RotateTowards caps each step at deltaTime*earthRotateSpeed degrees and never
			// overshoots the target. For example, a speed of 30 at 60 fps moves 0.5° per frame.
			earth.transform.localRotation = Quaternion.RotateTowards
							(currentRotation, wantedRotation,Time.deltaTime * earthRotateSpeed);
		} 
	}
}
