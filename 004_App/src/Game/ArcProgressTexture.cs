/*
 * Draws a circular progress ring with Direct2D into a WIC bitmap, then copies its pixels into an
 * XNA Texture2D for sprite drawing. The constructor only stores size and colour. Initialize2
 * builds the factories, bitmap, render target and brush, so it must run before SetProgress is
 * given a value above zero. SetProgress clamps the value and calls Redraw, which rebuilds the
 * geometry, strokes it, and copies the result through CopyToTexture. UnloadContent drops only the
 * texture, which CopyToTexture rebuilds on demand, while Dispose releases the Direct2D and WIC
 * objects.
 */
namespace Game
{
    using System;
    using Audio;
    using Core2;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using SharpDX;
    using SharpDX.Direct2D1;
    using SharpDX.WIC;
    using Color = SharpDX.Color;

    /// <summary>
    /// Draws a circular progress arc into a texture.
    /// </summary>
    internal class ArcProgressTexture : IScreen, IDisposable
    {
        /// <summary>
        /// Rebuilt on every redraw; the previous instance is disposed first.
        /// </summary>
        private Geometry geometry;
        private Brush brush;
        private Texture2D texture;
        private int radius;
        private int thickness;
        private int size;
        private Color color;
        private WicRenderTarget renderTarget;
        private Factory factory;
        private ImagingFactory imagingFactory;
        private SharpDX.WIC.Bitmap bitmap;
        private IGraphicsDeviceService graphicsService;
        /// <summary>
        /// Staging buffer of size*size*4 bytes, reused across copies.
        /// </summary>
        private byte[] pixels;
        private float progress;

        /// <summary>
        /// Gets the percent of filled circle.
        /// </summary>
        public float GetProgress()
        {
            return this.progress;
        }

        /// <summary>
        /// Sets the percent of filled circle.
        /// </summary>
        public void SetProgress(float value)
        {
            // For example, 1.4 clamps to 1 and draws a full circle, and -0.2 clamps to 0 and drops
            // the texture.
            this.progress = MathUtil.Clamp(value, 0, 1);
            this.Redraw();
        }

