// Stand-in of the Unity engine's rendering API (camera projection, renderers, materials, meshes, text
// meshes, legacy particles, GL) for running the game's scripts without Unity. Nothing is drawn: the
// objects keep the state the scripts set, and GL records its vertices.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                    if (go.activeInScene && go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

        /// <summary>Camera-space point (x right, y up, z forward) at depth z for a viewport point.</summary>
        Vector3 FromViewport(Vector3 v)
        {
            return new Vector3((2 * v.x - 1) * TanHalf * aspect * v.z, (2 * v.y - 1) * TanHalf * v.z, v.z);
        }

        /// <summary>A ray from the near plane through the pixel (perspective, from the camera transform).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 local = FromViewport(new Vector3(position.x / Screen.width, position.y / Screen.height, nearClipPlane));
            Vector3 p = transform.position + transform.rotation * local;
            return new Ray(p, p - transform.position);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * FromViewport(position);
        }

        Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (l.z == 0) return new Vector3(0.5f, 0.5f, 0);
            return new Vector3((l.x / (l.z * TanHalf * aspect) + 1) / 2, (l.y / (l.z * TanHalf) + 1) / 2, l.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public class Renderer : Component
    {
        Material current;
        bool own;

        public bool enabled { get; set; } = true;

        /// <summary>This renderer's own material: the first read copies the shared one (or makes a new one).</summary>
        public Material material
        {
            get
            {
                if (!own)
                {
                    current = current != null ? new Material(current) : new Material();
                    own = true;
                }
                return current;
            }
            set { current = value; own = true; }
        }

        public Material sharedMaterial
        {
            get { return current; }
            set { current = value; own = false; }
        }

        /// <summary>Centred on the transform, sized by its lossy scale.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Mesh() { }
        internal Mesh(Mesh src)
        {
            name = src.name + " Instance";
            vertices = src.vertices;
            normals = src.normals;
            uv = src.uv;
            triangles = src.triangles;
        }

        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
    }

    public class MeshFilter : Component
    {
        Mesh current;
        bool own;

        /// <summary>This filter's own mesh: the first read copies the shared one (or makes a new one).</summary>
        public Mesh mesh
        {
            get
            {
                if (!own)
                {
                    current = current != null ? new Mesh(current) : new Mesh();
                    own = true;
                }
                return current;
            }
            set { current = value; own = true; }
        }

        public Mesh sharedMesh
        {
            get { return current; }
            set { current = value; own = false; }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name + " (Instance)";
            colors = new Dictionary<string, Color>(source.colors);
            scales = new Dictionary<string, Vector2>(source.scales);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            renderQueue = source.renderQueue;
        }

        public int renderQueue { get; set; } = 2000;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        /// <summary>What SetColor stored; white for a colour never set.</summary>
        public Color GetColor(string propertyName)
        {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
        public Vector2 GetTextureScale(string propertyName)
        {
            Vector2 v;
            return scales.TryGetValue(propertyName, out v) ? v : Vector2.one;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
        }

        public bool SetPass(int pass) { return true; }
    }

    public class Font : Object { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public enum TextAlignment { Left, Center, Right }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
    }

    /// <summary>Legacy particle emitter: keeps its settings; Emit counts the particles.</summary>
    public class ParticleEmitter : Component
    {
        public float minEmission { get; set; } = 50;
        public float maxEmission { get; set; } = 50;
        public float minSize { get; set; } = 0.1f;
        public float minEnergy { get; set; } = 3;
        public float maxEnergy { get; set; } = 3;
        public Vector3 localVelocity { get; set; }
        public Vector3 worldVelocity { get; set; }
        public Vector3 rndVelocity { get; set; }
        public float emitterVelocityScale { get; set; } = 0.05f;
        public bool rndRotation { get; set; }
        public float angularVelocity { get; set; }
        public float rndAngularVelocity { get; set; }

        /// <summary>Particles emitted so far (nothing dies: there is no simulation).</summary>
        public int particleCount { get; private set; }
        /// <summary>The colour of the last Emit.</summary>
        public Color lastEmitColor { get; private set; }

        public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color, float rotation, float angularVelocity)
        {
            particleCount++;
            lastEmitColor = color;
        }
    }

    public class ParticleAnimator : Component
    {
        Color[] colors = { Color.white, Color.white, Color.white, Color.white, Color.white };
        public Color[] colorAnimation { get { return (Color[])colors.Clone(); } set { colors = (Color[])value.Clone(); } }
    }

    /// <summary>Immediate-mode drawing: vertices are recorded with their colour instead of drawn.</summary>
    public static class GL
    {
        public const int LINES = 1;
        static UnityEngine.Color currentColor = UnityEngine.Color.white;

        public static readonly List<Vector3> vertices = new List<Vector3>();
        public static readonly List<UnityEngine.Color> vertexColors = new List<UnityEngine.Color>();

        internal static void Clear()
        {
            vertices.Clear();
            vertexColors.Clear();
            currentColor = UnityEngine.Color.white;
        }

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { currentColor = c; }
        public static void Vertex(Vector3 v)
        {
            vertices.Add(v);
            vertexColors.Add(currentColor);
        }
    }
}
