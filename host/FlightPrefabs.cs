using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The prefabs of the two flights: plane models and their shadows, airports with their
    /// runways and terrain, goals, target, arrow, FX, audio, sea and the in-flight panels (UI/Play).
    /// Art is a blank placeholder; what is laid out is what the code reads: names, tags, triggers.
    /// </summary>
    public static class FlightPrefabs
    {
        /// <summary>The layer of the runways, the only one the plane's shadow ray looks at.</summary>
        public const int GroundLayer = 8;

        /// <summary>
        /// Each runway is a flat trigger box 60 m wide along the start heading, from 500 m behind
        /// the start point to 2500 m ahead of it, from 3 m below the surface (the start point's
        /// height) to 1 m above it. The plane's body and wings ride 8 m and more above its wheel,
        /// clear of it even pitched or banked by 20 degrees.
        /// </summary>
        static readonly Vector3 runwaySize = new Vector3(60f, 4f, 3000f);
        static readonly Vector3 runwayCentre = new Vector3(0f, -1f, 1000f);

        static readonly string[] runwayName =
        {
            "maleRunway", "beijingRunway", "dubaiRunway", "atlantaRunway", "island1Runway", "munichRunway", "tokyoRunway",
            "londonRunway", "island2Runway", "island3Runway", "island4Runway", "island5Runway", "island6Runway"
        };

        /// <summary>The terrain renderers of each airport, by the scripts that load their materials.</summary>
        static readonly Type[][] terrain =
        {
            new Type[0],
            new[] { typeof(BeijingTerrain), typeof(BeijingTerrain0) },
            new[] { typeof(DubaiTerrain), typeof(DubaiTerrain0) },
            new[] { typeof(AtlantaTerrain), typeof(AtlantaTerrain0) },
            new[] { typeof(IslandTerrain) },
            new[] { typeof(MunichTerrain), typeof(MunichTerrain0) },
            new[] { typeof(TokyoLand), typeof(TokyoLand2) },
            new[] { typeof(LondonTerrain), typeof(LondonTerrain0) },
            new[] { typeof(IslandTerrain) },
            new[] { typeof(IslandTerrain) },
            new[] { typeof(IslandTerrain) },
            new[] { typeof(IslandTerrain) },
            new[] { typeof(IslandTerrain) },
        };

        public static void Register()
        {
            for (int i = 0; i < 13; i++)
            {
                int id = i;
                Engine.RegisterPrefab("Airport/" + AirportAndPlaneData.airportName[i], () => Airport(id));
            }
            foreach (string name in AirportAndPlaneData.PassengerplaneName)
            {
                string plane = name;
                Engine.RegisterPrefab(PassengerModelPath(plane), () => PassengerPlaneModel(plane));
                Engine.RegisterPrefab("Shadow/" + plane, () =>
                {
                    GameObject shadow = new GameObject(plane);
                    Scenes.Obj("inner", shadow).AddComponent<Renderer>();
                    return shadow;
                });
            }

            Engine.RegisterPrefab("gameResource/Target", () => new GameObject("Target"));
            Engine.RegisterPrefab("gameResource/arrow", () =>
            {
                TargetArrow arrow = new GameObject("arrow").AddComponent<TargetArrow>();
                arrow.gameObject.AddComponent<Renderer>();
                arrow.translateDistance = 30f;
                arrow.translateSpeed = 20f;
                return arrow.gameObject;
            });
            // Goals: star (medals, high in the air), light pillars (guangzhu) standing 2000 m
            // high, the people to help, and the battle targets (bazi), whose board stands 50 m
            // above their foot (RocketManager.baziHeight).
            Goal("star", new Vector3(100f, 100f, 100f), Vector3.zero);
            Goal("guangzhu", new Vector3(200f, 2000f, 200f), new Vector3(0f, 1000f, 0f));
            Goal("savedPerson", new Vector3(300f, 300f, 300f), Vector3.zero);
            Goal("bazi", new Vector3(60f, 60f, 60f), new Vector3(0f, 50f, 0f));

            Engine.RegisterPrefab("gameResource/FXManager", () => FX("FXManager"));
            Engine.RegisterPrefab("gameResource/FXManagerForSmallDevice", () => FX("FXManagerForSmallDevice"));
            Engine.RegisterPrefab("gameResource/AudioInPassenger", () => Prefabs.Audio("AudioInPassenger"));
            Engine.RegisterPrefab("gameResource/AudioInBattle", () => Prefabs.Audio("AudioInBattle"));
            Engine.RegisterPrefab("gameResource/normalSeaOnPlay", () => Sea("normalSeaOnPlay"));
            Engine.RegisterPrefab("gameResource/smallSeaOnPlay", () => Sea("smallSeaOnPlay"));

            Prefabs.Panel<UIComplete>("UI/Play/UIComplete", p =>
            {
                GameObject go = p.gameObject;
                p.add_speed = 10f;
                // A master's result pays 20% more (TaskData.masterReward_cash).
                p.add_reward = 0.2f;
                foreach (string label in new[] { "playerLevel", "playerTitle", "time", "hitrate" }) Scenes.Label(label, go);
                Scenes.Obj("activeLevel", go).AddComponent<UISprite>();
                Scenes.Label("aceValue", Scenes.Obj("ace", go));
                GameObject success = Scenes.Obj("success", go);
                Scenes.Label("cash", success);
                Scenes.Label("exp", success);
                GameObject stars = Scenes.Obj("SuccessStarObj", success);
                foreach (string star in new[] { "star1", "star2", "star3" }) Scenes.Obj(star, stars).AddComponent<UISprite>();
                Scenes.Label("failReason", Scenes.Obj("fail", go));
            }, "retry", "complete");
            Prefabs.Panel<UIPause>("UI/Play/UIPause", "resumeBt", "menuBt", "joySwitchBt", "gravitySwitchBt", "retry");
            Prefabs.Panel<UIHintOnPlay>("UI/Play/HintWindow", p => Scenes.Label("hintText", p.gameObject), "yes", "no");
            Prefabs.Panel<UILevelUp>("UI/Play/UILevelUp", "continueBt");
        }

        public static string PassengerModelPath(string name) { return "Model/Passenger/" + name; }

        /// <summary>
        /// A passenger plane: PassengerPlane on the root (its shadow ray sees the runways), the
        /// "wheel" trigger at the root's height, the body (tagged Body, with its renderer) and the
        /// wings (tagged Wing) 10 m above it, the propeller, the trail and the speed effect.
        /// </summary>
        static GameObject PassengerPlaneModel(string name)
        {
            GameObject root = new GameObject(name);
            PassengerPlane plane = root.AddComponent<PassengerPlane>();
            plane.layer = 1 << GroundLayer;
            // The inspector's full tank, read before the plane's own Start fills it for its level.
            plane.oil = 1000f;

            GameObject wheel = Scenes.Obj("wheel", root);
            wheel.AddComponent<SphereCollider>().isTrigger = true;
            wheel.AddComponent<PlaneWheelCollider>();

            GameObject body = Scenes.Obj("body", root, new Vector3(0f, 10f, 0f));
            body.tag = "Body";
            body.AddComponent<Renderer>();
            BoxCollider bodyBox = body.AddComponent<BoxCollider>();
            bodyBox.isTrigger = true;
            bodyBox.size = new Vector3(4f, 4f, 20f);
            body.AddComponent<PassengerPlaneBodyCollider>();

            GameObject wing = Scenes.Obj("wing", root, new Vector3(0f, 10f, 0f));
            wing.tag = "Wing";
            BoxCollider wingBox = wing.AddComponent<BoxCollider>();
            wingBox.isTrigger = true;
            wingBox.size = new Vector3(24f, 1f, 4f);
            wing.AddComponent<WingCollider>();

            Scenes.Obj("propeller", root, new Vector3(0f, 10f, 10f)).AddComponent<AirScrew>();
            Scenes.Obj("TrailObj", root).SetActive(false);
            Scenes.Obj("Flyeffect", root).SetActive(false);
            return root;
        }

        static GameObject Airport(int id)
        {
            GameObject airport = new GameObject(AirportAndPlaneData.airportName[id]);
            Vector3 start = AirportAndPlaneData.planeInitPosOnAirport[id] - AirportAndPlaneData.airportPos[id];
            Quaternion heading = Quaternion.Euler(AirportAndPlaneData.planeInitAngleOnAirport[id]);
            GameObject runway = Scenes.Obj(runwayName[id], airport, start + heading * runwayCentre);
            runway.transform.localRotation = heading;
            runway.tag = "RunWay";
            runway.layer = GroundLayer;
            BoxCollider box = runway.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = runwaySize;
            for (int i = 0; i < terrain[id].Length; i++)
            {
                GameObject land = Scenes.Obj("terrain" + i, airport);
                land.AddComponent<Renderer>();
                land.AddComponent(terrain[id][i]);
            }
            return airport;
        }

        /// <summary>A goal: a trigger box tagged Goal with its renderer (the code tints it).</summary>
        static void Goal(string name, Vector3 size, Vector3 centre)
        {
            Engine.RegisterPrefab("gameResource/" + name, () =>
            {
                GameObject goal = new GameObject(name);
                goal.tag = "Goal";
                goal.AddComponent<Renderer>();
                BoxCollider box = goal.AddComponent<BoxCollider>();
                box.isTrigger = true;
                box.size = size;
                box.center = centre;
                if (name == "bazi") goal.AddComponent<BaziRotation>();
                return goal;
            });
        }

        /// <summary>
        /// One particle system a type, the cloud overlay and the water animations; clouds pass
        /// every 2000 m flown at 400, 800 or 1200 m.
        /// </summary>
        static GameObject FX(string name)
        {
            GameObject go = new GameObject(name);
            FXManager fx = go.AddComponent<FXManager>();
            fx.particleExplode = Scenes.Obj("particleExplode", go).AddComponent<ParticleSystem>();
            fx.particleSmoke = Scenes.Obj("particleSmoke", go).AddComponent<ParticleSystem>();
            fx.particleCloud = Scenes.Obj("particleCloud", go).AddComponent<ParticleSystem>();
            fx.particleBattleSmokeWhenFighting = Scenes.Obj("particleBattleSmokeWhenFighting", go).AddComponent<ParticleSystem>();
            fx.particleWater = Scenes.Obj("particleWater", go).AddComponent<ParticleSystem>();
            fx.particleExplodeOnRocket = Scenes.Obj("particleExplodeOnRocket", go).AddComponent<ParticleSystem>();
            fx.waterBottom = Scenes.Obj("waterBottom", go).AddComponent<Animation>();
            fx.waterShu = Scenes.Obj("waterShu", go).AddComponent<Animation>();
            Scenes.Obj("CloudyEffect", go).AddComponent<GUITexture>();
            fx.cloudDistanceInterval = 2000f;
            fx.cloudDistanceToPlane = 500f;
            fx.probability = new float[] { 0.3f, 0.5f };
            fx.cloudHeight = new float[] { 400f, 800f, 1200f };
            fx.cloudThickness = 50f;
            fx.left = new Vector3(-1f, 0f, 1f);
            fx.right = new Vector3(1f, 0f, 1f);
            return go;
        }

        static GameObject Sea(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.localScale = new Vector3(5000f, 1f, 5000f);
            go.AddComponent<Renderer>();
            go.AddComponent<Sea>();
            return go;
        }
    }
}
