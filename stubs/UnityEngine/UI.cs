// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): plain widgets, events and the host's click.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        [System.NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToList()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;

        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;

        /// <summary>
        /// Unity's Selectable also needs every parent CanvasGroup to allow interaction; this stub
        /// looks only at the flag and at isActiveAndEnabled.
        /// </summary>
        protected bool IsInteractable() => interactable && isActiveAndEnabled;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// This stub reads nothing from the event data, while Unity's Button clicks only for the
        /// left pointer button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable()) onClick.Invoke();
        }

        /// <summary>
        /// Host: a press and release on a UI object. The pointer-down and the click go, as in Unity, to the
        /// nearest object (the given one or a parent) with an active handler; a Button there clicks when
        /// interactable. Returns whether anything handled it.
        /// </summary>
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            var data = new PointerEventData { position = go.transform.position };
            var down = Handlers<IPointerDownHandler>(go);
            var click = Handlers<IPointerClickHandler>(go);
            foreach (var h in down) h.OnPointerDown(data);
            bool handled = down.Length > 0;
            foreach (var h in click)
            {
                handled |= !(h is Button b) || b.IsInteractable();
                h.OnPointerClick(data);
            }
            return handled;
        }

        static T[] Handlers<T>(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
                if (found.Length > 0) return found;
            }
            return new T[0];
        }
    }

    public class Slider : Selectable
    {
        float min, max = 1f, current;

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        /// <summary>
        /// Setting the value here raises no change event, unlike Unity's Slider, whose
        /// onValueChanged fires when the value changes.
        /// </summary>
        public float value { get => current; set => current = Mathf.Clamp(value, min, max); }
    }
}
