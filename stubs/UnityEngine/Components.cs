// Stand-in for the Unity engine (UnityEngine): animators, particles, audio, renderers and lights, plain and blank (the host log shows them).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank clip: no curves, only a name and a length.</summary>
    public class AnimationClip : Object
    {
        public float length { get; }
        public AnimationClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    /// <summary>Each trigger, or bool turned true, plays the state of that name: a blank one-second clip.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        /// <summary>Scene builder: the clip events (message sent to the object's scripts at a time of a state).</summary>
        List<(string state, float time, string message)> events = new List<(string, float, string)>();
        [NonSerialized] string state = "default";
        [NonSerialized] float stateTime;
        [NonSerialized] (string state, string log) queued;
        [NonSerialized] readonly HashSet<int> fired = new HashSet<int>();
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void AddEvent(string state, float time, string message) => events.Add((state, time, message));

        public void SetTrigger(string name)
        {
            if (isActiveAndEnabled) Play(name, name);
        }

        public void SetBool(string name, bool value)
        {
            if (GetBool(name) == value) return;
            bools[name] = value;
            if (!isActiveAndEnabled) return;
            if (value) Play(name, name + "=true");
            else Host.Log("anim", gameObject.name + " " + name + "=false");
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
            isActiveAndEnabled ? new[] { new AnimatorClipInfo { clip = new AnimationClip(state) } } : new AnimatorClipInfo[0];

        /// <summary>A state whose clip has events plays them all before a new state takes over (exit time).</summary>
        void Play(string newState, string logText)
        {
            if (Pending()) { queued = (newState, logText); return; }
            state = newState;
            stateTime = 0;
            fired.Clear();
            Host.Log("anim", gameObject.name + " " + logText);
        }

        internal override void EngineTick(float dt, float unscaledDt)
        {
            if (!enabled) return;
            stateTime += dt * speed;
            string playing = state;
            for (int i = 0; i < events.Count && state == playing; i++)
                if (events[i].state == state && events[i].time <= stateTime && fired.Add(i)) gameObject.SendMessage(events[i].message);
            if (queued.state != null && !Pending())
            {
                var next = queued;
                queued = default;
                Play(next.state, next.log);
            }
        }

        bool Pending() => Enumerable.Range(0, events.Count).Any(i => events[i].state == state && !fired.Contains(i));
    }

    /// <summary>No particles are simulated: playing, emitting and the settings the scripts change.</summary>
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5f;
        public bool enableEmission = true;
        public Color startColor = Color.white;
        public float startSize = 1f, startSpeed = 5f, startLifetime = 5f;
        [NonSerialized] bool playing;
        [NonSerialized] float elapsed;

        public bool isPlaying => playing && gameObject.activeInHierarchy;

        IEnumerable<ParticleSystem> Systems(bool withChildren, bool inactiveToo) =>
            (withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }).Where(p => inactiveToo || p.gameObject.activeInHierarchy);

        public void Play(bool withChildren = true)
        {
            foreach (var ps in Systems(withChildren, false))
            {
                ps.playing = true;
                ps.elapsed = 0;
                Host.Log("fx", ps.gameObject.name + " play");
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (var ps in Systems(withChildren, true)) ps.playing = false;
        }

        /// <summary>Removes the live particles: there are none to remove.</summary>
        public void Clear(bool withChildren = true) { }

        public void Emit(int count)
        {
            if (gameObject.activeInHierarchy) Host.Log("fx", gameObject.name + " emit " + count);
        }

        internal override void EngineTick(float dt, float unscaledDt)
        {
            if (playing && !loop && (elapsed += dt) >= duration) playing = false;
        }
    }

    /// <summary>A blank sound: a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public static class Resources
    {
        /// <summary>Missing sounds are blank: one second of silence named after the path's last segment.</summary>
        public static T Load<T>(string path) where T : Object =>
            typeof(T).IsAssignableFrom(typeof(AudioClip)) ? (T)(Object)new AudioClip(path.Substring(path.LastIndexOf('/') + 1), 1f) : null;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;

        internal static void ResetStatics() => pause = false;
    }

    /// <summary>Plays a clip in unscaled time until its length (or for ever when looping); no sound device, the log says what plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute, loop;
        [NonSerialized] bool playing, paused;
        [NonSerialized] float position;

        public bool isPlaying => playing && !paused && isActiveAndEnabled;
        public float time { get => position; set => position = Mathf.Clamp(value, 0, clip == null ? 0 : clip.length); }

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled) return;
            playing = true;
            paused = false;
            position = 0;
            Host.Log("audio", clip.name + (mute ? " (muted)" : ""));
        }

        public void Stop()
        {
            if (playing) Host.Log("audio", "stop " + clip.name);
            playing = paused = false;
            position = 0;
        }

        public void Pause() => paused = playing;

        internal override void EngineTick(float dt, float unscaledDt)
        {
            if (!playing || paused || AudioListener.pause || !enabled) return;
            position += unscaledDt;
            if (position < clip.length) return;
            if (loop && clip.length > 0) position %= clip.length;
            else { playing = false; position = 0; }
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }
}
