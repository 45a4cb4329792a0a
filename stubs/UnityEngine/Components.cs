// Stand-in for the Unity engine: built-in components and assets. No rendering, sound or real
// physics: each keeps the state the game's scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    // Colliders are spheres of `radius` around their object's position.
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }
    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class SphereCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return EngineHost.Colliders().FindAll(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (Collider c in EngineHost.Colliders())
            {
                Vector3 oc = ray.origin - c.transform.position;
                float b = Vector3.Dot(oc, ray.direction);
                float disc = b * b - (oc.sqrMagnitude - c.radius * c.radius);
                if (disc < 0) continue;
                float root = (float)System.Math.Sqrt(disc);
                // A ray that starts inside a sphere hits it where it leaves, at the far root;
                // Unity's Physics.Raycast reports no hit on a collider the ray starts inside.
                float t = -b - root >= 0 ? -b - root : -b + root;
                if (t < 0 || t > maxDistance || (hit && t >= hitInfo.distance)) continue;
                hit = true;
                hitInfo.collider = c;
                hitInfo.distance = t;
            }
            return hit;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }
    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam && cam.enabled) return cam;
                }
                return null;
            }
        }

        // A plain orthographic camera: one screen unit is one world unit.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position + transform.right * position.x + transform.up * position.y, transform.forward);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public bool applyRootMotion;
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { int v; ints.TryGetValue(name, out v); return v; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; bools.TryGetValue(name, out v); return v; }
    }

    public class Animation : Behaviour
    {
        string playing;
        /// <summary>
        /// The name counts as playing until the next CrossFade, since no clip time passes; in
        /// Unity, IsPlaying turns false when a clip that does not loop ends.
        /// </summary>
        public void CrossFade(string animation) { playing = animation; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public class AudioClip : Object
    {
        [SerializeField] float m_Length;
        public float length { get { return m_Length; } }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, m_Length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        // Stand-in only: every clip this source started, in order.
        public readonly List<AudioClip> Played = new List<AudioClip>();
        /// <summary>
        /// isPlaying stays true from here on; Unity clears it when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; Played.Add(clip); }
        public void PlayOneShot(AudioClip clip) { Played.Add(clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Played.Add(clip); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }
}
