using UnityEngine;

/// <summary>
/// The altitude dial of views 1, 3 and 4, twin of UISpeedFirstVision: a needle turned by the
/// plane's height above the sea, and the height in metres on the dial's label.
/// </summary>
public class UIAltitudeFirstVision : MonoBehaviour
{
    /// <summary>
    /// Needle angle in degrees, always zero or below: one full turn at the plane's maxHeight of
    /// 2000. Example: height 500 × 0.18 gives -90.
    /// </summary>
    private float anglez;
    private Vector3 originAngle;
    public GameObject pointer;
    public UILabel height;
    private float degreesPerMetre = 0.18f;

    /// <summary>
    /// Records the starting angle so Reset can return the needle to it.
    /// </summary>
    public void Loader()
    {
        anglez = 0;
        if (PassengerPlane.instance != null)
        {
            anglez = -PassengerPlane.instance.plane_height * degreesPerMetre;
            height.text = ((int)PassengerPlane.instance.plane_height).ToString();
        }
        pointer.transform.eulerAngles = new Vector3(0, 0, anglez);
        originAngle = new Vector3(0, 0, anglez);
    }

    public void Reset()
    {
        pointer.transform.eulerAngles = originAngle;
    }

    private void Update()
    {
        // Redraws only on every third frame.
        if (Time.frameCount % 3 == 0 && PassengerPlane.instance != null)
        {
            anglez = -PassengerPlane.instance.plane_height * degreesPerMetre;
            pointer.transform.eulerAngles = new Vector3(0, 0, anglez);
            height.text = ((int)PassengerPlane.instance.plane_height).ToString();
        }
    }
}
