using UnityEngine;

namespace Host
{
    /// <summary>
    /// Scene 1.PlaneShow: home page, plane show and hangar. The passenger plane stands in its
    /// warehouse at the origin and the battle plane in its warehouse 100 m along x; the camera rig
    /// turns above the plane on show, with the main camera 15 m behind it.
    /// </summary>
    public static class PlaneShowScene
    {
        public static void Register()
        {
            Engine.RegisterScene("1.PlaneShow", Build);
            // Globals (GameData, PlaneData) are read in PlaneShowGameManager.Start before the
            // controller's Start shows the first screen.
            Engine.SetExecutionOrder(typeof(PlaneShowGameManager), -100);
            Engine.SetExecutionOrder(typeof(UIPlanShowController), 100);
            // The panels' buttons are set by the panels; the hanger comes from its prefab.
            Wiring.Leave(typeof(UIPlanShowController), "leftBt", "rightBt", "back", "hanger", "task");
            Wiring.Leave(typeof(SceneManagerOnPlaneShow), "hanger");
        }

        static void Build()
        {
            Scenes.AddPlaneSelect(null);

            GameObject camera = Scenes.Obj("Main Camera", null, new Vector3(0f, 5f, -30f));
            camera.tag = "MainCamera";
            Camera mainCamera = camera.AddComponent<Camera>();
            HomeCamera homeCamera = camera.AddComponent<HomeCamera>();

            GameObject home = Scenes.Obj("home", null);
            GameObject a330 = Scenes.Obj("A330", home);
            a330.AddComponent<Renderer>();
            a330.AddComponent<HomePlaneColor>();
            // The home page's sky turns slowly; its fog is coloured once; its sea is spawned.
            GameObject sky = Scenes.Obj("sky", home);
            sky.AddComponent<SkyMoveOnHome>().skyRotateSpeed = 1f;
            GameObject fog = Scenes.Obj("fog", home);
            fog.AddComponent<Renderer>();
            fog.AddComponent<FogColorOnHome>();
            Scenes.Obj("sea", home).AddComponent<SeaControl>();
            homeCamera.plane = a330.transform;
            homeCamera.originPos = new Vector3[] { new Vector3(0f, 5f, -30f), new Vector3(20f, 8f, -20f), new Vector3(-20f, 8f, -20f) };
            homeCamera.rockDistance = 10f;
            homeCamera.moveSpeed = 1f;
            homeCamera.visionTime = 10f;

            GameObject passengerHouse = Scenes.Obj("wareHouseOfPassenger", null, Vector3.zero);
            GameObject battleHouse = Scenes.Obj("wareHouseOfBattle", null, new Vector3(100f, 0f, 0f));
            GameObject passengerTarget = Scenes.Obj("passengerTarget", passengerHouse, new Vector3(0f, 2f, 0f));
            GameObject battleTarget = Scenes.Obj("battleTarget", battleHouse, new Vector3(0f, 2f, 0f));

            UIPlaneManager planeManager = Scenes.Obj("UIPlaneManager", null).AddComponent<UIPlaneManager>();
            for (int i = 0; i < 12; i++)
            {
                planeManager.passengerPlanes[i] = Scenes.Obj("passengerPlane" + (i + 1), passengerTarget);
                planeManager.passengerPlanes[i].SetActive(false);
                planeManager.battlePlanes[i] = Scenes.Obj("battlePlane" + (i + 1), battleTarget);
                planeManager.battlePlanes[i].SetActive(false);
            }

            PlaneShowCamera rig = Scenes.Obj("PlaneShowCamera", null, new Vector3(0f, 3f, 0f)).AddComponent<PlaneShowCamera>();
            rig.planeshowCamera = camera.transform;
            rig.wareHouseOfPassenger = passengerHouse;
            rig.wareHouseOfBattle = battleHouse;
            rig.passengerTarget = passengerTarget.transform;
            rig.battleTarget = battleTarget.transform;
            rig.PlaneTarget = passengerTarget.transform;
            rig.passengerOriginPos = new Vector3(0f, 3f, 0f);
            rig.battleOriginPos = new Vector3(100f, 3f, 0f);
            rig.NewUsePos = rig.passengerOriginPos;
            rig.cameraOriginLocalPos = new Vector3(0f, 0f, -15f);
            rig.autoRotateSpeed = 10f;
            rig.maxRotateSpeed = 5f;
            rig.minPosy = 1f;
            rig.maxPosy = 8f;
            rig.maxDeltaMove = 0.5f;

            CameraManager cameraManager = Scenes.Obj("CameraManager", null).AddComponent<CameraManager>();
            cameraManager.mainCamera = camera.transform;

            SceneManagerOnPlaneShow sceneManager = Scenes.Obj("SceneManagerOnPlaneShow", null).AddComponent<SceneManagerOnPlaneShow>();
            sceneManager.home = home;

            Scenes.Obj("GestureRecognition", null).AddComponent<GestureRecognition>();
            GameObject tutorial = Scenes.Obj("TurtorialManager", null);
            tutorial.AddComponent<TurtorialManager>();
            // The tutorial's hand, hidden until a step points it at a control.
            Scenes.Obj("ojHand", tutorial).AddComponent<Animation>().gameObject.SetActive(false);
            // The sale runs 48 hours (its reminder is set for 42 hours after the start).
            Scenes.Obj("SaleTiming", null).AddComponent<SaleTiming>().allTime = 48f;
            Scenes.Obj("PlaneMaintainTiming", null).AddComponent<PlaneMaintainTiming>();
            // One energy comes back every 1200 s.
            Scenes.Obj("EnergyTiming", null).AddComponent<EnergyTiming>().allTime = 1200f;

            UIPlanShowController uicontroller = Scenes.Obj("UI", null).AddComponent<UIPlanShowController>();
            uicontroller.minMoveDis = 5f;
            // The two panels no code loads stand hidden in the scene, for their instance getters.
            uicontroller.uisale = Panel<UISale>("UISale", uicontroller.gameObject, "buy", "close");
            uicontroller.uihintstart = Panel<UIHintStartNotification>("UIHintStartNotification", uicontroller.gameObject, "yes", "no");

            PlaneShowGameManager manager = Scenes.Obj("PlaneShowGameManager", null).AddComponent<PlaneShowGameManager>();
            manager.mainCamera = mainCamera;
            manager.planeShowCamera = rig;
            manager.uicontroller = uicontroller;
        }

        static T Panel<T>(string name, GameObject parent, params string[] buttons) where T : Component
        {
            GameObject go = Scenes.Obj(name, parent);
            foreach (string b in buttons) Scenes.Button(b, go);
            go.SetActive(false);
            return go.AddComponent<T>();
        }
    }
}
