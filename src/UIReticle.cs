/*
 * Moves a reticle within a small range around its starting local position to follow the passenger
 * plane's pitch and roll. It samples the plane's angles every third frame. The offset on each axis
 * is the tilt as a fraction of the plane's limit, times maxDeltaMove, and the side of the offset
 * follows the side of the tilt.
 */
using UnityEngine;

public class UIReticle : MonoBehaviour
{
    public float maxDeltaMove; // 表盘最大移动量

    private Vector3 originPos; // 表盘原始位置
    private float ratiox;
    private float ratioy;
    private float tiltx;
    private float tiltz;

    // ---------------------------------- 自已的函数和事件函数  ---------------------------------
    public void Reset()
    {
        transform.localPosition = originPos;
    }

    // Use this for initialization
    private void Start()
    {
        // The placed position is captured here, so Reset and every offset measure from it.
        // maxDeltaMove is set to 0.25 whatever the inspector held.
        originPos = transform.localPosition;
        maxDeltaMove = 0.25f;
    }

    // Update is called once per frame
    private void Update()
    {
        if (PassengerPlane.instance != null && Time.frameCount % 3 == 0)
        {
            tiltx = PassengerPlane.instance.transform.eulerAngles.x;
            tiltz = PassengerPlane.instance.transform.eulerAngles.z;
            // Euler angles run from 0 to 360, so values above 270 are treated as tilt the other
            // way: 350 becomes 10.
            if (tiltx > 270)
            {
                tiltx = 360 - tiltx;
            }
            if (tiltz > 270)
            {
                tiltz = 360 - tiltz;
            }

            // Example: tiltx 10 with maxupAngle 20 gives ratioy 0.5. Since the raw angle 350 is
            // above 270, the reticle moves 0.5 × 0.25 = 0.125 up.
            ratioy = Mathf.Abs(tiltx) / PassengerPlane.instance.maxupAngle;
            ratiox = Mathf.Abs(tiltz) / PassengerPlane.instance.maxAnglez;
            float localX;
            float localY;

            if (PassengerPlane.instance.transform.eulerAngles.x > 270)
            {
                localY = originPos.y + ratioy * maxDeltaMove;
            }
            else
            {
                localY = originPos.y - ratioy * maxDeltaMove;
            }
            if (PassengerPlane.instance.transform.eulerAngles.z > 270)
            {
                localX = originPos.x + ratiox * maxDeltaMove;
            }
            else
            {
                localX = originPos.x - ratiox * maxDeltaMove;
            }
            transform.localPosition = new Vector3(localX, localY, originPos.z);
        }
    }
}
