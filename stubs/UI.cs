// Stand-in for the Unity engine's events, UI, event system and scene manager, and for the
// RotaryHeart serializable dictionary package.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void Invoke() {
            foreach (var call in _listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0> {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);

        public void Invoke(T0 arg0) {
            foreach (var call in _listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI {
    public class Image : MonoBehaviour {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : MonoBehaviour {
        public string text;
    }

    // The host's part clicks by invoking onClick.
    public class Button : MonoBehaviour {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData { }

    public interface IPointerEnterHandler {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name { get; internal set; }
    }

    // Only the name of the scene changes: scene files are the engine's, not this code's.
    public static class SceneManager {
        private static Scene _active;

        public static Scene GetActiveScene() => _active;

        /// <summary>
        /// Unlike Unity, where LoadScene completes on the next frame, this stub only renames the
        /// active scene at once and resets Time.timeSinceLevelLoad. It loads and destroys no
        /// objects.
        /// </summary>
        public static void LoadScene(string sceneName) {
            _active.name = sceneName;
            Time.timeSinceLevelLoad = 0;
            Debug.Log("Scene loaded: " + sceneName);
        }
    }
}

namespace RotaryHeart.Lib.SerializableDictionary {
    public class SerializableDictionaryBase<TKey, TValue> : Dictionary<TKey, TValue> { }
}
