// Stand-in for the Unity engine, which can't be had here and is not rebuilt: the engine's services and
// components that the game's scripts call, with no physics simulation, rendering, sound or editor. The host
// sets input and the rendering camera, sends the physics messages and reads what was played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    /// <summary>Kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("Open " + url);
    }

    /// <summary>Set by the host; a button counts as pressed down for one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static readonly bool[] buttonsDown = new bool[3];
        public static bool GetMouseButtonDown(int button) => buttonsDown[button];
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class SerializeField : Attribute { }

    public enum ForceMode { Impulse = 1 }

    /// <summary>Not simulated: an impulse changes the velocity by force/mass.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    /// <summary>A box of the given size around its object, for raycasts.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject gameObject) => this.gameObject = gameObject;
    }

    public class AudioClip : Object { }
    public class Texture : Object { }
    public class Material : Object { public Texture mainTexture; }

    /// <summary>Plays nothing: notes what plays.</summary>
    public class AudioSource : Behaviour
    {
        float level = 1;
        public float volume { get => level; set => level = Mathf.Clamp01(value); }
        public bool isPlaying;
        public List<AudioClip> playedOnce = new List<AudioClip>();
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => playedOnce.Add(clip);
    }

    /// <summary>Animates nothing.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public void SetInteger(string name, int value) { }
    }

    public class SkinnedMeshRenderer : Component
    {
        Material own;
        /// <summary>Each renderer has its own material, as in Unity.</summary>
        public Material material => own ??= new Material();
    }

    /// <summary>Emits nothing: counts its plays, so that the host knows when it fired.</summary>
    public class ParticleSystem : Component
    {
        public int playCount;
        public void Play() => playCount++;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera that the host renders with.</summary>
        public static Camera current { get; set; }

        public static Camera main => Host.Objects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);

        /// <summary>An orthographic view: a pixel is a unit, the screen's corner at the camera.</summary>
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position + transform.rotation * new Vector3(position.x, position.y, 0), transform.forward);
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider that the ray enters, with the point and the normal of the face hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (var c in Host.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled))
            {
                Vector3 low = c.transform.position - c.size / 2, high = c.transform.position + c.size / 2;
                float near = 0, far = float.MaxValue;
                int face = -1;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i];
                    if (Math.Abs(d) < 1e-6f)
                    {
                        if (o < low[i] || o > high[i]) far = -1;
                        continue;
                    }
                    float t1 = (low[i] - o) / d, t2 = (high[i] - o) / d;
                    if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); face = i; }
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (face < 0 || near > far || near >= best) continue;
                best = near;
                var normal = new float[3];
                normal[face] = -Math.Sign(ray.direction[face]);
                hit = new RaycastHit { point = ray.origin + ray.direction * near, normal = new Vector3(normal[0], normal[1], normal[2]) };
            }
            return best < float.MaxValue;
        }
    }
}
