// Stand-in for the engine's rendering objects. Nothing is drawn: Renderer, Material,
// LineRenderer, Texture, Shader, ParticleEmitter and Camera only hold their state so the scripts
// and the start can read it. Gizmos (editor drawing) does nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 64;
        public int height = 64;

        public Texture() { }
        public Texture(string name) { this.name = name; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, where Unity's Shader.Find returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureScale = Vector2.one;
        public readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureScale = source.mainTextureScale;
            foreach (var pair in source.textureOffsets) textureOffsets[pair.Key] = pair.Value;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { textureOffsets[propertyName] = offset; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] materials_;

        public Material material
        {
            // Returns the stored Material itself. Unity's getter gives the renderer its own copy
            // on first access, so here a Material assigned to several renderers changes for all of
            // them.
            get { return materials[0]; }
            set { materials[0] = value; }
        }

        public Material[] materials
        {
            get
            {
                if (materials_ == null || materials_.Length == 0) materials_ = new Material[] { new Material() };
                return materials_;
            }
            set { materials_ = value; }
        }
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class ParticleEmitter : Component
    {
        public bool enabled = true;
        public bool emit = true;
        public float rndAngularVelocity;
        /// <summary>How many particles were emitted by calls to Emit.</summary>
        public int particleCount;

        /// <summary>
        /// Each call adds one to particleCount and spawns nothing. In Unity the legacy Emit()
        /// spawns several particles and particleCount is the number alive.
        /// </summary>
        public void Emit() { particleCount++; }
        public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) { particleCount++; }
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;
        public float nearClipPlane = 0.3f;
        public Color backgroundColor = Color.black;
        public float fov = 60;

        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>A screen point (pixels, z the distance in front) to the world, for a
        /// perspective view along the camera's forward axis.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfHeight = p.z * Mathf.Sin(fov * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fov * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * Screen.width / Screen.height;
            float nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
            return transform.position + transform.rotation * new Vector3(nx * halfWidth, ny * halfHeight, p.z);
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }
}
