using UnityEngine;

namespace Host
{
    /// <summary>
    /// The battle flight 3.level (and its debug name 3.level2): what both flights hold
    /// (FlightScenes.Build), the battle camera with its shake, the carrier deck with its TurnMark
    /// and FlyMark triggers at the plane's start, the scene loader, rings, rockets, radar, trail,
    /// speed lines and cockpit stick, and the battle HUD (UIPlayBattle). GameManager.Start loads
    /// the plane, the airport, rings or goals through BattleSceneLoader. Prefabs: each battle plane
    /// model, the rocket and the ring.
    /// </summary>
    public static class BattleScene
    {
        /// <summary>The layer of the FlyMark, which the HUD's take-off bar measures to.</summary>
        const int MarkLayer = 9;

        /// <summary>BattleSceneLoader's start pose of the plane on the deck.</summary>
        static readonly Vector3 start = new Vector3(5.387f, 38.0755f, -151.5336f);
        static readonly Vector3 startAngle = new Vector3(0f, 352f, 0f);

        public static void Register()
        {
            Engine.RegisterScene("3.level", Build);
            Engine.RegisterScene("3.level2", Build);
            foreach (string name in AirportAndPlaneData.BattlePlaneName)
            {
                string plane = name;
                Engine.RegisterPrefab(ModelPath(plane), () => Model(plane));
            }
            Engine.RegisterPrefab("Model/Weapon/Rocket", Rocket);
            Engine.RegisterPrefab("gameResource/Ring", Ring);
            Wiring.NoBlank(typeof(BattleRadar), typeof(RocketManager), typeof(BattleJoyStick));
            // Set by the scripts themselves (Start, Loader, Awake) or loaded by them.
            Wiring.Leave(typeof(BattlePlaneBodyCollider), "turnTrigger", "flyTrigger", "ringControl");
            Wiring.Leave(typeof(BattleSceneLoader), "airPorts");
            Wiring.Leave(typeof(RocketManager), "rockets");
            Wiring.Leave(typeof(BattleRadar), "target", "targetArrow");
            Wiring.Leave(typeof(BattleJoyStick), "myTransform");
            Wiring.Leave(typeof(UIbattlePlaneProcess), "planeHead");
            // The passenger radar: the battle HUD's "radar" is a BattleRadar.
            Wiring.Leave(typeof(UICtroller), "radar");
        }

        static string ModelPath(string name) { return "Model/Battle/" + name; }

