/*
 * Shows a static two-column credits page. The constructor reads twelve body strings from
 * StringTable once and builds two TextureTextRenderer styles: a bold gradient heading style and a
 * plain body style. Draw lays out headings and lines at fixed coordinates every frame. A text
 * sprite is the back button; OnInitialize wires it to OnBackClicked and adds it to the level
 * controller's board, and OnDispose unwires it. Back and Escape both go through ReturnToMenu,
 * which closes this screen and activates a new MainMenuScreen2(true). The overlay, text and button
 * are tinted with the transition alpha so they fade with the screen.
 */
using System;
using App.Strings;
using Audio;
using Core;
using Exercises;
using Game;
using Puzzles;
using SharpDX.DirectWrite;

namespace App.Screens2
{
    /// <summary>
    /// 表示著作名場景。
    /// </summary>
    internal class MainMenuScreen : TransitionScreen
    {
        /// <summary>
        /// 按鈕物件。
        /// </summary>
        private Component backButton;

        /// <summary>
        /// 轉移狀態用的指定物件。
        /// </summary>
        private ILevelController levelController;

        /// <summary>
        /// 背景用的材質物件。
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.Texture2D overlayTexture;
        /// <summary>
        /// Full-screen image drawn first with plain White, underneath the faded overlay.
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.Texture2D backgroundTexture;
        
        /// <summary>
        /// 標題文字用的繪圖處理物件。
        /// </summary>
        private readonly TextureTextRenderer headingRenderer;
        /// <summary>
        /// Renderer for the credit lines, built by CreateBodyRenderer. Its settings are fixed once
        /// constructed.
        /// </summary>
        private readonly TextureTextRenderer bodyRenderer;
        
        /// <summary>
        /// 名單文字的字串。
        /// </summary>
        private readonly string creditLine1;
        /// <summary>
        /// These strings are fetched once here and reused by Draw every frame. Some are drawn at
        /// more than one position on the page.
        /// </summary>
        private readonly string creditLine2;
        private readonly string creditLine3;
        private readonly string creditLine4;
        private readonly string creditLine5;
        private readonly string creditLine6;
        private readonly string creditLine7;
        private readonly string creditLine8;
        private readonly string creditLine9;
        private readonly string creditLine10;
        private readonly string creditLine11;
        private readonly string creditLine12;

        /// <summary>
        /// 初始化所有欄位。
        /// </summary>
        public MainMenuScreen() : base(StringTable.aAw())
        {
            // Loading the body strings here keeps those lookups out of Draw. The heading strings,
            // by contrast, are looked up and upper-cased inside every Draw call.
            this.creditLine1 = StringTable.aAX();
            this.creditLine2 = StringTable.aAx();
            this.creditLine3 = StringTable.aAY();
            this.creditLine4 = StringTable.aAy();
            this.creditLine5 = StringTable.aAZ();
            this.creditLine6 = StringTable.aAz();
            this.creditLine7 = StringTable.aaA();
            this.creditLine8 = StringTable.aaa();
            this.creditLine9 = StringTable.aaB();
            this.creditLine10 = StringTable.aab();
            this.creditLine11 = StringTable.aaC();
            this.creditLine12 = StringTable.aac();

            // Fade-in and fade-out use the shared default durations, which set how fast
            // GetTransitionAlpha moves in Draw.
            this.SetTransitionOnTime(TransitionScreen.DefaultTransitionOnTime);
            this.SetTransitionOffTime(TransitionScreen.DefaultTransitionOffTime);

            // 實體化清單按鈕
            this.backButton = new TextSprite(new Microsoft.Xna.Framework.Vector2(493f, 24f), StringTable.aaD());

            // Both renderers are created before being added as components, so their styles are
            // complete when the component list first uses them.
            this.headingRenderer = MainMenuScreen.CreateHeadingRenderer();
            this.bodyRenderer = MainMenuScreen.CreateBodyRenderer();
            
            // 加入題詞
            this.AddScreen(this.headingRenderer);
            // Renderers and the back button become child components, which DrawComponents draws
            // after the credits text in Draw.
            this.AddScreen(this.bodyRenderer);
            this.AddScreen(this.backButton);
        }

