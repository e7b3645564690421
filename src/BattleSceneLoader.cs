/*
 * Builds the battle scene. Loader always spawns the player plane first, then branches on
 * PlayingMethod.method. Fly-and-land missions copy the 13 airport records from AirportAndPlaneData
 * and spawn an airport prefab plus a target for each airport id of the current task, or for the
 * fixed debug ids, then switch off the ring controller. Ring missions store the task's path id in
 * ringId before starting the ring controller. Fighting and medal missions hand off to
 * GoalController. Airport ids are 1-based throughout, so id n uses slot n-1 of every 13-entry
 * array.
 */
using UnityEngine;
/// <summary>
/// 战役场景加载器 会根据玩法 和 任务信息 加载相应的资源
/// </summary>
public class BattleSceneLoader:MonoBehaviour {

    //机场信息
    AirPort[] airportInfo = new AirPort[13];//所有的机场信息

    //机场预制
    public GameObject[] airPorts = new GameObject[13];

    //airport id 
    public static readonly int[] debugAirports = new int[] { 6,8 };// the debug scene's airports
    /// <summary>
    /// Holds 1-based airport ids. For the debug list {6,8}, LoadAirport fills slots 5 and 7.
    /// </summary>
    public static int[] airportsId;//当前任务的的机场id

    //环id
    public static int ringId;

    //要摧毁的目标
    public static GameObject[] target = new GameObject[13];

    //指定机型id
    int planeId;

    //飞机引用
    public static GameObject plane;//飞机的初始预制

    //飞机初始朝向
    Vector3 planeInitAngle = new Vector3(0,352,0);

    //飞机初始位置
    Vector3 planeInitPos = new Vector3(5.387f, 38.0755f, -151.5336f);


    //将机场信息从AirportAndPlaneData读取 保存进AirPort[]
    void GetAirportInfo() {
        // Fills every slot, so a later lookup by any id from 1 to 13 finds a name and a position.
        for(int i = 0;i < 13;i++) {
            //从AirportAndPlaneData 获取AirPort信息
            airportInfo[i].name = AirportAndPlaneData.airportName[i];
            airportInfo[i].pos = AirportAndPlaneData.airportPos[i];
            airportInfo[i].planeInitPos = AirportAndPlaneData.planeInitPosOnAirport[i];
            airportInfo[i].planeInitAngle = AirportAndPlaneData.planeInitAngleOnAirport[i];
        }
    }
    //加载机场预制 和 目标物体预制(战役飞行任务目标)
    /// <summary>
    /// 加载机场预制,目标预制
    /// </summary>
    /// <param name="id">机场id</param>
    void LoadAirport(int id) {
        // The prefab is loaded by the airport's name under the Airport resources folder. Only the
        // slots of loaded ids get new objects; the other entries of airPorts and target are left
        // as they were.
        airPorts[id - 1] = Instantiate(Resources.Load("Airport/" + airportInfo[id - 1].name)) as GameObject;
        airPorts[id - 1].transform.position = airportInfo[id - 1].pos;
        airPorts[id - 1].transform.eulerAngles = Vector3.zero;
        target[id - 1] = Instantiate(Resources.Load("gameResource/Target")) as GameObject;
        target[id - 1].transform.position = AirportAndPlaneData.targetPos[id - 1];
       
    }

    //根据需要加载场景
    /// <summary>
    /// 加载器 根据玩法加载资源
    /// </summary>
    public void Loader() {
        LoadPlane();
        if (FXManager.instance != null) {
            FXManager.instance.particleBattleSmokeWhenFighting.transform.parent = BattlePlane.instance.transform;//将冒烟特效绑定在飞机上
        }
        switch(PlayingMethod.method) {
            case PlayingMethod.Method.BattleFlyingLand://如果是战役飞行任务
                GetAirportInfo();
                if(!PlaneShowGameManager.isDebuging) {
                    //如果不是调试场景
                    airportsId = TaskData.battleTask[TaskData.currentBattleTask].airports;
                    planeId = GameData.currentBattlePlane;
                } else {
                    //如果是调试场景
                    airportsId = debugAirports;
                    planeId = 1;
                }

                for(int i = 0,j = airportsId.Length;i < j;i++) {
                    LoadAirport(airportsId[i]);
                }
                // The ring controller is only used by ring missions, so it is deactivated here and
                // again in the fighting and medal branch.
                GameManager.instance.ringCtrl.gameObject.SetActiveRecursively(false);
             break;
            case PlayingMethod.Method.BattlePassRing://战役穿卡
                LoadRing();
                GameManager.instance.ringCtrl.Loader();
            break;
            case PlayingMethod.Method.BattleFighting://战役空战 
            case PlayingMethod.Method.BattleCollectMedal://战役收集勋章

                GoalController.loader();
                GameManager.instance.ringCtrl.gameObject.SetActiveRecursively(false);
                break;
        }
    }


    //加载玩家飞机
    /// <summary>
    /// 战役飞行任务中使用的飞机 根据玩家选择的飞机 加载飞机预制
    /// </summary>
    void LoadPlane() {
        //战役飞行任务中需要加载飞机
        #region 加载飞机
        //根据情况指定飞机id
        if(!PlaneShowGameManager.isDebuging) {
            planeId = GameData.readBattlePlaneId();
        } else {
            planeId = 1;
        }

        // index is 1-based and defaults to 1, so an id missing from PlaneID falls back to the
        // first model, and with duplicate ids the last match wins. Example: PlaneID {3,5,7} and
        // planeId 5 give index 2, so PlaneModel[1] is spawned.
        int index = 1;
        for(int i = 0;i < PlaneSelect.Instance.PlaneID.Length;i++) {
            if(PlaneSelect.Instance.PlaneID[i] == planeId) {
                index = i + 1;
            }
        }
        //实例化飞机预制
        plane = Instantiate(PlaneSelect.Instance.PlaneModel[index - 1]) as GameObject;
        plane.transform.position = planeInitPos;
        plane.transform.eulerAngles = planeInitAngle;
        #endregion
 
    }

    //加载穿卡模式环信息
    void LoadRing() {
        ringId = TaskData.battleTask[TaskData.currentBattleTask].pathID;
    }

}
