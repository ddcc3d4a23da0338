/*
 * Shows an end panel over the current screen. A 1×1 black pixel at 20% alpha is stretched to the
 * design resolution to dim everything behind it, and a loaded panel image is drawn horizontally
 * centred near the top. The constructor sets the closing flag. OnLoadContent builds the overlay
 * from the graphics device service and loads the panel, and OnUnloadContent disposes only the
 * texture this class created. Space or Escape closes the screen.
 */
using App.Strings;
using Audio;
using Puzzles;

namespace App.Screens2
{
    /// <summary>
    /// 表示結束場景時效果的類別。
    /// </summary>
    internal class FadeScreen : TransitionScreen
    {
        /// <summary>
        /// 用於螢幕隔層的材質物件。
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.Texture2D overlayTexture;

        /// <summary>
        /// 用於繪製終止畫面的材質物件。
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.Texture2D panelTexture;

        /// <summary>
        /// 終止畫面的顯示位置。
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 panelPosition;

        /// <summary>
        /// 螢幕分隔平面的比例。
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 overlayScale;

        /// <summary>
        /// 螢幕分隔平面的顯示位置。
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 overlayPosition;

        /// <summary>
        /// 初始化所有欄位。
        /// </summary>
        public FadeScreen() : base(StringTable.Fd())
        {
            // Sets the base class closing flag at construction, before any content is loaded.
            this.SetIsClosing(true);
            // The overlay texture is one pixel, so a scale equal to the design resolution makes it
            // cover exactly that many pixels from the top-left.
            this.overlayScale = ScreenScale.DesignResolution;

            // 材質物件的左上座標為 (0,0)。
            this.overlayPosition = Microsoft.Xna.Framework.Vector2.Zero;
        }

        protected override void OnLoadContent()
        {
            base.OnLoadContent();

            var graphics = this.GetService<Microsoft.Xna.Framework.Graphics.IGraphicsDeviceService>().GraphicsDevice;

            // 實體化隔層的材質物件。
            this.overlayTexture = new Microsoft.Xna.Framework.Graphics.Texture2D(graphics, 1, 1);
            // One black pixel at alpha 0.2. Drawn with a White tint and stretched, it darkens the
            // screen behind rather than hiding it.
            this.overlayTexture.SetData(new[] { new Microsoft.Xna.Framework.Color(0f, 0f, 0f, 0.2f) });
            this.panelTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.Gc());
            // Centres the panel on a 1280-wide layout. For example, a 600 px panel gives X = (1280
            // − 600) / 2 = 340. Y of −10 lets it begin just above the top edge.
            this.panelPosition.X = (1280f - this.panelTexture.Width) / 2f;
            this.panelPosition.Y = -10;
        }

        protected override void OnUnloadContent()
        {
            // Only the overlay is disposed here because it was made with new. The panel came from
            // the content manager, and base.OnUnloadContent runs afterwards.
            if (this.overlayTexture != null)
            {
                this.overlayTexture.Dispose();
                this.overlayTexture = null;
            }

            base.OnUnloadContent();
        }

        public override void Update(Microsoft.Xna.Framework.GameTime p)
        {
            base.Update(p);

            // Either key closes the panel on the frame the press is detected.
            if (this.input.IsSpaceOrEscapePressed())
            {
                this.ExitScreen();
            }
        }

        public override void Draw(Microsoft.Xna.Framework.GameTime p)
        {
            // 顯示終止畫面
            this.spriteBatch.Draw(this.overlayTexture, this.overlayPosition, null, Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, this.overlayScale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);
            this.spriteBatch.Draw(this.panelTexture, this.panelPosition, Microsoft.Xna.Framework.Color.White);
        }
    }
}