        /// <summary>
        /// Gets the circle as a Texture2D.
        /// </summary>
        public Texture2D GetTexture()
        {
            return this.texture;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArcProgressTexture"/> class.
        /// </summary>
        /// <param name="radius">The radius.</param>
        /// <param name="thickness">The thickness.</param>
        /// <param name="red">The red.</param>
        /// <param name="green">The green.</param>
        /// <param name="blue">The blue.</param>
        /// <param name="alpha">The alpha.</param>
        public ArcProgressTexture(int radius, int thickness, byte red, byte green, byte blue, byte alpha)
        {
            this.color = new Color(red, green, blue, alpha);
            // The drawn radius is the outer radius minus the thickness, while the bitmap spans the
            // full diameter. With radius 50 and thickness 6, size is 100 and the path radius is
            // 44; the stroke is centred on the path, so it reaches 47.
            this.radius = radius - thickness;
            this.thickness = thickness;
            this.size = radius * 2;
        }

        /// <summary>
        /// Initializes the content.
        /// </summary>
        /// <param name="host">The screen host.</param>
        public void Initialize2(IScreenHost host)
        {
            this.graphicsService = (IGraphicsDeviceService)host.GetService(typeof(IGraphicsDeviceService));
            this.imagingFactory = new ImagingFactory();
            // The bitmap uses premultiplied BGRA; CopyToTexture swaps red and blue for the RGBA
            // texture.
            this.bitmap = new SharpDX.WIC.Bitmap(this.imagingFactory, this.size, this.size, SharpDX.WIC.PixelFormat.Format32bppPBGRA, BitmapCreateCacheOption.CacheOnLoad);
            this.factory = new Factory();
            // Uses a software target at 96 DPI, so one drawing unit equals one pixel. The Unknown
            // format and alpha mode take the bitmap's own format.
            this.renderTarget = new WicRenderTarget(this.factory, this.bitmap, new RenderTargetProperties(RenderTargetType.Software, new SharpDX.Direct2D1.PixelFormat(SharpDX.DXGI.Format.Unknown, AlphaMode.Unknown), 96, 96, SharpDX.Direct2D1.RenderTargetUsage.None, FeatureLevel.Level_DEFAULT));
            this.brush = new SharpDX.Direct2D1.SolidColorBrush(this.renderTarget, this.color);
        }

        /// <summary>
        /// Loads the content.
        /// </summary>
        public void LoadContent2(ContentManager content)
        {
            // Copies whatever the bitmap holds now; before any Redraw, that is its initial
            // contents.
            this.CopyToTexture();
        }

        /// <summary>
        /// Unloads the content.
        /// </summary>
        public void UnloadContent()
        {
            // The Direct2D objects stay alive, so a later LoadContent2 or SetProgress can recreate
            // the texture.
            this.texture = (Texture2D)CoreHelpers.DisposeAndClear(this.texture);
        }

        /// <summary>
        /// Releases the Direct2D and WIC resources.
        /// </summary>
        public void Dispose()
        {
            // Dependents go before their owners: geometry and brush before the render target and
            // factory, and the bitmap before the imaging factory. The texture is not touched here.
            this.geometry = (Geometry)CoreHelpers.DisposeAndClear(this.geometry);
            this.brush = (Brush)CoreHelpers.DisposeAndClear(this.brush);
            this.renderTarget = (WicRenderTarget)CoreHelpers.DisposeAndClear(this.renderTarget);
            this.factory = (Factory)CoreHelpers.DisposeAndClear(this.factory);
            this.bitmap = (SharpDX.WIC.Bitmap)CoreHelpers.DisposeAndClear(this.bitmap);
            this.imagingFactory = (ImagingFactory)CoreHelpers.DisposeAndClear(this.imagingFactory);
        }

        private unsafe void CopyToTexture()
        {
            // The texture is null again after UnloadContent or after a redraw at zero progress.
            if (this.texture == null)
            {
                this.texture = new Texture2D(this.graphicsService.GraphicsDevice, this.size, this.size);
            }

            if (this.pixels == null)
            {
                this.pixels = new byte[this.size * this.size * 4];
            }

            if (this.bitmap != null)
            {
                fixed (void* pointer = this.pixels)
                {
                    // The stride is four bytes per pixel per row; a size of 100 gives a stride of
                    // 400 and a 40000-byte copy.
                    this.bitmap.CopyPixels(this.size * 4, (IntPtr)pointer, this.pixels.Length);
                }

                // WIC writes BGRA, while the texture expects RGBA, so red and blue are swapped.
                for (int i = 0; i < this.pixels.Length; i += 4)
                {
                    byte blue = this.pixels[i];
                    this.pixels[i] = this.pixels[i + 2];
                    this.pixels[i + 2] = blue;
                }

                // XNA refuses SetData on a texture that is still bound to the device, so slot 0 is
                // cleared first.
                this.graphicsService.GraphicsDevice.Textures[0] = null;
                this.texture.SetData(this.pixels);
            }
        }

        private void Redraw()
        {
            Utilities.Dispose(ref this.geometry);

            // At zero nothing is drawn and the texture is released, so GetTexture returns null
            // until progress rises again.
            if (this.progress > 0)
            {
                // A full sweep would end on its own start point, which an arc cannot express, so a
                // whole ellipse is used instead.
                if (this.progress < 1)
                {
                    this.geometry = this.CreateArcGeometry();
                }
                else
                {
                    this.geometry = this.CreateCircleGeometry();
                }

                this.renderTarget.BeginDraw();
                // Clearing stops the previous, longer arc from remaining visible under the new
                // one.
                this.renderTarget.Clear(Color.Transparent);
                this.renderTarget.DrawGeometry(this.geometry, this.brush, this.thickness);
                this.renderTarget.EndDraw();
                this.CopyToTexture();
            }
            else
            {
                this.texture = (Texture2D)CoreHelpers.DisposeAndClear(this.texture);
            }
        }

        private Geometry CreateCircleGeometry()
        {
            var vector = new Vector2(this.size / 2, this.size / 2);
            var ellipse = new Ellipse(vector, this.radius, this.radius);
            return new EllipseGeometry(this.factory, ellipse);
        }

        private Geometry CreateArcGeometry()
        {
            // 2π scaled by progress; 0.25 gives about 1.5708 radians, a quarter turn.
            float angle = 6.2831855f * this.progress;
            var point = new Vector2(this.size / 2, this.size / 2);
            // The arc starts straight above the centre, since y grows downward.
            var point2 = new Vector2(point.X, point.Y - this.radius);
            var pathGeometry = new PathGeometry(this.factory);
            using (var geometrySink = pathGeometry.Open())
            {
                geometrySink.SetFillMode(SharpDX.Direct2D1.FillMode.Winding);
                geometrySink.BeginFigure(point2, FigureBegin.Filled);
                var arcSegment = default(ArcSegment);
                // Two arcs of this radius join the same endpoints; Large picks the one sweeping
                // more than half the circle.
                arcSegment.ArcSize = this.progress > 0.5f ? ArcSize.Large : ArcSize.Small;
                arcSegment.SweepDirection = SweepDirection.Clockwise;
                arcSegment.Size = new Size2F(this.radius, this.radius);
                // The end point is the start rotated about the centre. For size 100, radius 44 and
                // progress 0.25, the start (50, 6) maps to (94, 50), a clockwise quarter turn.
                arcSegment.Point = Matrix3x2.TransformPoint(Matrix3x2.Rotation(angle, point), point2);
                geometrySink.AddArc(arcSegment);
                // The figure is left open so the stroke draws no chord back to the start.
                geometrySink.EndFigure(FigureEnd.Open);
                geometrySink.Close();
            }

            return pathGeometry;
        }
    }
}
