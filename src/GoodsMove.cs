using UnityEngine;

/// <summary>
/// Falls at downSpeed per second and drifts horizontally by originSpeed times speedDirection, whose
/// y component drives world z.
/// </summary>
public class GoodsMove : MonoBehaviour {
	public float originSpeed;
	public Vector2 speedDirection; 

	public float downSpeed = 50;

	float tempx,tempy,tempz;

	public void setPos(Vector3 pos){
		transform.position = pos;
	}

	void Update () {

		tempx = transform.position.x;
		tempz = transform.position.z;

		tempx +=  originSpeed*speedDirection.x*Time.deltaTime;
		tempz +=  originSpeed*speedDirection.y*Time.deltaTime;

		tempy = transform.position.y;
		tempy -= downSpeed*Time.deltaTime;

		if(tempy<0){
			this.gameObject.SetActiveRecursively(false);
		}

		// Once every goal is collected, horizontal drift stops and the cargo only falls straight
		// down.
		if(GoalController.hasGotGoalNum == GoalController.goalNum){
			transform.position = new Vector3(transform.position.x, tempy, transform.position.z);
		}else{
			transform.position = new Vector3(tempx, tempy, tempz);
		}
		
	}
}
