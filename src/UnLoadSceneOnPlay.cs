/*
 * Drops the static references left by the finished task so their assets can be unloaded. Passenger
 * tasks clear the SceneLoader targets and plane, the spawn point data and the speed ratio. Other
 * tasks clear BattleSceneLoader's plane, and its targets too for BattleFlyingLand. It then
 * releases unused resources and forces a garbage collection.
 */
using UnityEngine;

public class UnLoadSceneOnPlay : MonoBehaviour {
	public static void unLoadScene (){
		if(TaskData.isPassengerTask){
			for(int i=0;i<SceneLoader.target.Length;i++){
				if(SceneLoader.target[i]!=null){
					SceneLoader.target[i] = null;
				}
			}
			if(SceneLoader.plane!=null){
				SceneLoader.plane = null;
			}
			
			if(RandomPointSpawner.pointData!=null){
				RandomPointSpawner.pointData = null;
			}
			
			SpeedPushBt.speedRatio = 0;
		}
		else{
			if(PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand){
				for(int i=0;i<BattleSceneLoader.target.Length;i++){
					if(BattleSceneLoader.target[i]!=null){
						BattleSceneLoader.target[i] = null;
					}
				}
			}
			
			if(BattleSceneLoader.plane!=null){
				BattleSceneLoader.plane = null;
			}
		}
		
		// The goal array is cleared and set to null for every playing method except these four.
		if(PlayingMethod.method!=PlayingMethod.Method.BattleFlyingLand&&PlayingMethod.method!=PlayingMethod.Method.BattlePassRing&&PlayingMethod.method!=PlayingMethod.Method.PassengerFlyingLand&&PlayingMethod.method!=PlayingMethod.Method.PassengerForceLanding){
			for(int i=0;i<GoalController.goals.Length;i++){
				GoalController.goals[i] = null;	
			}
			
			System.Array.Clear(GoalController.goals, 0, GoalController.goals.Length);
			GoalController.goals = null;
		}
		
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
