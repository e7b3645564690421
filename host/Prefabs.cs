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
            Panel<UIPlaneLevelUpPopWindow>("UI/Home/LevelUpPopWindow");
            Panel<UIEnergy>("UI/Home/UIEnergy");
            Panel<UISettingPublic>("UI/Home/UISettingpublic", "close");
            Panel<UISetting>("UI/Home/UISetting", "soundSwitch", "musicSwitch", "gravitySwitch", "joySwitch");
            Panel<UIDailyReward>("UI/Home/UIDailyReward");
            Panel<UIExit>("UI/Home/UIexit");
            Panel<UIHintOnTask>("UI/Home/HintWindow", "yes", "no");
            Panel<UIHintOffLine>("UI/Home/HintOffLine");
            // Three badge stars.
            Panel<UIPersonalInfo>("UI/Home/UIPersonalInfo", p => p.star = new UISprite[3], "close");
            Panel<UIRate>("UI/Home/UIRate");
            Panel<UIShopValue>("UI/Home/UIShopValue");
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
                Scenes.Obj("UIMoney", shop).AddComponent<UIMoney>();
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

            Engine.RegisterPrefab("gameResource/Hanger", () => new GameObject("Hanger"));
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

        static void Panel<T>(string path, params string[] buttons) where T : Component
        {
            Panel<T>(path, null, buttons);
        }

        /// <summary>A panel: its root component, set up as its inspector would, and its buttons.</summary>
        static void Panel<T>(string path, Action<T> setup, params string[] buttons) where T : Component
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
