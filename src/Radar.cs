using UnityEngine;

/// <summary>
/// The passenger flight's radar, twin of BattleRadar: rotates about z so its pointer faces the
/// target in the plane's horizontal frame. Landing runs aim at the route's airport at cursor;
/// flying-land starts at the second airport (the plane starts on the first) and moves on once
/// the wheels touch the runway at cursor, forced landing aims at the first. Arriving at rest on
/// the last airport's runway completes a flying-land run. While a landing run is in the air,
/// auto-landing can be used.
/// </summary>
public class Radar : MonoBehaviour {

    public static Radar instance;
    public static int cursor = 0;

    public Transform target;
    public Vector3 arrowOriginPos;

    private GameObject targetArrow;
    private float angle;
    private Vector2 planeDirect;
    private Vector2 planeRight;
    private Vector2 planeToTargetDirect;
    private Vector3 planeToTargetDirect3d;

    void Awake() {
        instance = this;
    }

    void OnDestroy() {
        instance = null;
    }

    private bool isLandingMethod() {
        return PlayingMethod.method == PlayingMethod.Method.PassengerFlyingLand || PlayingMethod.method == PlayingMethod.Method.PassengerForceLanding;
    }

    /// <summary>
    /// Medal and rescue runs aim at the nearest goal, re-picked every Update; ordered and goods
    /// runs at the current goal, which GoalController moves on.
    /// </summary>
    private void aim() {
        if(isLandingMethod()) {
            // airportsId holds 1-based ids, hence the -1 when indexing the per-airport arrays.
            target = SceneLoader.target[SceneLoader.airportsId[cursor] - 1].transform;
            targetArrow.transform.position = target.position;
            arrowOriginPos = target.position;
        } else if(PlayingMethod.method == PlayingMethod.Method.PassengerCollectMedal || PlayingMethod.method == PlayingMethod.Method.PassengerSavePerson) {
            target = GoalController.goals[GoalController.minDistanceGoalIDToPlane()].transform;
        } else {
            target = GoalController.goals[0].transform;
        }
    }

    public void Loader() {
        if(isLandingMethod()) {
            targetArrow = Instantiate(Resources.Load("gameResource/arrow")) as GameObject;
            targetArrow.transform.eulerAngles = Vector3.zero;
        }
        Reset();
    }

    public void Reset() {
        cursor = PlayingMethod.method == PlayingMethod.Method.PassengerFlyingLand ? 1 : 0;
        aim();
        if(targetArrow != null) {
            targetArrow.gameObject.SetActiveRecursively(true);
        }
    }

    public float DistancePlaneTarget() {
        return Vector3.Distance(PassengerPlane.instance.transform.position, target.position);
    }

    void Update() {
        PassengerPlane plane = PassengerPlane.instance;
        if(PlayingMethod.method == PlayingMethod.Method.PassengerCollectMedal || PlayingMethod.method == PlayingMethod.Method.PassengerSavePerson) {
            target = GoalController.goals[GoalController.minDistanceGoalIDToPlane()].transform;
        }
        if(PlayingMethod.method == PlayingMethod.Method.PassengerFlyingLand && plane.getAirport[SceneLoader.airportsId[cursor] - 1]) {
            if(cursor < SceneLoader.airportsId.Length - 1) {
                cursor++;
                aim();
            } else if(plane.fly_speed < 0.01f && !plane.isSuccess) {
                plane.isSuccess = true;
                GameManager.instance.Complete(1f);
            }
        }
        if(isLandingMethod()) {
            plane.canAutoLanding = !plane.isOnRunway;
        }
        updatePointerAngle();
    }

    public void updatePointerAngle() {
        planeDirect = new Vector2(PassengerPlane.instance.transform.forward.x, PassengerPlane.instance.transform.forward.z);
        planeToTargetDirect3d = target.position - PassengerPlane.instance.transform.position;
        planeToTargetDirect = new Vector2(planeToTargetDirect3d.x, planeToTargetDirect3d.z);
        planeRight = new Vector2(PassengerPlane.instance.transform.right.x, PassengerPlane.instance.transform.right.z);
        // use cosin to get angle from dot operation
        angle = Vector2.Angle(planeDirect, planeToTargetDirect);
        if(Vector2.Angle(planeRight, planeToTargetDirect) <= 90) {
            transform.eulerAngles = new Vector3(0, 0, -angle);
        } else {
            transform.eulerAngles = new Vector3(0, 0, angle);
        }
    }
}
