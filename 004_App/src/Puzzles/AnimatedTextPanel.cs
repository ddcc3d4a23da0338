namespace Puzzles
{
    using System;
    using System.Text;
    using App.Strings;
    using Audio;
    using Exercises;
    using Game;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;

    /// <summary>
    /// Shows word-wrapped text with an optional shadow; when animated, an enlarging copy is drawn
    /// over it that fades out over half a second.
    /// </summary>
    internal class AnimatedTextPanel : DrawableComponent
    {
        private static readonly char[] wordSeparators = new char[] { ' ' };
        private TextureTextRenderer textRenderer;
        private Rank alignment;
        private bool isAnimated;
        private string text = string.Empty;
        private Color textColor = Color.White;
        private Color shadowColor = Color.Black;
        protected Vector2 position = Vector2.Zero;
        protected Vector2 size = new Vector2(200, 100);
        private Vector2 offset = Vector2.Zero;
        private Vector2 textSize = Vector2.Zero;
        private Vector2 textPosition = Vector2.Zero;
        private Vector2 shadowPosition = Vector2.Zero;
        private bool needsLayout = true;
        private readonly TimeSpan fadeDuration = TimeSpan.FromMilliseconds(500);
        private TimeSpan fadeElapsed = TimeSpan.Zero;
        private float fadeScale = 1f;
        private float fadeAlpha = 1f;
        private Vector2 fadeOffset = Vector2.Zero;

        public AnimatedTextPanel()
        {
            this.textRenderer = new TextureTextRenderer(Operation.Place);
        }

        /// <summary>
        /// Gets the text to display.
        /// </summary>
        public string GetText()
        {
            return this.text;
        }

        /// <summary>
        /// Sets the text to display.
        /// </summary>
        public void SetText(string value)
        {
            // Only the last 25 non-empty lines are kept, so long logs scroll off the top.
            this.text = LimitLines(value, 25);
            this.needsLayout = true;

            // Setting new text restarts the fade only for animated panels.
            if (this.GetIsAnimated())
            {
                this.ResetFade();
            }
        }

        /// <summary>
        /// Gets the text renderer.
        /// </summary>
        public TextRendererBase GetTextRenderer()
        {
            return this.textRenderer;
        }

        /// <summary>
        /// Gets the text color.
        /// </summary>
        public Color GetTextColor()
        {
            return this.textColor;
        }

        /// <summary>
        /// Sets the text color.
        /// </summary>
        public void SetTextColor(Color value)
        {
            this.textColor = value;
        }

        /// <summary>
        /// Gets the text shadow color.
        /// </summary>
        public Color GetShadowColor()
        {
            return this.shadowColor;
        }

        /// <summary>
        /// Sets the text shadow color.
        /// </summary>
        public void SetShadowColor(Color value)
        {
            this.shadowColor = value;
        }

        /// <summary>
        /// Gets the position.
        /// </summary>
        public Vector2 GetPosition()
        {
            return this.position;
        }

        /// <summary>
        /// Sets the position.
        /// </summary>
        public void SetPosition(Vector2 value)
        {
            this.position = value;
            this.needsLayout = true;
        }

        /// <summary>
        /// Gets the maximum size reserved for text.
        /// </summary>
        public Vector2 GetSize()
        {
            return this.size;
        }

        /// <summary>
        /// Sets the maximum size reserved for text.
        /// </summary>
        public void SetSize(Vector2 value)
        {
            this.size = value;
            this.needsLayout = true;
        }

        /// <summary>
        /// Gets the text shadow offset.
        /// </summary>
        public Vector2 GetOffset()
        {
            return this.offset;
        }

        /// <summary>
        /// Sets the text shadow offset.
        /// </summary>
        public void SetOffset(Vector2 value)
        {
            this.offset = value;
            this.needsLayout = true;
        }

        /// <summary>
        /// Gets the alignment to display the text in.
        /// </summary>
        public Rank GetAlignment()
        {
            return this.alignment;
        }

        /// <summary>
        /// Sets the alignment to display the text in.
        /// </summary>
        public void SetAlignment(Rank value)
        {
            this.alignment = value;
            this.needsLayout = true;
        }

        /// <summary>
        /// Gets a value indicating whether text is revealed in an animated fashion.
        /// </summary>
        public bool GetIsAnimated()
        {
            return this.isAnimated;
        }

        /// <summary>
        /// Sets a value indicating whether text is revealed in an animated fashion.
        /// </summary>
        public void SetIsAnimated(bool value)
        {
            this.isAnimated = value;
            this.needsLayout = true;
        }

        /// <summary>
        /// Gets a value indicating whether the animation is still running.
        /// </summary>
        public bool IsFadeInProgress()
        {
            // This is false for panels that are not animated, whatever the elapsed time.
            return this.GetIsAnimated() && this.fadeElapsed < this.fadeDuration;
        }

        /// <summary>
        /// Initializes the text renderer.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            this.textRenderer.Initialize2(this.host);
        }

        /// <summary>
        /// Loads the content.
        /// </summary>
        /// <param name="content">The content manager.</param>
        public override void LoadContent2(ContentManager content)
        {
            base.LoadContent2(content);

            this.textRenderer.LoadContent2(content);
        }

        /// <summary>
        /// Unloads the content.
        /// </summary>
        public override void UnloadContent()
        {
            CoreHelpers.UnloadContentSafely(this.textRenderer);

            base.UnloadContent();
        }

        /// <summary>
        /// Releases the text renderer.
        /// </summary>
        public override void Dispose()
        {
            if (this.textRenderer != null)
            {
                this.textRenderer.Dispose();
                this.textRenderer = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// Updates the state.
        /// </summary>
        /// <param name="gameTime">Time passed since the last call to Update.</param>
        public override void Tick(GameTime gameTime)
        {
            // Layout is deferred to the next tick, so several setters in a row cost one wrap and
            // measure.
            if (this.needsLayout)
            {
                this.WrapText();
                this.MeasureText();
                this.UpdateAlignment();

                this.needsLayout = false;
            }

            if (this.isAnimated)
            {
                this.UpdateFade(gameTime);
            }

            base.Tick(gameTime);
        }

        /// <summary>
        /// Draws the content.
        /// </summary>
        /// <param name="gameTime">Time passed since the last call to Draw.</param>
        public override void Tally(GameTime gameTime)
        {
            // The shadow is drawn first so the text is painted over it; a zero offset skips it.
            if (this.GetOffset() != Vector2.Zero)
            {
                this.textRenderer.Draw(this.spriteBatch, this.text, this.shadowPosition, this.shadowColor);
            }

            this.textRenderer.Draw(this.spriteBatch, this.text, this.textPosition, this.textColor);

            if (this.isAnimated)
            {
                this.DrawFade();
            }
        }

        /// <summary>
        /// Breaks text into lines.
        /// </summary>
        /// <param name="value">The text.</param>
        /// <param name="maxLines">Maximum number of lines.</param>
        /// <returns>The text, limited to the specified number of lines.</returns>
        private static string LimitLines(string value, int maxLines)
        {
            var array = value.Split(new[]
            {
                '\n'
            }, StringSplitOptions.RemoveEmptyEntries);
            var stringBuilder = new StringBuilder();
            // The start index drops leading lines beyond the limit, e.g. 30 lines with a limit of
            // 25 start at index 5.
            for (int i = Math.Max(0, array.Length - maxLines); i < array.Length; i++)
            {
                // Carriage returns are trimmed so text with CRLF endings does not keep a stray
                // character; AppendLine adds the platform line ending.
                stringBuilder.AppendLine(array[i].Trim(new[]
                {
                    '\r'
                }));
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Performs word-wrapping on the display text.
        /// </summary>
        private void WrapText()
        {
            var builder = new StringBuilder();
            var lineBuilder = new StringBuilder();
            // Splitting on spaces only means existing line breaks stay inside words and are
            // measured with them.
            string[] array = text.Split(wordSeparators, StringSplitOptions.RemoveEmptyEntries);
            foreach (string word in array)
            {
                // Each word is measured together with the current line, including the trailing
                // space already there.
                if (textRenderer.Measure(lineBuilder.ToString() + word).X > size.X)
                {
                    // A single word wider than the panel gets a line of its own instead of being
                    // broken.
                    if (string.IsNullOrEmpty(lineBuilder.ToString()))
                    {
                        builder.AppendLine(word);
                        continue;
                    }

                    lineBuilder.AppendLine();
                    builder.Append(lineBuilder);
                    lineBuilder.Clear();
                    lineBuilder.Append(word);
                    lineBuilder.Append(' ');
                    continue;
                }

                lineBuilder.Append(word);
                lineBuilder.Append(' ');
            }

            builder.Append(lineBuilder);
            // Wrapping overwrites the stored text, so later wraps work on already-wrapped text.
            text = builder.ToString().Trim();
        }

        /// <summary>
        /// Calculates the display size.
        /// </summary>
        private void MeasureText()
        {
            if (textRenderer == null)
            {
                return;
            }

            textSize = textRenderer.Measure(text);
        }

        private void UpdateAlignment()
        {
            switch (this.GetAlignment())
            {
                case Rank.Intermediate:
                    // For this rank the text is right-aligned within the reserved width.
                    textPosition.X = position.X + size.X - textSize.X;
                    break;

                case Rank.Expert:
                    // For this rank the text is centered horizontally; text wider than the size
                    // starts left of the position.
                    textPosition.X = position.X + (size.X - textSize.X) / 2;
                    break;

                case Rank.Novice:
                default:
                    textPosition.X = position.X;
                    break;
            }

            textPosition.Y = position.Y;
            // The shadow always follows the aligned text by the offset.
            shadowPosition = textPosition + offset;
        }

        private void ResetFade()
        {
            fadeElapsed = TimeSpan.Zero;
        }

        private void UpdateFade(GameTime gameTime)
        {
            if (gameTime == null)
            {
                throw new ArgumentNullException(StringTable.tb());
            }

            // Elapsed time is capped at the duration, so scale stops at 2 and alpha at 0 once the
            // fade ends.
            if (fadeElapsed < fadeDuration)
            {
                fadeElapsed += gameTime.ElapsedGameTime;
            }
            else
            {
                fadeElapsed = fadeDuration;
            }

            // Scale grows linearly from 1 to 2 and alpha falls from 1 to 0; halfway through, scale
            // is 1.5 and alpha 0.5.
            fadeScale = 1 + fadeElapsed.Ticks * 1F / fadeDuration.Ticks;
            fadeAlpha = 1 + fadeElapsed.Ticks * -1F / fadeDuration.Ticks;

            float factor = fadeScale - 1;

            // Shifting by half the growth keeps the enlarged copy centered, e.g. factor 0.5 on 100
            // px wide text moves it 25 px left.
            fadeOffset.X = factor * textSize.X / 2;
            fadeOffset.Y = factor * textSize.Y / 2;
        }

        private void DrawFade()
        {
            textRenderer.Draw(spriteBatch, text, textPosition - fadeOffset, textColor * fadeAlpha, fadeScale);
        }
    }
}
