// Stand-in for the Unity engine (UnityEngine): time, screen, application, input, camera, physics, assets
// (textures, clips, text), animation, audio and particle state. Nothing is drawn or sounded; state and time are kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, WindowsEditor, LinuxPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4 }
    public enum WrapMode { Once = 1, Loop = 2, Default = 0, ClampForever = 8 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Escape = 27 }

    public static class Time
    {
        internal static float s_Time, s_Delta;
        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_Delta; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 640 by 1136, unlike Unity, which reports the real window or display size;
        /// setting orientation below only stores the value and never swaps the two.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 1136; } }
        public static ScreenOrientation orientation { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
    }

    public static class Application
    {
        internal static bool s_Quit;
        /// <summary>
        /// Always Android, playing and offline here, whatever machine runs the code.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tilepair");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// Gives the same folder as persistentDataPath, unlike Unity, where dataPath points at the
        /// game's own data folder.
        /// </summary>
        public static string dataPath { get { return persistentDataPath; } }
        /// <summary>
        /// Only sets s_Quit, unlike a Unity player, which shuts down.
        /// </summary>
        public static void Quit() { s_Quit = true; }
    }

    public struct Touch
    {
        internal Vector2 m_Position, m_Delta; internal TouchPhase m_Phase;
        public Vector2 position { get { return m_Position; } }
        public Vector2 deltaPosition { get { return m_Delta; } }
        public TouchPhase phase { get { return m_Phase; } }
    }

    public static class Input
    {
        internal static Touch[] s_Touches = new Touch[0];
        internal static Vector3 s_Mouse;
        internal static bool[] s_Down = new bool[3], s_Up = new bool[3];
        internal static HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
        internal static Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        public static Vector3 mousePosition { get { return s_Mouse; } }
        public static bool GetMouseButtonDown(int button) { return s_Down[button]; }
        public static bool GetMouseButtonUp(int button) { return s_Up[button]; }
        public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }
        public static float GetAxis(string axisName) { float v; return s_Axes.TryGetValue(axisName, out v) ? v : 0f; }
    }

    public class Camera : Behaviour
    {
        float m_FieldOfView = 60f;
        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>
        /// Takes the first enabled camera on a live, active object with no tag check, unlike Unity,
        /// which looks only at cameras tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.s_Objects)
                    if (go.IsAlive && go.activeInHierarchy) { Camera c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }

        float TanHalf { get { return (float)Math.Tan(m_FieldOfView * Math.PI / 360.0); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        Vector3 CameraDir(Vector3 screen)
        {
            float nx = screen.x / Screen.width * 2f - 1f, ny = screen.y / Screen.height * 2f - 1f;
            return new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f);
        }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.rotation * CameraDir(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * (CameraDir(position) * position.z); }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (Math.Abs(l.z) < 1e-6f) return new Vector3(0, 0, 0);
            float nx = l.x / (l.z * TanHalf * Aspect), ny = l.y / (l.z * TanHalf);
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, l.z);
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        // Ray against the enabled box colliders of active objects; nearest hit first.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (GameObject go in Host.s_Objects.ToArray())
            {
                if (!go.IsAlive || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                {
                    BoxCollider box = c as BoxCollider;
                    if (box == null || !box.enabled || !box.IsAlive) continue;
                    Matrix4x4 w = go.transform.localToWorldMatrix, inv = w.inverse;
                    Vector3 o = inv.MultiplyPoint3x4(ray.origin), d = inv.MultiplyVector(ray.direction);
                    Vector3 min = box.center - box.size * 0.5f, max = box.center + box.size * 0.5f;
                    float t0 = float.MinValue, t1 = float.MaxValue; bool miss = false;
                    for (int a = 0; a < 3 && !miss; a++)
                    {
                        float oa = a == 0 ? o.x : a == 1 ? o.y : o.z, da = a == 0 ? d.x : a == 1 ? d.y : d.z;
                        float mn = a == 0 ? min.x : a == 1 ? min.y : min.z, mx = a == 0 ? max.x : a == 1 ? max.y : max.z;
                        if (Math.Abs(da) < 1e-9f) { if (oa < mn || oa > mx) miss = true; continue; }
                        float ta = (mn - oa) / da, tb = (mx - oa) / da;
                        if (ta > tb) { float t = ta; ta = tb; tb = t; }
                        t0 = Math.Max(t0, ta); t1 = Math.Min(t1, tb);
                        if (t0 > t1) miss = true;
                    }
                    if (miss || t1 < 0) continue;
                    // A ray that starts inside a box hits it at distance 0, since t0 is raised to
                    // 0, unlike Unity, whose raycasts miss colliders that contain the origin.
                    Vector3 p = w.MultiplyPoint3x4(o + d * Math.Max(t0, 0f));
                    float dist = (p - ray.origin).magnitude;
                    if (dist <= distance && dist < best)
                    {
                        best = dist;
                        hitInfo.m_Transform = go.transform; hitInfo.m_Distance = dist;
                    }
                }
            }
            return best < float.MaxValue;
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new Shader, even for a name no shader has, unlike Unity, which returns
        /// null then.
        /// </summary>
        public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
    }

    [Serializable]
    public class Material : Object
    {
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        public Shader shader { get; set; }
        public Color color { get; set; }
        public Texture mainTexture { get; set; }
        /// <summary>
        /// Values go only into m_Colors and never change color, unlike Unity, where
        /// SetColor("_Color", …) also changes material.color.
        /// </summary>
        public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
    }

    public class Renderer : Component
    {
        public Material m_Material = new Material();
        /// <summary>
        /// Hands back the one m_Material, unlike Unity's Renderer.material, which makes a copy for
        /// this renderer on first access.
        /// </summary>
        public Material material { get { return m_Material; } set { m_Material = value; } }
    }

    public class Texture : Object
    {
        internal int m_Width, m_Height;
        public virtual int width { get { return m_Width; } }
        public virtual int height { get { return m_Height; } }
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; m_Pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) m_Pixels[y * m_Width + x] = color; }
        public void Apply() { }
        // Nothing is rendered here: the screen read is blank (black).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++) for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = m_Height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < m_Width; x++)
                {
                    Color c = m_Pixels[y * m_Width + x];
                    raw.WriteByte(B(c.r)); raw.WriteByte(B(c.g)); raw.WriteByte(B(c.b)); raw.WriteByte(B(c.a));
                }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            BE(ihdr, 0, m_Width); BE(ihdr, 4, m_Height); ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte B(float f) { return (byte)Math.Round(Mathf.Clamp(f, 0f, 1f) * 255f); }
        static void BE(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4]; BE(len, 0, data.Length); s.Write(len, 0, 4);
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            uint crc = 0xffffffff;
            foreach (byte b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xedb88320 : crc >> 1; }
            byte[] cb = new byte[4]; BE(cb, 0, (int)~crc); s.Write(cb, 0, 4);
        }
    }

    public class TextAsset : Object
    {
        string m_Text;
        internal TextAsset(string text) { m_Text = text; }
        public string text { get { return m_Text; } }
    }

    public class Font : Object { }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts 1 second, unlike Unity, where length comes from the audio data, so a
        /// non-looping Play reports isPlaying for one second of Time.time.
        /// </summary>
        public float length { get { return 1f; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; }
        float m_Until = -1f;
        public bool isPlaying { get { return clip != null && (loop ? m_Until >= 0 : Time.time < m_Until); } }
        public void Play() { m_Until = Time.time + (clip != null ? clip.length : 0f); }
        public void Stop() { m_Until = -1f; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        float m_Until = -1f;
        public bool isPlaying { get { return Time.time < m_Until; } }
        public void Play() { m_Until = Time.time + duration; }
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
    }

    public class AnimationClip : Object
    {
        public float frameRate = 30f;
        /// <summary>
        /// Clips last 3 seconds unless m_Length is set, unlike Unity, where the length follows the
        /// clip's curves.
        /// </summary>
        public float m_Length = 3f;
        public WrapMode wrapMode { get; set; }
        internal List<AnimationEvent> m_Events = new List<AnimationEvent>();
        public float length { get { return m_Length; } }
        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
    }

    public class AnimationState
    {
        internal AnimationClip m_Clip;
        internal float m_Time;
        internal bool m_Playing;
        public AnimationClip clip { get { return m_Clip; } }
        public float length { get { return m_Clip.length; } }
    }

    // Keeps clips and the time of the one playing; fires the clip's events at their times.
    public class Animation : Behaviour
    {
        public AnimationClip m_Clip;
        public AnimationClip[] m_Clips = new AnimationClip[0];
        [NonSerialized] Dictionary<string, AnimationState> m_States;

        Dictionary<string, AnimationState> States
        {
            get
            {
                if (m_States == null)
                {
                    m_States = new Dictionary<string, AnimationState>();
                    foreach (AnimationClip c in m_Clips) if (c != null) m_States[c.name] = new AnimationState { m_Clip = c };
                    if (m_Clip != null && !m_States.ContainsKey(m_Clip.name)) m_States[m_Clip.name] = new AnimationState { m_Clip = m_Clip };
                }
                return m_States;
            }
        }
        public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public AnimationState this[string name] { get { AnimationState s; return States.TryGetValue(name, out s) ? s : null; } }
        public int GetClipCount() { return States.Count; }

        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame)
        {
            AnimationClip sub = new AnimationClip();
            sub.name = newName; sub.frameRate = clip.frameRate; sub.wrapMode = clip.wrapMode;
            // Only the length comes from the frame span, e.g. frames 15 to 45 at 30 fps give 1
            // second, unlike Unity, which cuts that frame range out of the source clip's curves.
            sub.m_Length = (lastFrame - firstFrame) / clip.frameRate;
            States[newName] = new AnimationState { m_Clip = sub };
        }
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState o in States.Values) o.m_Playing = false;
            s.m_Time = 0f; s.m_Playing = true;
            return true;
        }
        public void Stop() { foreach (AnimationState s in States.Values) { s.m_Playing = false; s.m_Time = 0f; } }

        internal void Advance(float dt)
        {
            foreach (AnimationState s in new List<AnimationState>(States.Values))
            {
                if (!s.m_Playing) continue;
                float from = s.m_Time, to = from + dt, len = s.m_Clip.length;
                s.m_Time = to;
                foreach (AnimationEvent e in s.m_Clip.m_Events.ToArray())
                    if (e.time >= from && e.time < to && IsAlive) gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
                if (to >= len)
                {
                    if (s.m_Clip.wrapMode == WrapMode.Loop && len > 0) s.m_Time = to % len;
                    else if (s.m_Clip.wrapMode != WrapMode.ClampForever) { s.m_Playing = false; s.m_Time = len; }
                }
            }
        }
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        internal List<KeyValuePair<string, byte[]>> m_Files = new List<KeyValuePair<string, byte[]>>();
        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { m_Files.Add(new KeyValuePair<string, byte[]>(fieldName + ":" + fileName, contents)); }
        public IList<KeyValuePair<string, string>> Fields { get { return m_Fields; } }
        public IList<KeyValuePair<string, byte[]>> Files { get { return m_Files; } }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Host.Load(path, null); }
        /// <summary>
        /// Returns at once having unloaded nothing, unlike Unity, which frees assets no longer
        /// referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
