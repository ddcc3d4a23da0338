// Stand-in for System.Drawing.Bitmap and the System.Drawing.Imaging types it uses (GDI+, Windows only in
// .NET): a 32-bit bitmap whose pixel memory is handed out by LockBits and saved as JPEG by SkiaSharp.
using System;
using System.IO;
using System.Drawing.Imaging;
using SkiaSharp;

namespace System.Drawing
{
    public class Bitmap
    {
        // GDI+'s JPEG encoder quality when no encoder parameters are given.
        private const int JpegQuality = 75;
        private readonly SKBitmap pixels;

        /// <summary>
        /// A Format32bppArgb bitmap, all pixels zero, like GDI+'s.
        /// </summary>
        public Bitmap(int width, int height)
        {
            pixels = new SKBitmap(new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Unpremul));
            pixels.Erase(SKColors.Transparent);
        }

        public int Width => pixels.Width;

        public int Height => pixels.Height;

        /// <summary>
        /// Scan0 points at the rectangle's first pixel in the bitmap's own memory, 4 bytes a pixel in
        /// the order B, G, R, A (Format32bppArgb is the only format kept).
        /// </summary>
        public BitmapData LockBits(Rectangle rect, ImageLockMode flags, PixelFormat format)
        {
            return new BitmapData(pixels.GetPixels() + rect.Y * pixels.RowBytes + rect.X * 4);
        }

        public void UnlockBits(BitmapData data)
        {
            pixels.NotifyPixelsChanged();
        }

        public void Save(Stream stream, ImageFormat format)
        {
            using (SKData data = pixels.Encode(format.Encoding, JpegQuality))
            {
                data.SaveTo(stream);
            }
        }
    }
}

namespace System.Drawing.Imaging
{
    public sealed class BitmapData
    {
        internal BitmapData(IntPtr scan0)
        {
            Scan0 = scan0;
        }

        public IntPtr Scan0 { get; }
    }

    public enum ImageLockMode
    {
        WriteOnly = 2
    }

    public enum PixelFormat
    {
        Format32bppArgb = 2498570
    }

    public sealed class ImageFormat
    {
        private ImageFormat(SKEncodedImageFormat encoding)
        {
            Encoding = encoding;
        }

        internal SKEncodedImageFormat Encoding { get; }

        public static ImageFormat Jpeg { get; } = new ImageFormat(SKEncodedImageFormat.Jpeg);
    }
}
