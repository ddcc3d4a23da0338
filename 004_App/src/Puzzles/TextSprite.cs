using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Audio;
using Game;
using Exercises;
using App.Strings;

namespace Puzzles
{
    /// <summary>
    /// 带图标的标签
    /// </summary>
    class TextSprite : Component
    {
        #region Внутренен тип
        /// <summary>
        /// Състояние на отображение
        /// </summary>
        private struct SpriteState
        {
            /// <summary>
            /// Относителен мащаб
            /// </summary>
            public Vector2 Scale;
            /// <summary>
            /// Пълен мащаб
            /// </summary>
            public Vector2 TextScale;
            /// <summary>
            /// Местоположение
            /// </summary>
            public Vector2 Position;
            /// <summary>
            /// Текстово местоположение
            /// </summary>
            public Vector2 TextPosition;
            /// <summary>
            /// Заемана площ
            /// </summary>
            public Rectangle Bounds;
        }
        #endregion

        #region Константи
        /// <summary>
        /// Индекс за обичайно състояние
        /// </summary>
        private const int NormalState = 0;
        /// <summary>
        /// Индекс за избрано състояние
        /// </summary>
        private const int SelectedState = 1;
        #endregion

        #region Поля
        /// <summary>
        /// Индекс за текущото състояние на показване
        /// </summary>
        private int stateIndex;
        /// <summary>
        /// Състояние за показване
        /// </summary>
        private SpriteState[] states;
        #endregion

        #region Свойства
        /// <summary>
        /// Местоположение
        /// </summary>
        private Vector2 position;
        /// <summary>
        /// Отправна точка на иконата
        /// </summary>
        private Vector2 origin;
        #endregion

        #region Данни
        /// <summary>
        /// Умален размер
        /// </summary>
        private Vector2 size;
        /// <summary>
        /// Надпис
        /// </summary>
        private string text;
        /// <summary>
        /// Обработчик на надпис
        /// </summary>
        private TextureTextRenderer textRenderer;
        /// <summary>
        /// Текстура на иконата
        /// </summary>
        private Texture2D iconTexture;
        /// <summary>
        /// Път до текстурата на иконата
        /// </summary>
        private string iconPath;
        /// <summary>
        /// Матрица на трансформация
        /// </summary>
        private Matrix? transform;
        /// <summary>
        /// Rotation
        /// </summary>
        public float rotation;
        /// <summary>
        /// Увеличение спрямо обичайния
        /// </summary>
        public float scale = 1.25f;
        #endregion

        #region Конструктори
        /// <summary>
        /// Конструктор
        /// </summary>
        public TextSprite(Vector2 position, string text) :
            this(0, position, text, TextSprite.IsInitialized(), StringTable.yO(), new Vector2(257, 87))
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public TextSprite(int priority, Vector2 position, string text)
            : this(priority, position, text, TextSprite.IsInitialized(), StringTable.yO(), new Vector2(257, 87))
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public TextSprite(Rectangle area, string text) :
            this(0, new Vector2(area.X, area.Y), text, TextSprite.IsInitialized(), StringTable.yO(), new Vector2(area.Width, area.Height))
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public TextSprite(int priority, Rectangle area, string text)
            : this(priority, new Vector2(area.X, area.Y), text, TextSprite.IsInitialized(), StringTable.yO(), new Vector2(area.Width, area.Height))
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public TextSprite(int priority, Rectangle area, string text, TextStyle style)
            : this(priority, new Vector2(area.X, area.Y), text, style, StringTable.yO(), new Vector2(area.Width, area.Height))
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public TextSprite(int priority, Rectangle area, string text, string iconPath)
            : this(priority, new Vector2(area.X, area.Y), text, TextSprite.IsInitialized(), iconPath, new Vector2(area.Width, area.Height))
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public TextSprite(int priority, Rectangle area, string text, string iconPath, TextStyle style)
            : this(priority, new Vector2(area.X, area.Y), text, style, iconPath, new Vector2(area.Width, area.Height))
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public TextSprite(int priority, Vector2 position, string text, TextStyle style, string iconPath, Vector2 size, Matrix? transform = null)
            : base(priority)
        {
            // The label text is kept as given; null or empty text is allowed and simply skips
            // drawing and preloading.
            this.text = text;
            this.position = position;
            this.iconPath = iconPath;

            // Exactly two states, indexed by NormalState and SelectedState; stateIndex must stay 0
            // or 1.
            this.states = new SpriteState[2];
            this.size = size;

            ///  Определяне на състоянията за показване
            this.states[0] = new SpriteState();
            this.states[1] = new SpriteState();
            // Starts in the normal state; the state values are only filled in by LoadContent2, so
            // drawing before it uses zeroed states.
            this.stateIndex = TextSprite.NormalState;

            
            /// Настройки на надпис
            this.transform = transform;
            // A custom transform is combined with the screen scale so the sprite still follows the
            // current screen scaling.
            if (transform != null)
            {
                this.transform = transform * ScreenScale.Transform();
            }
            // The text box is the full sprite size, so centring both ways puts the label in the
            // middle of the icon.
            style.Margin = size;
            style.VerticalAlignment = SharpDX.DirectWrite.ParagraphAlignment.Center;
            style.HorizontalAlignment = SharpDX.DirectWrite.TextAlignment.Center;

            this.textRenderer = new TextureTextRenderer(style);
        }
        #endregion

        /// <summary>
        /// Пресключване на избрано състояние
        /// </summary>
        public override void Reset()
        {
            // Reset switches to the enlarged selected look, not the normal one.
            stateIndex = SelectedState;

            base.Reset();
        }

