/*
 * Turns a speed needle: the current plane's speed times 0.75 becomes a negative z rotation, read
 * from PassengerPlane on passenger tasks and from BattlePlane otherwise, and 0 when that plane is
 * missing.
 */
using UnityEngine;

public class UISpeedFirstVision : MonoBehaviour
{
    private float anglez;
    private Vector3 originAngle;
    public GameObject pointer;
    private float degreesPerSpeed = 0.75f;

    public void Loader()
    {
        anglez = 0;
        if (TaskData.isPassengerTask)
        {
            if (PassengerPlane.instance != null)
            {
                // Example: fly_speed 120 gives anglez -90, so the needle sits at -90 degrees about
                // z.
                anglez = -PassengerPlane.instance.fly_speed * degreesPerSpeed;
            }
        }
        else
        {
            if (BattlePlane.instance != null)
            {
                anglez = -BattlePlane.instance.showSpeed * degreesPerSpeed;
            }
        }
        pointer.transform.eulerAngles = new Vector3(0, 0, anglez);
        // Loader keeps this angle so Reset can return the needle to it.
        originAngle = new Vector3(0, 0, anglez);
    }

    public void Reset()
    {
        pointer.transform.eulerAngles = originAngle;
    }

    private void Update()
    {
        // Refreshed every third frame only; in between, the needle keeps its last angle.
        if (Time.frameCount % 3 == 0)
        {
            anglez = 0;
            if (TaskData.isPassengerTask)
            {
                if (PassengerPlane.instance != null)
                {
                    anglez = -PassengerPlane.instance.fly_speed * degreesPerSpeed;
                }
            }
            else
            {
                if (BattlePlane.instance != null)
                {
                    anglez = -BattlePlane.instance.showSpeed * degreesPerSpeed;
                }
            }
            pointer.transform.eulerAngles = new Vector3(0, 0, anglez);
        }
    }
}
