/*
 * Moves a falling object each frame. It drifts horizontally along speedDirection at originSpeed
 * while sinking at downSpeed, and it deactivates itself once its height goes below zero. setPos
 * places it directly.
 */
using UnityEngine;

public class GoodsMove : MonoBehaviour {
	public float originSpeed;
	public Vector2 speedDirection; 

	public float downSpeed = 50;

	float nextx,nexty,nextz;

	public void setPos(Vector3 pos){
		transform.position = pos;
	}

	void Update () {

		nextx = transform.position.x;
		nextz = transform.position.z;

		nextx +=  originSpeed*speedDirection.x*Time.deltaTime;
		nextz +=  originSpeed*speedDirection.y*Time.deltaTime;

		nexty = transform.position.y;
		nexty -= downSpeed*Time.deltaTime;

		if(nexty<0){
			this.gameObject.SetActiveRecursively(false);
		}

		// Once GoalController's reached-goal count equals its goal count, horizontal drift stops
		// and the object only falls straight down.
		if(GoalController.hasGotGoalNum == GoalController.goalNum){
			transform.position = new Vector3(transform.position.x, nexty, transform.position.z);
		}else{
			transform.position = new Vector3(nextx, nexty, nextz);
		}
		
	}
}
