// Stand-in for the Unity engine: assets and the parts the scripts put on objects. Sound is not
// played; a source only keeps whether it is playing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>A box of the given size centred on its object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject) { this.gameObject = gameObject; }

        public GameObject gameObject { get; private set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
