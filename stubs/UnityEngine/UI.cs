// Stands in for Unity UI as src/ uses it: Text, Image, Button (UnityEngine.UI), UnityEvent
// (UnityEngine.Events) and the pointer events of EventTrigger (UnityEngine.EventSystems).
// Nothing is drawn; clicks and pointer events are the host's to send.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        float fill_amount = 1f;

        public float fillAmount { get { return fill_amount; } set { fill_amount = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class Button : MonoBehaviour
    {
        UnityEngine.Events.UnityEvent on_click = new UnityEngine.Events.UnityEvent();

        public UnityEngine.Events.UnityEvent onClick { get { return on_click; } }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
    }
}
