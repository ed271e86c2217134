// Stand-in for XNA 3.1's renderer (Microsoft.Xna.Framework.Graphics): only the members the game
// and the project's own code call. Written for this project; not Microsoft's code.
// Drawing uses System.Drawing on a back-buffer bitmap: tint and alpha through a ColorMatrix,
// rotation, scale and origin through a transform, source rectangles as given. Additive blending is
// drawn as alpha blending, and the stencil and blend render states are kept as values and not
// applied.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Every sprite goes onto the device's back-buffer bitmap the moment Draw is called, through
    /// Blit, while a texture keeps its pixels in its own bitmap, copied in and out as 32-bit ARGB
    /// through locked bits.
    /// </summary>
    public enum SpriteBlendMode
    {
        AlphaBlend,
        Additive
    }

    public enum SpriteSortMode
    {
        Deferred,
        Immediate
    }

    public enum SaveStateMode
    {
        None
    }

    public enum SpriteEffects
    {
        None
    }

    public enum CompareFunction
    {
        Always
    }

    public enum StencilOperation
    {
        Replace
    }

    public enum Blend
    {
        Zero,
        One,
        SourceAlpha,
        InverseSourceAlpha
    }

    [Flags]
    public enum ClearOptions
    {
        Target = 1,
        Stencil = 4
    }

    public enum DepthFormat
    {
        Depth24Stencil8
    }

    public struct Color
    {
        byte m_R;
        byte m_G;
        byte m_B;
        byte m_A;

        public Color(byte r, byte g, byte b)
            : this(r, g, b, (byte)255)
        {
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            m_R = r;
            m_G = g;
            m_B = b;
            m_A = a;
        }

        public Color(float r, float g, float b)
            : this(r, g, b, 1f)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            m_R = ToByte(r);
            m_G = ToByte(g);
            m_B = ToByte(b);
            m_A = ToByte(a);
        }

        static byte ToByte(float value)
        {
            return (byte)Math.Round(MathHelper.Clamp(value, 0, 1) * 255);
        }

        public byte R { get { return m_R; } set { m_R = value; } }
        public byte G { get { return m_G; } set { m_G = value; } }
        public byte B { get { return m_B; } set { m_B = value; } }
        public byte A { get { return m_A; } set { m_A = value; } }

        /// <summary>
        /// Alpha in the top byte, then red, green and blue.
        /// </summary>
        public uint PackedValue
        {
            get { return ((uint)m_A << 24) | ((uint)m_R << 16) | ((uint)m_G << 8) | m_B; }
        }

        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
    }

    public struct Viewport
    {
        public int Width;
        public int Height;
    }

    /// <summary>
    /// The render states the game sets; they are kept and not applied.
    /// </summary>
    public class RenderState
    {
        public bool StencilEnable { get; set; }
        public CompareFunction StencilFunction { get; set; }
        public int ReferenceStencil { get; set; }
        public StencilOperation StencilPass { get; set; }
        public bool AlphaBlendEnable { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
    }

    public class GraphicsDevice
    {
        RenderState m_RenderState = new RenderState();
        Viewport m_Viewport;

        internal Bitmap BackBuffer;
        internal System.Drawing.Graphics Surface;

        internal GraphicsDevice(int width, int height)
        {
            BackBuffer = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
            Surface = System.Drawing.Graphics.FromImage(BackBuffer);
            Surface.InterpolationMode = InterpolationMode.NearestNeighbor;
            Surface.CompositingQuality = CompositingQuality.HighSpeed;
            m_Viewport.Width = width;
            m_Viewport.Height = height;
        }

        public RenderState RenderState
        {
            get { return m_RenderState; }
        }

        public Viewport Viewport
        {
            get { return m_Viewport; }
        }

        public void Clear(Color color)
        {
            Surface.Clear(System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        /// <summary>
        /// Only the Target part is drawn; there is no stencil buffer to clear.
        /// </summary>
        public void Clear(ClearOptions options, Color color, float depth, int stencil)
        {
            if ((options & ClearOptions.Target) != 0)
                Clear(color);
        }
    }

    public class Texture2D : IDisposable
    {
        internal Bitmap Bitmap;
        /// <summary>
        /// True when every pixel is fully transparent, so drawing it can be skipped.
        /// </summary>
        internal bool IsClear;

        /// <summary>
        /// The device argument is ignored, so FromFile passes null; XNA's constructor needs a
        /// device and rejects null.
        /// </summary>
        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
        {
            Bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            IsClear = true;
        }

        internal static Texture2D FromFile(string path)
        {
            using (Bitmap file = new Bitmap(new MemoryStream(File.ReadAllBytes(path))))
            {
                Texture2D texture = new Texture2D(null, file.Width, file.Height);
                texture.SetData(ReadPixels(file));
                return texture;
            }
        }

        public int Width
        {
            get { return Bitmap.Width; }
        }

        public int Height
        {
            get { return Bitmap.Height; }
        }

        /// <summary>
        /// The bitmap's pixels as ARGB, alpha in the top byte, whatever its own format.
        /// </summary>
        static int[] ReadPixels(Bitmap bitmap)
        {
            BitmapData locked = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int[] pixels = new int[bitmap.Width * bitmap.Height];
            Marshal.Copy(locked.Scan0, pixels, 0, pixels.Length);
            bitmap.UnlockBits(locked);
            return pixels;
        }

        /// <summary>
        /// Fills data with the pixels as uint (alpha in the top byte) or as Color.
        /// </summary>
        public void GetData<T>(T[] data) where T : struct
        {
            int[] pixels = ReadPixels(Bitmap);
            if (data is Color[])
            {
                Color[] colors = (Color[])(object)data;
                for (int i = 0; i < pixels.Length; i++)
                    colors[i] = new Color((byte)(pixels[i] >> 16), (byte)(pixels[i] >> 8), (byte)pixels[i], (byte)(pixels[i] >> 24));
            }
            else
                Buffer.BlockCopy(pixels, 0, data, 0, pixels.Length * 4);
        }

        /// <summary>
        /// Sets the pixels from uint (alpha in the top byte) or Color data.
        /// </summary>
        public void SetData<T>(T[] data) where T : struct
        {
            int[] pixels = new int[Width * Height];
            if (data is Color[])
            {
                Color[] colors = (Color[])(object)data;
                for (int i = 0; i < pixels.Length; i++)
                    pixels[i] = (int)colors[i].PackedValue;
            }
            else
                Buffer.BlockCopy(data, 0, pixels, 0, pixels.Length * 4);
            BitmapData locked = Bitmap.LockBits(new System.Drawing.Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            Marshal.Copy(pixels, 0, locked.Scan0, pixels.Length);
            Bitmap.UnlockBits(locked);
            IsClear = Array.TrueForAll(pixels, p => (p >> 24) == 0);
        }

        public void Dispose()
        {
            Bitmap.Dispose();
        }
    }

    public class SpriteBatch
    {
        GraphicsDevice m_Device;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            m_Device = graphicsDevice;
        }

        /// <summary>
        /// Begin and End do nothing, so the blend, sort and state arguments are dropped and each
        /// Draw paints at once in call order, where XNA's deferred mode holds sprites until End.
        /// </summary>
        public void Begin()
        {
        }

        public void Begin(SpriteBlendMode blendMode)
        {
        }

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
        }

        public void End()
        {
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            // The position is cut to whole pixels toward zero, so 10.7 draws at 10 and -0.5 at 0,
            // where XNA keeps the fractional position.
            Draw(texture, new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height), null, color);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            Draw(texture, destinationRectangle, null, color);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
            Rectangle source = sourceRectangle ?? new Rectangle(0, 0, texture.Width, texture.Height);
            if (destinationRectangle.Right < 0 || destinationRectangle.Bottom < 0
                || destinationRectangle.Left > m_Device.Viewport.Width || destinationRectangle.Top > m_Device.Viewport.Height)
                return;
            Blit(texture, new System.Drawing.Rectangle(destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height), source, color);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Rectangle source = sourceRectangle ?? new Rectangle(0, 0, texture.Width, texture.Height);
            System.Drawing.Graphics surface = m_Device.Surface;
            surface.TranslateTransform(position.X, position.Y);
            surface.RotateTransform((float)(rotation * 180 / Math.PI));
            surface.ScaleTransform(scale, scale);
            // The origin is cut to whole pixels as well, where XNA keeps it fractional; rotation
            // and scale come from the surface transform, which is reset afterwards so later draws
            // start untransformed.
            Blit(texture, new System.Drawing.Rectangle((int)-origin.X, (int)-origin.Y, source.Width, source.Height), source, color);
            surface.ResetTransform();
        }

        void Blit(Texture2D texture, System.Drawing.Rectangle destination, Rectangle source, Color color)
        {
            if (texture.IsClear || color.A == 0 || destination.Width <= 0 || destination.Height <= 0)
                return;
            System.Drawing.Graphics surface = m_Device.Surface;
            if (color.PackedValue == Color.White.PackedValue)
            {
                surface.DrawImage(texture.Bitmap, destination, source.X, source.Y, source.Width, source.Height, GraphicsUnit.Pixel);
                return;
            }
            ColorMatrix tint = new ColorMatrix();
            tint.Matrix00 = color.R / 255f;
            tint.Matrix11 = color.G / 255f;
            tint.Matrix22 = color.B / 255f;
            tint.Matrix33 = color.A / 255f;
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(tint);
                surface.DrawImage(texture.Bitmap, destination, source.X, source.Y, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }
}
