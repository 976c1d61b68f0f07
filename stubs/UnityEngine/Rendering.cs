// Stand-in for Unity's rendering API without a GPU: renderers keep their settings, materials their
// properties, Texture2D its pixels; Graphics.Blit draws nothing; a CommandBuffer keeps what is recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }
    public enum RenderTextureFormat { ARGB32 = 0, Default = 7, ARGBFloat = 11 }
    public enum RenderTextureReadWrite { Default, Linear, sRGB }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public bool isSupported = true; // the host may set false: scripts then fall back as on a device without it
        public Shader(string name = "") { this.name = name; }
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    // Colours are kept as vectors, as Unity keeps them (SetColor and GetVector share a property).
    public class Material : Object
    {
        public Shader shader;
        internal Renderer owner; // the renderer whose own instance this is (Renderer.material)
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, Vector4> vectors = new Dictionary<int, Vector4>();
        readonly Dictionary<int, Texture> textures = new Dictionary<int, Texture>();
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name;
            floats = new Dictionary<int, float>(source.floats);
            vectors = new Dictionary<int, Vector4>(source.vectors);
            textures = new Dictionary<int, Texture>(source.textures);
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int id, float value) => floats[id] = value;
        public float GetFloat(string name) => floats.TryGetValue(Shader.PropertyToID(name), out float v) ? v : 0f;
        public void SetVector(string name, Vector4 value) => SetVector(Shader.PropertyToID(name), value);
        public void SetVector(int id, Vector4 value) => vectors[id] = value;
        public Vector4 GetVector(string name) => vectors.TryGetValue(Shader.PropertyToID(name), out Vector4 v) ? v : new Vector4(0, 0, 0, 0);
        public void SetColor(string name, Color value) => SetVector(name, new Vector4(value.r, value.g, value.b, value.a));
        public void SetColor(int id, Color value) => SetVector(id, new Vector4(value.r, value.g, value.b, value.a));
        public Color GetColor(string name) { Vector4 v = GetVector(name); return new Color(v.x, v.y, v.z, v.w); }
        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public void SetTexture(int id, Texture value) => textures[id] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(Shader.PropertyToID(name), out Texture t) ? t : null;
    }

    public class Sprite : Object { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format;
        /// <summary>
        /// mipChain is ignored and no mip levels are kept, unlike Unity, which builds a mip chain
        /// when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = true)
        {
            this.width = width; this.height = height; this.format = format;
            pixels = new Color[width * height];
        }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length) throw new System.ArgumentException("SetPixels: array size does not match the texture");
            colors.CopyTo(pixels, 0);
        }
        public void Apply() { } // uploads to the GPU in Unity: the pixels are already kept here
    }

    // A GPU target: it has a size and settings but no pixels here.
    public class RenderTexture : Texture
    {
        /// <summary>
        /// Released temporaries stay pooled until engine_reset clears them, unlike Unity, which
        /// frees temporaries left unused for a few frames. Matching here also ignores antiAliasing
        /// and filter settings.
        /// </summary>
        static readonly List<RenderTexture> pool = new List<RenderTexture>();
        public int depth;
        public RenderTextureFormat format;
        public int antiAliasing = 1;
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            this.width = width; this.height = height; this.depth = depth; this.format = format;
        }
        // A released temporary of the same size and format is handed out again, as Unity's pool does.
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            RenderTexture rt = pool.Find(t => t.width == width && t.height == height && t.depth == depthBuffer && t.format == format);
            if (rt == null) return new RenderTexture(width, height, depthBuffer, format);
            pool.Remove(rt);
            return rt;
        }
        /// <summary>
        /// Releasing the same texture twice pools it only once.
        /// </summary>
        public static void ReleaseTemporary(RenderTexture temp) { if (temp != null && !pool.Contains(temp)) pool.Add(temp); }
        internal static void engine_reset() => pool.Clear();
    }

    public static class Graphics
    {
        // Nothing is drawn; as in Unity, a material gets the source as _MainTex.
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1)
        {
            if (mat != null) mat.SetTexture("_MainTex", source);
        }
    }

    public class Renderer : Behaviour
    {
        /// <summary>
        /// bounds keeps whatever is assigned, unlike Unity, which derives a renderer's bounds from
        /// its geometry.
        /// </summary>
        public Bounds bounds;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material shared;
        public Material sharedMaterial { get => shared; set => shared = value; }
        // As in Unity, reading material gives this renderer its own copy of the shared one.
        public Material material
        {
            get { if (shared != null && shared.owner != this) shared = new Material(shared) { owner = this }; return shared; }
            set { shared = value; if (value != null) value.owner = this; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = { new Vector3(0, 0, 0), new Vector3(0, 0, 1) };
        public Color startColor = new Color(1, 1, 1, 1), endColor = new Color(1, 1, 1, 1);
        public int positionCount { get => positions.Length; set => System.Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.Rendering
{
    public enum BuiltinRenderTextureType { PropertyName = -4, RenderTexture = -2, None = 0, CurrentActive = 1, CameraTarget = 2 }
    public enum CameraEvent { BeforeForwardAlpha = 16, AfterForwardAlpha, BeforeImageEffects = 18, AfterImageEffects, AfterEverything }

    // Names a target: a built-in one, a shader property id (temporaries) or a texture; equal when they name the same.
    public readonly record struct RenderTargetIdentifier
    {
        public BuiltinRenderTextureType type { get; init; }
        public int nameID { get; init; }
        public Texture texture { get; init; }
        public RenderTargetIdentifier(BuiltinRenderTextureType type) { this.type = type; nameID = -1; texture = null; }
        public RenderTargetIdentifier(int nameID) { type = BuiltinRenderTextureType.PropertyName; this.nameID = nameID; texture = null; }
        public RenderTargetIdentifier(Texture tex) { type = BuiltinRenderTextureType.RenderTexture; nameID = -1; texture = tex; }
        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) => new RenderTargetIdentifier(type);
        public static implicit operator RenderTargetIdentifier(int nameID) => new RenderTargetIdentifier(nameID);
        public static implicit operator RenderTargetIdentifier(Texture tex) => new RenderTargetIdentifier(tex);
    }

    // Nothing is executed: each call appends one record (the method's name and its arguments in
    // Unity's parameter order, defaults included) to commands, readable in the order recorded.
    public class CommandBuffer
    {
        public sealed class Command
        {
            public string kind;
            public object[] args;
            public override string ToString() => kind + "(" + string.Join(", ", args) + ")";
        }
        public string name = "";
        public readonly List<Command> commands = new List<Command>();
        void add(string kind, params object[] args) => commands.Add(new Command { kind = kind, args = args });

        public void Clear() => commands.Clear();
        public void BeginSample(string name) => add("BeginSample", name);
        public void EndSample(string name) => add("EndSample", name);
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer = 0, FilterMode filter = FilterMode.Point,
            RenderTextureFormat format = RenderTextureFormat.Default, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default, int antiAliasing = 1)
            => add("GetTemporaryRT", nameID, width, height, depthBuffer, filter, format, readWrite, antiAliasing);
        public void ReleaseTemporaryRT(int nameID) => add("ReleaseTemporaryRT", nameID);
        public void SetRenderTarget(RenderTargetIdentifier rt) => add("SetRenderTarget", rt);
        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor, float depth = 1f)
            => add("ClearRenderTarget", clearDepth, clearColor, backgroundColor, depth);
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat = null, int pass = -1)
            => add("Blit", source, dest, mat, pass);
        public void SetGlobalTexture(string name, RenderTargetIdentifier value) => add("SetGlobalTexture", name, value);
        public void SetGlobalFloat(string name, float value) => add("SetGlobalFloat", name, value);
        public void SetGlobalInt(string name, int value) => add("SetGlobalInt", name, value);
        public void SetGlobalVector(string name, Vector4 value) => add("SetGlobalVector", name, value);
        public void SetGlobalColor(string name, Color value) => add("SetGlobalColor", name, value);
    }
}
