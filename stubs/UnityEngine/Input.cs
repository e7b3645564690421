// Stand-in for the Unity engine's Input, Screen and Application: input set by the host, a fixed screen, deferred level loads.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static partial class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), downNext = new HashSet<KeyCode>(), upNext = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDownNext, mouseUpNext, mouseDown, mouseUp;

        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; private set; }
        /// <summary>
        /// Always 0 in this stub, unlike Unity, which counts the touches currently on the screen.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new System.IndexOutOfRangeException("Index out of bounds."); }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only button 0 is tracked in this stub, while Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        // Host side: a change is seen as Down/Up during the next frame only.
        public static void SetKey(KeyCode key, bool held)
        {
            if (held) { if (Input.held.Add(key)) downNext.Add(key); }
            else if (Input.held.Remove(key)) upNext.Add(key);
        }
        public static void SetMouse(Vector3 position, bool held)
        {
            mousePosition = position;
            if (held && !mouseHeld) mouseDownNext = true;
            if (!held && mouseHeld) mouseUpNext = true;
            mouseHeld = held;
        }
        public static void SetAcceleration(Vector3 a) { acceleration = a; }

        internal static void BeginFrame()
        {
            down = downNext; up = upNext;
            downNext = new HashSet<KeyCode>(); upNext = new HashSet<KeyCode>();
            mouseDown = mouseDownNext; mouseUp = mouseUpNext;
            mouseDownNext = mouseUpNext = false;
        }
        internal static void Clear()
        {
            held.Clear(); downNext.Clear(); upNext.Clear(); down.Clear(); up.Clear();
            mouseHeld = mouseDownNext = mouseUpNext = mouseDown = mouseUp = false;
            mousePosition = acceleration = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>
        /// This stub always reports the same platform, while Unity reports the one actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void CaptureScreenshot(string filename) { Engine.pendingShot = filename; }
    }
}
