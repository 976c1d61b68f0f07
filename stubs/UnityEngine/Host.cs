// Stand-in for Unity's player loop and its static services (UnityEngine): Time, Input, KeyCode,
// Screen, Application, SystemInfo, Debug, JsonUtility, Resources and SceneManager; and EngineHost,
// the host's part, which is not Unity API: it runs frames, feeds input, keeps prefab assets and
// scene builders, and resets the world so each test starts clean.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine.SceneManagement;

namespace Unity { }
namespace TMPro { }
namespace Common.EventBus { }

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Action> scene_builders = new Dictionary<string, Action>();
        internal static string pending_scene;
        private static float fixed_accumulator;

        // What the stand-in calls its renderer; a host may name another vendor.
        public static string graphics_device_vendor = "StandIn";
        // Set by Application.Quit().
        public static bool quit_requested;
        // Exceptions thrown by the game's scripts: logged and kept, as Unity's console keeps them.
        public static readonly List<Exception> errors = new List<Exception>();

        internal static void report_error(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e);
        }

        // An empty world: no objects, assets, scenes, input, time or errors.
        public static void reset()
        {
            foreach (var g in World.scene.ToList()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            World.scene.Clear();
            World.destroy_queue.Clear();
            World.invokes.Clear();
            resources.Clear();
            scene_builders.Clear();
            pending_scene = null;
            SceneManager.active = new Scene("");
            fixed_accumulator = 0f;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.reset();
            Screen.width = 1920;
            Screen.height = 1080;
            graphics_device_vendor = "StandIn";
            quit_requested = false;
            errors.Clear();
            Random.engine_reset();
            RenderTexture.engine_reset();
        }

        // One frame of the given length: Start, the fixed steps, Update, due Invokes, the engine's own
        // components, LateUpdate, OnGUI, the camera messages, then end-of-frame destroys and a scene load.
        public static void frame(float seconds = 0.02f)
        {
            float scaled = seconds * Time.timeScale;
            run_starts();
            fixed_accumulator += scaled;
            while (fixed_accumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixed_accumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var b in scripts()) if (b.started) World.message(b, "FixedUpdate");
                foreach (var g in World.active_objects()) foreach (var c in g.components.ToList()) if (Object.alive(c) && g.live) c.engine_fixed_step();
            }
            Time.time += scaled;
            Time.deltaTime = scaled;
            foreach (var b in scripts()) if (b.started) World.message(b, "Update");
            foreach (var i in World.invokes.Where(i => i.due <= Time.time + 1e-5f).OrderBy(i => i.due).ToList())
            {
                World.invokes.Remove(i);
                if (Object.alive(i.target)) World.message(i.target, i.method);
            }
            foreach (var g in World.active_objects()) foreach (var c in g.components.ToList()) if (Object.alive(c) && g.live) c.engine_frame();
            foreach (var b in scripts()) if (b.started) World.message(b, "LateUpdate");
            foreach (var b in scripts()) if (b.started) World.message(b, "OnGUI");
            foreach (var cam in Object.FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).ToList())
            {
                foreach (var b in cam.GetComponents<MonoBehaviour>()) if (b.isActiveAndEnabled) World.message(b, "OnPreRender");
                var source = new RenderTexture(cam.pixelWidth, cam.pixelHeight, 24);
                var destination = new RenderTexture(cam.pixelWidth, cam.pixelHeight, 24);
                foreach (var b in cam.GetComponents<MonoBehaviour>())
                    if (b.isActiveAndEnabled && World.has_message(b, "OnRenderImage")) World.message(b, "OnRenderImage", source, destination);
            }
            World.flush_destroys();
            if (pending_scene != null) apply_scene_load();
            Input.end_frame();
        }

        public static void frames(int count, float seconds = 0.02f)
        {
            for (int i = 0; i < count && !quit_requested; i++) frame(seconds);
        }

        private static void run_starts()
        {
            for (int round = 0; round < 8; round++)
            {
                var due = World.active_objects().SelectMany(g => g.components.OfType<MonoBehaviour>())
                    .Where(b => !b.started && b.m_enabled && b.awoken).ToList();
                if (due.Count == 0) return;
                foreach (var b in due)
                    if (Object.alive(b) && b.isActiveAndEnabled && !b.started) { b.started = true; World.message(b, "Start"); }
            }
        }

        private static List<MonoBehaviour> scripts()
        {
            return World.active_objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.m_enabled).ToList();
        }

        // Input for the next frame.
        public static void press(KeyCode key) { Input.down.Add(key); Input.held.Add(key); }
        public static void release(KeyCode key) { Input.up.Add(key); Input.held.Remove(key); }
        public static void set_axis(string axis, float value) { Input.axes[axis] = value; }
        public static void mouse_down(int button, Vector3 position) { Input.mouse_down.Add(button); Input.mousePosition = position; }
        public static void set_mouse_position(Vector3 position) { Input.mousePosition = position; }

        // Turns a built object into a prefab asset: out of the scene, not updated, not found, kept across loads.
        public static GameObject to_asset(GameObject go)
        {
            foreach (var g in World.hierarchy(go)) { g.in_scene = false; World.scene.Remove(g); }
            return go;
        }
        public static void register_resource(string path, Object asset) { resources[path] = asset; }
        public static void register_scene(string name, Action builder) { scene_builders[name] = builder; }

        // Loads a scene at once (outside a frame), as the player does at start-up.
        public static void load_scene(string name)
        {
            SceneManager.LoadScene(name);
            apply_scene_load();
        }

        private static void apply_scene_load()
        {
            string name = pending_scene;
            pending_scene = null;
            foreach (var g in World.scene.Where(g => g.transform.parent == null).ToList()) Object.Destroy(g);
            World.flush_destroys();
            World.invokes.RemoveAll(i => !Object.alive(i.target));
            SceneManager.active = new Scene(name);
            Action builder;
            if (scene_builders.TryGetValue(name, out builder)) builder();
        }

        // Particles that entered the particle system's trigger colliders.
        public static void enter_trigger_particles(ParticleSystem system, params ParticleSystem.Particle[] particles)
        {
            system.host_enter_trigger(particles);
        }

        public static void set_screen(int width, int height) { Screen.width = width; Screen.height = height; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        private static float m_delta_time;
        public static float deltaTime { get { return m_delta_time; } internal set { m_delta_time = value; } }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these keys exist in this stub, while Unity's KeyCode has many more; the numbers
        /// shown match Unity's.
        /// </summary>
        None = 0, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261,
        Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<int> mouse_down = new HashSet<int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return mouse_down.Contains(button); }
        /// <summary>
        /// An axis that was never set gives 0 in this stub, whereas Unity throws an
        /// ArgumentException for an axis not set up in its Input Manager. A set value comes back as
        /// it is, with no smoothing.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

        internal static void end_frame() { down.Clear(); up.Clear(); mouse_down.Clear(); }
        internal static void reset() { end_frame(); held.Clear(); axes.Clear(); mousePosition = new Vector3(0f, 0f, 0f); }
    }

    public static class Screen
    {
        /// <summary>
        /// Stays 1920 by 1080 unless the host calls EngineHost.set_screen, unlike Unity, where
        /// these follow the real window.
        /// </summary>
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public static class Application
    {
        // A folder that exists; the host may choose it through UNITY_PERSISTENT_DATA_PATH.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                // Unity gives a per-product folder and does not read this variable. Here the
                // folder is under the temp path and is created on every read.
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "kanji_persistent_data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        /// <summary>
        /// Unity closes the player here, but this stub only sets a flag, and EngineHost.frames
        /// stops once it is set.
        /// </summary>
        public static void Quit() { EngineHost.quit_requested = true; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A name the host chooses, not the real graphics vendor that Unity reports.
        /// </summary>
        public static string graphicsDeviceVendor { get { return EngineHost.graphics_device_vendor; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class JsonUtility
    {
        // Public fields only, as Unity serialises them.
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers = { info =>
                {
                    if (info.Kind != JsonTypeInfoKind.Object) return;
                    // Only public fields survive, so private fields marked SerializeField, which
                    // Unity's JsonUtility writes, are left out.
                    foreach (var p in info.Properties.Where(p => !(p.AttributeProvider is System.Reflection.FieldInfo)).ToList())
                        info.Properties.Remove(p);
                } }
            }
        };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Resources
    {
        // The assets registered under that path; null for a path nobody registered.
        public static Object Load(string path)
        {
            Object asset;
            // Finds only assets the host registered, not files under Resources folders as Unity
            // does; a destroyed asset also gives null.
            return EngineHost.resources.TryGetValue(path, out asset) && Object.alive(asset) ? asset : null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string m_name;
        public Scene(string name) { m_name = name; }
        public string name { get { return m_name; } }
    }

    public static class SceneManager
    {
        internal static Scene active = new Scene("");
        public static Scene GetActiveScene() { return active; }
        // The scene's objects go at the end of the frame; then the scene's builder runs.
        public static void LoadScene(string sceneName) { EngineHost.pending_scene = sceneName; }
    }
}
