// Engine stand-in: sprites over textures and the renderers that hold them (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        static Dictionary<string, Sprite> placeholders = new Dictionary<string, Sprite>();

        Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }

        /// <summary>
        /// The pivot is dropped here, unlike Unity, where the sprite keeps it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
        }

        internal static Sprite Placeholder(string name)
        {
            if (!placeholders.TryGetValue(name, out Sprite s))
            {
                s = Create(new Texture2D(64, 64) { name = name }, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
                s.name = name;
                placeholders[name] = s;
            }
            return s;
        }
    }

    public class Renderer : Component
    {
        Material m_material;

        public Material material
        {
            // A blank Material made on first use, where Unity gives a copy of the renderer's
            // shared material.
            get { return m_material ?? (m_material = new Material()); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public Bounds bounds
        {
            get
            {
                if (sprite == null)
                    return new Bounds(transform.position, Vector3.zero);
                Vector3 s = transform.lossyScale;
                float u = 1f / sprite.pixelsPerUnit;
                return new Bounds(transform.position, new Vector3(Math.Abs(sprite.rect.width * u * s.x), Math.Abs(sprite.rect.height * u * s.y), 0f));
            }
        }
    }
}
