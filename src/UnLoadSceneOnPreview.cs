/*
 * Destroys the preview's routes, drops the task data and releases unused assets with a forced
 * collection.
 */
using UnityEngine;

public class UnLoadSceneOnPreview : MonoBehaviour {
	
	public static void unloadAssets(){
		for(int i=0;i<RouteController.routeNum;i++){
			if(RouteController.instance.route[i]!=null){
			 	Destroy(RouteController.instance.route[i]);
			}
		}
		TaskData.taskData = null;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
