using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Registers with the engine stand-in what Unity's editor data held: the scene builders, the
    /// prefab table, the auto-wiring and the script execution order.
    /// </summary>
    public static class Scenes
    {
        static bool registered;

        public static void Register()
        {
            if (registered) return;
            registered = true;
            Engine.BeforeAwake = Wiring.Wire;
            Prefabs.Register();
            // Managers are taken from the scene only; a scene without one leaves the field null.
            Wiring.NoBlank(typeof(PlaneShowGameManager), typeof(UIPlanShowController), typeof(TurtorialManager));
            PlaneShowScene.Register();
            TaskPreviewScene.Register();
            FlightPrefabs.Register();
            FlightScenes.Register();
            BattleScene.Register();
            PickerScene.Register();
            Engine.RegisterScene("5.Loading", () => Obj("Loading", null).AddComponent<Loading>());
        }

        /// <summary>Loads a scene and runs its first frame (Start), as the player's first screen.</summary>
        public static void Start(string scene)
        {
            Engine.LoadScene(scene);
            Engine.Step();
        }

        /// <summary>A new object under parent (or a root), at its local origin.</summary>
        public static GameObject Obj(string name, GameObject parent)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.parent = parent.transform;
                go.transform.localPosition = Vector3.zero;
            }
            return go;
        }

        public static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
        {
            GameObject go = Obj(name, parent);
            go.transform.localPosition = localPosition;
            return go;
        }

        /// <summary>A child carrying an NGUI button and its sprite.</summary>
        public static GameObject Button(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent);
            go.AddComponent<UIButton>();
            go.AddComponent<UISprite>();
            return go;
        }

        /// <summary>A child carrying an NGUI label.</summary>
        public static UILabel Label(string name, GameObject parent)
        {
            return Obj(name, parent).AddComponent<UILabel>();
        }

        /// <summary>
        /// The hangar slots (UIMyPlane.PlaneSum 5): passenger 1, 9 (owned at the start) and 3 (not
        /// owned, sold for money), battle 2 (owned) and 10 (not owned, sold for gold). PlaneID[0] is
        /// also GameData's default passenger and battle id, so it names a plane owned in both kinds.
        /// The ids differ, so an id picks one slot and one model.
        /// </summary>
        public static PlaneSelect AddPlaneSelect(GameObject[] models)
        {
            PlaneSelect select = Obj("PlaneSelect", null).AddComponent<PlaneSelect>();
            select.PlaneID = new int[] { 1, 9, 3, 2, 10 };
            select.isBattlePlane = new bool[] { false, false, false, true, true };
            select.PlaneModel = models ?? new GameObject[5];
            return select;
        }
    }
}
