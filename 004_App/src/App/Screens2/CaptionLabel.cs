using System;
using Audio;
using Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Puzzles;

namespace App.Screens2
{
    /// <summary>
    ///     Defines a sprite that draws a caption taken from the game information.
    /// </summary>
    internal class CaptionLabel : TexturedSprite
    {
        /// <summary>
        ///     The text bounds used with the header renderer.
        /// </summary>
        public static readonly Rectangle centeredPanelBounds =
            new Rectangle(8, 25, 219, 99);

        /// <summary>
        ///     The text bounds used with the footer renderer.
        /// </summary>
        public static readonly Rectangle cornerPanelBounds =
            new Rectangle(6, 18, 222, 66);

        /// <summary>
        ///     true if the header renderer is used; false, otherwise.
        /// </summary>
        private readonly Boolean useHeader;

        /// <summary>
        ///     The text bounds.
        /// </summary>
        private readonly Rectangle textBounds;

        private ScreenManager screenManager;

        /// <summary>
        ///     The caption text.
        /// </summary>
        private String caption;

        /// <summary>
        ///     The caption text.
        /// </summary>
        public String IsInitialized
        {
            get
            {
                return this.caption;
            }
        }

        public CaptionLabel(IGameInfo info)
            : this(info, true)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the CaptionLabel class.
        /// </summary>
        /// <param name="info">
        ///     The game information.
        /// </param>
        /// <param name="useHeader">
        ///     true if the header renderer is used; false, otherwise.
        /// </param>
        public CaptionLabel(IGameInfo info, Boolean useHeader)
        {
            this.source = info;

            this.useHeader = useHeader;
            // Header text uses the taller centred panel area; footer text uses the shallower
            // corner area.
            this.textBounds = useHeader ? centeredPanelBounds : cornerPanelBounds;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            this.screenManager = this.host.GetService<ScreenManager>();
            // The title is read once at initialization, so later changes to the game info do not
            // show until the label is initialized again.
            this.caption = this.source.Title();
        }

        public override void Tally(GameTime time)
        {
            base.Tally(time);

            // The base sprite is still drawn while inactive; only the caption is skipped.
            if (!this.IsCorrect())
            {
                return;
            }

            (this.useHeader ? this.screenManager.HeaderText : this.screenManager.FooterText).Draw(
                this.spriteBatch,
                this.caption,
                this.overlayPosition + new Vector2(
                    this.position.X + this.textBounds.X,
                    this.position.Y + this.textBounds.Y),
                this.tint);
        }
    }
}
