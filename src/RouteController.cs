/*
 * Holds a pool of routeNum marker objects, which init loads under the earth transform and then
 * hides. setRoute shows the marker at a cursor index and copies a target's position and rotation
 * onto it.
 */
using UnityEngine;

public class RouteController : MonoBehaviour 
{
	public const int routeNum = 200;
	public GameObject[] route = new GameObject[routeNum];
	
	public int hasShowCursor;
	
	public static RouteController instance;
	
	void Awake()
	{
		instance = this;
	}

	//Hide all routes
	public void hideAll()
	{
		hasShowCursor = 0;
		for(int i = 0; i < routeNum; i++)
		{
			route[i].gameObject.SetActiveRecursively(false);
		}
	}

	//Load routes
	public void init()
	{
		for(int i = 0; i < routeNum; i++)	//Spawn routeNum points
		{
			route[i] = Instantiate(Resources.Load("gameResource/UI_point")) as GameObject;
			route[i].transform.parent = EarthAndPlaneControl.instance.earth.transform;
		}
		hideAll();
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	//Creak one route in the specified position
	public void setRoute(int cursor, Transform target)
	{
		// Only indexes below 100 are shown; any larger cursor is ignored.
		if(cursor < 100)
		{
			route[cursor].gameObject.SetActiveRecursively(true);
			
			route[cursor].transform.position = target.transform.position;
			route[cursor].transform.eulerAngles = target.transform.eulerAngles;
		}
	}
}
