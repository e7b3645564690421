// Stand-in for the Unity engine's rendering, sound, animation and GUI components and assets: state only, nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float[] layerCullDistances = new float[32];

        // The first enabled camera on an active object tagged "MainCamera", else the first enabled one.
        public static Camera main
        {
            get
            {
                // Unity gives null when no enabled camera is tagged "MainCamera". This stub falls
                // back to the first enabled camera instead.
                Camera first = null;
                foreach (Object o in Engine.Find(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (!c.enabled) continue;
                    if (c.gameObject.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }
        public static Camera mainCamera { get { return main; } }

        // Perspective projection onto the camera's part of the screen; z is the distance along the view direction.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float pw = rect.width * Screen.width, ph = rect.height * Screen.height;
            float f = 1f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), z = v.z == 0 ? 1e-6f : v.z;
            float nx = v.x * f / (pw / ph) / z, ny = v.y * f / z;
            return new Vector3(rect.x * Screen.width + (nx + 1) * 0.5f * pw, rect.y * Screen.height + (ny + 1) * 0.5f * ph, v.z);
        }
        internal bool Sees(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            float x0 = rect.x * Screen.width, y0 = rect.y * Screen.height;
            return s.z >= nearClipPlane && s.z <= farClipPlane && s.x >= x0 && s.x <= x0 + rect.width * Screen.width && s.y >= y0 && s.y <= y0 + rect.height * Screen.height;
        }
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material() };   // a blank placeholder until the host or the game sets one
        public bool enabled { get; set; } = true;
        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
        // The renderer's own copy of its shared material, made on first use.
        public Material material
        {
            get
            {
                Material m = sharedMaterial;
                if (m == null || !ReferenceEquals(m.owner, this)) { m = m == null ? new Material() : new Material(m); m.owner = this; sharedMaterial = m; }
                return m;
            }
            set { sharedMaterial = value; }
        }
        public Bounds bounds
        {
            // Unity bounds the rendered mesh in world space. This stub uses a unit box at the
            // transform's position, scaled by lossyScale, and ignores rotation and the mesh.
            get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))); }
        }
        public bool isVisible
        {
            // Unity reports visibility to any camera, including the scene view. This stub only
            // tests whether Camera.main sees the bounds' centre.
            get { Camera cam = Camera.main; return cam != null && enabled && gameObject.activeInHierarchy && cam.Sees(bounds.center); }
        }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white } };
        Dictionary<string, float> floats = new Dictionary<string, float>();
        internal Renderer owner;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = Vector2.one;

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0); }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
    }

    public class Texture : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Bounds bounds;
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            Vector3 lo = vertices[0], hi = vertices[0];
            foreach (Vector3 v in vertices)
            {
                lo = new Vector3(Math.Min(lo.x, v.x), Math.Min(lo.y, v.y), Math.Min(lo.z, v.z));
                hi = new Vector3(Math.Max(hi.x, v.x), Math.Max(hi.y, v.y), Math.Max(hi.z, v.z));
            }
            bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// In Unity isPlaying turns false when the clip ends. Here it stays true until Stop or
        /// Pause.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationState
    {
        public string name;
        public bool enabled;
        public float weight, time;
        public float length = 1f;     // clips are not loaded; a placeholder clip lasts one second
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();
        public AnimationState this[string name]
        {
            get
            {
                // Unity's indexer gives null for an unknown clip name. This stub creates and keeps
                // a new state instead.
                AnimationState s = states.Find(x => x.name == name);
                if (s == null) states.Add(s = new AnimationState { name = name });
                return s;
            }
        }
        public bool IsPlaying(string name) { AnimationState s = states.Find(x => x.name == name); return s != null && s.enabled; }
        public bool Play(string name)
        {
            foreach (AnimationState s in states) s.enabled = false;
            AnimationState st = this[name];
            st.enabled = true; st.weight = 1; st.time = 0;
            // Unity's Play returns false for a clip that does not exist. This stub always returns
            // true.
            return true;
        }
        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
    }

    public class GUIElement : Behaviour { }
    public class GUIText : GUIElement { public string text = ""; }
    public class GUITexture : GUIElement
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log.WriteLine(message); }
        public static void LogWarning(object message) { Engine.Log.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Engine.Log.WriteLine("Error: " + message); }
    }
}
