// Stand-in for the Unity engine's player loop: the host's part runs frames at a fixed step, which
// starts components, advances animators and resumes coroutines. Written from what src/ calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public static class Engine {
        public static float Step = 1f / 30;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        // Start, then animators, then coroutines; the time since level load grows once the frame has run.
        public static void RunFrame() {
            Time.deltaTime = Step;
            Time.frameCount++;
            foreach (var b in starting.ToArray()) {
                if (b.destroyed) starting.Remove(b);
                else if (b.enabled && b.gameObject.activeInHierarchy) {
                    starting.Remove(b);
                    b.Call("Start");
                }
            }
            foreach (var a in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Animator>().ToArray()) {
                if (a.enabled) a.time += Step;
            }
            foreach (var c in running.ToArray()) c.Resume();
            Time.time += Step;
            Time.timeSinceLevelLoad += Step;
        }

        public static void RunSeconds(float seconds) {
            for (float t = 0; t < seconds - Step / 2; t += Step) RunFrame();
        }

        // Destroys every object and sets the clock back, as a fresh start of the host.
        public static void Reset() {
            foreach (var o in objects.ToArray()) Object.Destroy(o);
            starting.Clear();
            running.Clear();
            Time.deltaTime = Time.time = Time.timeSinceLevelLoad = 0;
            Time.frameCount = 0;
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    // A yielded IEnumerator runs nested; a yielded Coroutine is waited for until it ends.
    public sealed class Coroutine : YieldInstruction {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private Coroutine _waitFor;
        private float _resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
            this.owner = owner;
            _stack.Push(routine);
        }

        internal void Stop() {
            done = true;
            Engine.running.Remove(this);
        }

        internal void Resume() {
            if (done || _waitFor != null && !_waitFor.done || Time.time + 1e-4f < _resumeAt) return;
            _waitFor = null;
            while (_stack.Count > 0) {
                var top = _stack.Peek();
                if (!top.MoveNext()) {
                    _stack.Pop();
                    continue;
                }
                if (done) return;
                if (top.Current is IEnumerator nested) {
                    _stack.Push(nested);
                    continue;
                }
                if (top.Current is WaitForSeconds wait) _resumeAt = Time.time + wait.seconds;
                _waitFor = top.Current as Coroutine;
                return;
            }
            Stop();
        }
    }
}
