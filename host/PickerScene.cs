using UnityEngine;

namespace Host
{
    /// <summary>
    /// The debug level picker, scene "TempButton" (no code loads it; the host starts it by name):
    /// the camera the buttons are placed in, the gesture that scrolls the grid, the energy timer
    /// and TempButton at the origin (its a1 and a2, which the code never reads, are left to the
    /// auto-wiring). The "button" prefab: a parent, which TempButton places from -0.45, 0.35, with
    /// the Button 0.5, 0.5 above it, so that a page of six columns and six rows lies on the
    /// screen, and the Button's GUIText child with the line number. A Button is a 100x60 pixel box
    /// centred on its place: line n (row r = (n - 1) / 6, column c = (n - 1) % 6 on the first
    /// page) is hit at mouse 64 + 192c, 612 - 108r; a swipe up brings the next page (6 rows).
    /// </summary>
    public static class PickerScene
    {
        public static void Register()
        {
            Engine.RegisterScene("TempButton", Build);
            Engine.RegisterPrefab("button", ButtonPrefab);
            // TempButton gives each button its camera.
            Wiring.Leave(typeof(Button), "BtCamera");
        }

        static void Build()
        {
            GameObject camera = Scenes.Obj("Main Camera", null);
            camera.tag = "MainCamera";
            TempButton picker = Scenes.Obj("TempButton", null).AddComponent<TempButton>();
            picker.mainCamera = camera.AddComponent<Camera>();
            picker.gesture = Scenes.Obj("GestureRecognition", null).AddComponent<GestureRecognition>();
            // The energy timer a flight's retry reads, as in the menu and task scenes: one energy every 1200 s.
            Scenes.Obj("EnergyTiming", null).AddComponent<EnergyTiming>().allTime = 1200f;
        }

        static GameObject ButtonPrefab()
        {
            GameObject parent = new GameObject("button");
            GameObject bt = Scenes.Obj("bt", parent, new Vector3(0.5f, 0.5f, 0f));
            bt.AddComponent<GUITexture>().pixelInset = new Rect(-50f, -30f, 100f, 60f);
            bt.AddComponent<Button>();
            Scenes.Obj("level", bt).AddComponent<GUIText>();
            return parent;
        }
    }
}
