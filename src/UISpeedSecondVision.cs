/*
 * Moves a speed strip vertically in proportion to the passenger plane's fly_speed and shows a
 * four-digit readout; Loader sets the scale and records the start position that Reset returns to.
 */
using UnityEngine;

public class UISpeedSecondVision : MonoBehaviour
{
    public float minPosy;
    public float maxPosy;
    public UILabel speed;
    private float posyPerSpeed;
    private Vector3 originPos;
    private float posy;

    public void Loader()
    {
        // Set only here, so until Loader runs Update keeps y at 0. Example: fly_speed 200
        // gives y = -11.
        posyPerSpeed = -0.055f;
        if (PassengerPlane.instance != null)
        {
            posy = posyPerSpeed * PassengerPlane.instance.fly_speed;
            transform.position = new Vector3(transform.position.x, posy, transform.position.z);
            originPos = transform.position;
            // The label shows fly_speed times 3.6, truncated and zero-padded: fly_speed 100 shows
            // 0360.
            speed.text = ((int)(PassengerPlane.instance.fly_speed * 3.6f)).ToString("0000");
        }
    }

    public void Reset()
    {
        transform.position = originPos;
        if (PassengerPlane.instance != null)
        {
            speed.text = ((int)(PassengerPlane.instance.fly_speed * 3.6f)).ToString("0000");
        }
    }

    private void Start()
    {
        // Start overwrites whatever values the inspector gave these two fields.
        minPosy = 0;
        maxPosy = -22;
    }

    private void Update()
    {
        if (PassengerPlane.instance != null)
        {
            // Position follows speed every frame, while the text is rebuilt only every third
            // frame.
            posy = posyPerSpeed * PassengerPlane.instance.fly_speed;
            transform.position = new Vector3(transform.position.x, posy, transform.position.z);
            if (Time.frameCount % 3 == 0)
            {
                speed.text = ((int)(PassengerPlane.instance.fly_speed * 3.6f)).ToString("0000");
            }
        }
    }
}
