/*
 * Turns the radar dial about Z so its pointer shows where the current target lies relative to the
 * plane's horizontal heading. loader picks the target. In medal and fighting modes it is the goal
 * nearest the plane, picked again every Update. In landing mode it is the first listed airport,
 * marked with a spawned arrow. setPos moves the radar and pointer between two layouts by view ID.
 * In landing mode loader must run before Update, which needs a target.
 */
using UnityEngine;

public class BattleRadar : MonoBehaviour {

    public static BattleRadar instance;
    
    public Transform target;
    public GameObject targetArrow;
    public Transform pointer;

    public Vector3 radarPosInForthVision;
    public Vector3 radarPosInSecondVision;
    public Vector3 pointerLocalPosInForthVision;
    public Vector3 pointerLocalPosInSecondVision;
    public Vector3 arrowOriginPos;

    private float angle;
    private Vector2 planeDirect;
    private Vector2 planeRight;
    private Vector2 planeToTargetDirect;
    private Vector3 planeToTargetDirect3d;

    void Awake() {
        instance = this;
    }

    public void loader() {
        //init
        if(PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal || PlayingMethod.method == PlayingMethod.Method.BattleFighting) {//GetGoalNum
            target = GoalController.goals[GoalController.minDistanceGoalIDToPlane()].transform;
        } else if(PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand) {
            // airportsId counts from 1, so an entry of 3 selects target[2].
            target = BattleSceneLoader.target[BattleSceneLoader.airportsId[0] - 1].transform;
            // A new arrow is created on every loader call.
            targetArrow = Instantiate(Resources.Load("gameResource/arrow")) as GameObject;
            targetArrow.transform.position = target.position;
            targetArrow.transform.eulerAngles = Vector3.zero;
            arrowOriginPos = target.transform.position;
        } 
    }

    void OnDestroy() {
        instance = null;
    }

    public void reset() {
        // Shows the landing arrow again after it was hidden; other modes have no arrow.
        if(PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand && targetArrow != null) {
            targetArrow.gameObject.SetActiveRecursively(true);
        }
    }

    public void setPos(int visionID) {
        // Only view 4 uses the fourth-view layout, and every other ID uses the second-view one.
        if(visionID == 4) {
            transform.position = radarPosInForthVision;
            pointer.transform.localPosition = pointerLocalPosInForthVision;
        }else {
            transform.position = radarPosInSecondVision;
            pointer.transform.localPosition = pointerLocalPosInSecondVision;
        }
    }

    // Update is called once per frame
    void Update () {
        if(PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal || PlayingMethod.method == PlayingMethod.Method.BattleFighting) {//GetGoalNum
            target = GoalController.goals[GoalController.minDistanceGoalIDToPlane()].transform;
        }

        updatePointerAngle();
	}
    

    public void updatePointerAngle() {
        if(BattlePlane.instance != null) {
            // Dropping the y components means a height difference does not move the pointer.
            planeDirect = new Vector2(BattlePlane.instance.transform.forward.x, BattlePlane.instance.transform.forward.z);
            planeToTargetDirect3d = target.position - BattlePlane.instance.transform.position;
            planeToTargetDirect = new Vector2(planeToTargetDirect3d.x, planeToTargetDirect3d.z);
            planeRight = new Vector2(BattlePlane.instance.transform.right.x, BattlePlane.instance.transform.right.z);
            // use cosin to get angle from dot operation
            angle = Vector2.Angle(planeDirect, planeToTargetDirect);
            // The unsigned angle is 0 to 180, and its side comes from the right vector. A target
            // directly to the right gives an angle of 90 and a right-angle of 0, so Z is -90. A
            // target behind and to the left gives 135 and 135, so Z is +135.
            if(Vector2.Angle(planeRight, planeToTargetDirect) <= 90) {
                transform.eulerAngles = new Vector3(0, 0, -angle);
            } else {
                transform.eulerAngles = new Vector3(0, 0, angle);
            }
        }
    }
}
