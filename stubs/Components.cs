// Stand-in for the Unity engine's components that src/ uses: Animator, colliders, renderers,
// audio, sprites, inspector attributes and the console log.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class Animator : Behaviour {
        private readonly Dictionary<int, (string name, float length, string tag)> _states = new Dictionary<int, (string, float, string)>();
        private readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
        private int _current;
        internal float time;

        // The host's part: registers a state of the controller.
        public void AddState(string name, float length, string tag = null) => _states[StringToHash(name)] = (name, length, tag);

        public static int StringToHash(string name) {
            int hash = 17;
            foreach (char c in name) hash = unchecked(hash * 31 + c);
            return hash;
        }

        /// <summary>
        /// The layer index is ignored, as every state sits on one layer in this stub; Unity looks
        /// only at the given layer.
        /// </summary>
        public bool HasState(int layerIndex, int stateID) => _states.ContainsKey(stateID);

        public void Play(string stateName) => Play(StringToHash(stateName));

        public void Play(int stateNameHash) {
            if (!_states.ContainsKey(stateNameHash)) {
                Debug.LogWarning($"Animator.Play: state {stateNameHash} could not be found on '{name}'");
                return;
            }
            _current = stateNameHash;
            time = 0;
        }

        // normalizedTime grows past 1 while the state keeps playing.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
            _states.TryGetValue(_current, out var state);
            return new AnimatorStateInfo(state.name, state.tag, state.length > 0 ? time / state.length : 0);
        }

        public void SetFloat(int id, float value) => _parameters[id] = value;
        public void SetBool(int id, bool value) => _parameters[id] = value;
        /// <summary>
        /// Nothing consumes a trigger in this stub, so it stays set until ResetTrigger; in Unity a
        /// transition that uses it clears it.
        /// </summary>
        public void SetTrigger(int id) => _parameters[id] = true;
        public void ResetTrigger(int id) => _parameters[id] = false;
        public float GetFloat(string name) => _parameters.TryGetValue(StringToHash(name), out var v) ? (float)v : 0;
        public bool GetBool(string name) => _parameters.TryGetValue(StringToHash(name), out var v) && (bool)v;
    }

    public struct AnimatorStateInfo {
        private readonly string _name, _tag;

        internal AnimatorStateInfo(string name, string tag, float normalizedTime) {
            _name = name;
            _tag = tag;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }
        /// <summary>
        /// Only the bare state name matches here; Unity also accepts the name prefixed by its
        /// layer, such as "Base Layer.walk".
        /// </summary>
        public bool IsName(string name) => _name == name;
        public bool IsTag(string tag) => _tag == tag;
    }

    public class SphereCollider : Component {
        public float radius = 0.5f;
    }

    public class Renderer : Component {
        public bool enabled = true;
    }

    public class SkinnedMeshRenderer : Renderer {
        private Material _material;

        public Material material => _material ??= new Material();
    }

    public class Material : Object {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        public Color GetColor(string name) => _colors.TryGetValue(name, out var c) ? c : Color.white;
        public void SetColor(string name, Color value) => _colors[name] = value;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    // There is no sound device: a source only remembers what it was asked to play.
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play() => played.Add(clip);
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Debug {
        public static void Log(object message, Object context = null) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }
}
