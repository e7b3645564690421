using UnityEngine;

public class WingCollider : MonoBehaviour {
	
	void OnTriggerEnter(Collider other){
		// Any trigger but the body, a goal or a bonus star (the body collects it) destroys the plane.
		if(other.tag.CompareTo("Body")!=0 && other.tag.CompareTo("Goal")!=0 && other.tag.CompareTo("CurrentGoal")!=0 && other.tag.CompareTo("BonusStar")!=0){
				PassengerPlane.instance.OnPlaneDestroy();
		}
	}
}
