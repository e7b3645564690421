using UnityEngine;

/// <summary>
/// Plane show screen: the active passenger or battle plane with its name and stats. Left and right
/// change between the two, and the camera rig moves from one warehouse to the other in changeTime
/// seconds. isChangePlane stays set until it arrives.
/// </summary>
public class UIPlaneShow : MonoBehaviour
{
    public static UIPlaneShow instance;

    public UIPlanShowController uictrl;

    public GameObject leftBt;
    public GameObject rightBt;
    public GameObject back;
    public GameObject hanger;
    public GameObject task;

    public UILabel planeName;
    public UILabel speedValue;
    public UILabel durabilityValue;
    public UILabel oilValue;

    public float changeTime = 1f;

    private float changeTimePassed;
    private Vector3 changeFromPos;

    void Awake()
    {
        instance = this;
        uictrl = PlaneShowGameManager.instance.uicontroller;
        uictrl.leftBt = leftBt;
        uictrl.rightBt = rightBt;
        uictrl.back = back;
        uictrl.hanger = hanger;
        uictrl.task = task;
        uictrl.DynamicAddEvent();
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Shows the plane of the selected mode. Called while isChangePlane is set, it first switches
    /// the mode, saves it as the last selected one and starts the camera move.
    /// </summary>
    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;

        PlaneShowCamera cam = PlaneShowGameManager.instance.planeShowCamera;
        if (cam.isChangePlane)
        {
            UIMyPlane.ispassenger = !UIMyPlane.ispassenger;
            UITask.ispassengerTask = UIMyPlane.ispassenger;
            if (UIMyPlane.ispassenger)
            {
                GameData.setPassengerPlaneId(GameData.readPassengerPlaneId());
            }
            else
            {
                GameData.setBattlePlaneId(GameData.readBattlePlaneId());
            }
            GameData.saveData();
            changeFromPos = cam.transform.position;
            changeTimePassed = 0f;
        }

        PlaneShowCamera.isPassengerPlane = UIMyPlane.ispassenger;
        cam.wareHouseOfPassenger.SetActive(UIMyPlane.ispassenger);
        cam.wareHouseOfBattle.SetActive(!UIMyPlane.ispassenger);
        if (UIMyPlane.ispassenger)
        {
            int planeId = GameData.readPassengerPlaneId();
            cam.NewUsePos = cam.passengerOriginPos;
            cam.NewUseAngle = cam.passengerOriginAngle;
            cam.PlaneTarget = cam.passengerTarget;
            cam.planeManager.HidePassengerPlane();
            cam.planeManager.ShowPassengerPlane(planeId);

            int levelId = GameData.readPassengerPlaneLevelId(planeId);
            planeName.text = PlaneData.GetPassengerName(planeId);
            speedValue.text = ((int)(PlaneData.GetPassengerMaxSpeed(planeId, levelId) * 3.6f)).ToString() + "km/h";
            durabilityValue.text = PlaneData.GetPassengerMaxDurability(planeId, levelId).ToString();
            oilValue.text = PlaneData.GetPassengerMaxOil(planeId, levelId).ToString();
        }
        else
        {
            int planeId = GameData.readBattlePlaneId();
            cam.NewUsePos = cam.battleOriginPos;
            cam.NewUseAngle = cam.battleOriginAngle;
            cam.PlaneTarget = cam.battleTarget;
            cam.planeManager.HideBattlePlane();
            cam.planeManager.ShowBattlePlane(planeId);

            int levelId = GameData.readBattlePlaneLevelId(planeId);
            planeName.text = PlaneData.GetBattleName(planeId);
            speedValue.text = ((int)(PlaneData.GetBattleMaxSpeed(planeId, levelId) * 3.6f)).ToString() + "km/h";
            durabilityValue.text = PlaneData.GetBattleMaxDurability(planeId, levelId).ToString();
            // Battle planes have no fuel figure.
            oilValue.gameObject.SetActive(false);
        }

        if (!cam.isChangePlane)
        {
            cam.Init();
            cam.ShowPlane();
        }
    }

    /// <summary>
    /// A change still running is finished at once, so isChangePlane never outlives the screen.
    /// </summary>
    public void Hide()
    {
        EndChangePlane();
        gameObject.SetActiveRecursively(false);
    }

    void EndChangePlane()
    {
        PlaneShowCamera cam = PlaneShowGameManager.instance.planeShowCamera;
        if (cam.isChangePlane)
        {
            cam.Init();
            cam.ShowPlane();
            cam.isChangePlane = false;
        }
    }

    /// <summary>
    /// Runs after PlaneShowCamera.Update, so the move overrides the rig's own turn until it ends.
    /// </summary>
    void LateUpdate()
    {
        PlaneShowCamera cam = PlaneShowGameManager.instance.planeShowCamera;
        if (cam.isChangePlane)
        {
            changeTimePassed += PlaneShowGameManager.deltaTime;
            if (changeTimePassed >= changeTime)
            {
                EndChangePlane();
            }
            else
            {
                cam.transform.position = Vector3.Lerp(changeFromPos, cam.NewUsePos, changeTimePassed / changeTime);
                cam.planeshowCamera.LookAt(cam.PlaneTarget);
            }
        }
    }
}
