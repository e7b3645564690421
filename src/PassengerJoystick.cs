/*
 * Moves this transform with joystick input. Each Update turns JoyStickCtrlBt's ratios and
 * direction flags into a wanted roll, pitch and z offset around the pose saved on the first
 * Update, then steps toward them at fixed rates. Init replaces the inspector limits with 10 units,
 * 30 degrees and 50 degrees per second.
 */
using UnityEngine;

public class PassengerJoystick : MonoBehaviour
{
    public JoyStickCtrlBt guiJoy;
    public float maxDeltaAnglez;
    public float maxDeltaAnglex;
    public float maxDeltaz;
    public float rotated_speed;

    private float anglex;
    private float anglez;
    private bool hasInit = false;
    public static PassengerJoystick instance;
    private Vector3 originAngle;
    private Vector3 originPos;
    private float posz;
    private float tiltAnglex;
    private float tiltAnglez;
    private float tranlate_speed;
    private float wantedAnglex;
    private float wantedAnglez;
    private float wantedPosz;

    void Awake()
    {
        instance = this;
    }

    private void Init()
    {
        maxDeltaz = 10f;
        maxDeltaAnglez = 30f;
        maxDeltaAnglex = 30f;
        rotated_speed = 50f;
        // Position and pitch reach full deflection together: 10 / 30 × 50 ≈ 16.7 units per second
        // covers 10 units in 0.6 s, the time 50 degrees per second takes for 30 degrees.
        tranlate_speed = (this.maxDeltaz / this.maxDeltaAnglex) * rotated_speed;
        originPos = base.transform.position;
        originAngle = base.transform.eulerAngles;
        wantedPosz = base.transform.position.z;
        wantedAnglex = base.transform.eulerAngles.x;
        wantedAnglez = base.transform.eulerAngles.z;
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Snaps to the pose saved by Init and aims at it, so there is no easing back.
    /// </summary>
    public void Reset()
    {
        base.transform.position = originPos;
        base.transform.eulerAngles = originAngle;
        wantedPosz = originPos.z;
        wantedAnglex = originAngle.x;
        wantedAnglez = originAngle.z;
    }

    private void Update()
    {
        if (!hasInit)
        {
            hasInit = true;
            Init();
        }
        // Left adds ratiox × 30 degrees to the saved roll, right subtracts it, and centre restores
        // it; when none of the three is set, the last wanted value stays.
        if (this.guiJoy.isLeft)
        {
            this.wantedAnglez = this.originAngle.z + JoyStickCtrlBt.ratiox * this.maxDeltaAnglez;
        }
        else if (this.guiJoy.isRight)
        {
            this.wantedAnglez = this.originAngle.z - JoyStickCtrlBt.ratiox * this.maxDeltaAnglez;
        }
        else if (this.guiJoy.isMiddleOfLeftRight)
        {
            this.wantedAnglez = this.originAngle.z;
        }
        // Up lowers both z and pitch and down raises them; ratioy 0.5 moves the wanted values by 5
        // units and 15 degrees.
        if (this.guiJoy.isUp)
        {
            this.wantedPosz = this.originPos.z - JoyStickCtrlBt.ratioy * this.maxDeltaz;
            this.wantedAnglex = this.originAngle.x - JoyStickCtrlBt.ratioy * this.maxDeltaAnglex;
        }
        else if (this.guiJoy.isDown)
        {
            this.wantedPosz = this.originPos.z + JoyStickCtrlBt.ratioy * this.maxDeltaz;
            this.wantedAnglex = this.originAngle.x + JoyStickCtrlBt.ratioy * this.maxDeltaAnglex;
        }
        else if (this.guiJoy.isMiddleOfUpDown)
        {
            this.wantedPosz = this.originPos.z;
            this.wantedAnglex = this.originAngle.x;
        }
        anglez = base.transform.eulerAngles.z;
        anglex = base.transform.eulerAngles.x;
        posz = base.transform.position.z;
        // MoveTowardsAngle steps at most rotated_speed × dt degrees and takes the short way across
        // 0/360; the y rotation is forced to 0.
        anglez = Mathf.MoveTowardsAngle(anglez, this.wantedAnglez, GameManager.deltaTime * this.rotated_speed);
        anglex = Mathf.MoveTowardsAngle(anglex, this.wantedAnglex, GameManager.deltaTime * this.rotated_speed);
        base.transform.eulerAngles = new Vector3(anglex, 0f, anglez);
        posz = Mathf.MoveTowards(posz, this.wantedPosz, GameManager.deltaTime * tranlate_speed);
        base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, posz);
        tiltAnglez = base.transform.eulerAngles.z;
        tiltAnglex = base.transform.eulerAngles.x;
        // Folds wrapped angles back, so 350 becomes 10; only values above 300 are folded.
        if (tiltAnglez > 300f)
        {
            tiltAnglez = 360f - tiltAnglez;
        }
        if (tiltAnglex > 300f)
        {
            tiltAnglex = 360f - tiltAnglex;
        }
    }
}
