// Stand-in for Unity's player: UnityEngine.Texture2D, a pixel buffer (kept in memory, not drawn).
// LoadImage keeps the encoded bytes and reads the size of a PNG or JPEG header.
using System;

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        Color[] m_pixels;
        byte[] m_encoded;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_width = width;
            m_height = height;
            this.format = format;
            m_pixels = new Color[Math.Max(0, width * height)];
        }

        public TextureFormat format { get; private set; }

        public Color GetPixel(int x, int y)
        {
            if (m_width == 0 || m_height == 0) return Color.clear;
            x = Mathf.Clamp(x, 0, m_width - 1);
            y = Mathf.Clamp(y, 0, m_height - 1);
            return m_pixels[y * m_width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_width || y >= m_height) return;
            m_pixels[y * m_width + x] = color;
        }

        // Filtered read at 0..1 coordinates (texel centres at half steps), wrapping or clamping
        // by wrapMode.
        public Color GetPixelBilinear(float u, float v)
        {
            if (m_width == 0 || m_height == 0) return Color.clear;
            float x = u * m_width - 0.5f, y = v * m_height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color c00 = Texel(x0, y0), c10 = Texel(x0 + 1, y0), c01 = Texel(x0, y0 + 1), c11 = Texel(x0 + 1, y0 + 1);
            return Color.Lerp(Color.Lerp(c00, c10, fx), Color.Lerp(c01, c11, fx), fy);
        }

        Color Texel(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Repeat)
            {
                x = ((x % m_width) + m_width) % m_width;
                y = ((y % m_height) + m_height) % m_height;
            }
            return GetPixel(x, y);
        }

        public Color[] GetPixels() => (Color[])m_pixels.Clone();

        // One mip level is kept: level 0.
        public Color[] GetPixels(int miplevel) => GetPixels();

        public void SetPixels(Color[] colors, int miplevel) => SetPixels(colors);

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != m_pixels.Length) throw new ArgumentException("Texture2D.SetPixels: size of data is wrong");
            Array.Copy(colors, m_pixels, colors.Length);
        }

        /// <summary>
        /// Apply does nothing, where Unity uploads the pixels to the GPU; reads here see the pixel
        /// array directly.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        /// <summary>
        /// makeNoLongerReadable is ignored, so the pixels stay readable, unlike Unity, which drops
        /// the CPU copy.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        public bool Resize(int width, int height)
        {
            m_width = width;
            m_height = height;
            m_pixels = new Color[Math.Max(0, width * height)];
            return true;
        }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            this.format = format;
            return Resize(width, height);
        }

        // Compression changes the format only; the pixels stay as they are here.
        public void Compress(bool highQuality) => format = format == TextureFormat.RGB24 || format == TextureFormat.RGB565 ? TextureFormat.DXT1 : TextureFormat.DXT5;

        // Packs the textures into this one in rows (shelf packing) and returns their rects in
        // 0..1 atlas coordinates.
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
        {
            int width = 1;
            foreach (Texture2D t in textures) width = Math.Max(width, t.width + padding);
            width = Math.Min(Mathf.NextPowerOfTwo(width), maximumAtlasSize);
            int[] xs = new int[textures.Length], ys = new int[textures.Length];
            int x = 0, y = 0, rowHeight = 0;
            for (int i = 0; i < textures.Length; i++)
            {
                Texture2D t = textures[i];
                if (x > 0 && x + t.width > width) { x = 0; y += rowHeight + padding; rowHeight = 0; }
                xs[i] = x;
                ys[i] = y;
                x += t.width + padding;
                rowHeight = Math.Max(rowHeight, t.height);
            }
            int height = Math.Min(Mathf.NextPowerOfTwo(Math.Max(1, y + rowHeight)), maximumAtlasSize);
            // Unity shrinks textures that do not fit maximumAtlasSize; here nothing is scaled,
            // SetPixel drops whatever falls outside the atlas, and a rect can then reach past 1.
            Resize(width, height);
            Rect[] rects = new Rect[textures.Length];
            for (int i = 0; i < textures.Length; i++)
            {
                Texture2D t = textures[i];
                for (int py = 0; py < t.height; py++)
                    for (int px = 0; px < t.width; px++)
                        SetPixel(xs[i] + px, ys[i] + py, t.GetPixel(px, py));
                rects[i] = new Rect((float)xs[i] / width, (float)ys[i] / height, (float)t.width / width, (float)t.height / height);
            }
            return rects;
        }

        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            m_encoded = (byte[])data.Clone();
            int w = 0, h = 0;
            if (data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            else if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC2)
                    {
                        h = (data[i + 5] << 8) | data[i + 6];
                        w = (data[i + 7] << 8) | data[i + 8];
                        break;
                    }
                    i += 2 + len;
                }
            }
            else return false;
            // The image is not decoded: the resize leaves every pixel clear, where Unity fills
            // them from the file.
            Resize(w, h);
            return true;
        }

        // The encoded bytes given to LoadImage, or a minimal PNG of the texture's size.
        public byte[] EncodeToPNG()
        {
            // Bytes given to LoadImage come back unchanged, so pixels set since then are not in
            // them, where Unity encodes the current pixels.
            if (m_encoded != null) return (byte[])m_encoded.Clone();
            byte[] header = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R',
                (byte)(m_width >> 24), (byte)(m_width >> 16), (byte)(m_width >> 8), (byte)m_width,
                (byte)(m_height >> 24), (byte)(m_height >> 16), (byte)(m_height >> 8), (byte)m_height };
            return header;
        }

        internal override Object CloneAsset()
        {
            Texture2D copy = (Texture2D)base.CloneAsset();
            copy.m_pixels = (Color[])m_pixels.Clone();
            return copy;
        }
    }
}
