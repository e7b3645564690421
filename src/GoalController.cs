/*
 * Places and tracks the goals of the current level, using static state only. loader reads the goal
 * count from the current task and picks a prefab, height and spread by PlayingMethod. It then
 * spawns the goals around the plane and calls init to set tags and colours; for some modes it also
 * hands the positions to ThreeStarTask. changeCurrentGoal highlights the goal at index
 * hasGotGoalNum, minDistanceGoalIDToPlane reports the nearest active goal, and reset re-runs init
 * when a level restarts.
 */
using UnityEngine;

public class GoalController : MonoBehaviour {

    public static int goalNum;
    public static GameObject[] goals;

    public static int hasGotGoalNum =0;

	//这些是随机放置目标的参数，pointHeight代表第一搜飞机之上的高度，range代表扩散距离
	//minGoalSpacing代表两个目标之间最小的间距
	public static float countTimeInterval = 1.0f;
    /// <summary>
    /// loader overwrites pointHeight and range for each mode. minGoalSpacing, the minimum spacing between
    /// goals, stays 1000.
    /// </summary>
    public static float pointHeight =500;
    public static float range = 5000;
    public static float minGoalSpacing = 1000;

    public static float hasPassedTime = 0;

    private static int idOfMinDistance = 0;

    public static bool canloadbonus = false;

	//下一个替换的目标颜色
	public static Color currentGoalColor = new Color(0.007f, 0.98f, 0.95f, 0.81f);//青蓝色
    public static Color normalGoalColor = new Color(0.81f, 0.81f, 0.81f, 0.3f);//灰色
    public static Color savePersonColor = new Color(0.1f, 0.85f, 0.28f, 0.5f);//绿色
    public static Color transportGoodsColor= new Color(0.77f, 0.8f, 0.07f, 0.5f);//土黄

	/// <summary>
	/// Tags goals[hasGotGoalNum] as CurrentGoal, recolours it in FlyToGoal and TransportGoods, and
	/// points the radar at it in passenger tasks. It does nothing once hasGotGoalNum reaches
	/// goalNum, and this class never increases hasGotGoalNum.
	/// </summary>
	public static void changeCurrentGoal()
	{
		//替换下一个目标，将其颜色替换并设置target
		if (hasGotGoalNum < goalNum)
		{
			goals[hasGotGoalNum].tag = "CurrentGoal";
			if (PlayingMethod.method == PlayingMethod.Method.PassengerFlyToGoal)
			{
				goals[hasGotGoalNum].renderer.material.color = currentGoalColor;
			}
			else if (PlayingMethod.method == PlayingMethod.Method.PassengerTransportGoods)
			{
				goals[hasGotGoalNum].renderer.material.color = transportGoodsColor;
			}
			
			if (TaskData.isPassengerTask)
			{
				Radar.instance.target = goals[hasGotGoalNum].transform;
			}
		}
	}
	
	//初始化状态，主要是有多个目标的情况下设置颜色
	private static void init ()
	{
		// Every goal is reactivated, so any goal deactivated during play returns on reset. In
		// FlyToGoal and TransportGoods, goal 0 becomes the highlighted CurrentGoal and the rest
		// become grey Goal objects.
		hasGotGoalNum = 0; 
	    for (int i = 0; i < goalNum; i++)
	    {
	        goals[i].gameObject.SetActiveRecursively(true);
	    }  
	    
	    if(PlayingMethod.method == PlayingMethod.Method.PassengerFlyToGoal ||
	    		PlayingMethod.method == PlayingMethod.Method.PassengerTransportGoods) //送包裹和送救援物资的任务
	    {
	        if (goalNum > 0)
	        { 
				goals[0].tag = "CurrentGoal";
	            if (PlayingMethod.method == PlayingMethod.Method.PassengerFlyToGoal)
	            {
	            	goals[0].renderer.material.color = currentGoalColor;
				}
				else
				{
					goals[0].renderer.material.color = transportGoodsColor;
				}
			}
		        for (int i = 1; i < goalNum; i++)
		        {
					goals[i].tag = "Goal";
					goals[i].renderer.material.color = normalGoalColor;
				}
	    }
		else if(PlayingMethod.method == PlayingMethod.Method.PassengerSavePerson) //救人的任务
		{
	        // SavePerson colours every goal green and leaves the tags as spawned; other modes keep
	        // their prefab colours.
	        for (int i = 0; i < goalNum; i++)
	        {
	            goals[i].renderer.material.color = savePersonColor;
	        }
		}
	}

