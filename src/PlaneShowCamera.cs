/*
 * Turns a showcase rig around a displayed plane. Each frame, while GameState is MyPlane or
 * PlaneShow, a drag that began between 20% and 85% of screen height switches from auto-rotation to
 * hand rotation driven by the gesture's deltaMove, and anything else resumes auto-rotation. The
 * per-frame yaw and height steps are clamped, the rig height is held within minPosy..maxPosy, and
 * the child camera then looks at PlaneTarget. Init and ShowPlane reset the rig and the child
 * camera from the configured positions and angles. Timing uses the capped
 * PlaneShowGameManager.deltaTime.
 */
using UnityEngine;

public class PlaneShowCamera : MonoBehaviour
{
    public float autoRotateSpeed;

    public Vector2 deltaMove;

    public bool isAutoRotate = true;

    public bool isRotateByHand;

    public bool isShowCurrent;

    public bool isChangePlane;

    public float cameraRotateSpeed;

    public static bool isPassengerPlane = false;

    public Vector3 passengerOriginPos;

    public Vector3 passengerOriginAngle;

    public Vector3 battleOriginPos;

    public Vector3 battleOriginAngle;

    public Vector3 NewUsePos;

    public Vector3 NewUseAngle;

    public Vector3 cameraOriginLocalAngle;

    public Vector3 cameraOriginLocalPos;

    public bool showToFalse;

    public GameObject wareHouseOfPassenger;

    public GameObject wareHouseOfBattle;

    public UIPlaneManager planeManager;

    public UIPlanShowController uictrl;

    public float minPosy;

    public float maxPosy;

    public float maxDeltaMove;

    public Transform planeshowCamera;

    public Transform passengerTarget;

    public Transform battleTarget;

    public Transform PlaneTarget;

    private float cameraTranslateSpeed;

    private float deltaAngle;

    private float deltaPos;

    private bool hasActiveBattle;

    private bool hasActivePassenger;

    private Vector3 originAngle;

    private Vector3 originPos;

    private float tempAngley;

    private float tempPosx;

    public float maxRotateSpeed;

    public void Init()
    {
        originPos = NewUsePos;
        originAngle = NewUseAngle;
        this.planeshowCamera.localPosition = cameraOriginLocalPos;
        this.planeshowCamera.localEulerAngles = cameraOriginLocalAngle;
    }


    public void ShowPlane()
    {
        transform.position = NewUsePos;
        transform.eulerAngles = NewUseAngle;
        planeshowCamera.transform.localEulerAngles = cameraOriginLocalAngle;
        planeshowCamera.transform.localPosition = cameraOriginLocalPos;
    }

    private void Start()
    {
        Init();
    }

    private void Update()
    {
        if (GameState.state == GameState.State.MyPlane || GameState.state == GameState.State.PlaneShow)
        {
            isShowCurrent = true;
            // beganPos.y over Screen.height gives a 0–1 fraction. On a 1000-pixel screen, a touch
            // starting at 300 (0.3) counts and one at 100 (0.1) does not. While isChangePlane is
            // true, a drag inside the band leaves the flags and deltaMove unchanged.
            if (uictrl.gesture.isMove && uictrl.gesture.beganPos.y / Screen.height >= 0.2f && uictrl.gesture.beganPos.y / Screen.height <= 0.85f)
            {
                if (!isChangePlane)
                {
                    isRotateByHand = true;
                    isAutoRotate = false;
                    deltaMove = uictrl.gesture.deltaMove;
                }
            }
            else
            {
                isAutoRotate = true;
                isRotateByHand = false;
            }
        }
        // Outside MyPlane and PlaneShow the flags keep their last values. If neither flag is set,
        // deltaAngle and deltaPos keep last frame's values.
        if (isAutoRotate)
        {
            deltaAngle = autoRotateSpeed * PlaneShowGameManager.deltaTime;
            deltaPos = 0f;
        }
        else if (isRotateByHand)
        {
            // A horizontal drag yaws at five times the raw rate. For example, deltaMove.x 20 at
            // deltaTime 0.02 gives 2 degrees before clamping.
            deltaAngle = deltaMove.x * PlaneShowGameManager.deltaTime * 5f;
            deltaPos = deltaMove.y * PlaneShowGameManager.deltaTime;
        }
        // Caps the magnitude and keeps the sign, so with maxRotateSpeed 3 a step of -5 becomes -3.
        if (Mathf.Abs(deltaAngle) > maxRotateSpeed)
        {
            if (deltaAngle > 0f)
            {
                deltaAngle = maxRotateSpeed;
            }
            else
            {
                deltaAngle = -maxRotateSpeed;
            }
        }
        if (Mathf.Abs(deltaPos) > maxDeltaMove)
        {
            if (deltaPos > 0f)
            {
                deltaPos = maxDeltaMove;
            }
            else
            {
                deltaPos = -maxDeltaMove;
            }
        }
        // deltaPos is subtracted, so a positive vertical drag lowers the rig, which is then
        // clamped to the min/max height.
        float posy = transform.position.y - deltaPos;
        if (posy < minPosy)
        {
            posy = minPosy;
        }
        else if (posy > maxPosy)
        {
            posy = maxPosy;
        }
        transform.position = new Vector3(transform.position.x, posy, transform.position.z);
        // Only yaw accumulates; the x and z angles are kept as they are.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, deltaAngle + transform.eulerAngles.y, transform.eulerAngles.z);
        // Aiming after the move keeps the camera on the plane when the rig height has changed this
        // frame.
        planeshowCamera.transform.LookAt(PlaneTarget);
    }
}
