// Engine stand-in: textures as plain Color32 pixel arrays (row 0 at the bottom), PNG through StbImageSharp.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 }

    public class Texture : Object
    {
        internal int w;
        internal int h;
        internal Color32[] data = new Color32[0];

        internal Texture() { }

        public int width { get { return w; } }
        public int height { get { return h; } }

        internal void Resize(int width, int height)
        {
            w = width;
            h = height;
            data = new Color32[width * height];
        }
    }

    public class Texture2D : Texture
    {
        bool mipChain = true;

        Texture2D() { }

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            Resize(width, height);
            this.mipChain = mipChain;
        }

        public int mipmapCount { get { return mipChain ? (int)Math.Log2(Math.Max(w, h)) + 1 : 1; } }

        public Color32[] GetPixels32()
        {
            return (Color32[])data.Clone();
        }

        public Color32[] GetPixels32(int miplevel)
        {
            int mw = Math.Max(1, w >> miplevel), mh = Math.Max(1, h >> miplevel);
            var mip = new Color32[mw * mh];
            for (int y = 0; y < mh; y++)
                for (int x = 0; x < mw; x++)
                {
                    int r = 0, g = 0, b = 0, a = 0, n = 0;
                    for (int sy = y * h / mh; sy < Math.Max((y + 1) * h / mh, y * h / mh + 1); sy++)
                        for (int sx = x * w / mw; sx < Math.Max((x + 1) * w / mw, x * w / mw + 1); sx++, n++)
                        {
                            Color32 c = data[sy * w + sx];
                            r += c.r;
                            g += c.g;
                            b += c.b;
                            a += c.a;
                        }
                    mip[y * mw + x] = new Color32((byte)((r + n / 2) / n), (byte)((g + n / 2) / n), (byte)((b + n / 2) / n), (byte)((a + n / 2) / n));
                }
            return mip;
        }

        public void SetPixels32(Color32[] colors)
        {
            Array.Copy(colors, data, data.Length);
        }

        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors)
        {
            for (int row = 0; row < blockHeight; row++)
                Array.Copy(colors, row * blockWidth, data, (y + row) * w + x, blockWidth);
        }

        /// <summary>
        /// Does nothing here; Unity uploads the pixel changes to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>
        /// With no active render texture this writes opaque black, where Unity reads the screen's
        /// pixels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            int sw = rt != null ? rt.w : Screen.width, sh = rt != null ? rt.h : Screen.height;
            int x0 = (int)Math.Floor(source.x), y0 = (int)Math.Floor(source.y);
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = x0 + x, sy = y0 + y, dx = destX + x, dy = destY + y;
                    if (sx >= 0 && sy >= 0 && sx < sw && sy < sh && dx >= 0 && dy >= 0 && dx < w && dy < h)
                        data[dy * w + dx] = rt != null ? rt.data[sy * sw + sx] : new Color32(0, 0, 0, 255);
                }
        }

        public byte[] EncodeToPNG()
        {
            var bytes = new byte[w * h * 4];
            for (int i = 0; i < data.Length; i++)
            {
                Color32 c = data[(h - 1 - i / w) * w + i % w];
                bytes[i * 4] = c.r;
                bytes[i * 4 + 1] = c.g;
                bytes[i * 4 + 2] = c.b;
                bytes[i * 4 + 3] = c.a;
            }
            var stream = new MemoryStream();
            new ImageWriter().WritePng(bytes, w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        /// <summary>
        /// Returns nothing, where Unity's LoadImage returns whether the data was loaded.
        /// </summary>
        public void LoadImage(byte[] png)
        {
            ImageResult image = ImageResult.FromMemory(png, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            Resize(image.Width, image.Height);
            byte[] d = image.Data;
            for (int i = 0; i < data.Length; i++)
                data[(h - 1 - i / w) * w + i % w] = new Color32(d[i * 4], d[i * 4 + 1], d[i * 4 + 2], d[i * 4 + 3]);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        /// <summary>
        /// The depth argument is ignored here, where Unity allocates a depth buffer of that many
        /// bits.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            Resize(width, height);
        }

        public Color32[] pixels { get { return data; } }
    }

    public class Material : Object
    {
        public Texture mainTexture;

        public void SetTexture(string name, Texture value)
        {
            // Only _MainTex is kept and any other property name is ignored, unlike Unity's
            // materials, which store it.
            if (name == "_MainTex")
                mainTexture = value;
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
            Draw(source, dest, new Rect(0, 0, dest.w, dest.h));
        }

        // The rectangle goes through GL's projection onto the active render texture.
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat)
        {
            // The material is ignored and pixels are copied nearest-neighbour with no blending,
            // unlike Unity, which draws through the material's shader.
            RenderTexture target = RenderTexture.active;
            if (target == null)
                return;
            Rect p = GL.projection;
            float x0 = (screenRect.x - p.x) / p.width * target.w, x1 = (screenRect.x + screenRect.width - p.x) / p.width * target.w;
            float y0 = (screenRect.y - p.y) / p.height * target.h, y1 = (screenRect.y + screenRect.height - p.y) / p.height * target.h;
            Draw(texture, target, new Rect(Math.Min(x0, x1), Math.Min(y0, y1), Math.Abs(x1 - x0), Math.Abs(y1 - y0)));
        }

        static void Draw(Texture source, Texture target, Rect rect)
        {
            int x0 = (int)Math.Floor(rect.x), y0 = (int)Math.Floor(rect.y), rw = (int)rect.width, rh = (int)rect.height;
            for (int y = 0; y < rh; y++)
                for (int x = 0; x < rw; x++)
                {
                    int tx = x0 + x, ty = y0 + y;
                    if (tx >= 0 && ty >= 0 && tx < target.w && ty < target.h)
                        target.data[ty * target.w + tx] = source.data[y * source.h / rh * source.w + x * source.w / rw];
                }
        }
    }

    // The projection as left, bottom, width and height: -1 to 1 on both axes until a pixel matrix
    // is loaded.
    public static class GL
    {
        internal static Rect projection = new Rect(-1, -1, 2, 2);
        static readonly Stack<Rect> saved = new Stack<Rect>();

        /// <summary>
        /// Saves only the projection, where Unity saves the model, view and projection matrices.
        /// </summary>
        public static void PushMatrix()
        {
            saved.Push(projection);
        }

        public static void PopMatrix()
        {
            projection = saved.Pop();
        }

        public static void LoadPixelMatrix(float left, float right, float bottom, float top)
        {
            projection = new Rect(left, bottom, right - left, top - bottom);
        }
    }
}
