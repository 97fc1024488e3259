// Engine stand-in: UI graphics (no drawing), kept as plain state the game's scripts set and read.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, MiddleCenter }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Color crossFadeTarget = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            // The target is only recorded, with no fade over the duration and color left as it
            // was; Unity tweens the canvas renderer's colour over time.
            crossFadeTarget = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, crossFadeTarget.a);
        }
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced }

        public Sprite sprite;
        public Type type;

        public void SetNativeSize()
        {
            if (sprite != null)
                rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class RawImage : Graphic
    {
        public Texture2D texture;
    }
}
