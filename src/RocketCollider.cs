/*
 * Ends a rocket's flight on any trigger contact except the plane's wheel, body or wing colliders
 * while the game runs. Hitting a bazi target hides it and counts it, and reaching goalNum hits
 * ends the game as a success.
 */
using UnityEngine;

public class RocketCollider : MonoBehaviour {


	void OnTriggerEnter(Collider other) {
		
		if(GameManager.gameOver == false) {
			if(other.name.CompareTo("WheelCollider") != 0 &&
		   		other.name.CompareTo("BodyCollider") != 0 &&
			   	other.name.CompareTo("WingCollider") != 0)
			{

			
				RocketManager.instance.rocketDestroy();
			
				if(other.transform.name == "bazi" || other.transform.name == "bazi(Clone)")
				{
					other.transform.gameObject.SetActiveRecursively(false);
					GoalController.hasGotGoalNum++;
				
					GameManager.instance.uiCtrl.uitimecount.setTXT();
			
					if(GoalController.hasGotGoalNum >= GoalController.goalNum)
					{
						GameManager.gameOver = true;
						BattlePlane.instance.isSuccess = true;
						GameManager.instance.Complete(3.0f);
					}
				}
			}
		}
	}
}