        static void Build()
        {
            FlightScenes.Flight f = FlightScenes.Build("UIPlayBattle");
            // Only battle planes fly here: every slot carries the battle model of its plane id.
            PlaneSelect select = Object.FindObjectOfType<PlaneSelect>();
            for (int i = 0; i < select.PlaneID.Length; i++)
                select.PlaneModel[i] = Resources.Load(ModelPath(AirportAndPlaneData.BattlePlaneName[select.PlaneID[i] - 1])) as GameObject;
            GameManager manager = f.manager;

            // The chase camera 20 m behind (25 m with the boost), view 3 beside the plane, the
            // success view 30 m ahead; the boost shakes the picture by up to 1% of the screen.
            BattlePlaneCamera camera = f.camera.gameObject.AddComponent<BattlePlaneCamera>();
            camera.thirdVisionDistance = 10f;
            camera.heightDamping = 5f;
            camera.minDistance = 20f;
            camera.maxDistance = 25f;
            camera.distanceLerpSpeedWhenAddSpeed = 1f;
            camera.distanceLerpSpeedWhenReduceSpeed = 1f;
            camera.minflySpeedOnlerp = 50f;
            camera.minFollowSpeed = 1f;
            camera.maxFollowSpeed = 5f;
            camera.addFollowSpeedLerpSpeed = 1f;
            camera.reduceFollowSpeedLerpSpeed = 1f;
            camera.successDistance = 30f;
            camera.successHeight = 10f;
            camera.shakeSpeed = 10f;
            camera.shakeTimeLength = 1f;
            camera.shakeDistance = 1f;
            UICameraShake shake = f.camera.gameObject.AddComponent<UICameraShake>();
            shake.leftRightRange = new Vector2(-0.01f, 0.01f);
            shake.bottomTopRange = new Vector2(-0.01f, 0.01f);
            shake.maxShakeSpeed = 0.1f;
            shake.changeSpeed = 0.2f;
            GameObject speedLine = Scenes.Obj("SpeedLine", f.camera.gameObject, new Vector3(0f, 0f, 1f));
            speedLine.AddComponent<Renderer>();
            speedLine.AddComponent<SpeedLine>();
            manager.battleCamera = camera;

            // The deck along the start heading: the TurnMark 50 m ahead of the plane, the FlyMark
            // from 100 m to the bow at 300 m.
            GameObject carrier = Scenes.Obj("carrier", null, start);
            carrier.transform.eulerAngles = startAngle;
            Scenes.Obj("deck", carrier, new Vector3(0f, -3f, 150f)).AddComponent<Renderer>();
            manager.turnTrigger = Mark("TurnMark", carrier, 50f, 4f);
            manager.flyTrigger = Mark("FlyMark", carrier, 200f, 200f);
            manager.flyTrigger.layer = MarkLayer;

            manager.battleSceenLoader = Scenes.Obj("BattleSceneLoader", null).AddComponent<BattleSceneLoader>();
            manager.ringCtrl = Scenes.Obj("RingController", null).AddComponent<RingController>();
            RocketManager rockets = Scenes.Obj("RocketManager", null).AddComponent<RocketManager>();
            BattleJoyStick cockpitStick = Scenes.Obj("BattleJoyStick", null, new Vector3(0f, -1000f, 0f)).AddComponent<BattleJoyStick>();
            cockpitStick.guiJoy = f.joy;
            cockpitStick.rotated_speed = 90f;
            // The wing-tip trails: 5 points across each wing, 10 rows back, shown above 50 m/s.
            Trail trail = Scenes.Obj("Trail", null).AddComponent<Trail>();
            trail.m = 5;
            trail.n = 10;
            trail.upDownDistance = 0.2f;
            trail.timeInterval = 0.5f;
            trail.trailShowSpeed = 50f;
            trail.trailMesh = TrailMesh("trailMesh", trail.gameObject);
            trail.trailMeshLeft = TrailMesh("trailMeshLeft", trail.gameObject);

            UICtroller ui = f.ui;
            GameObject play = f.play;
            UIPlayBattle hud = play.AddComponent<UIPlayBattle>();
            hud.gesture = play.AddComponent<GestureRecognition>();
            hud.joy = f.joy.transform.parent.gameObject;
            hud.joyControlBt = f.joy;
            hud.gravityControlBt = f.tilt;
            hud.battleCamera = camera;
            hud.ringctrl = manager.ringCtrl;
            hud.pause = Scenes.Button("pause", play);
            hud.changeVision = Scenes.Button("changeVision", play);
            hud.speed_up = Scenes.Button("speed_up", play);
            UIEventListener.Get(hud.speed_up).onPress = (go, down) => { if (down) hud.press(); else hud.release(); };
            hud.speed_up_back = Scenes.Button("speed_up_back", play);
            hud.speedNotClickColorOnForth = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            hud.speedCanClickColorOnForth = new Color(1f, 1f, 1f, 1f);
            hud.speed = ui.uispeedfirst.transform;
            hud.forthVision = Scenes.Obj("forthVision", play).transform;
            hud.speedValue = Scenes.Label("speedValue", play);
            hud.timeCount = Scenes.Label("timeCount", play);
            UITimeCount timeCount = hud.timeCount.gameObject.AddComponent<UITimeCount>();
            hud.timeLeft = Scenes.Label("timeLeft", play);
            UITimeLeft timeLeft = hud.timeLeft.gameObject.AddComponent<UITimeLeft>();
            hud.timing = Scenes.Obj("timing", play).AddComponent<UISprite>();
            hud.timing02 = Scenes.Obj("timing02", play).AddComponent<UISprite>();
            hud.logo = Scenes.Obj("logo", play).AddComponent<UISprite>();
            hud.hintScreenShotPath = ui.hintScreenshot.GetComponent<UILabel>();

            // The take-off bar: its marker runs from x 0 to 0.5 at the FlyMark, at most 0.6.
            hud.planeProcess = Scenes.Obj("planeProcess", play);
            UIbattlePlaneProcess process = hud.planeProcess.AddComponent<UIbattlePlaneProcess>();
            process.startFlyPosx = 0.5f;
            process.maxPosx = 0.6f;
            process.layer = 1 << MarkLayer;

            // A ring's grade rises 100 pixels in 1 s, then hides.
            hud.passringResult = Scenes.Obj("passringResult", play).AddComponent<UITexture>();
            hud.translate_speed = 100f;
            hud.maxPosy = 100f;
            hud.perfectRect = hud.greatRect = hud.goodRect = hud.badRect = hud.missRect = new Vector2(256f, 64f);
            hud.perfect = new Texture { name = "perfect" };
            hud.great = new Texture { name = "great" };
            hud.good = new Texture { name = "good" };
            hud.bad = new Texture { name = "bad" };
            hud.miss = new Texture { name = "miss" };

            // The reticle: a 240-pixel square in the middle of the screen (its position in
            // screen fractions, as RocketManager reads it); locked in 1 s within 2500 m.
            hud.reticle = Scenes.Obj("reticle", play, new Vector3(520f / 1280f, 240f / 720f, 0f)).AddComponent<UISprite>();
            hud.reticle.width = hud.reticle.height = 240;
            rockets.reticle = hud.reticle;
            hud.launchRocketBt = Scenes.Button("launchRocketBt", play);
            GameObject mask = Scenes.Obj("shootBtMask", play);
            mask.AddComponent<GUITexture>().pixelInset = new Rect(-50f, -50f, 100f, 0f);
            hud.shootBtMask = mask.AddComponent<ShootBtMask>();
            hud.shootBtMask.standardHeight = 100f;

            // The radar's pointer turns toward the target.
            hud.radar = Scenes.Obj("radar", play).AddComponent<BattleRadar>();
            hud.radar.pointer = Scenes.Obj("pointer", hud.radar.gameObject).transform;

            ui.uiplayBattle = hud;
            ui.uitimecount = timeCount;
            ui.uitimeleft = timeLeft;
            ui.uibattleplaneprocess = process;
        }

