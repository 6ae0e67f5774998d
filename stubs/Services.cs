// Stand-in for Unity's services (not Unity's code): saved keys, scene loading, mouse input and GUI
// buttons, cameras, box raycasts, character movement, animation states and plain asset holders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Keys kept in memory; Save writes playerprefs.txt (key=value lines), read at first use.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, string> keys;

        static Dictionary<string, string> Keys
        {
            get
            {
                if (keys != null) return keys;
                keys = new Dictionary<string, string>();
                if (File.Exists(FileName))
                    foreach (string line in File.ReadAllLines(FileName))
                        if (line.Contains('=')) keys[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                return keys;
            }
        }

        public static IEnumerable<KeyValuePair<string, string>> All => Keys;
        public static bool HasKey(string key) => Keys.ContainsKey(key);
        public static void DeleteKey(string key) => Keys.Remove(key);
        public static void DeleteAll() => keys = new Dictionary<string, string>();
        public static string GetString(string key) => Keys.TryGetValue(key, out string v) ? v : "";
        public static void SetString(string key, string value) => Keys[key] = value;
        /// <summary>
        /// Unity returns the default for a key saved with another type, but this stub parses any
        /// stored text, so a key saved by SetString as "5" reads back as 5.
        /// </summary>
        public static int GetInt(string key) => int.TryParse(GetString(key), out int v) ? v : 0;
        public static void SetInt(string key, int value) => Keys[key] = value.ToString();
        public static float GetFloat(string key) =>
            float.TryParse(GetString(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : 0;
        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Keys) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FileName, lines);
        }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName = "";
        public static void LoadLevel(int index) => Engine.LoadLevel(index.ToString());
        public static void LoadLevel(string name) => Engine.LoadLevel(name);
        public static AsyncOperation LoadLevelAsync(int index) => Engine.loadingOperation = new AsyncOperation { level = index };
    }

    public class AsyncOperation
    {
        internal int level;
        public bool allowSceneActivation, isDone;
        public float progress;
    }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the real window size, but this stub fixes it at 800 by 480.
        /// </summary>
        public const int width = 800, height = 480;
    }

    public static class Input
    {
        static bool held, down;
        public static Vector3 mousePosition;
        /// <summary>
        /// This stub tracks only the left button, so buttons 1 and 2 always read false, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;

        /// <summary>The host moves the mouse (from the bottom left) and holds or releases the button.</summary>
        public static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            down = pressed && !held;
            held = pressed;
        }
        internal static void EndFrame() => down = false;
    }

    public static class GUI
    {
        /// <summary>
        /// Unity's GUI.Button draws the button and reports a click on release, but this stub draws
        /// nothing and reports the frame of the press.
        /// </summary>
        public static bool Button(Rect position, string text) =>
            Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>Casts along the camera's forward axis, one world unit a pixel from the screen centre.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Quaternion r = transform.rotation;
            Vector3 origin = transform.position + r * Vector3.right * (position.x - Screen.width / 2) + r * Vector3.up * (position.y - Screen.height / 2);
            return new Ray(origin, transform.forward);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            float nearest = distance;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                // Unlike Unity, this stub treats every box as axis-aligned about its transform
                // position, ignoring rotation, scale and collider centre, and it tests no other
                // collider type.
                Vector3 min = box.transform.position - box.size / 2, max = box.transform.position + box.size / 2;
                float enter = 0, exit = nearest;
                if (Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref enter, ref exit) &&
                    Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref enter, ref exit) &&
                    Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref enter, ref exit))
                {
                    nearest = enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(direction) < 1e-6f) return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class CharacterController : Collider
    {
        /// <summary>Moves on the ground plane by speed times the frame time.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            // Unity's SimpleMove applies gravity and collisions and returns whether the controller
            // is grounded, but this stub moves freely and always returns true.
            transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
            return true;
        }
    }

    public enum WrapMode { Default, Once, Loop }

    public class AnimationState
    {
        public string name;
        public int layer;
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;
        public string playing;

        /// <summary>The scene adds its clips by name.</summary>
        public void AddClip(string clipName) => states[clipName] = new AnimationState { name = clipName };
        public AnimationState this[string clipName] => states.TryGetValue(clipName, out AnimationState s) ? s : null;
        public bool Play(string clipName)
        {
            if (!states.ContainsKey(clipName)) return false;
            playing = clipName;
            return true;
        }
        /// <summary>
        /// This stub switches at once with no blend, and a clip stays playing until Stop, unlike
        /// Unity.
        /// </summary>
        public void CrossFade(string clipName) => Play(clipName);
        public void Stop() => playing = null;
        public bool IsPlaying(string clipName) => playing == clipName;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public int sortingOrder;
        public Material material;
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleSystem : Component { }
}
