using UnityEngine;

/// <summary>
/// The altitude tape of view 2, twin of UISpeedSecondVision: it slides down with the plane's
/// height above the sea, and its label shows the height in metres.
/// </summary>
public class UIHeightSecondVision : MonoBehaviour
{
    public UILabel height;
    private float posyPerMetre;
    private Vector3 originPos;
    private float posy;

    public void Loader()
    {
        // Set only here, so until Loader runs Update keeps y at 0. Example: height 1000 gives
        // y = -11, and the plane's maxHeight of 2000 gives -22.
        posyPerMetre = -0.011f;
        if (PassengerPlane.instance != null)
        {
            posy = posyPerMetre * PassengerPlane.instance.plane_height;
            transform.position = new Vector3(transform.position.x, posy, transform.position.z);
            originPos = transform.position;
            // Truncated and padded to four digits. Example: 316.5 becomes "0316".
            height.text = ((int)PassengerPlane.instance.plane_height).ToString("0000");
        }
    }

    public void Reset()
    {
        transform.position = originPos;
        if (PassengerPlane.instance != null)
        {
            height.text = ((int)PassengerPlane.instance.plane_height).ToString("0000");
        }
    }

    private void Update()
    {
        if (PassengerPlane.instance != null)
        {
            posy = posyPerMetre * PassengerPlane.instance.plane_height;
            transform.position = new Vector3(transform.position.x, posy, transform.position.z);
            // Position follows the height every frame, the label only every third frame.
            if (Time.frameCount % 3 == 0)
            {
                height.text = ((int)PassengerPlane.instance.plane_height).ToString("0000");
            }
        }
    }
}
