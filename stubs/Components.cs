// Stand-in for the Unity engine (UnityEngine): the plain components, assets and services that the scripts
// name. They hold values and compute what their callers read; nothing is rendered, heard or simulated.
// Not the engine's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Canvas : Component
    {
        public RenderMode renderMode;
    }

    public class Camera : Component
    {
        /// <summary>A top-down view: screen x and y become world x and z, from the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen) => transform.position + new Vector3(screen.x, -screen.z, screen.y);
    }

    public class Shader
    {
        public static Shader Find(string name) => new Shader();
    }

    public class Texture : Object
    {
    }

    /// <summary>A blank placeholder.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    /// <summary>A blank placeholder.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A blank placeholder.</summary>
    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
        }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Texture mainTexture
        {
            get => textures.GetValueOrDefault("_MainTex");
            set => textures["_MainTex"] = value;
        }

        public void SetColor(string property, Color color) => colors[property] = color;

        public Color GetColor(string property) => colors.GetValueOrDefault(property);

        public void SetTexture(string property, Texture texture) => textures[property] = texture;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPositions(Vector3[] points) => Array.Copy(points, positions, Math.Min(points.Length, positions.Length));

        public Vector3 GetPosition(int index) => positions[index];
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1f;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float per = mode == ForceMode.VelocityChange ? 1f : mode == ForceMode.Impulse ? 1f / mass
                : mode == ForceMode.Acceleration ? Time.deltaTime : Time.deltaTime / mass;
            velocity = velocity + force * per;
        }

        /// <summary>Pushes away from the centre, by the full force there and by nothing at the radius.</summary>
        public void AddExplosionForce(float force, Vector3 center, float radius)
        {
            var away = transform.position - center;
            AddForce(away.normalized * (force * Math.Max(0f, 1f - away.magnitude / radius)), ForceMode.Impulse);
        }
    }

    public class Collider : Component
    {
    }

    /// <summary>What the physics engine hands to OnCollisionEnter: the other object.</summary>
    public class Collision
    {
        public Collision(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Engine.Live().SelectMany(g => g.components.OfType<Collider>())
                .Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    /// <summary>Fed by the host: a held button, a release and a key press last for the frame that follows.</summary>
    public static class Input
    {
        internal static bool held;
        internal static bool released;
        internal static KeyCode pressed;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button) => button == 0 && held;

        public static bool GetMouseButtonUp(int button) => button == 0 && released;

        public static bool GetKeyDown(KeyCode key) => key == pressed;

        internal static void EndFrame()
        {
            released = false;
            pressed = KeyCode.None;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    /// <summary>Where a built game may keep files between launches: a folder beside the host program, made on first use.</summary>
    public static class Application
    {
        public static string persistentDataPath => System.IO.Directory.CreateDirectory(System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => assets.GetValueOrDefault(path) as T;
    }

    public class SerializeField : Attribute
    {
    }

    public class CreateAssetMenu : Attribute
    {
        public string menuName;
    }

    public class RuntimeInitializeOnLoadMethod : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Button : Component
    {
        public Image image;
    }
}

namespace UnityEngine.SceneManagement
{
    // StateInit names this namespace and uses none of its types; the marker lets it resolve.
    internal class Marker
    {
    }
}
