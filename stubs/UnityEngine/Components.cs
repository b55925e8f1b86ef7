/*
 * Stand-in for the game engine's built-in components: body, colliders and ray casts (no physics
 * world), renderers, cameras, lights, animation and audio (recorded, never drawn or heard), and the
 * Android bridge.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the engine's physics, rendering, animation, audio and Android bridge types with
    /// stored state alone. The ray cast and Camera.allCameras both walk GameObject.all and skip
    /// inactive objects, and audio play time follows Time.time.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public float angularDrag;

        // Only AddForce changes it; nothing moves the body by it.
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity = velocity + force / mass * Time.fixedDeltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    // A contact, as the host delivers it with SendMessage("OnCollisionEnter", ...).
    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public static class Physics
    {
        // Casts against the enabled sphere colliders on the mask's layers and keeps the nearest hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 unit = direction.normalized;
            foreach (GameObject go in GameObject.all.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0))
            {
                foreach (SphereCollider sphere in go.components.OfType<SphereCollider>().Where(s => s.enabled))
                {
                    float radius = sphere.radius * go.transform.localScale.x;
                    Vector3 fromCenter = origin - go.transform.position;
                    float half = Vector3.Dot(fromCenter, unit);
                    float rest = fromCenter.sqrMagnitude - radius * radius;
                    float distance = -half - (float)System.Math.Sqrt(half * half - rest);
                    if (rest > 0 && half * half >= rest && distance >= 0 && distance <= maxDistance && distance < hitInfo.distance)
                    {
                        hitInfo.distance = distance;
                        hitInfo.point = origin + unit * distance;
                        hitInfo.normal = (hitInfo.point - go.transform.position).normalized;
                    }
                }
            }
            return hitInfo.distance != float.MaxValue;
        }
    }

    public class Material
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 offset;
            return offsets.TryGetValue(name, out offset) ? offset : Vector2.zero;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets[name] = value;
        }
    }

    public class Renderer : Component
    {
        Material shared;

        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.localScale); }
        }

        public Material material
        {
            get { return shared ?? (shared = new Material()); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;

        public static Camera[] allCameras
        {
            get { return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToArray(); }
        }

        // The screen is taken to share the world's coordinates.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }
    }

    public enum LightShadows
    {
        None,
        Hard,
        Soft
    }

    public class Light : Behaviour
    {
        public LightShadows shadows = LightShadows.Soft;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1;
        public float time;
        public float length;
    }

    // Records which state was last asked to play; nothing is animated.
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        /// <summary>
        /// Nothing in this stub ever sets this back to false, while in Unity a clip that plays once
        /// stops at its end.
        /// </summary>
        public bool isPlaying { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                return states.TryGetValue(name, out state) ? state : null;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { length = clip.length };
        }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        /// <summary>
        /// In this stub a name with no added clip is still recorded and gives true, while Unity
        /// returns false when it has no such clip.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return Play();
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && playing == name;
        }
    }

    public class AudioClip : Object
    {
        int samples;
        int frequency;

        public float length
        {
            get { return (float)samples / frequency; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    // Plays for the clip's length of game time; no sound is made.
    public class AudioSource : Behaviour
    {
        float endsAt = -1;

        public AudioClip clip;
        /// <summary>
        /// In this stub a plain field keeps any value, while Unity clamps volume to between 0 and
        /// 1.
        /// </summary>
        public float volume = 1;

        public bool isPlaying
        {
            get { return Time.time < endsAt; }
        }

        public void Play()
        {
            endsAt = Time.time + (clip == null ? 0 : clip.length);
        }
    }

    public class Sprite : Object
    {
    }

    // Forwards each call by name to the object it wraps.
    public class AndroidJavaObject
    {
        readonly object target;

        /// <summary>
        /// In this stub the wrapped object is a .NET object, reached by reflection, while Unity's
        /// class wraps a Java object by class name.
        /// </summary>
        public AndroidJavaObject(object target)
        {
            this.target = target;
        }

        public void Call(string methodName, params object[] args)
        {
            target.GetType().GetMethod(methodName).Invoke(target, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)target.GetType().GetMethod(methodName).Invoke(target, args);
        }
    }
}
