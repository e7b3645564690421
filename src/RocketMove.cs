/*
 * Moves each active rocket every frame by RocketManager's shared flyToGoal flag: straight ahead
 * when homing, otherwise level forward motion while sinking until it reaches sea height and is
 * destroyed. A separate lifetime countdown retires it in any case.
 */
using UnityEngine;

public class RocketMove : MonoBehaviour {
	
	public float rocketSpeed = 800;
	public float rocketDownSpeed = 50;
	public float lifeTime = 5.0f;
	
	private float nextx;
	private float nextz;
	
	void Update () 
	{
		if(RocketManager.instance.flyToGoal == true)
		{
			transform.position += transform.forward * rocketSpeed * Time.deltaTime;
		}
		else {
			nextx = transform.position.x;
			nextz = transform.position.z;
			
			nextx +=  transform.forward.x * rocketSpeed * Time.deltaTime;
			nextz +=  transform.forward.z * rocketSpeed * Time.deltaTime;
			
			float nexty = transform.position.y - rocketDownSpeed * Time.deltaTime;
			
			transform.position = new Vector3(nextx, nexty, nextz);
			if(transform.position.y <= BattlePlane.instance.seaHeight) 
			{
				RocketManager.instance.rocketDestroy();
			}
		}
		
		lifeTime -= Time.deltaTime;
		if(lifeTime <= 0.0f)
		{
			// Restoring lifeTime gives the pooled rocket a fresh 5 s when reused; at speed 800
			// that is 4000 units of travel.
			lifeTime = 5;
			gameObject.SetActiveRecursively(false);
			RocketManager.instance.currentRocket++;
			if(RocketManager.instance.currentRocket >= 10)
			{
				RocketManager.instance.currentRocket = 0;
			}
		}
	}
}
