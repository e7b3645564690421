using UnityEngine;

public class UIOil : MonoBehaviour {

    public Transform oilPointer;

    public float originAnglez = 540;
    public float maxAnglez = 205;

    float maxOil;

    float anglePerOil;
    float emptyAnglez;

    float currentAnglez;
    float oil;

    // Use this for initialization
    public void Loader() {
        maxOil = PlaneData.GetPassengerMaxOil(GameData.currentPassengerPlane, GameData.readPassengerPlaneLevelId(GameData.currentPassengerPlane));
        emptyAnglez = originAnglez;
        // Maps oil linearly onto the needle angle: oil 0 gives originAnglez and maxOil gives
        // maxAnglez. With maxOil 100, anglePerOil = (205 - 540) / 100 = -3.35, so oil 50 gives
        // 372.5 degrees.
        anglePerOil = (maxAnglez - originAnglez) / maxOil;

        // The needle starts at the full-tank angle until Update reads the plane's oil.
        oilPointer.transform.localEulerAngles = new Vector3(0, 0, maxAnglez);
    }

    public void Reset() {
        oilPointer.transform.localEulerAngles = new Vector3(0, 0, maxAnglez);
    }

    // Update is called once per frame
    void Update() {
        if (PassengerPlane.instance != null) {
            oil = PassengerPlane.instance.oil;
            currentAnglez = anglePerOil * oil + emptyAnglez;
            oilPointer.transform.localEulerAngles = new Vector3(0, 0, currentAnglez);
        }
    }
}
