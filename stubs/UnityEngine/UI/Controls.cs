// Engine stand-in: UI controls (button, slider, scroll view, layout) as plain state; the host clicks and drags.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Behaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable)
                onClick.Invoke();
        }
    }

    public class Slider : Behaviour
    {
        public float minValue;
        float m_value;

        public float value
        {
            get { return m_value; }
            // Only the lower bound is applied here; Unity's Slider also clamps to maxValue and can
            // round to whole numbers.
            set { m_value = Mathf.Max(minValue, value); }
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public Vector2 velocity;

        public void Drag(float dx)
        {
            var data = new PointerEventData();
            foreach (IBeginDragHandler h in Handlers.Of<IBeginDragHandler>(gameObject))
                h.OnBeginDrag(data);
            float range = Mathf.Max(0, content.sizeDelta.x - viewport.sizeDelta.x) / 2;
            content.localPosition.x = Mathf.Clamp(content.localPosition.x + dx, -range, range);
            foreach (IEndDragHandler h in Handlers.Of<IEndDragHandler>(gameObject))
                h.OnEndDrag(data);
        }
    }

    public class HorizontalLayoutGroup : Behaviour
    {
        public float spacing;
    }
}
