using UnityEngine;

namespace Host
{
    /// <summary>
    /// The flight scenes. Build makes what both flights hold (GameManager, the UI root with the
    /// shared controls, the camera, sky, sea and weather, the plane models, the tutorial manager);
    /// each flight's builder adds its own scripts. 4.level (and its debug name 4.level1) is the
    /// passenger flight: GameManager.Start loads the airports, the plane and the goals through
    /// SceneLoader, then the HUD.
    /// </summary>
    public static class FlightScenes
    {
        public static void Register()
        {
            Engine.RegisterScene("4.level", BuildPassenger);
            Engine.RegisterScene("4.level1", BuildPassenger);
            // GameManager.Start builds the level and loads the HUD, which the others' Start use.
            Engine.SetExecutionOrder(typeof(GameManager), -100);
            // The panels are loaded from their prefabs: their instance getters fall back to these fields,
            // so a blank filled in would keep the prefab from ever being loaded.
            Wiring.Leave(typeof(UICtroller), "uiPause", "uicomplete", "uiHint", "uilevelup", "uishop", "uishopValue", "uirate");
            // Set by the body trigger when it touches a goal.
            Wiring.Leave(typeof(PassengerPlaneBodyCollider), "currentCollider");
            // Each flight's own scripts are taken from its scene only; the other flight leaves them null.
            Wiring.NoBlank(typeof(UIPlayBattle), typeof(UITimeCount), typeof(UITimeLeft), typeof(UIbattlePlaneProcess),
                typeof(BattlePlaneCamera), typeof(RingController), typeof(BattleSceneLoader),
                typeof(UIPlayPassenger), typeof(MainCameraSmoothFollow), typeof(SceneLoader), typeof(PassengerPlaneTime),
                typeof(GoodsMove), typeof(SpeedPushBt), typeof(Radar), typeof(UIAltitudeFirstVision), typeof(UIHeightSecondVision),
                typeof(UIOil), typeof(UIReticle), typeof(UISpeedSecondVision), typeof(Sea));
        }

        /// <summary>The objects both flights share, for the flight's own builder to join.</summary>
        public class Flight
        {
            public GameManager manager;
            public UICtroller ui;
            /// <summary>The play HUD under the UI root (UIPlayPassenger's or UIPlayBattle's object).</summary>
            public GameObject play;
            public Camera camera;
            public JoyStickCtrlBt joy;
            public GravityCtrlButton tilt;
        }

