/*
 * Moves a progress marker along x to show how far the battle plane has flown from its origin.
 * Loader must run first: it raycasts forward from the plane head to measure startFlyDis and works
 * out the distance-to-x scale. Update then applies that scale each frame and clamps the marker at
 * maxPosx.
 */
using UnityEngine;

public class UIbattlePlaneProcess : MonoBehaviour {
	
	public float originPosx;
	public float startFlyPosx;
	public float maxPosx;
	
	public Transform planeHead;
	public LayerMask layer;
	
	private float zeroDistancePosx;


	private RaycastHit hit;
	private float posxPerDistance;
	private Vector2 planeOriginPos;
	private Vector2 planePos;
	
	private float startFlyDis;
	private float flownDistance;
	private float markerPosx;

	
	public void Loader(){
		if(BattlePlane.instance !=null){
			planeHead = BattlePlane.instance.transform.FindChild("planeHead");
			// If the ray hits nothing, startFlyDis keeps its previous value.
			if(Physics.Raycast(planeHead.transform.position, this.transform.forward, out hit, 1000.0f, layer.value)){
				startFlyDis = Vector3.Distance(planeHead.position, hit.point);
			}
			// Linear map from flown distance to marker x: distance 0 gives originPosx, startFlyDis
			// gives startFlyPosx. E.g. origin 0, startFly 100, distance 500 gives posxPerDistance 0.2.
			posxPerDistance = (startFlyPosx-originPosx)/startFlyDis;
			zeroDistancePosx = originPosx;
		
		}
	}



	
	void Process(){
		if(BattlePlane.instance != null){
			planePos = new Vector2(BattlePlane.instance.gameObject.transform.position.x, BattlePlane.instance.gameObject.transform.position.z);
			planeOriginPos = new Vector2(BattlePlane.instance.originPos.x, BattlePlane.instance.originPos.z);
			// Only x and z count, so climbing does not move the marker.
			flownDistance = Vector2.Distance(planePos, planeOriginPos);
			markerPosx = (posxPerDistance*(flownDistance))+zeroDistancePosx;
			if(markerPosx>maxPosx){
				markerPosx = maxPosx;
			}
			this.transform.position = new Vector3(markerPosx, this.transform.position.y, this.transform.position.z);
		}
	}
	
	public void Reset(){
		this.transform.position = new Vector3(originPosx, this.transform.position.y , this.transform.position.z);
	}
	
	void Start(){
		// Any originPosx set in the inspector is replaced by the marker's own x, and Reset returns
		// the marker to that x.
		originPosx = this.transform.position.x;
	}
	
	void Update () {
		Process();
	}
	
}
