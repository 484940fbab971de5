// Stand-in for Unity's UI (UnityEngine.UI, RectTransform, CanvasGroup): components that keep their
// text, colour and values; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>The rectangle around the pivot (its centre), as large as sizeDelta.</summary>
        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        /// <summary>The listeners the scene wires to the button; the event system runs them on a click.</summary>
        public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
    }

    public class Scrollbar : Selectable
    {
    }

    public class ScrollRect : Behaviour
    {
        public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();
        public RectTransform content;
    }
}
