/*
 * Keeps the fog horizontally in step with whichever plane exists by adding that plane's deltaMove
 * x and z to its own in each LateUpdate. The battle plane takes precedence when both exist, and
 * Reset restores the position captured in Start.
 */
using UnityEngine;

public class FogFollow : MonoBehaviour
{
    public static FogFollow instance;
    private Transform myTransform;
    private Vector3 originPos;
    private float posx;
    private float posy;
    private float posz;

    void Awake()
    {
        instance = this;
        myTransform = this.transform;
    }

    // Use this for initialization
    void Start()
    {
        posx = this.transform.position.x;
        posy = this.transform.position.y;
        posz = this.transform.position.z;
        originPos = this.transform.position;
    }

    void LateUpdate()
    {
        if (BattlePlane.instance != null)
        {
            posx = posx + BattlePlane.instance.deltaMove.x;
            // y is read back from the transform each frame, so only x and z are tracked here and
            // any height set elsewhere is kept.
            posy = myTransform.position.y;
            posz = posz + BattlePlane.instance.deltaMove.z;

            myTransform.position = new Vector3(posx, posy, posz);
        }
        else if (PassengerPlane.instance != null)
        {
            posx = posx + PassengerPlane.instance.deltaMove.x;
            posy = myTransform.position.y;
            posz = posz + PassengerPlane.instance.deltaMove.z;

            myTransform.position = new Vector3(posx, posy, posz);
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Also resets the tracked x and z; otherwise the next LateUpdate would move the fog back to
    /// its old offset.
    /// </summary>
    public void Reset()
    {
        this.transform.position = originPos;
        posx = originPos.x;
        posz = originPos.z;
    }
}
