// Stand-in for SharpDX (Windows DirectX): a renderer, so a plain stand-in that lets the game run.
// Only the members the game calls; nothing is drawn, and bitmaps stay blank (all zero bytes).
using System;

namespace SharpDX
{
    public interface ICallbackable : IDisposable { }

    public abstract class CallbackBase : ICallbackable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposeManagedResources) { }
    }

    public class ComObject : IDisposable
    {
        public virtual void Dispose() { }
    }

    public struct DataPointer
    {
        public IntPtr Pointer;
        public int Size;
    }

    public struct Color
    {
        public byte R, G, B, A;

        public Color(byte r, byte g, byte b, byte a)
        {
            R = r; G = g; B = b; A = a;
        }

        public static readonly Color Transparent = new Color(0, 0, 0, 0);

        public static implicit operator Color4(Color c) => new Color4(c.R / 255f, c.G / 255f, c.B / 255f, c.A / 255f);
    }

    public struct Color4
    {
        public float Red, Green, Blue, Alpha;

        public Color4(float red, float green, float blue, float alpha)
        {
            Red = red; Green = green; Blue = blue; Alpha = alpha;
        }
    }

    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y)
        {
            X = x; Y = y;
        }
    }

    public struct Size2F
    {
        public float Width, Height;

        public Size2F(float width, float height)
        {
            Width = width; Height = height;
        }
    }

    public struct Matrix3x2
    {
        public float M11, M12, M21, M22, M31, M32;

        public static Matrix3x2 Rotation(float angle, Vector2 center)
        {
            float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
            return new Matrix3x2
            {
                M11 = cos, M12 = sin, M21 = -sin, M22 = cos,
                M31 = center.X - center.X * cos + center.Y * sin,
                M32 = center.Y - center.X * sin - center.Y * cos,
            };
        }

        public static Vector2 TransformPoint(Matrix3x2 m, Vector2 p) =>
            new Vector2(p.X * m.M11 + p.Y * m.M21 + m.M31, p.X * m.M12 + p.Y * m.M22 + m.M32);
    }

    public static class MathUtil
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Utilities
    {
        public static void Dispose<T>(ref T value) where T : class, IDisposable
        {
            value?.Dispose();
            value = null;
        }
    }
}

namespace SharpDX.DXGI
{
    public enum Format { Unknown = 0 }
}

namespace SharpDX.DirectWrite
{
    public enum FontStyle { Normal, Oblique, Italic }

    public enum FontWeight { Normal = 400, Bold = 700, ExtraBold = 800 }

    public enum TextAlignment { Leading, Trailing, Center }

    public enum ParagraphAlignment { Near, Far, Center }

    public enum WordWrapping { Wrap, NoWrap }

    public class Factory : ComObject { }

    public class FontFile : ComObject
    {
        public FontFile(Factory factory, string filePath) { }
    }

    public interface FontFileEnumerator : ICallbackable
    {
        FontFile CurrentFontFile { get; }

        bool MoveNext();
    }

    public interface FontCollectionLoader : ICallbackable
    {
        FontFileEnumerator CreateEnumeratorFromKey(Factory factory, DataPointer collectionKey);
    }
}

namespace SharpDX.WIC
{
    public enum BitmapCreateCacheOption { CacheOnLoad }

    public static class PixelFormat
    {
        public static readonly Guid Format32bppPBGRA = new Guid("6fddc324-4e03-4bfe-b185-3d77768dc910");
    }

    public class ImagingFactory : ComObject { }

    /// <summary>A blank bitmap: CopyPixels writes zero bytes (transparent pixels).</summary>
    public class Bitmap : ComObject
    {
        public Bitmap(ImagingFactory factory, int width, int height, Guid pixelFormat, BitmapCreateCacheOption option) { }

        public void CopyPixels(int stride, IntPtr buffer, int size)
        {
            System.Runtime.InteropServices.Marshal.Copy(new byte[size], 0, buffer, size);
        }
    }
}

namespace SharpDX.Direct2D1
{
    public enum RenderTargetType { Default, Software, Hardware }

    public enum AlphaMode { Unknown, Premultiplied, Straight, Ignore }

    public enum RenderTargetUsage { None }

    public enum FeatureLevel { Level_DEFAULT = 0 }

    public enum FillMode { Alternate, Winding }

    public enum FigureBegin { Filled, Hollow }

    public enum FigureEnd { Open, Closed }

    public enum ArcSize { Small, Large }

    public enum SweepDirection { CounterClockwise, Clockwise }

    public struct PixelFormat
    {
        /// <summary>
        /// Both arguments are dropped; SharpDX's PixelFormat keeps them in Format and AlphaMode.
        /// </summary>
        public PixelFormat(DXGI.Format format, AlphaMode alphaMode) { }
    }

    public struct RenderTargetProperties
    {
        /// <summary>
        /// Every argument is dropped here; SharpDX keeps them in the struct's fields.
        /// </summary>
        public RenderTargetProperties(RenderTargetType type, PixelFormat pixelFormat, float dpiX, float dpiY, RenderTargetUsage usage, FeatureLevel minLevel) { }
    }

    public struct Ellipse
    {
        /// <summary>
        /// Keeps neither argument, unlike SharpDX's Ellipse, which stores them as Point, RadiusX
        /// and RadiusY.
        /// </summary>
        public Ellipse(Vector2 center, float radiusX, float radiusY) { }
    }

    public struct ArcSegment
    {
        public Vector2 Point;
        public Size2F Size;
        public SweepDirection SweepDirection;
        public ArcSize ArcSize;
    }

    public class Factory : ComObject { }

    public class Brush : ComObject { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(RenderTarget target, Color4 color) { }
    }

    public class Geometry : ComObject { }

    public class EllipseGeometry : Geometry
    {
        public EllipseGeometry(Factory factory, Ellipse ellipse) { }
    }

    public class GeometrySink : ComObject
    {
        public void SetFillMode(FillMode mode) { }
        public void BeginFigure(Vector2 start, FigureBegin begin) { }
        public void AddArc(ArcSegment arc) { }
        public void EndFigure(FigureEnd end) { }
        public void Close() { }
    }

    public class PathGeometry : Geometry
    {
        public PathGeometry(Factory factory) { }

        public GeometrySink Open() => new GeometrySink();
    }

    public class RenderTarget : ComObject
    {
        public void BeginDraw() { }
        public void Clear(Color4? color) { }
        public void DrawGeometry(Geometry geometry, Brush brush, float strokeWidth) { }
        public void EndDraw() { }
    }

    public class WicRenderTarget : RenderTarget
    {
        public WicRenderTarget(Factory factory, WIC.Bitmap bitmap, RenderTargetProperties properties) { }
    }
}