        /// <summary>
        /// What both flights hold. The hangar's planes (Scenes.AddPlaneSelect) carry their passenger
        /// models; a battle flight sets the models of the battle slots. The play HUD is named
        /// playName and holds the joystick (under "joy"), the tilt control, the speed dial and the
        /// screenshot path label (UICtroller.hintScreenshot).
        /// </summary>
        public static Flight Build(string playName)
        {
            Flight f = new Flight();
            PlaneSelect select = Scenes.AddPlaneSelect(new GameObject[5]);
            for (int i = 0; i < select.PlaneID.Length; i++)
                if (!select.isBattlePlane[i])
                    select.PlaneModel[i] = Resources.Load(FlightPrefabs.PassengerModelPath(AirportAndPlaneData.PassengerplaneName[select.PlaneID[i] - 1])) as GameObject;
            GameObject tutorial = Scenes.Obj("TurtorialManager", null);
            tutorial.AddComponent<TurtorialManager>();
            // The tutorial's hand (UIPlayPassenger's fly-up hint uses it too), hidden at the start.
            Scenes.Obj("ojHand", tutorial).AddComponent<Animation>().gameObject.SetActive(false);
            Scenes.Obj("UnLoadSceneOnPlay", null).AddComponent<UnLoadSceneOnPlay>();

            GameObject cameraObject = Scenes.Obj("Main Camera", null);
            cameraObject.tag = "MainCamera";
            f.camera = cameraObject.AddComponent<Camera>();
            f.camera.farClipPlane = 20000f;

            Sky sky = Scenes.Obj("Sky", null).AddComponent<Sky>();
            sky.gameObject.AddComponent<Renderer>();
            SkySeaWeather weather = Scenes.Obj("SkySeaWeather", null).AddComponent<SkySeaWeather>();
            GameObject fog = Scenes.Obj("fog", weather.gameObject);
            fog.AddComponent<Renderer>();
            fog.AddComponent<FogFollow>();
            weather.fog = fog;
            // A strike every 10 s at most while cloudy, 500 m before the camera.
            LightningControl lightning = Scenes.Obj("Lightning", null).AddComponent<LightningControl>();
            lightning.gameObject.AddComponent<Renderer>();
            lightning.hideSpeed = 1f;
            lightning.distanceToCamera = 500f;
            lightning.lightningMaxAlpha = 1f;
            lightning.cloudyMaskMinAlpha = 0.3f;
            lightning.cloudyMaskMaxAlpha = 0.7f;

            f.ui = Scenes.Obj("UI", null).AddComponent<UICtroller>();
            f.play = Scenes.Obj(playName, f.ui.gameObject);
            // The stick: a GUITexture at 15%/25% of the screen (128x120 pixels once fitted to the
            // screen), following the mouse up to 64 pixels each way.
            GameObject joyGroup = Scenes.Obj("joy", f.play);
            GameObject stick = Scenes.Obj("joyControlBt", joyGroup);
            stick.AddComponent<GUITexture>().pixelInset = new Rect(-40f, -40f, 80f, 80f);
            stick.AddComponent<UIadjustScreen>();
            f.joy = stick.AddComponent<JoyStickCtrlBt>();
            f.joy.passengerPlaneJoyPos = new Vector3(0.15f, 0.25f, 0f);
            f.joy.battlePlaneJoyPos = new Vector3(0.15f, 0.25f, 0f);
            f.joy.leftRightDistance = 0.05f;
            f.joy.x_axis_sensitivity = 0.001f;
            f.joy.y_axis_sensitivity = 0.001f;
            f.joy.y_axis_switch = true;
            f.joy.isFollow = true;
            f.joy.nomalScale = f.joy.activeScale = Vector3.one;
            f.tilt = Scenes.Obj("gravityControlBt", f.play).AddComponent<GravityCtrlButton>();
            UISpeedFirstVision speedDial = Scenes.Obj("speedDial", f.play).AddComponent<UISpeedFirstVision>();
            speedDial.pointer = Scenes.Obj("pointer", speedDial.gameObject);
            f.ui.uispeedfirst = speedDial;
            f.ui.gravityCtrl = f.tilt;
            f.ui.joyCtrl = f.joy;
            // The task's description crosses the top of the screen in 10 s.
            UIHintTask hint = Scenes.Obj("UIHintTask", f.ui.gameObject).AddComponent<UIHintTask>();
            hint.description = Scenes.Label("description", hint.gameObject);
            hint.descriptionMoveSpeed = 100f;
            hint.minPos = -1000f;
            // The screenshot hint is the play HUD's path label: Show wakes it, hideHintScreenshot hides it again.
            f.ui.hintScreenshot = Scenes.Label("hintScreenShotPath", f.play).gameObject;

            f.manager = Scenes.Obj("GameManager", null).AddComponent<GameManager>();
            f.manager.uiCtrl = f.ui;
            f.manager.cameraMain = f.camera;
            f.manager.sky = sky;
            // Stick or tilt deflection gives the bank in proportion.
            f.manager.curveCtrlX = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
            return f;
        }

