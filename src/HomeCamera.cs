/*
 * Sways a camera from side to side while keeping it aimed at plane. Each frame it moves along its
 * own right axis, and after travelling rockDistance it reverses direction. Init must run first,
 * and Start calls it, to place the camera at originPos[0] and set the initial rightward direction.
 */
using UnityEngine;

public class HomeCamera : MonoBehaviour {
	public float rockDistance;
	public float moveSpeed;
	public Transform plane;
	public Vector3[] originPos = new Vector3[3];
	public int switchVision = 1;
	public float visionTime;
	private float currentVisionTime;

	private Vector3 direction;
	private  float hasMoveDistance;

	private bool isLeft,isRight;

	void CameraMove(){
		direction = transform.right;
		if(isLeft){
			direction = -direction;
		}
		// The step uses PlaneShowGameManager.deltaTime, not Time.deltaTime, so that clock sets the
		// sway speed. Because LookAt runs after each step, the right axis turns every frame and
		// the path curves around the plane.
		transform.position += PlaneShowGameManager.deltaTime * moveSpeed * direction;

		transform.LookAt(plane);

		hasMoveDistance += PlaneShowGameManager.deltaTime * moveSpeed ;
		if(hasMoveDistance >= rockDistance){
			hasMoveDistance = 0;
			
			if(isRight==true){
				isRight = false;
				isLeft = true;
			}else{
				isRight = true;
				isLeft=false;
			}
		}
	}


	public void Init(){
		switchVision = 1;
		transform.position = originPos[0];
		transform.LookAt(plane);
		hasMoveDistance = 0;
		isRight = true;
		isLeft=false;
		currentVisionTime = 0;
	}

	void Start () {
		Init();
	}
	
	void Update () {
		CameraMove();
	}
}