        /// <summary>
        /// 取得標題用的描繪物件。
        /// </summary>
        /// <returns>繪圖處理。</returns>
        private static TextureTextRenderer CreateHeadingRenderer()
        {
            // Starts from the default style and overrides font, locale, fill, stroke, weight,
            // size, shadow, margin, alignment and wrapping for the headings.
            var paraMeter = TextStyle.Default();
            paraMeter.FontFamily = StringTable.ft();
            paraMeter.Locale = StringTable.fv();
            // Two gradient stops at positions 0 and 1 span the full extent of each heading.
            paraMeter.Fill = new TextStyle.GradientFill(new[]
            {
                new TextStyle.GradientStop(StringTable.ym(), 0f),
                new TextStyle.GradientStop(StringTable.aad(), 1f)
            });
            paraMeter.Weight = FontWeight.ExtraBold;
            paraMeter.Style = FontStyle.Normal;
            paraMeter.Stroke = new TextStyle.SolidFill(StringTable.oh());
            // Heading size 20 is smaller than the body size 25. Headings stand apart through the
            // extra-bold weight, gradient fill and stroke instead.
            paraMeter.FontSize = 20;
            paraMeter.Opacity = 5f;
            paraMeter.Shadow = new TextStyle.DropShadow(
               20f,
               new Microsoft.Xna.Framework.Vector2(0f, 6f));
            // Same margin and centred alignment as the body renderer, so a heading and the lines
            // drawn at the same X share one column.
            paraMeter.Margin = new Microsoft.Xna.Framework.Vector2(420f, 35f);
            paraMeter.HorizontalAlignment = TextAlignment.Center;
            paraMeter.VerticalAlignment = ParagraphAlignment.Center;
            paraMeter.WordWrap = WordWrapping.Wrap;
            return new TextureTextRenderer(paraMeter);
        }

        /// <summary>
        /// 取得繪圖處理。
        /// </summary>
        /// <returns>繪圖處理。</returns>
        private static TextureTextRenderer CreateBodyRenderer()
        {
            // Shares font and locale lookups with the heading style, but uses a solid fill, normal
            // weight and a larger size.
            var paraMeter = TextStyle.Default();
            paraMeter.FontFamily = StringTable.ft();
            paraMeter.Locale = StringTable.fv();

            paraMeter.FontSize = 25;
            paraMeter.Fill = new TextStyle.SolidFill(StringTable.aaE());
            paraMeter.Weight = FontWeight.Normal;
            paraMeter.Style = FontStyle.Normal;
            paraMeter.Stroke = new TextStyle.SolidFill(StringTable.aae());
            paraMeter.Opacity = 1.0f;
            paraMeter.Shadow = new TextStyle.DropShadow(
               80f,
               new Microsoft.Xna.Framework.Vector2(0.0f, 2.5f));
            // The margin matches the heading style so the two renderers align horizontally.
            paraMeter.Margin = new Microsoft.Xna.Framework.Vector2(420f, 35f);
            paraMeter.HorizontalAlignment = TextAlignment.Center;
            paraMeter.VerticalAlignment = ParagraphAlignment.Center;

            paraMeter.WordWrap = WordWrapping.Wrap;
            return new TextureTextRenderer(paraMeter);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            this.levelController = this.GetService<ILevelController>();
            // Subscribing here pairs with the unsubscribe in OnDispose, so the handler does not
            // outlive the screen.
            this.backButton.RegisterFrameChanged(this.OnBackClicked);

            // 指定切換行為用的指定物件內容
            this.levelController.Board().AddTiles(new IHitbox[] { this.backButton });
        }