        static void BuildPassenger()
        {
            Flight f = Build("UIPlayPassenger");
            GameManager manager = f.manager;

            // Views 1 and 3 follow 20-30 m behind, view 4 is the cockpit 5 m ahead of the plane's centre.
            MainCameraSmoothFollow follow = f.camera.gameObject.AddComponent<MainCameraSmoothFollow>();
            follow.height = 5f;
            follow.heightDamping = 2f;
            follow.rotationDamping = 3f;
            follow.minDistance = 20f;
            follow.maxDistance = 30f;
            follow.distanceLerpSpeedWhenAddSpeed = 1f;
            follow.distanceLerpSpeedWhenReduceSpeed = 1f;
            follow.forthVisionDistance = 5f;
            follow.thirdVisionDistance = 10f;
            follow.successDistance = 30f;
            follow.successHeight = 10f;
            follow.shakeTimeLength = 1f;
            follow.shakeDistance = 1f;
            follow.shakeSpeed = 10f;
            follow.leftRightRange = new Vector2(-0.02f, 0.02f);
            follow.bottomTopRange = new Vector2(-0.02f, 0.02f);
            follow.currentShakeSpeed = 0.1f;
            manager.mainCamera = follow;

            manager.sceenLoader = Scenes.Obj("SceneLoader", null).AddComponent<SceneLoader>();
            manager.passengerTime = Scenes.Obj("PassengerPlaneTime", null).AddComponent<PassengerPlaneTime>();
            // The crate stands by until a drop.
            manager.goods = Scenes.Obj("goods", null).AddComponent<GoodsMove>();
            manager.goods.gameObject.SetActive(false);
            PassengerJoystick cockpitStick = Scenes.Obj("PassengerJoystick", null, new Vector3(0f, -1000f, 0f)).AddComponent<PassengerJoystick>();
            cockpitStick.guiJoy = f.joy;

            UICtroller ui = f.ui;
            GameObject play = f.play;
            UIPlayPassenger hud = play.AddComponent<UIPlayPassenger>();
            hud.joy = f.joy.transform.parent.gameObject;
            hud.joyControlBt = f.joy;
            hud.gravityControlBt = f.tilt;
            hud.speedDial = ui.uispeedfirst.transform;
            hud.changeVisionBt = Scenes.Button("changeVisionBt", play);
            hud.pauseBt = Scenes.Button("pauseBt", play);
            hud.autoLanding = Scenes.Button("autoLanding", play);
            hud.canAutoLandingColor = new Color(1f, 1f, 1f, 1f);
            hud.notAutoLandingColor = new Color(0.5f, 0.5f, 0.5f, 1f);

            // The throttle: one slider for views 1-3, one for the cockpit.
            SpeedPushBt throttle = Scenes.Obj("speedBt", play).AddComponent<SpeedPushBt>();
            throttle.gameObject.AddComponent<UISprite>();
            throttle.UISliderFirst = Scenes.Obj("UISliderFirst", throttle.gameObject).AddComponent<UISlider>();
            throttle.UIsliderFour = Scenes.Obj("UIsliderFour", throttle.gameObject).AddComponent<UISlider>();
            throttle.Slider = throttle.UISliderFirst;
            hud.speedBt = throttle;
            ui.speedBt = throttle;
            manager.speedBt = throttle;

            // View 2's tapes and reticle, view 4's speed readout.
            hud.secondVision = Scenes.Obj("secondVision", play);
            UISpeedSecondVision speedTape = Scenes.Obj("speedTape", hud.secondVision).AddComponent<UISpeedSecondVision>();
            speedTape.speed = Scenes.Label("speed", speedTape.gameObject);
            UIHeightSecondVision heightTape = Scenes.Obj("heightTape", hud.secondVision).AddComponent<UIHeightSecondVision>();
            heightTape.height = Scenes.Label("height", heightTape.gameObject);
            UIReticle reticle = Scenes.Obj("reticle", hud.secondVision).AddComponent<UIReticle>();
            hud.forthVision = Scenes.Obj("forthVision", play);
            hud.speedValueOnForthVision = Scenes.Label("speedValueOnForthVision", hud.forthVision);

            // The dials: radar, altitude (with the height readout), fuel.
            hud.radarDial = Scenes.Obj("radarDial", play).transform;
            Radar radar = Scenes.Obj("radar", hud.radarDial.gameObject).AddComponent<Radar>();
            UIAltitudeFirstVision altitude = Scenes.Obj("altitudeDial", play).AddComponent<UIAltitudeFirstVision>();
            altitude.pointer = Scenes.Obj("pointer", altitude.gameObject);
            hud.height = Scenes.Label("height", altitude.gameObject);
            altitude.height = hud.height;
            hud.altitudeDial = altitude.transform;
            UIOil oil = Scenes.Obj("oilDial", play).AddComponent<UIOil>();
            oil.oilPointer = Scenes.Obj("oilPointer", oil.gameObject).transform;
            hud.oilDial = oil.transform;
            // The low-fuel warning blinks below 200 (of the first plane's 1000); the refuel offer
            // comes below 100.
            hud.oilHint = Scenes.Obj("oilHint", play);
            hud.oilHint.AddComponent<UISprite>();
            hud.startHintValue = 200f;
            hud.add_oil_cost = 2;

            hud.distanceLeft = Scenes.Label("distanceLeft", play);
            hud.distanceBackOnFirstVision = Scenes.Obj("distanceBackOnFirstVision", play).AddComponent<UISprite>();
            hud.canFlyHint = Scenes.Obj("canFlyHint", play).AddComponent<UISprite>();
            hud.speedUpTutorial = Scenes.Obj("speedUpTutorial", play).AddComponent<UISprite>();
            hud.logo = Scenes.Obj("logo", play).AddComponent<UISprite>();
            hud.hintScreenShotPath = ui.hintScreenshot.GetComponent<UILabel>();

            // The help / drop button (its sprite follows the task) drops down in the cockpit view.
            UIarriveGoalBtCtrl arrive = Scenes.Obj("goalPanel", play).AddComponent<UIarriveGoalBtCtrl>();
            arrive.arriveGoal = Scenes.Button("arriveGoal", arrive.gameObject);
            arrive.bottom = Scenes.Obj("bottom", arrive.gameObject);
            arrive.bottom.AddComponent<UISprite>();
            arrive.hidePos = new Vector3(0f, 0.5f, 0f);
            arrive.moveSpeed = 2f;
            hud.arriveGoal = arrive;

            ui.uiplayPassenger = hud;
            ui.radar = radar;
            ui.uialtitudefirst = altitude;
            ui.uiheightsecond = heightTape;
            ui.uioil = oil;
            ui.uireticle = reticle;
            ui.uispeedsecond = speedTape;
        }
    }
}
