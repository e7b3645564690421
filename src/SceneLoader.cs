/*
 * Builds a passenger flight scene. Loader fills the airport table, takes the task's 1-based
 * airport ids (or 5 and 8 when debugging), spawns each airport with its target, then sets the
 * plane's spawn pose, creates the plane and loads the goals. PlaneInit must run before LoadPlane,
 * which reads the pose and, for forced landing, needs the first airport's target to exist.
 */
using System.Globalization;
using UnityEngine;

public class SceneLoader : MonoBehaviour {
	
	public Transform arrow;
	
	public static int[] airportsId;
	public static GameObject plane;
	
	private int planeId;
	private Vector3 planeLoadAngle;
	private Vector3 planeLoadPos;
	
	public GameObject[] airPorts = new GameObject[13];
	public static GameObject[] target = new GameObject[13];
	
	public float planeOriginHeightOnForceLanding = 1500;
	
	private AirPort[] airportInfo = new AirPort[13];
	
	private float range = 1500;
	
	//Get the initialization parameters of airports
	private void GetAirportInfo()
	{
		for(int i = 0;i < 13;i++)
		{
			airportInfo[i].name = AirportAndPlaneData.airportName[i];
			airportInfo[i].pos = AirportAndPlaneData.airportPos[i];
			airportInfo[i].planeInitPos = AirportAndPlaneData.planeInitPosOnAirport[i];
			airportInfo[i].planeInitAngle = AirportAndPlaneData.planeInitAngleOnAirport[i];
			
		}
	}
	
	private void LoadAirport(int id)
	{
			
		// Ids are 1-based, so id 5 fills slot 4 of airPorts, target and airportInfo.
		airPorts[id-1] = Instantiate(Resources.Load ("Airport/"+airportInfo[id-1].name))as GameObject;
		airPorts[id-1].transform.position = airportInfo[id-1].pos;
		airPorts[id-1].transform.eulerAngles = Vector3.zero;
		target[id-1] = Instantiate(Resources.Load("gameResource/Target"))as GameObject;
		target[id-1].transform.position = AirportAndPlaneData.targetPos[id-1];
	}
	
	public void Loader()
	{
		GetAirportInfo();
		
		if(PlaneShowGameManager.isDebuging == false)
		{
			airportsId = TaskData.passengerTask[TaskData.currentPassengerTask].airports;
			planeId = GameData.currentPassengerPlane;
		}
		else{
			airportsId = new int[2]{ 5, 8};
			planeId = 1;
		}
		
		for(int i = 0 , j = airportsId.Length; i < j; i ++)
		{
			LoadAirport(airportsId[i]);
		}
		
		PlaneInit();
		LoadPlane(planeId);
		GoalController.loader();
	}
	
	private void LoadPlane(int id)
	{
		// Finds the 1-based position of id in PlaneID. With several matches the last one wins, and
		// with no match the first model is used.
		int index = 1;
		for(int i = 0; i < PlaneSelect.Instance.PlaneID.Length; i ++)
		{
			if(PlaneSelect.Instance.PlaneID[i] == id)
			{
				index = i + 1;
			}
		}
		plane = Instantiate(PlaneSelect.Instance.PlaneModel[index-1]) as GameObject;
		plane.transform.position = planeLoadPos;
		plane.transform.eulerAngles = planeLoadAngle;
		
		if(PlayingMethod.method == PlayingMethod.Method.PassengerForceLanding)
		{
			if(target[airportsId[0]-1] != null && plane != null)
			{
				plane.transform.LookAt(target[airportsId[0]-1].transform);
				// Only the yaw from LookAt is kept, so the plane faces the target while level.
				plane.transform.eulerAngles = new Vector3(0, plane.transform.eulerAngles.y, 0);
			}
		}
	}
	
	void PlaneInit()
	{
		if(airportsId.Length > 0)
		{
			if(PlayingMethod.method != PlayingMethod.Method.PassengerForceLanding)
			{
				planeLoadPos = airportInfo[airportsId[0]-1].planeInitPos;
				planeLoadAngle = airportInfo[airportsId[0]-1].planeInitAngle;
			}
			else{
				int airportId = 1;
				if(airPorts.Length > 0)
				{
					airportId = airportsId[0];
				}
			
				TextAsset pointInfo;
				pointInfo = Resources.Load ("ForceLandingPoint/"+ AirportAndPlaneData.airportName[airportId-1]) as TextAsset;
				
				string[] lines = pointInfo.text.Split('\n');
				
				int pointCount = 1;
				
				if(lines.Length > 0)
				{
					pointCount = int.Parse(lines[0]);
				}
				
				int pointIndex = Random.Range(1,pointCount + 1);

				string point = lines[pointIndex];
			
				point = point.Split('(')[1];
				point = point.Split(')')[0];
					
				
				// Only x and z come from the "(x,y,z)" text, and InvariantCulture keeps dot
				// decimals. In this mode planeLoadAngle is not set.
				planeLoadPos = new Vector3(float.Parse(point.Split(',')[0], CultureInfo.InvariantCulture), planeOriginHeightOnForceLanding, float.Parse(point.Split(',')[2], CultureInfo.InvariantCulture));
				
			}
		}
	}
}