        protected override void OnLoadContent()
        {
            base.OnLoadContent();
            // Drawn second, tinted with the transition alpha, over the untinted background.
            this.overlayTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aaF()); // 取得背景
            this.backgroundTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aaf()); // 取得背景
        }

        /// <summary>
        /// 進行按鈕按下時的處理。
        /// </summary>
        /// <param name="p">
        /// 訊息的送訊端物件。
        /// </param>
        /// <param name="q">
        /// 沒有指定任何值。
        /// </param>
        private void OnBackClicked(object p, EventArgs q)
        {
            // 返回主選單
            this.ReturnToMenu();
        }

        /// <summary>
        /// 進行往選單返回時的處理。
        /// </summary>
        private void ReturnToMenu()
        {
            // 關閉自己
            this.ExitScreen();

            // 移往主選單
            this.screenManager.ActivateScreen(new MainMenuScreen2(true));
        }

        protected override void OnDispose()
        {
            // Detaches the back-button handler before the base disposal runs.
            this.backButton.UnregisterFrameChanged(this.OnBackClicked);
            base.OnDispose();
        }

        public override void Update(Microsoft.Xna.Framework.GameTime p)
        {
            base.Update(p);
            this.screenManager.ActivateMenus();
            // Checked after the base update. Escape shares ReturnToMenu with the back button.
            if (this.input.IsEscapePressed())
            {
                // 按下Esc的處理
                this.ReturnToMenu();
            }
        }

        public override void Draw(Microsoft.Xna.Framework.GameTime p)
        {
            // 求取淡出處理所用的顏色
            Microsoft.Xna.Framework.Color opacity = Microsoft.Xna.Framework.Color.White * this.GetTransitionAlpha();
            // The button takes the same fade colour as the text, set each frame before
            // DrawComponents draws it.
            this.backButton.SetTint(opacity);

            // 描繪背景
            this.spriteBatch.Draw(this.backgroundTexture, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Color.White);
            // Background stays at full White; the overlay, headings and lines all use the fade
            // colour.
            this.spriteBatch.Draw(this.overlayTexture, Microsoft.Xna.Framework.Vector2.Zero, opacity);
            // Left column at X 0. Each heading sits 35 px above its first line, and further lines
            // step down 35 px; for example, heading at 110 and its line at 145. Groups start at
            // 110, 230, 350 and 470.
            this.headingRenderer.Draw(this.spriteBatch, StringTable.aaG().ToUpper(), new Microsoft.Xna.Framework.Vector2(0, 110f), opacity);
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine1, new Microsoft.Xna.Framework.Vector2(0, 145f), opacity);
            this.headingRenderer.Draw(this.spriteBatch, StringTable.aag().ToUpper(), new Microsoft.Xna.Framework.Vector2(0, 230f), opacity);
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine2, new Microsoft.Xna.Framework.Vector2(0, 265f), opacity);
            this.headingRenderer.Draw(this.spriteBatch, StringTable.aaH().ToUpper(), new Microsoft.Xna.Framework.Vector2(0, 350f), opacity);
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine3, new Microsoft.Xna.Framework.Vector2(0, 385f), opacity);
            this.headingRenderer.Draw(this.spriteBatch, StringTable.aah().ToUpper(), new Microsoft.Xna.Framework.Vector2(0, 470f), opacity);
            // The fourth left group runs three lines at 505, 540 and 575.
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine4, new Microsoft.Xna.Framework.Vector2(0, 505f), opacity);
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine5, new Microsoft.Xna.Framework.Vector2(0, 540f), opacity);
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine3, new Microsoft.Xna.Framework.Vector2(0, 575f), opacity);
            // Right column at X 860 uses the same 35 px steps, with groups starting at 110, 265
            // and 470.
            this.headingRenderer.Draw(this.spriteBatch, StringTable.aaI().ToUpper(), new Microsoft.Xna.Framework.Vector2(860, 110f), opacity);
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine6, new Microsoft.Xna.Framework.Vector2(860, 145f), opacity);
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine7, new Microsoft.Xna.Framework.Vector2(860, 180f), opacity);
            this.headingRenderer.Draw(this.spriteBatch, StringTable.aai().ToUpper(), new Microsoft.Xna.Framework.Vector2(860, 265f), opacity);
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine8, new Microsoft.Xna.Framework.Vector2(860, 300f), opacity);
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine5, new Microsoft.Xna.Framework.Vector2(860, 335f), opacity);
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine9, new Microsoft.Xna.Framework.Vector2(860, 370f), opacity);
            // The last right group also ends at 575, level with the left column.
            this.headingRenderer.Draw(this.spriteBatch, StringTable.aaJ().ToUpper(), new Microsoft.Xna.Framework.Vector2(860, 470f), opacity);
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine10, new Microsoft.Xna.Framework.Vector2(860, 505f), opacity);
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine11, new Microsoft.Xna.Framework.Vector2(860, 540f), opacity);
            this.bodyRenderer.Draw(this.spriteBatch, this.creditLine12, new Microsoft.Xna.Framework.Vector2(860, 575f), opacity);

            // 呼叫基底描繪
            this.DrawComponents(p);

            // 描繪按鈕顯示
            this.levelController.Board().Advance(p);
        }

        public override string ToString()
        {
            // Returns a fixed StringTable entry as the screen's text form.
            return StringTable.aaj();
        }
    }
}
