// Stands in for Unity's UI package: events, buttons, sliders, images, the event system and event triggers.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => calls.ToList().ForEach(c => c());
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void Invoke(T0 arg0) => calls.ToList().ForEach(c => c(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new();
        public bool interactable = true;
    }

    public class Slider : MonoBehaviour
    {
        public float minValue, maxValue = 1;
        public bool wholeNumbers;
        public UnityEvent<float> onValueChanged = new();
        float current;

        // Clamped to the bounds, rounded when wholeNumbers; listeners hear only a real change.
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = System.MathF.Round(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        void OnEnable() => current = this;

        // The stand-in has no keyboard navigation, so there is no selection to change.
        public void SetSelectedGameObject(GameObject selected) { }
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public enum EventTriggerType { PointerEnter }

    public class EventTrigger : MonoBehaviour
    {
        public List<Entry> triggers = new();

        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new();
        }

        // The host calls this when its pointer enters the object.
        public void OnPointerEnter(PointerEventData eventData)
        {
            foreach (var e in triggers.Where(e => e.eventID == EventTriggerType.PointerEnter)) e.callback.Invoke(eventData);
        }
    }
}
