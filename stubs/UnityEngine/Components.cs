// Stand-in for the Unity engine: the plain components src asks for (Camera, Renderer, colliders, Rigidbody2D, audio,
// animation, particles), keeping the values src sets and nothing drawn or simulated.
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic camera; Camera.main is the first enabled one tagged MainCamera on an active object.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.CompareTag("MainCamera")); }
        }

        /// <summary>
        /// Only a getter here, always Screen.width / Screen.height; Unity also lets aspect be set.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>
        /// Ignores the camera's rotation and viewport rect, which Unity's conversion takes into
        /// account.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = p - transform.position;
            float perUnit = Screen.height / (2f * orthographicSize);
            return new Vector3(Screen.width / 2f + v.x * perUnit, Screen.height / 2f + v.y * perUnit, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float perUnit = Screen.height / (2f * orthographicSize);
            return transform.position + new Vector3((p.x - Screen.width / 2f) / perUnit, (p.y - Screen.height / 2f) / perUnit, p.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class BoxCollider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider2D : Behaviour { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>Plays nothing; keeps what it is set to.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, mute;

        public void Play() { }
        public void Stop() { }
    }

    public class Animation : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, AnimationState> states = new System.Collections.Generic.Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            // An unknown name makes and keeps a new state here; Unity's indexer gives null for it.
            get { if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState(); return s; }
        }

        public bool Play() { return true; }
        public bool Play(string animation) { return true; }
        public void Stop() { }
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
    }

    public class ParticleSystem : Component { }
}
