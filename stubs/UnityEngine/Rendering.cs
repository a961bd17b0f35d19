// Stand-in of the Unity engine's rendering API (camera projection, renderers, materials, meshes, text
// meshes, legacy particles, GL) for running the game's scripts without Unity. Nothing is drawn: the
// objects keep the state the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get { return 0.3f; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                    if (go.activeInScene && go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null) return c;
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

        /// <summary>The material set, or a new one on the first read.</summary>
        public Material material
        {
            get { return current ?? (current = new Material()); }
            set { current = value; }
        }

        public Material sharedMaterial { get { return current; } }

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
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
    }

    public class MeshFilter : Component
    {
        Mesh current;

        /// <summary>The mesh set, or a new one on the first read.</summary>
        public Mesh mesh
        {
            get { return current ?? (current = new Mesh()); }
            set { current = value; }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name + " (Instance)";
            colors = new Dictionary<string, Color>(source.colors);
            scales = new Dictionary<string, Vector2>(source.scales);
            renderQueue = source.renderQueue;
        }

        public int renderQueue { get; set; } = 2000;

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

        public bool SetPass(int pass) { return true; }
    }

    public class Font : Object { }

    /// <summary>Only copied from one TextMesh to another in the scripts, so no values are named.</summary>
    public enum TextAnchor { }

    /// <summary>Only copied from one TextMesh to another in the scripts, so no values are named.</summary>
    public enum TextAlignment { }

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
        public float minEmission { get; } = 50;
        public float maxEmission { get; } = 50;
        public float minSize { get; } = 0.1f;
        public float minEnergy { get; } = 3;
        public float maxEnergy { get; } = 3;
        public Vector3 localVelocity { get; }
        public Vector3 worldVelocity { get; }
        public Vector3 rndVelocity { get; }
        public float emitterVelocityScale { get; } = 0.05f;
        public bool rndRotation { get; }
        public float angularVelocity { get; }
        public float rndAngularVelocity { get; }

        /// <summary>Particles emitted so far (nothing dies: there is no simulation).</summary>
        public int particleCount { get; private set; }

        public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color, float rotation, float angularVelocity)
        {
            particleCount++;
        }
    }

    public class ParticleAnimator : Component
    {
        Color[] colors = { Color.white, Color.white, Color.white, Color.white, Color.white };
        public Color[] colorAnimation { get { return (Color[])colors.Clone(); } set { colors = (Color[])value.Clone(); } }
    }

    /// <summary>Immediate-mode drawing: nothing is drawn.</summary>
    public static class GL
    {
        public const int LINES = 1;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex(Vector3 v) { }
    }
}
