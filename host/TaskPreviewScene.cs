using UnityEngine;

namespace Host
{
    /// <summary>
    /// Scene 2.TaskPreview: the globe (radius 10 at the origin) with its 13 airport icons, the
    /// carrier start point and the two plane holders; the main camera 40 m in front of it, which
    /// flies in on start; the task panel with its six cards and the task balance bar.
    /// </summary>
    public static class TaskPreviewScene
    {
        const float Radius = 10f;
        const int Cards = UITask.TASK_NUM;

        public static void Register()
        {
            Engine.RegisterScene("2.TaskPreview", Build);
            // TaskPreview sets the plane it moves; RouteController makes its 200 points itself.
            Wiring.Leave(typeof(TaskPreview), "plane");
            Wiring.Leave(typeof(RouteController), "route");
        }

        /// <summary>
        /// A point of the globe's surface (or above it) that the earth rotation `turn` brings to
        /// the front, facing the camera.
        /// </summary>
        static Vector3 Front(Vector3 turn, float height)
        {
            return Quaternion.Inverse(Quaternion.Euler(turn)) * new Vector3(0f, 0f, -height);
        }

        static void Build()
        {
            // GameData reads the plane ids with PlaneSelect's first plane as their default.
            Scenes.AddPlaneSelect(null);
            GameObject camera = Scenes.Obj("Main Camera", null, new Vector3(0f, 0f, -40f));
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            CameraFlyEnterOnTaskPreview flyEnter = camera.AddComponent<CameraFlyEnterOnTaskPreview>();
            flyEnter.startSpeed = 5f;
            flyEnter.acceleration = 30f;
            flyEnter.maxPosz = -12f;

            GestureRecognition gesture = Scenes.Obj("GestureRecognition", null).AddComponent<GestureRecognition>();
            GameObject tutorial = Scenes.Obj("TurtorialManager", null);
            tutorial.AddComponent<TurtorialManager>();
            Scenes.Obj("ojHand", tutorial).AddComponent<Animation>().gameObject.SetActive(false);
            // One energy comes back every 1200 s, as in the menu.
            Scenes.Obj("EnergyTiming", null).AddComponent<EnergyTiming>().allTime = 1200f;

            // The earth turns each airport (and, last, the carrier) to the front: 13 airports along
            // a band of the globe, the carrier south of them.
            GameObject earth = Scenes.Obj("earth", null);
            Vector3[] turns = new Vector3[14];
            for (int i = 0; i < 13; i++) turns[i] = new Vector3(-30f + 5f * (i % 4), 25f * i, 0f);
            turns[13] = new Vector3(20f, 40f, 0f);
            Transform[] icons = new Transform[13];
            for (int i = 0; i < 13; i++) icons[i] = Scenes.Obj("airport" + (i + 1), earth, Front(turns[i], Radius)).transform;
            GameObject aircraft = Scenes.Obj("aircraft", earth, Front(turns[13], Radius));
            GameObject forceLandingIcon = Scenes.Obj("forceLandingIcon", earth);

            GameObject flyLand = Scenes.Obj("planeHolderWhenFlyLand", earth);
            GameObject spiral = Scenes.Obj("planeHolderWhenSpiral", earth);
            spiral.AddComponent<PlaneSpiral>().rotateSpeed = 90f;
            GameObject passengerPlane = Scenes.Obj("passengerPlane", flyLand);
            GameObject battlePlane = Scenes.Obj("battlePlane", flyLand);

            EarthAndPlaneControl control = Scenes.Obj("EarthAndPlaneControl", null).AddComponent<EarthAndPlaneControl>();
            control.earth = earth.transform;
            control.planeHolderWhenFlyLand = flyLand.transform;
            control.planeHolderWhenSpiral = spiral.transform;
            control.passengerPlane = passengerPlane.transform;
            control.battlePlane = battlePlane.transform;
            control.forceLandingIcon = forceLandingIcon.transform;
            control.earthRotateSpeed = 60f;
            control.earthRotationWhenFlyLand = turns;
            // The spiral circles 2 m above the airport of the same index, the plane 3 m off its axis.
            for (int i = 0; i < EarthAndPlaneControl.randomPosNum; i++)
            {
                control.earthRandomRotation[i] = turns[2 * i];
                control.planeHolderPos[i] = Front(turns[2 * i], Radius + 2f);
                control.planePos[i] = new Vector3(3f, 0f, 0f);
            }
            control.forceLandingIconTranform = new Vector3[] { new Vector3(0f, 0.5f, 0f), Vector3.zero, Vector3.one };

            Scenes.Obj("RouteController", null).AddComponent<RouteController>();

            TaskPreview preview = Scenes.Obj("TaskPreview", null).AddComponent<TaskPreview>();
            preview.airportIcon = icons;
            preview.earth = earth.transform;
            preview.planeHolder = flyLand.transform;
            preview.aircraft = aircraft.transform;
            preview.halo = Scenes.Obj("halo", null, new Vector3(0f, 0f, 1f));
            preview.mainCamera = camera;
            preview.gesture = gesture;
            preview.routePrefab = Resources.Load("gameResource/UI_point") as GameObject;
            preview.cameraFarPos = -40f;
            preview.cameraNearPos = -25f;
            // A leg turns the holder 0.5 rad a second; a route point every 0.1 s; the plane is
            // largest mid-leg.
            preview.rotateSpeed = 0.5f;
            preview.setRouteTimeInterval = 0.1f;
            preview.minScale = 0.5f;
            preview.maxScale = 1f;

            GameObject ui = Scenes.Obj("UI", null);
            GameObject bar = Scenes.Obj("UIPlanShowPublic_Task", ui);
            UIPlanShowPublic_Task balance = bar.AddComponent<UIPlanShowPublic_Task>();
            balance.moneyValue = Scenes.Obj("moneyValue", bar).AddComponent<UILabel>();
            balance.goldValue = Scenes.Obj("goldValue", bar).AddComponent<UILabel>();

            GameObject panel = Scenes.Obj("UITask", ui);
            GameObject scrollview = Scenes.Obj("scrollview", panel);
            GameObject taskList = Scenes.Obj("taskList", scrollview);
            UICenterOnChild center = taskList.AddComponent<UICenterOnChild>();
            GameObject dotParent = Scenes.Obj("Dotparent", panel, new Vector3(0f, -300f, 0f));
            UITask task = panel.AddComponent<UITask>();
            task.scrollview = scrollview.AddComponent<UIScrollView>();
            task.uicenterchild = center;
            task.taskList = taskList.transform;
            task.gesture = gesture;
            task.utrl = balance;
            task.Dotparent = dotParent;
            task.dots = new UISprite[Cards];
            // A drag of more than 20 pixels a frame that starts over the cards moves one card.
            task.touchLeftBottomPos = new Vector2(0f, 0.2f);
            task.touchRightTopPos = new Vector2(1f, 0.8f);
            task.startSlideMinValue = 20f;
            task.taskListInterval = 400f;
            for (int i = 0; i < Cards; i++)
            {
                GameObject card = Scenes.Obj("task" + i, taskList, new Vector3(400f * i, 0f, 0f));
                task.tasks[i] = card;
                task.playingMethodFlag[i] = Scenes.Obj("playingMethodFlag", card).AddComponent<UISprite>();
                task.taskTitle[i] = Scenes.Label("taskTitle", card);
                task.taskDescription[i] = Scenes.Label("taskDescription", card);
                task.taskRewardCash[i] = Scenes.Label("taskRewardCash", card);
                task.taskRewardExp[i] = Scenes.Label("taskRewardExp", card);
                task.taskRequireTitle[i] = Scenes.Label("taskRequireTitle", card);
                task.taskRequire[i] = Scenes.Label("taskRequire", card);
                task.taskRequireIcon[i] = Scenes.Obj("taskRequireIcon", card).AddComponent<UISprite>();
                task.star[i] = Scenes.Obj("star", card);
                task.des[i] = Scenes.Obj("des", card);
                for (int s = 1; s <= 3; s++)
                {
                    Scenes.Obj("star" + s, task.star[i]).AddComponent<UISprite>();
                    Scenes.Label("des" + s, task.des[i]);
                }
                task.reward1[i] = Scenes.Label("reward1", card);
                task.reward2[i] = Scenes.Label("reward2", card);
                task.reward3[i] = Scenes.Label("reward3", card);
                task.dots[i] = Scenes.Obj("dot" + i, dotParent, new Vector3(30f * i, 0f, 0f)).AddComponent<UISprite>();
            }
            // The centred card from the first frame on: the first.
            center.CenterOBJ = task.tasks[0];
            task.startgame = Scenes.Button("startgame", panel);
            task.back = Scenes.Button("back", panel);
        }
    }
}
