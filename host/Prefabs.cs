using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The prefab table: each path the code loads, with its root component(s) and the children the
    /// code looks up or that an inspector joined. Fields left null are filled by the auto-wiring
    /// when a copy is made. Any other path loads a blank object (missing art); an `as Material`,
    /// `as Texture` or `as AudioClip` of it is null.
    /// </summary>
    public static class Prefabs
    {
        public static void Register()
        {
            Engine.PrefabFallback = path => new GameObject(Name(path));

            // Menu panels: root component and its buttons (the objects it joins to clicks).
            Panel<UIHomePage>("UI/Home/UIHomePage", "sale", "daily_reward", "play");
            Panel<UIPlanShowPublic>("UI/Home/UIPlanShowPublic", "setting", "personalInfo", "shop", "energy");
            Panel<UIPlaneShow>("UI/Home/UIPlaneShow", "leftBt", "rightBt", "back", "hanger", "task");
            Panel<UIMyPlane>("UI/Home/UIMyPlane", "buy", "update", "maintain", "finishMaintain", "FreeGoldBtn",
                "LeftselectBtn", "RightselectBtn", "back", "task",
                "itemPlaneBtn0", "itemPlaneBtn1", "itemPlaneBtn2", "itemPlaneBtn3", "itemPlaneBtn4");
            Panel<UIPlaneLevelUpPopWindow>("UI/Home/LevelUpPopWindow", "yes", "no");
            Panel<UIEnergy>("UI/Home/UIEnergy", "buy");
            Panel<UISettingPublic>("UI/Home/UISettingpublic", "close");
            Panel<UISetting>("UI/Home/UISetting", "soundSwitch", "musicSwitch", "gravitySwitch", "joySwitch");
            // The daily reward is 10 gold.
            Panel<UIDailyReward>("UI/Home/UIDailyReward", d => d.rewardGold = 10, "get", "close");
            Panel<UIExit>("UI/Home/UIexit");
            Panel<UIHintOnTask>("UI/Home/HintWindow", "yes", "no");
            Panel<UIHintOffLine>("UI/Home/HintOffLine", "close");
            // Three badge stars.
            Panel<UIPersonalInfo>("UI/Home/UIPersonalInfo", p => p.star = new UISprite[3], "close");
            // Its yes and no are GUITexture buttons of 200x80 pixels, centred a third of the way
            // up the screen at 35% and 65% of its width: mouse 448 240 and 832 240.
            Panel<UIRate>("UI/Home/UIRate", p =>
            {
                Scenes.Obj("yes", p.gameObject, new Vector3(0.35f, 1f / 3f, 0f)).AddComponent<GUITexture>().pixelInset = new Rect(-100f, -40f, 200f, 80f);
                Scenes.Obj("no", p.gameObject, new Vector3(0.65f, 1f / 3f, 0f)).AddComponent<GUITexture>().pixelInset = new Rect(-100f, -40f, 200f, 80f);
            });
            // Its two tabs are GUITexture buttons.
            Panel<UIShopValue>("UI/Home/UIShopValue", p =>
            {
                Scenes.Obj("gold", p.gameObject).AddComponent<GUITexture>();
                Scenes.Obj("money", p.gameObject).AddComponent<GUITexture>();
            });
            Wiring.NoBlank(typeof(UIShop));
            Engine.RegisterPrefab("UI/Home/UIShop", () =>
            {
                GameObject shop = new GameObject("UIShop");
                shop.AddComponent<UIShop>();
                GameObject bar = Scenes.Obj("UIShopPublic", shop);
                bar.AddComponent<UIShopPublic>();
                Scenes.Button("back", bar);
                Scenes.Button("BtCoin", bar);
                Scenes.Button("Btmoney", bar);
                GameObject coin = Scenes.Obj("UICoin", shop);
                coin.AddComponent<UICoin>();
                for (int i = 0; i < 6; i++) Scenes.Button("buyBt" + i, coin);
                // The money packs: gold paid and money got.
                GameObject moneyTab = Scenes.Obj("UIMoney", shop);
                for (int i = 0; i < 6; i++) Scenes.Button("buyBt" + i, moneyTab);
                UIMoney money = moneyTab.AddComponent<UIMoney>();
                money.goldValue = new int[] { 10, 20, 50, 100, 200, 500 };
                money.moneyValue = new int[] { 1000, 2100, 5500, 12000, 25000, 65000 };
                return shop;
            });

            // The hangar's money and gold labels are the balance bar's, taken when they are used.
            Wiring.Leave(typeof(UIMyPlane), "moneyValue", "goldValue");
            // The hangar's inspector: back and the slot arrows call UIMyPlane, and its task button is
            // the controller's task button while the hangar is up.
            Wiring.Hook<UIMyPlane>(m =>
            {
                UIEvent.AddClickEvent(m.transform.FindChild("back").gameObject, go => m.BackClickEvent());
                UIEvent.AddClickEvent(m.LeftselectBtn, m.RightOrLeftEvent);
                UIEvent.AddClickEvent(m.RightselectBtn, m.RightOrLeftEvent);
                PlaneShowGameManager.instance.uicontroller.task = m.transform.FindChild("task").gameObject;
            });

            // The hangar's sky dome.
            Engine.RegisterPrefab("gameResource/Hanger", () =>
            {
                GameObject hanger = new GameObject("Hanger");
                GameObject sky = Scenes.Obj("sky", hanger);
                sky.AddComponent<Renderer>();
                sky.AddComponent<SkyForHanger>();
                return hanger;
            });
            // The home page's sea (SeaControl picks one by the device class), scrolling its texture.
            Engine.RegisterPrefab("gameResource/normalSeaOnHome", () => HomeSea("normalSeaOnHome"));
            Engine.RegisterPrefab("gameResource/seaSmallDeviceOnHome", () => HomeSea("seaSmallDeviceOnHome"));
            Engine.RegisterPrefab("gameResource/AudioInPlaneShow", () => Audio("AudioInPlaneShow"));
            // ThreeStarTask.Loader's pickup beside each goal.
            Engine.RegisterPrefab("gameResource/bonusStar", () =>
            {
                GameObject star = new GameObject("bonusStar");
                star.tag = "BonusStar";
                SphereCollider trigger = star.AddComponent<SphereCollider>();
                trigger.isTrigger = true;
                trigger.radius = 50f;
                return star;
            });
        }

        static GameObject HomeSea(string name)
        {
            GameObject sea = new GameObject(name);
            sea.AddComponent<Renderer>();
            sea.AddComponent<SeaMoveOnHome>().seaMoveSpeed = 0.02f;
            return sea;
        }

        /// <summary>An AudioController with one source a sound, named after its AudioType.</summary>
        public static GameObject Audio(string name)
        {
            GameObject go = new GameObject(name);
            AudioController audio = go.AddComponent<AudioController>();
            for (int i = 0; i < AudioController.AudioCount; i++)
            {
                audio.audioSources[i] = Scenes.Obj(((AudioType)i).ToString(), go).AddComponent<AudioSource>();
            }
            return go;
        }

        public static void Panel<T>(string path, params string[] buttons) where T : Component
        {
            Panel<T>(path, null, buttons);
        }

        /// <summary>A panel: its root component, set up as its inspector would, and its buttons.</summary>
        public static void Panel<T>(string path, Action<T> setup, params string[] buttons) where T : Component
        {
            Wiring.NoBlank(typeof(T));
            Engine.RegisterPrefab(path, () =>
            {
                GameObject go = new GameObject(Name(path));
                T root = go.AddComponent<T>();
                if (setup != null) setup(root);
                foreach (string b in buttons) Scenes.Button(b, go);
                return go;
            });
        }

        static string Name(string path) { return path.Substring(path.LastIndexOf('/') + 1); }
    }
}
