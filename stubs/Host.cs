// Not engine API: the engine's own part, which no script calls. The start and the tests use it to register
// assets, run the [RuntimeInitializeOnLoadMethod] methods, feed the mouse and keys, run frames and empty the
// scene between tests.
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static void Register(string path, Object asset) => Resources.assets[path] = asset;

        public static void RunInitializers(Assembly assembly)
        {
            var flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var m in assembly.GetTypes().SelectMany(t => t.GetMethods(flags)))
            {
                if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethod>() != null)
                {
                    m.Invoke(null, null);
                }
            }
        }

        public static void HoldMouse(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.held = true;
        }

        public static void ReleaseMouse(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.held = false;
            Input.released = true;
        }

        public static void PressKey(KeyCode key) => Input.pressed = key;

        public static void Frame(float deltaTime = 0.02f) => Engine.Frame(deltaTime);

        /// <summary>Runs frames until the given seconds have passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float end = Time.time + seconds; Time.time < end;)
            {
                Frame(deltaTime);
            }
        }

        public static void Reset()
        {
            Engine.roots.Clear();
            Engine.destroys.Clear();
            Engine.invokes.Clear();
            Resources.assets.Clear();
            Input.held = false;
            Input.EndFrame();
            Time.time = 0f;
        }
    }
}
