/*
 * A chase camera for BattlePlane, run in LateUpdate so it reads the plane's transform after the
 * plane has moved that frame. switchVision selects one of four views. View 1 follows from behind
 * with damped yaw and height and plays the crash shake. Views 2 and 4 sit ahead of the plane and
 * copy its orientation. View 3 sits at a side offset, and in fighting mode it moves itself on to
 * view 4. Start fixes the base distances and calls InitPos. Reset recentres the camera.
 * setSuccessPos places it once for a win, and its hasSet flag can freeze LateUpdate.
 * StartShakeWhenPlaneDestroy must run before any shake plays.
 */
using UnityEngine;

public class BattlePlaneCamera : MonoBehaviour {

    /// <summary>
    /// Valid views are 1 to 4, and any value above 4 wraps back to 1 at the start of the view
    /// choice.
    /// </summary>
    public int switchVision = 1;
    /// <summary>
    /// Start sets this to 20. In view 1 it then drifts each frame toward maxDistance or
    /// minDistance, so 20 is only the starting value.
    /// </summary>
    public float distance;
    public float thirdVisionDistance;
    public float heightStandard;
    /// <summary>
    /// Overwritten at runtime: it is set to 5 during auto-move or end-pass and eased toward 100
    /// while passing a ring.
    /// </summary>
    public float heightDamping;
    public float rotationDamping;
    public float rotationLerpSpeed;
    public float positionLerpSpeed;
    public float minFollowDistance;
    public float followPlanePercent;
    public float maxFollowSpeed;
    public float minFollowSpeed;
    public float addFollowSpeedLerpSpeed;
    public float reduceFollowSpeedLerpSpeed;
    public float wantedPosLerpSpeed;
    public float minflySpeedOnlerp;
    public float autoMoveFollowSpeed;
    public float maxDistance;
    public float minDistance;
    public float distanceLerpSpeedWhenAddSpeed;
    public float distanceLerpSpeedWhenReduceSpeed;
    public float successHeight;
    public float successDistance;
    public float shakeSpeed;
    public float shakeTimeLength;
    public float shakeDistance;
    private float anglex, angley, anglez, currentDistance;
    private float currentFollowSpeed;
    private Vector3 currentNeedPos;
    private int cursor;
    /// <summary>
    /// Set by setSuccessPos and cleared by Reset. In fighting mode it holds the camera still after
    /// a success until the original completion arrives.
    /// </summary>
    private bool hasSet;
    private float hasShakeTime;
    /// <summary>
    /// Vertical offset above the plane used for view 1. Start seeds it with heightStandard.
    /// </summary>
    private float height;
    private Transform myTransform, target;
    private Vector3 needPos, oldNeedPos;
    private Quaternion needRotation;
    private float posx, posy, posz;
    private float previousToSubPlaneDis;
    private bool shaking;
    /// <summary>
    /// Centre of the shake: each axis swings between this position plus and minus shakeDistance.
    /// </summary>
    private Vector3 startShakePos;
    private float timeFactor;
    /// <summary>
    /// Per-axis travel direction of the shake. These flags are not reset, so a new shake continues
    /// in whatever direction the last one ended.
    /// </summary>
    private bool toForward, toRight, toTop;

    /// <summary>
    /// Places the camera distance units behind the plane, using its yaw only, at height above it,
    /// and points it at the plane. It also resets the view to 1. For example, a plane at (0,10,0)
    /// with yaw 0, distance 20 and height 8 puts the camera at (0,18,-20).
    /// </summary>
    private void InitPos() {
        if (target == null) {
            target = BattlePlane.instance.transform;
        }
        cursor = 0;
        switchVision = 1;
        float rotation = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        Quaternion yawRotation = Quaternion.Euler(0, rotation, 0);
        myTransform.position = target.position;
        myTransform.position -= yawRotation * Vector3.forward * distance;
        posx = myTransform.position.x;
        posy = wantedHeight;
        posz = myTransform.position.z;
        myTransform.position = new Vector3(posx, posy, posz);
        myTransform.LookAt(target);
    }