	//随机放置目标，根据不同任务模式选择不同的目标
    public static void loader ()
    {	
    	//获得任务的目标点数量
    	if(TaskData.isPassengerTask)
    	{
    		goalNum = TaskData.passengerTask[TaskData.currentPassengerTask].goalNum;	
    	}
    	else
    	{
    		goalNum = TaskData.battleTask[TaskData.currentBattleTask].goalNum;	
    	}
    	
    	//配置目标列表
    	if(goalNum >0) goals = new GameObject[goalNum];
    	idOfMinDistance = 0;
    	
    	//获得中心飞机的位置
    	Vector3 planePosition;
    	if(TaskData.isPassengerTask)
    	{
    		planePosition = SceneLoader.plane.transform.position;
    	}
    	else
    	{
    		planePosition = BattleSceneLoader.plane.transform.position;
    	}
    	
    	//配置目标预制资源
    	string goalResourceName = string.Empty;
    	if (PlayingMethod.method == PlayingMethod.Method.PassengerCollectMedal ||
    		PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal) //收集奖牌的任务
 		{
			goalResourceName = "star";
            pointHeight = 1000;
            range = 5000;
            canloadbonus = false;
        }
        else if (PlayingMethod.method == PlayingMethod.Method.PassengerFlyToGoal || //送包裹的任务
        		PlayingMethod.method == PlayingMethod.Method.PassengerTransportGoods) //运送救援物品的任务
        {
        	goalResourceName = "guangzhu";
    		pointHeight = 0;
    		range = 5000;
    		canloadbonus = true;
    	}
    	else if(PlayingMethod.method == PlayingMethod.Method.PassengerSavePerson) //救人的任务
    	{
    		goalResourceName = "savedPerson";
    		pointHeight = 0;
    		range = 20000;
    		canloadbonus = true;
    	}
    	else if(PlayingMethod.method == PlayingMethod.Method.BattleFighting)
    	{
    		goalResourceName = "bazi";
    		pointHeight = 0;
    		range = 5000;
    		canloadbonus = true;
    	}
    	else if(PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand ||
    			PlayingMethod.method == PlayingMethod.Method.BattlePassRing ||
    			PlayingMethod.method == PlayingMethod.Method.PassengerFlyingLand ||
    			PlayingMethod.method == PlayingMethod.Method.PassengerForceLanding)
    	{
    		// Landing and ring modes get no goals: goalNum becomes 0 after the array was sized, so
    		// the spawn loop creates nothing.
    		goalNum = 0;
    		canloadbonus = false;
    	}
    	
    	//配置目标位置
    	Vector3[] goalPositions = RandomPointSpawner.pointSpawn(planePosition, goalNum, pointHeight, range, minGoalSpacing);
    	
    	//如果是战斗飞行模式，将目标配置好
    	if(PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal || 
    			PlayingMethod.method == PlayingMethod.Method.BattleFighting)
	    {
	        // Battle medal and fighting levels replace the random points with fixed points from
	        // the task, which must hold at least goalNum of them.
	        goalPositions = TaskData.battleTask[TaskData.currentBattleTask].goalsPoint;             
	    }
	    
	    //根据目标数量和配置，配置目标
        for (int i = 0; i < goalNum; i++)
        {
            goals[i] = Instantiate( Resources.Load("gameResource/" + goalResourceName ) ) as GameObject;
            goals[i].transform.position = goalPositions[i];
        }

		// init runs only after every goal exists, since it tags and colours them by index.
		init();

        if (canloadbonus == true)
        {
            ThreeStarTask.Loader(goalNum, goalPositions);
        }
        
    }
    
    //配置距离飞机最近的目标
    public static int minDistanceGoalIDToPlane()
    {
    	//获取飞机的位置
    	Transform planeTransform;
    	// Uses BattlePlane when present, otherwise PassengerPlane.
    	if(BattlePlane.instance != null)
    		planeTransform = BattlePlane.instance.transform;
    	else
    		planeTransform = PassengerPlane.instance.transform;
    	
    	//一定时间计算一次距离
        hasPassedTime += Time.deltaTime;
        // Distances are recomputed at most once per countTimeInterval, and the cached index is
        // returned in between. Example: at 60 frames per second with the default 1 second, 59 of
        // every 60 calls return the stored value.
        if (hasPassedTime >= countTimeInterval)
        {
            hasPassedTime = 0f;
        	
            if (goalNum > 0)
            {
                // Only active goals count, and goals 1,000,000 or more away are ignored; if none
                // qualifies, the previous index is kept.
                float minDistance = 1000000;
                for (int i = 0; i < goalNum; i++)
                {
                    if (goals[i].gameObject.active == true && Vector3.Distance(goals[i].transform.position, planeTransform.position) < minDistance)
                    {
                        minDistance = Vector3.Distance(goals[i].transform.position, planeTransform.position);
                        idOfMinDistance = i;
                    }
                }
            }
        }
        
        //离上个目标最近，一定时间内计算一次
        return idOfMinDistance; 
    }
    
    public static void reset()
    {
    	// Modes that have no goals skip init.
    	if(PlayingMethod.method != PlayingMethod.Method.BattleFlyingLand &&
    			PlayingMethod.method != PlayingMethod.Method.BattlePassRing &&
    			PlayingMethod.method != PlayingMethod.Method.PassengerFlyingLand &&
    			PlayingMethod.method != PlayingMethod.Method.PassengerForceLanding)
    	{
    		init();	
    	}
    }
}