        /// <summary>A trigger box across the deck, depth long, centred at ahead metres from the start.</summary>
        static GameObject Mark(string tag, GameObject carrier, float ahead, float depth)
        {
            GameObject mark = Scenes.Obj(tag, carrier, new Vector3(0f, 0f, ahead));
            mark.tag = tag;
            BoxCollider box = mark.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(100f, 20f, depth);
            return mark;
        }

        static MeshFilter TrailMesh(string name, GameObject parent)
        {
            GameObject go = Scenes.Obj(name, parent);
            go.AddComponent<Renderer>();
            go.AddComponent<TrailUV>();
            return go.AddComponent<MeshFilter>();
        }

        /// <summary>
        /// A battle plane: BattlePlane on the root (its shadow ray sees the runways), the body and
        /// its trigger, the wings, the wheel trigger 2 m below, the head, the trail points along
        /// the wings (1-5 right, 6-10 left), the boost flame at the tail and the shadow.
        /// </summary>
        static GameObject Model(string name)
        {
            GameObject root = new GameObject(name);
            BattlePlane plane = root.AddComponent<BattlePlane>();
            plane.layer = 1 << FlightPrefabs.GroundLayer;
            Scenes.Obj("body", root).AddComponent<Renderer>();
            Scenes.Obj("planeHead", root, new Vector3(0f, 0f, 8f));
            for (int i = 0; i < 5; i++)
            {
                Scenes.Obj("trailPoint" + (i + 1), root, new Vector3(2f + i, 0f, -1f));
                Scenes.Obj("trailPoint" + (i + 6), root, new Vector3(-2f - i, 0f, -1f));
            }

            GameObject body = Scenes.Obj("BodyCollider", root);
            BoxCollider bodyBox = body.AddComponent<BoxCollider>();
            bodyBox.isTrigger = true;
            bodyBox.size = new Vector3(3f, 3f, 16f);
            body.AddComponent<BattlePlaneBodyCollider>().notPassAngle = 30f;
            GameObject wing = Scenes.Obj("WingCollider", root);
            BoxCollider wingBox = wing.AddComponent<BoxCollider>();
            wingBox.isTrigger = true;
            wingBox.size = new Vector3(12f, 0.6f, 3f);
            wing.AddComponent<BattlePlaneWingCollider>();
            GameObject wheel = Scenes.Obj("WheelCollider", root, new Vector3(0f, -2f, 0f));
            wheel.AddComponent<SphereCollider>().isTrigger = true;
            wheel.AddComponent<BattlePlaneWheelCollider>();
            plane.planeWheel = wheel.transform;

            N2O flame = Scenes.Obj("N2O", root, new Vector3(0f, 0f, -8f)).AddComponent<N2O>();
            flame.root = flame.transform;
            flame.head = new[] { Part("head", flame.gameObject) };
            flame.body = new[] { Part("flame", flame.gameObject) };
            flame.scaleSpeed = 2f;
            flame.colorChangeSpeed = 1f;
            plane.shadow = Scenes.Obj("shadow", root);
            plane.shadow.AddComponent<Renderer>();
            return root;
        }

        static Transform Part(string name, GameObject parent)
        {
            GameObject go = Scenes.Obj(name, parent);
            go.AddComponent<Renderer>();
            return go.transform;
        }

        /// <summary>A rocket: it moves on the root; its trigger is named "self", which the plane's colliders let pass.</summary>
        static GameObject Rocket()
        {
            GameObject root = new GameObject("Rocket");
            root.AddComponent<RocketMove>();
            GameObject self = Scenes.Obj("self", root);
            self.AddComponent<SphereCollider>().isTrigger = true;
            self.AddComponent<RocketCollider>();
            return root;
        }

        /// <summary>A ring 60 m across: its pass trigger is a thin box in the ring's plane.</summary>
        static GameObject Ring()
        {
            GameObject ring = new GameObject("Ring");
            ring.tag = "Ring";
            ring.AddComponent<Renderer>();
            GameObject pass = Scenes.Obj("pass", ring);
            pass.tag = "Ring";
            BoxCollider box = pass.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(60f, 60f, 2f);
            return ring;
        }
    }
}