    void LateUpdate() {
        if (BattlePlane.instance != null) {
            if (target == null) {
                target = BattlePlane.instance.transform;
            }
            // Runs when the plane has not succeeded, or the original completion has happened, or
            // the mode is fighting. Even then it stays frozen for a fighting-mode success that is
            // not yet originally complete once setSuccessPos has run. A success in any other mode
            // before the original completion also freezes the camera.
            if (target != null &&
                 (!BattlePlane.instance.isSuccess
                 || GameManager.instance.isOriginComplete
                 || PlayingMethod.method == PlayingMethod.Method.BattleFighting)
                 && !(BattlePlane.instance.isSuccess && !GameManager.instance.isOriginComplete && PlayingMethod.method == PlayingMethod.Method.BattleFighting && hasSet)
                 ) {
                float rotation = target.eulerAngles.y;
                float wantedHeight = target.position.y + height;


                // Boosting or flying slower than minflySpeedOnlerp eases toward minFollowSpeed,
                // and otherwise toward maxFollowSpeed. Mathf.Lerp clamps its factor, so a factor
                // of 1 or more jumps straight to the target.
                if (BattlePlane.instance.isAdd_speed || BattlePlane.instance.fly_speed < minflySpeedOnlerp) {
                    currentFollowSpeed = Mathf.Lerp(currentFollowSpeed, minFollowSpeed, GameManager.deltaTime * addFollowSpeedLerpSpeed);
                } else {
                    currentFollowSpeed = Mathf.Lerp(currentFollowSpeed, maxFollowSpeed, GameManager.deltaTime * reduceFollowSpeedLerpSpeed);
                }
                // Only auto-move, ring passing and end-pass change height. In any other state the
                // last height is kept.
                if (BattlePlane.instance.isAutoMove) {
                    height = heightStandard;
                    heightDamping = 5;
                } else if (BattlePlane.instance.isPassingRing) {
                    float newHeight;
                    // Unity reports pitch from 0 to 360, and values above 270 mean the nose is up
                    // by 360 minus x degrees. The camera then sits lower, on a line tilted with
                    // the plane. With heightStandard 8 and distance 20, a 30-degree climb (x of
                    // 330) gives about 8*0.867 - 20*0.498, roughly -3. A 30-degree dive gives
                    // roughly 16.9.
                    if (target.eulerAngles.x > 270) {
                        float angle = 360 - target.eulerAngles.x;
                        angle *= 0.0174f;//(2*PI/360)
                        newHeight = heightStandard * Mathf.Cos(angle) - distance * Mathf.Sin(angle);
                    } else {
                        float angle = target.eulerAngles.x * 0.0174f;
                        newHeight = heightStandard * Mathf.Cos(angle) + distance * Mathf.Sin(angle);
                    }
                    height = Mathf.Lerp(height, newHeight, GameManager.deltaTime * 5f);
                    // Raising the damping toward 100 makes the camera height track the new value
                    // quickly while a ring is being passed.
                    heightDamping = Mathf.Lerp(heightDamping, 100, GameManager.deltaTime);
                } else if (BattlePlane.instance.isEndPass) {
                    height = Mathf.Lerp(height, heightStandard, GameManager.deltaTime);
                    heightDamping = 5;
                }
                float wantedDistance = distance;
                // During auto-move, wantedDistance stays at distance and wantedHeight keeps the
                // value from before this frame's height update.
                if (!BattlePlane.instance.isAutoMove) {
                    if (BattlePlane.instance.isAdd_speed) {
                        // Boosting pulls the camera 5 units further back. wantedHeight keeps the
                        // value computed from the previous height, plus 3 at end-pass.
                        wantedDistance = distance + 5;
                        if (BattlePlane.instance.isEndPass) {
                            wantedHeight += 3;
                        }
                    } else {
                        wantedDistance = distance;
                        // Recomputed so the non-boost path uses the height just updated above.
                        wantedHeight = target.position.y + height;
                    }
                }

                currentDistance = Mathf.Lerp(currentDistance, wantedDistance, GameManager.deltaTime);

                if(switchVision > 4) {//loop
                    switchVision = 1;
                }
                // Distance widens while boosting and narrows otherwise, so the gap shows the speed
                // change.
                if(switchVision == 1) {//+Way
                    if(BattlePlane.instance.isAdd_speed) {
                        distance = Mathf.Lerp(distance, maxDistance, GameManager.deltaTime * distanceLerpSpeedWhenAddSpeed);
                    }else {
                        distance = Mathf.Lerp(distance, minDistance, GameManager.deltaTime * distanceLerpSpeedWhenReduceSpeed);
                    }
                    float currentRotation = transform.eulerAngles.y;
                    float currentHeight = transform.position.y;

                    // LerpAngle takes the short way around 360 degrees. A camera yaw of 350 moving
                    // toward 10 passes through 0 rather than sweeping back through 180.
                    currentRotation = Mathf.LerpAngle(currentRotation, rotation, rotationDamping * GameManager.deltaTime);
                    currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * GameManager.deltaTime);

                    Quaternion yawRotation = Quaternion.Euler(0, currentRotation, 0);

                    // While shaking, the follow step is skipped so the shake moves around
                    // startShakePos instead of being overwritten each frame. This branch is the
                    // only place the shake runs.
                    if(!shaking) {
                        myTransform.position = target.position;
                        myTransform.position -= yawRotation * Vector3.forward * distance;
                        posx = myTransform.position.x;
                        posy = currentHeight;
                        posz = myTransform.position.z;
                        myTransform.position = new Vector3(posx, posy, posz);
                        myTransform.LookAt(target);
                    }
                    if(shaking) {
                        ShakeWhenPlaneDestroy();
                    }
                }else if(switchVision == 2) {//-Way
                    // Views 2 and 4 sit ahead of the plane, at plus forward times wantedDistance.
                    // Height is offset by sin(pitch) times distance, plus 8. At pitch 0 that is
                    // plane height + 8.
                    if(target.eulerAngles.x > 300) {
                        wantedHeight = target.position.y + Mathf.Sin(target.eulerAngles.x * 0.0174f) * distance + 8;
                    }else {
                        wantedHeight = target.position.y - Mathf.Sin(target.eulerAngles.x * 0.0174f) * distance + 8;
                    }
                    // The camera is placed ahead of the plane along its yaw. It is not pointed at
                    // the plane; it takes the plane's pitch and yaw and keeps its own roll.
                    Quaternion yawRotation = Quaternion.Euler(0, rotation, 0);
                    myTransform.position = target.position;
                    myTransform.position += yawRotation * Vector3.forward * wantedDistance;
                    posx = myTransform.position.x;
                    posy = wantedHeight;
                    posz = myTransform.position.z;
                    myTransform.position = new Vector3(posx, posy, posz);
                    myTransform.eulerAngles = new Vector3(target.eulerAngles.x, target.eulerAngles.y, myTransform.eulerAngles.z);
                }else if(switchVision == 3) {//First Way
                    if(PlayingMethod.method == PlayingMethod.Method.BattleFighting && !BattlePlane.instance.isSuccess && !GameManager.gameOver) {
                        // The post-increment sets switchVision to 4 and passes 4 to the UI. The
                        // rest of this branch still positions the camera for this frame, and view
                        // 4 takes over on the next frame.
                        GameManager.instance.uiCtrl.uiplayBattle.SetVision(switchVision += 1);
                        GameManager.instance.uiCtrl.hideHintScreenshot();
                    }
                    // Rotated by yaw, this offset points forward-left of the plane. It is not
                    // normalised, so the horizontal gap is about 1.41 times thirdVisionDistance,
                    // for example about 14.1 for a value of 10.
                    Vector3 offsetVec = new Vector3(-1f,0,1);
                    wantedHeight = target.position.y+height;
                    Quaternion yawRotation = Quaternion.Euler(0, rotation, 0);
                    myTransform.position = target.position;
                    myTransform.position += yawRotation *  offsetVec * thirdVisionDistance;
                    posx = myTransform.position.x;
                    posy = wantedHeight;
                    posz = myTransform.position.z;
                    myTransform.position = new Vector3(posx, posy, posz);
                    myTransform.LookAt(target);
                }else if(switchVision == 4) {//Forth Way
                    if(target.eulerAngles.x > 300) {
                        //+
                        wantedHeight = target.position.y + Mathf.Sin(target.eulerAngles.x * 0.0174f) * distance + 8;
                    }else {
                        //-
                        wantedHeight = target.position.y - Mathf.Sin(target.eulerAngles.x * 0.0174f) * distance + 8;
                    }
                    Quaternion yawRotation = Quaternion.Euler(0, rotation, 0);
                    myTransform.position = target.position;
                    myTransform.position += yawRotation * Vector3.forward * wantedDistance;
                    posx = myTransform.position.x;
                    posy = wantedHeight;
                    posz = myTransform.position.z;
                    myTransform.position = new Vector3(posx, posy, posz);
                    // Unlike view 2, this copies the full rotation, so the camera also rolls with
                    // the plane.
                    myTransform.eulerAngles = target.eulerAngles;
                    
                }
            }
        }
    }
    /// <summary>
    /// Rebinds the target when a new plane instance exists; a null instance leaves the old target
    /// in place.
    /// </summary>
    public void Loader() {
        if (BattlePlane.instance != null) {
            target = BattlePlane.instance.transform;
        }
    }

    /// <summary>
    /// Recentres the camera and clears hasSet, so a frozen success camera starts following again.
    /// </summary>
    public void Reset() {
        InitPos();
        hasSet = false;
    }

    /// <summary>
    /// Puts the camera successDistance ahead of the plane and successHeight above it, looking back
    /// at the plane. It reads target directly, so target must already be set.
    /// </summary>
    public void setSuccessPos() {
        float rotation = target.eulerAngles.y;
        float wantedHeight = target.position.y + successHeight;
        Quaternion yawRotation = Quaternion.Euler(0, rotation, 0);
        myTransform.position = target.position;
        myTransform.position += yawRotation * Vector3.forward * successDistance;
        posx = myTransform.position.x;
        posy = wantedHeight;
        posz = myTransform.position.z;
        myTransform.position = new Vector3(posx, posy, posz);
        myTransform.LookAt(target);
        hasSet = true;
    }

    /// <summary>
    /// Each axis bounces on its own between startShakePos minus and plus shakeDistance, at
    /// shakeSpeed units per second. With shakeSpeed 10 and shakeDistance 0.5, one edge-to-edge
    /// swing of 1 unit takes 0.1 s. The shake ends once the accumulated time passes
    /// shakeTimeLength.
    /// </summary>
    void ShakeWhenPlaneDestroy() {

        float currentX = myTransform.position.x;
        float currentY = myTransform.position.y;
        float currentZ = myTransform.position.z;

        
        if(toRight) {
            currentX += GameManager.deltaTime * shakeSpeed;
            // Clamping to the edge before flipping keeps the swing within range even when a large
            // time step overshoots it.
            if(currentX >= startShakePos.x + shakeDistance) {
                currentX = startShakePos.x + shakeDistance;
                toRight = false;
            } 
        } else {
            currentX -= GameManager.deltaTime * shakeSpeed;
            if(currentX <= startShakePos.x - shakeDistance) {
                currentX =  startShakePos.x - shakeDistance;
                toRight = true;
            }
        }

        if(toTop) {
            currentY += GameManager.deltaTime * shakeSpeed;
            if(currentY >= startShakePos.y + shakeDistance) {
                toTop = false;
                currentY = startShakePos.y + shakeDistance;
            }
        } else {
            currentY -= GameManager.deltaTime * shakeSpeed;
            if(currentY <= startShakePos.y - shakeDistance) {
                toTop = true;
                currentY =  startShakePos.y - shakeDistance;
            }
        }

        if(toForward) {
            currentZ += GameManager.deltaTime * shakeSpeed;
            if(currentZ >= startShakePos.z + shakeDistance) {
                toForward = false;
                currentZ = startShakePos.z + shakeDistance;
            }
        } else {
            currentZ -= GameManager.deltaTime * shakeSpeed;
            if(currentZ <= startShakePos.z - shakeDistance) {
                toForward = true;
                currentZ =  startShakePos.z - shakeDistance;
            }
        }

        myTransform.position = new Vector3(currentX, currentY, currentZ);//no lerp
        hasShakeTime += GameManager.deltaTime;
        if(hasShakeTime > shakeTimeLength) {
            // Once shaking is false, view 1 resumes normal following on the next frame, snapping
            // back behind the plane.
            shaking = false;
        }
    }

    /// <summary>
    /// Hard-coded distance, damping and height override any Inspector values. myTransform must be
    /// cached before InitPos uses it.
    /// </summary>
    void Start() {
        myTransform = transform;
        distance = 20;
        rotationDamping = 10.0f;
        heightStandard = 8.0f;
        height = heightStandard;
        currentDistance = distance;
        currentFollowSpeed = minFollowSpeed;
        InitPos();
    }

    /// <summary>
    /// Records the current position as the shake centre and restarts the shake timer. The shake
    /// itself only plays while view 1 is active.
    /// </summary>
    public void StartShakeWhenPlaneDestroy() {
        shaking = true;
        hasShakeTime = 0;
        startShakePos = myTransform.position;
    }
}
