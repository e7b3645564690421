/*
 * Places the main camera around its target, the PassengerPlane by default, each LateUpdate, in one
 * of four views chosen by switchVision. View 1 follows behind with damped yaw and height. Views 2
 * and 4 sit ahead of the plane and copy its rotation. View 3 sits ahead and to the left, looking
 * back at the plane. After placement, an optional three-step dip adjusts the height, and in
 * forced-landing mode the viewport rect is oscillated. InitPos, SetFirstVision and setSuccessPos
 * snap the camera directly; setSuccessPos also sets hasSet, which stops all LateUpdate work until
 * Reset.
 */
using UnityEngine;

public class MainCameraSmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float height;
    public float heightDamping;
    public float rotationDamping;
    public float maxDistance;
    public float minDistance;
    public float distanceLerpSpeedWhenAddSpeed;
    public float distanceLerpSpeedWhenReduceSpeed;
    public float forthVisionDistance;
    public float thirdVisionDistance;
    public float successDistance;
    public float successHeight;
    /// <summary>
    /// Current view, 1 to 4; LateUpdate wraps any value above 4 back to 1, and a value of 0 or less
    /// matches no view branch, so the camera is not placed.
    /// </summary>
    public int switchVision = 1;

    private Transform myTransform;
    private Quaternion currentRotation;
    private float wantedRotationAngle;
    private float wantedHeight;
    private float currentRotationAngle;
    private float currentHeight;
    private Vector3 cameraDirect;
    /// <summary>
    /// Scratch components shared by every placement step: each step reads x and z from a horizontal
    /// offset, replaces y with its own height, then writes the three back.
    /// </summary>
    private float posx;
    private float posy;
    private float posz;
    private float anglex;
    private float angley;
    private float anglez;

    private float intertialMoveSpeed;
    public float intertialSpeedLerpSpeed;
    public float intertialMoveTime;

    /// <summary>
    /// Steps of the height dip started by setLandingMomment; LateUpdate hands each flag on to the
    /// next.
    /// </summary>
    private bool landing_momment1;
    private bool landing_momment2;
    private bool landing_momment3;
    private float oldAnglex;
    private float newHeight;

    public float lookAtFollowSpeed;

    /// <summary>
    /// Centre of the destroy shake; each axis swings within plus or minus shakeDistance of it.
    /// </summary>
    private Vector3 startShakePos;
    private float hasShakeTime;
    public float shakeTimeLength;
    public float shakeDistance;
    public float shakeSpeed;
    private bool toRight;
    private bool toTop;
    private bool toForward;
    private bool shaking;
    public float lookLerpSpeed;
    public float posLerpSpeed;
    /// <summary>
    /// Set by setSuccessPos; while true LateUpdate does nothing, so the success shot stays fixed
    /// until Reset clears it.
    /// </summary>
    private bool hasSet;
    public float currentShakeSpeed;

    /// <summary>
    /// In each range, x is the lower and y the upper bound of the viewport offset used by
    /// shakeWhenForceLanding.
    /// </summary>
    public Vector2 leftRightRange;
    public Vector2 bottomTopRange;

    /// <summary>
    /// Current viewport offsets; they start at 0 and Reset does not clear them, so a later shake
    /// resumes from the last offset.
    /// </summary>
    private float viewportX;
    private float viewportY;
    private bool toRightForce;
    private bool toTopForce;
    void Start()
    {
        // myTransform and transform refer to the same component; the methods below use both.
        myTransform = transform;
        landing_momment1 = false;
        landing_momment2 = false;
        landing_momment3 = false;
        // Falls back to the plane singleton when no target was assigned in the inspector.
        if (target == null)
        {
            target = PassengerPlane.instance.transform;
        }
    }
    /// <summary>
    /// Snaps the camera ahead of the plane at forthVisionDistance, with the plane's full rotation,
    /// the same placement as view 4. It still sets switchVision to 1, so the next LateUpdate damps
    /// from here toward the follow-behind place.
    /// </summary>
    private void InitPos()
    {
        switchVision = 1;
        distance = forthVisionDistance;
        float cameraHeight = PassengerPlane.instance.transform.position.y;
        // eulerAngles.x is reported in 0 to 360, so a pitch of -10 degrees reads as 350. With
        // distance 20, 350 gives a Sin of about -0.19 and a height of y - 3.84 + 8, while 10 gives
        // about 0.17 and y - 3.46 + 8.
        if (PassengerPlane.instance.transform.eulerAngles.x > 300f)
        {
            cameraHeight = PassengerPlane.instance.transform.position.y + Mathf.Sin(PassengerPlane.instance.transform.eulerAngles.x * 0.0174f) * distance + 8f;
        }
        else
        {
            cameraHeight = PassengerPlane.instance.transform.position.y - Mathf.Sin(PassengerPlane.instance.transform.eulerAngles.x * 0.0174f) * distance + 8f;
        }

        float planeYaw = PassengerPlane.instance.transform.eulerAngles.y;
        Quaternion yawRotation = Quaternion.Euler(0, planeYaw, 0);

        // Only the yaw is used for the offset, so it stays level; y is then replaced by
        // cameraHeight.
        transform.position = PassengerPlane.instance.transform.position;
        transform.position += yawRotation * Vector3.forward * distance;
        posx = transform.position.x;
        posy = cameraHeight;
        posz = transform.position.z;
        transform.position = new Vector3(posx, posy, posz);
        transform.eulerAngles = PassengerPlane.instance.transform.eulerAngles;
    }
    /// <summary>
    /// Rebinds the target to the current plane singleton, then snaps the camera into place.
    /// </summary>
    public void Loader()
    {
        target = PassengerPlane.instance.transform;
        InitPos();
    }
    /// <summary>
    /// Snaps the camera and clears the destroy-shake, success and viewport-direction state;
    /// landing_momment2, landing_momment3 and the viewport offsets keep their values.
    /// </summary>
    public void Reset()
    {
        InitPos();
        hasShakeTime = 0f;
        landing_momment1 = false;
        shaking = false;
        toRight = false;
        toTop = false;
        toForward = false;
        toRightForce = false;
        toTopForce = false;
        hasSet = false;
    }

    /// <summary>
    /// Snaps view 1 without damping: minDistance behind along the plane's yaw, height above it,
    /// looking at it, so the following LateUpdate damping starts from the settled place.
    /// </summary>
    public void SetFirstVision()
    {
        switchVision = 1;

        float planeYaw = target.eulerAngles.y;
        float cameraHeight = target.position.y + height;
        distance = minDistance;
        Quaternion yawRotation = Quaternion.Euler(0, planeYaw, 0);
        transform.position = target.position;
        transform.position -= yawRotation * Vector3.forward * distance;
        posx = transform.position.x;
        posy = cameraHeight;
        posz = transform.position.z;
        transform.position = new Vector3(posx, posy, posz);
        transform.LookAt(target);
    }
    /// <summary>
    /// Moves the camera along its own forward axis by the plane's fly_speed for one frame of
    /// GameManager.deltaTime.
    /// </summary>
    void IntertialMove()
    {
        transform.position += transform.forward * GameManager.deltaTime * PassengerPlane.instance.fly_speed;
    }
    //判断是否需要延缓飞机位置变动（飞机状态发生变化时）
    public void setLandingMomment()
    {
        // The three dip steps run in LateUpdate after the view placement.
        landing_momment1 = true;
    }
    void LateUpdate()
    {
        // Re-acquires the target each frame if it was cleared, and returns when it is still null.
        if (target == null)
        {
            target = PassengerPlane.instance.transform;
        }
        if (target == null)
        {
            return;
        }

        // While the plane has succeeded but GameManager.instance.isOriginComplete is false, the
        // camera is left where it is.
        if (PassengerPlane.instance.isSuccess && !GameManager.instance.isOriginComplete)
        {
            return;
        }
        if (!hasSet)
        {
            if (switchVision > 4)
            {
                switchVision = 1;
            }

            // distance eases toward maxDistance while boosting and toward minDistance otherwise;
            // with distance 10, maxDistance 20 and t = 0.1 it becomes 11, and Lerp clamps t at 1.
            // Views 2, 3 and 4 overwrite distance below, so the easing only shows in view 1.
            if (PassengerPlane.instance.isAdd_speed)
            {
                distance = Mathf.Lerp(distance, maxDistance, GameManager.deltaTime * distanceLerpSpeedWhenAddSpeed);
            }
            else
            {
                distance = Mathf.Lerp(distance, minDistance, GameManager.deltaTime * distanceLerpSpeedWhenReduceSpeed);
            }

            if (switchVision == 1)
            {
                // View 1 damps from the camera's own current yaw and height, and LerpAngle takes
                // the short way across 0/360. The plane's pitch and roll are ignored.
                wantedRotationAngle = target.eulerAngles.y;
                wantedHeight = target.position.y + height;

                currentRotationAngle = transform.eulerAngles.y;
                currentHeight = transform.position.y;

                currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * GameManager.deltaTime);
                currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * GameManager.deltaTime);

                currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

                // While shaking, the follow placement is skipped and ShakeWhenPlaneDestroy moves
                // the camera around startShakePos instead.
                if (!shaking)
                {
                    // Starting at the target and stepping back along the damped yaw puts the
                    // camera distance units behind; y is then swapped for the damped height before
                    // LookAt.
                    myTransform.position = target.position;
                    myTransform.position -= currentRotation * Vector3.forward * distance;
                    posx = myTransform.position.x;
                    posy = currentHeight;
                    posz = myTransform.position.z;
                    myTransform.position = new Vector3(posx, posy, posz);

                    transform.LookAt(target);
                }
                else
                {
                    ShakeWhenPlaneDestroy();
                }
                // Writes a per-view value into the plane: 1 for view 1 and 5 for the other views.
                PassengerPlane.instance.shakeDis = 1.0f;
            }
            else if (switchVision == 2)
            {
                // View 2 sits minDistance ahead along the yaw, using the same pitch-based height
                // as InitPos, and copies the plane's rotation without damping.
                distance = minDistance;
                //高度保持和飞机一致
                wantedHeight = target.position.y;
                if (target.eulerAngles.x > 300f)
                {
                    wantedHeight = target.position.y + Mathf.Sin(target.eulerAngles.x * 0.0174f) * distance + 8f;
                }
                else
                {
                    wantedHeight = target.position.y - Mathf.Sin(target.eulerAngles.x * 0.0174f) * distance + 8f;
                }
                wantedRotationAngle = target.eulerAngles.y;

                currentRotation = Quaternion.Euler(0, wantedRotationAngle, 0);
                myTransform.position = target.position;
                myTransform.position += currentRotation * Vector3.forward * distance;
                posx = myTransform.position.x;
                posy = wantedHeight;
                posz = myTransform.position.z;
                myTransform.position = new Vector3(posx, posy, posz);
                myTransform.eulerAngles = target.eulerAngles;
                PassengerPlane.instance.shakeDis = 5f;
            }
            else if (switchVision == 3)
            {
                // In forced-landing mode before success, switchVision is incremented to 4 before
                // it is passed to SetVision. This frame still places view 3, and the next frame
                // takes the view 4 branch.
                if (PlayingMethod.method == PlayingMethod.Method.PassengerForceLanding && !PassengerPlane.instance.isSuccess)
                {
                    GameManager.instance.uiCtrl.uiplayPassenger.SetVision(++switchVision);
                }
                distance = minDistance;
                wantedHeight = target.position.y + height;
                wantedRotationAngle = target.eulerAngles.y;
                currentRotation = Quaternion.Euler(0, wantedRotationAngle, 0);
                transform.position = target.position;
                // (-1, 0, 1) rotated by the yaw points forward and to the left. Its length is
                // about 1.414, so the camera lands about 14.1 from the plane when
                // thirdVisionDistance is 10.
                cameraDirect = new Vector3(-1, 0, 1);
                myTransform.position += currentRotation * cameraDirect * thirdVisionDistance;
                posx = myTransform.position.x;
                posy = wantedHeight;
                posz = myTransform.position.z;
                myTransform.position = new Vector3(posx, posy, posz);
                myTransform.LookAt(target);
                PassengerPlane.instance.shakeDis = 5f;
            }
            else if (switchVision == 4)
            {
                // View 4 is view 2's placement at forthVisionDistance.
                distance = forthVisionDistance;
                wantedHeight = target.position.y;
                if (target.eulerAngles.x > 300f)
                {
                    wantedHeight = target.position.y + Mathf.Sin(target.eulerAngles.x * 0.0174f) * distance + 8f;
                }
                else
                {
                    wantedHeight = target.position.y - Mathf.Sin(target.eulerAngles.x * 0.0174f) * distance + 8f;
                }
                wantedRotationAngle = target.eulerAngles.y;
                currentRotation = Quaternion.Euler(0, wantedRotationAngle, 0);
                myTransform.position = target.position;
                myTransform.position += currentRotation * Vector3.forward * distance;
                posx = myTransform.position.x;
                posy = wantedHeight;
                posz = myTransform.position.z;
                myTransform.position = new Vector3(posx, posy, posz);
                myTransform.eulerAngles = target.eulerAngles;
                PassengerPlane.instance.shakeDis = 5f;
            }

            // Step 1 lowers toward 8 below with t = 20·dt. The remaining gap, 8·(1 − t), is never
            // above 8, so it hands over to step 2 in the same pass. Steps 2 and 3 also end in one
            // pass whenever dt is positive, so all three usually run in one frame: with dt 0.02
            // that is down 3.2, up 1.0 and down 0.5, 2.7 lower overall.
            if (landing_momment1)
            {
                currentHeight = myTransform.position.y;
                newHeight = currentHeight - 8f;
                currentHeight = Mathf.Lerp(currentHeight, newHeight, 20 * GameManager.deltaTime);
                posx = myTransform.position.x;
                posy = currentHeight;
                posz = myTransform.position.z;
                transform.position = new Vector3(posx, posy, posz);
                if (Mathf.Abs(currentHeight - newHeight) <= 8f)
                {
                    landing_momment1 = false;
                    landing_momment2 = true;
                }
            }
            // Step 2 rises toward 5 above with t = 10·dt; its gap of 5·(1 − t) is under 5 for any
            // positive t.
            if (landing_momment2)
            {
                currentHeight = myTransform.position.y;
                newHeight = currentHeight + 5f;
                currentHeight = Mathf.Lerp(currentHeight, newHeight, 10 * GameManager.deltaTime);
                posx = myTransform.position.x;
                posy = currentHeight;
                posz = myTransform.position.z;
                myTransform.position = new Vector3(posx, posy, posz);
                if (Mathf.Abs(currentHeight - newHeight) < 5f)
                {
                    landing_momment2 = false;
                    landing_momment3 = true;
                }
            }
            // Step 3 lowers toward 5 below with t = 5·dt, then the sequence is over.
            if (landing_momment3)
            {
                currentHeight = myTransform.position.y;
                newHeight = currentHeight - 5f;
                currentHeight = Mathf.Lerp(currentHeight, newHeight, 5 * GameManager.deltaTime);
                posx = myTransform.position.x;
                posy = currentHeight;
                posz = myTransform.position.z;
                myTransform.position = new Vector3(posx, posy, posz);
                if (Mathf.Abs(currentHeight - newHeight) < 5f)
                {
                    landing_momment3 = false;
                }
            }
            // The viewport shake runs only in forced-landing mode, while off the runway and before
            // game over; otherwise the viewport is whole again.
            if (PlayingMethod.method == PlayingMethod.Method.PassengerForceLanding && !PassengerPlane.instance.isOnRunway && !GameManager.gameOver)
            {
                shakeWhenForceLanding();
            }
            else
            {
                camera.rect = new Rect(0, 0, 1, 1);
            }
        }
    }

    /// <summary>
    /// Snaps a fixed success shot successDistance ahead along the plane's yaw and successHeight
    /// above it, looking back at it. hasSet then freezes LateUpdate, including the viewport branch.
    /// </summary>
    public void setSuccessPos()
    {
        wantedRotationAngle = target.eulerAngles.y;
        wantedHeight = target.position.y + successHeight;

        currentRotationAngle = target.eulerAngles.y;

        currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        myTransform.position = target.position;
        myTransform.position += currentRotation * Vector3.forward * successDistance;
        posx = myTransform.position.x;
        posy = wantedHeight;
        posz = myTransform.position.z;
        myTransform.position = new Vector3(posx, posy, posz);

        myTransform.LookAt(target);
        hasSet = true;
    }

    /// <summary>
    /// Ping-pongs the viewport origin between the bounds of each range, clamping and flipping
    /// direction at each end, and uses Time.deltaTime rather than GameManager.deltaTime. With range
    /// (-0.02, 0.02), speed 0.5 and 0.02 s frames, each step is 0.01 and one sweep takes four
    /// frames. Width and height stay 1, so the offset shifts the rendered view by that fraction of
    /// the screen.
    /// </summary>
    public void shakeWhenForceLanding()
    {
        if (toRightForce)
        {
            viewportX += currentShakeSpeed * Time.deltaTime;
            if(viewportX >= leftRightRange.y)
            {
                toRightForce = false;
                viewportX = leftRightRange.y;
            }
        }
        else
        {
            viewportX -= currentShakeSpeed * Time.deltaTime;
            if (viewportX <= leftRightRange.x)
            {
                toRightForce = true;
                viewportX = leftRightRange.x;
            }
        }
        if (toTopForce)
        {
            viewportY += currentShakeSpeed * Time.deltaTime;
            if (viewportY >= bottomTopRange.y)
            {
                toTopForce = false;
                viewportY = bottomTopRange.y;
            }
        }
        else
        {
            viewportY -= currentShakeSpeed * Time.deltaTime;
            if (viewportY <= bottomTopRange.x)
            {
                toTopForce = true;
                viewportY = bottomTopRange.x;
            }
        }
        camera.rect = new Rect(viewportX, viewportY, 1, 1);
    } 

    /// <summary>
    /// Only view 1's branch calls the shake step, and it stops once shakeTimeLength has passed.
    /// </summary>
    public void StartShakeWhenPlaneDestroy()
    {
        shaking = true;
        hasShakeTime = 0;
        startShakePos = transform.position;
    }

    /// <summary>
    /// Each axis moves at shakeSpeed toward one bound, then clamps and reverses, tracing a triangle
    /// wave of amplitude shakeDistance; after Reset every axis first moves negative. With
    /// shakeSpeed 10 and dt 0.02 each step is 0.2, so a full swing of 2 when shakeDistance is 1
    /// takes ten frames.
    /// </summary>
    void ShakeWhenPlaneDestroy()
    {
        posx = myTransform.position.x;
        posy = myTransform.position.y;
        posz = myTransform.position.z;
        if (toRight)
        {
            posx += GameManager.deltaTime * shakeSpeed;
            if (posx >= startShakePos.x + shakeDistance)
            {
                posx = startShakePos.x + shakeDistance;
                toRight = false;
            }
        }
        else
        {
            posx -= GameManager.deltaTime * shakeSpeed;
            if (posx <= startShakePos.x - shakeDistance)
            {
                posx = startShakePos.x - shakeDistance;
                toRight = true;
            }
        }
        if (toTop)
        {
            posy += GameManager.deltaTime * shakeSpeed;
            if (posy >= startShakePos.y + shakeDistance)
            {
                toTop = false;
                posy =startShakePos.y + shakeDistance;
            }
        }
        else
        {
            posy -= GameManager.deltaTime * shakeSpeed;
            if (posy <= startShakePos.y - shakeDistance)
            {
                toTop = true;
                posy = startShakePos.y - shakeDistance;
            }
        }
        if (toForward)
        {
            posz += GameManager.deltaTime * shakeSpeed;
            if (posz >= startShakePos.z + shakeDistance)
            {
                toForward = false;
                posz = startShakePos.z + shakeDistance;
            }
        }
        else
        {
            posz -= GameManager.deltaTime * shakeSpeed;
            if (posz <= startShakePos.z - shakeDistance)
            {
                toForward = true;
                posz = startShakePos.z - shakeDistance;
            }
        }
        myTransform.position = new Vector3(posx, posy, posz);
        // Once the summed time passes shakeTimeLength, normal follow resumes the next frame from
        // wherever the shake left the camera.
        hasShakeTime += GameManager.deltaTime;
        if (hasShakeTime > shakeTimeLength)
        {
            shaking = false;
        }
    }
}
