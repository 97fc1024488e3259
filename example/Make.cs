// Host helpers that build the objects of a scene, as the engine's editor would have laid them out.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static class Make
    {
        /// <summary>
        /// The parent is optional; without one the object stays a root, which PrintScreen walks
        /// separately.
        /// </summary>
        public static GameObject Object(string name, Transform parent = null)
        {
            var g = new GameObject(name);
            if (parent != null)
                g.transform.SetParent(parent);
            return g;
        }

        /// <summary>
        /// A new object carrying one component T, which is returned.
        /// </summary>
        public static T Add<T>(string name, Transform parent = null) where T : Component
        {
            return Object(name, parent).AddComponent<T>();
        }

        /// <summary>
        /// Rects default to 100 by 40.
        /// </summary>
        public static RectTransform Rect(string name, Transform parent = null, float width = 100, float height = 40)
        {
            RectTransform r = Add<RectTransform>(name, parent);
            r.sizeDelta = new Vector2(width, height);
            return r;
        }

        /// <summary>
        /// The text defaults to empty, and PrintTexts skips empty texts.
        /// </summary>
        public static Text Text(string name, Transform parent, string text = "")
        {
            Text t = Rect(name, parent).gameObject.AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image Image(string name, Transform parent, string tag = "Untagged")
        {
            Image i = Rect(name, parent).gameObject.AddComponent<Image>();
            i.tag = tag;
            return i;
        }

        /// <summary>
        /// Tagged "ui_button"; a label becomes a child Text named after the button plus " Text",
        /// and with no label the button has no child.
        /// </summary>
        public static Button Button(string name, Transform parent, UnityAction onClick, string label = null)
        {
            Button b = Image(name, parent, "ui_button").gameObject.AddComponent<Button>();
            b.onClick.AddListener(onClick);
            if (label != null)
                Text(name + " Text", b.transform, label);
            return b;
        }

        /// <summary>
        /// A root sized to the screen, with a Canvas and a GUITextsTranslator.
        /// </summary>
        public static RectTransform Canvas(string name)
        {
            RectTransform r = Rect(name, null, Screen.width, Screen.height);
            r.gameObject.AddComponent<Canvas>();
            r.gameObject.AddComponent<GUITextsTranslator>();
            return r;
        }

        public static AudioSource Sound(string name, Transform parent)
        {
            AudioSource s = Add<AudioSource>(name, parent);
            // Each sound gets its own new clip, named like its object.
            s.clip = new AudioClip { name = name };
            return s;
        }
    }
}