        /// <summary>
        /// Пресключване на обичайно състояние
        /// </summary>
        public override void Activate()
        {
            // Activate returns to the normal look.
            stateIndex = NormalState;

            base.Activate();
        }

        /// <summary>
        /// Променя текста
        /// </summary>
        public void SetText(string newText)
        {
            // Same text means no work; a changed but empty text is stored without preloading,
            // since nothing will be drawn.
            if (this.text == newText)
            {
                return;
            }
            this.text = newText;
            if (string.IsNullOrEmpty(newText))
            {
                return;
            }
            textRenderer.Preload(newText);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            textRenderer.Initialize2(host);
        }

        /// <summary>
        /// Зарежда данните
        /// </summary>
        public override void LoadContent2(ContentManager content)
        {
            /// Иконата
            iconTexture = content.Load<Texture2D>(iconPath);

            /// Надписа
            textRenderer.LoadContent2(content);
            // Preloads the current text here as well, because SetText before content load could
            // not yet be rendered.
            textRenderer.Preload(text);

            /// Определяне на вида на иконата
            Vector2 textureSize = new Vector2(iconTexture.Width, iconTexture.Height);
            /// Определяне размерите на текста
            textRenderer.Measure(text);
            // A zero origin means rotation and scale act around the top-left corner, which the
            // centring offset of the selected state relies on.
            this.origin = Vector2.Zero;

            /// Определяне на различните състояния
            SpriteState temp = states[0];

            //// Обичайно състояние
            if (textureSize != size)
                temp.Scale = size / textureSize;
            else
                temp.Scale = Vector2.One;
            temp.TextScale = Vector2.One;
            temp.Position = position;
            temp.TextPosition = this.position;

            // Hit area for the normal state is the icon's scaled size, rounded to whole pixels.
            // Example: a 200x100 texture at size 257x87 gives scale 1.285x0.87 and bounds 257x87.
            temp.Bounds = new Rectangle((int)System.Math.Round(this.position.X), (int)System.Math.Round(this.position.Y),
                (int)System.Math.Round(textureSize.X * temp.Scale.X),
                (int)System.Math.Round(textureSize.Y * temp.Scale.Y));
            states[0] = temp;

            /// Избрано състояние
            temp = this.states[1];

            // Selected scale is the normal scale times scale, 1.25 by default.
            temp.Scale = states[0].Scale * scale;

            // zoom is the ratio of the two scales, so it equals scale on both axes whenever the
            // normal scale is nonzero.
            Vector2 zoom = temp.Scale / states[0].Scale;
            // Moves the sprite up and left by half the growth so it stays centred. Example: zoom
            // 1.25 on a 200-pixel wide drawn icon shifts it by 0.125 * 200 = 25 pixels.
            temp.Position = states[0].Position - (zoom - Vector2.One) / 2 * textureSize * states[0].Scale;
            temp.TextPosition = temp.Position;
            temp.TextScale = zoom;

            // The selected state keeps the normal hit area, so the enlarged edges do not count as
            // hits.
            temp.Bounds = states[0].Bounds;

            states[1] = temp;
        }

        public override void UnloadContent()
        {
            base.UnloadContent();

            // Text content is released after the base unload.
            CoreHelpers.UnloadContentSafely(textRenderer);
        }

        public override void Dispose()
        {
            // The renderer is released before base disposal and the field is passed by ref.
            CoreHelpers.DisposeSafely(ref this.textRenderer);

            base.Dispose();
        }

        /// <summary>
        /// Изчертава елемента
        /// </summary>
        public override void Tally(GameTime gameTime)
        {
            // Without a transform, drawing goes into the batch already open.
            if (transform == null)
                this.DrawContent(gameTime);
            else
            {
                // A custom transform needs its own Begin/End pair; the batch is then reopened with
                // the screen scale transform so later components draw as expected.
                spriteBatch.End();

                spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, transform.Value);
                this.DrawContent(gameTime);
                spriteBatch.End();

                spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, ScreenScale.Transform());
            }
        }

        private void DrawContent(GameTime gameTime)
        {
            SpriteState temp = this.states[stateIndex];

            /// Иконата
            spriteBatch.Draw(iconTexture, temp.Position, null, tint, rotation, this.origin, temp.Scale, SpriteEffects.None, 0f);

            /// Надпис
            if (!string.IsNullOrEmpty(text))
            {
                textRenderer.Draw(spriteBatch, this.text, temp.TextPosition, tint, rotation, Vector2.Zero, temp.TextScale, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// Проверя попадение
        /// </summary>
        public override bool Contains(float x, float y)
        {
            // The edges are excluded; a point exactly on the border is not a hit.
            Rectangle bounds = this.states[stateIndex].Bounds;
            return (bounds.X < x && x < bounds.X + bounds.Width) && (bounds.Y < y && y < bounds.Y + bounds.Height);
        }

        /// <summary>
        /// Определя параметрите
        /// </summary>
        public static new TextStyle IsInitialized()
        {
            // Default label style: size 35 font, a two-stop gradient fill and a solid stroke.
            TextStyle style = TextStyle.Default();
            style.FontFamily = StringTable.fu();
            style.Locale = StringTable.og();
            style.FontSize = 35;
            style.Fill = new TextStyle.GradientFill(new TextStyle.GradientStop[]
            {
                new TextStyle.GradientStop(StringTable.ym(), 0f),
                new TextStyle.GradientStop(StringTable.yN(), 1)
            });
            style.Stroke = new TextStyle.SolidFill(StringTable.yn());
            style.Opacity = 4;
            return style;
        }
    }
}
