/*
 * Switches the main camera between the home view and the plane showcase by toggling the HomeCamera
 * and PlaneShowCamera components and reparenting the camera.
 */
using UnityEngine;

public class CameraManager:MonoBehaviour {
    public static CameraManager instance;

    public Transform mainCamera;



    void Awake() {
        instance = this;
    }


    void OnDestroy() {
        instance = null;
    }


    public void ToHome() {
        //返回主页面
        //将摄像机设为不可用 制造出摄像机别抢走了的效果
        PlaneShowGameManager.instance.planeShowCamera.transform.GetComponent<PlaneShowCamera>().enabled = false;
        HomeCamera homeCamera = mainCamera.GetComponent<HomeCamera>();
        homeCamera.enabled = true;
        mainCamera.parent = null;
        homeCamera.Init();
    }

    public void ToPlaneShow() {
        //切换到飞机展示摄像机

        PlaneShowCamera showCamera = PlaneShowGameManager.instance.planeShowCamera;
        showCamera.enabled = true;
        showCamera.Init();

        // Parenting the main camera under the showcase camera makes it follow that camera. ToHome
        // undoes this by clearing the parent before calling HomeCamera.Init.
        mainCamera.parent = PlaneShowGameManager.instance.planeShowCamera.transform;//将飞机展示摄像机设置为主摄像机的父物体
        PlaneShowGameManager.instance.planeShowCamera.ShowPlane();
        mainCamera.GetComponent<HomeCamera>().enabled = false;
    }
}
