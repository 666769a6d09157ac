// Stand-in for the Unity engine (UnityEngine): the built-in components and assets the scripts use,
// plain: colliders and bodies for the loop's trigger physics, an agent that walks straight,
// animators that keep their parameters, sounds that only count their length. No rendering, no
// sound output; art is blank.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(string name) { this.name = name; }

        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class AnimationClip : Object
    {
        public float length { get; }
        /// <summary>Each event calls its function at its time into the clip.</summary>
        public (float time, string functionName)[] events { get; }

        public AnimationClip(string name, float length = 0f, params (float time, string functionName)[] events)
        {
            this.name = name;
            this.length = length;
            this.events = events;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return EngineLoop.components.OfType<Camera>().FirstOrDefault(c => c.Running && c.CompareTag("MainCamera")); }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
    }

    public class AudioListener : Behaviour
    {
    }

    /// <summary>Plays nothing; it counts as playing for the clip's length after Play or PlayOneShot.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [NonSerialized] private float playingUntil;

        public bool isPlaying { get { return Time.realtimeSinceStartup < playingUntil; } }

        public void Play() { PlayOneShot(clip); }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip != null)
                playingUntil = Math.Max(playingUntil, Time.realtimeSinceStartup + clip.length);
        }
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial;

        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeAll = 126
    }

    /// <summary>Moves by its velocity each fixed step while not kinematic; no gravity, no collisions.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            if (!isKinematic && away.magnitude <= explosionRadius)
                velocity = away.normalized * explosionForce;
        }
    }

    public class CharacterJoint : Component
    {
    }

    /// <summary>Walks its object straight to the destination at speed units a second.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        [NonSerialized] private Vector3? destination;

        public Vector3 velocity { get; private set; }
        public bool isOnNavMesh { get { return enabled && gameObject.activeInHierarchy; } }
        public float remainingDistance { get { return destination.HasValue ? Vector3.Distance(transform.position, destination.Value) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            if (!isOnNavMesh)
                return false;
            destination = target;
            return true;
        }

        internal void Walk(float deltaTime)
        {
            velocity = Vector3.zero;
            if (!Running || !destination.HasValue || deltaTime <= 0)
                return;
            Vector3 way = destination.Value - transform.position;
            float step = speed * deltaTime;
            velocity = way.magnitude > step ? way.normalized * speed : way / deltaTime;
            transform.position += velocity * deltaTime;
            if (way.magnitude <= step)
                destination = null;
        }
    }

    public class NavMeshObstacle : Behaviour
    {
    }

    public class NavMeshPath
    {
    }

    public static class NavMesh
    {
        /// <summary>Plain: every path is a straight line, so one always exists.</summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path) { return true; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public float normalizedTime { get; internal set; }

        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Keeps its parameters and the state given to Play; no clips play.</summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, object> parameters = new Dictionary<string, object>();
        private Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            states[layer] = new AnimatorStateInfo { state = stateName, normalizedTime = normalizedTime };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return states.TryGetValue(layer, out var info) ? info : default(AnimatorStateInfo);
        }
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    /// <summary>Legacy animation: the default clip plays from the start; Play and CrossFade switch clips.
    /// The playing clip loops, sending its events to its object as their times pass.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        [NonSerialized] private string playing;
        [NonSerialized] private float time;
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        private string Playing { get { return playing ?? clip?.name; } }

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var state))
                    states[name] = state = new AnimationState();
                return state;
            }
        }

        public bool IsPlaying(string name) { return Playing == name; }

        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

        public void Play(string animation) { Switch(animation); }

        public void CrossFade(string animation, float fadeLength) { Switch(animation); }

        public void CrossFadeQueued(string animation, float fadeLength)
        {
            if (Playing == null)
                playing = animation;
        }

        private void Switch(string animation)
        {
            if (Playing != animation)
                time = 0f;
            playing = animation;
        }

        internal void Advance(float deltaTime)
        {
            var name = Playing;
            var current = name == null ? null : clips.TryGetValue(name, out var added) ? added : clip?.name == name ? clip : null;
            if (!Running || current == null || current.length <= 0f)
                return;
            float from = time;
            time += deltaTime * this[name].speed;
            for (float loop = (float)Math.Floor(from / current.length) * current.length; loop < time; loop += current.length)
                foreach (var evt in current.events)
                    if (loop + evt.time > from && loop + evt.time <= time)
                        gameObject.SendMessage(evt.functionName);
        }
    }

    /// <summary>Stops five seconds after it is created.</summary>
    public class ParticleSystem : Component
    {
        [NonSerialized] private readonly float created = Time.time;

        public bool enableEmission { get; set; } = true;
        public bool isStopped { get { return Time.time - created >= 5f; } }
    }
}
