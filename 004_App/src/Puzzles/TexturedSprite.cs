/*
 * A component that draws a main texture, and an optional overlay, whose asset names come from an
 * IGameInfo source. Layout places both textures inside bounds and derives hitBounds from them.
 * Setting X or Y runs Layout again. Reload swaps the source, then unloads and reloads the
 * textures. Tally draws only while IsCorrect is true, and Deactivate passes through to the base
 * class only while IsHit is true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using App.Strings;
using Audio;
namespace Puzzles
{
    public class TexturedSprite : Exercises.Component
    {
        protected IGameInfo source;
        protected Texture2D mainTexture;
        protected Texture2D overlayTexture;
        protected Vector2 mainPosition;
        protected Vector2 overlayPosition;
        protected Vector2 overlayOrigin;
        protected Rectangle bounds;
        protected Rectangle hitBounds;
        protected ContentManager contentManager;
        [System.Runtime.CompilerServices.SpecialName]
        public new IGameInfo IsInitialized()
        {
            return this.source;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public new int RaiseChanged()
        {
            return this.bounds.X;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetX(int value)
        {
            this.bounds.X = value;
            this.Layout();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int Y()
        {
            return this.bounds.Y;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetY(int value)
        {
            this.bounds.Y = value;
            this.Layout();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int Width()
        {
            return this.bounds.Width;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int Height()
        {
            return this.bounds.Height;
        }
        /// <summary>
        /// The source starts out null, so Reload must supply one before content loads, because
        /// LoadContent2 reads the source.
        /// </summary>
        public TexturedSprite() : this(0, 0, 0, null)
        {
        }
        public TexturedSprite(int index, int x, int y, IGameInfo source) : base(index)
        {
            this.bounds.X = x;
            this.bounds.Y = y;
            this.source = source;
            // The sprite starts marked correct, so Tally draws it by default.
            this.SetCorrect(true);
        }
        public void Reload(IGameInfo source, ContentManager content)
        {
            this.source = source;
            // Unloading runs before loading, so the textures of the old source are released before
            // those of the new one are loaded.
            this.UnloadContent();
            this.LoadContent2(content);
        }
        public override void Deactivate()
        {
            if (this.IsHit())
            {
                base.Deactivate();
            }
        }
        public override bool Contains(float x, float y)
        {
            return this.hitBounds.X < x && x < this.hitBounds.X + this.hitBounds.Width && this.hitBounds.Y < y && y < this.hitBounds.Y + this.hitBounds.Height;
        }
        public override void Tally(GameTime gameTime)
        {
            if (!this.IsCorrect())
            {
                return;
            }
            this.spriteBatch.Draw(this.mainTexture, this.mainPosition + this.position, this.tint);
            if (this.overlayTexture != null)
            {
                this.spriteBatch.Draw(this.overlayTexture, this.overlayPosition + this.position, this.tint);
            }
        }
        public override void LoadContent2(ContentManager content)
        {
            base.LoadContent2(content);
            this.mainTexture = content.Load<Texture2D>(this.source.Subtitle());
            // The overlay is loaded only for a non-empty Description. Otherwise overlayTexture
            // is cleared.
            if (!string.IsNullOrEmpty(this.source.Description()))
            {
                this.overlayTexture = content.Load<Texture2D>(this.source.Description());
            }
            else
            {
                this.overlayTexture = null;
            }
            this.Layout();
        }
        protected virtual void Layout()
        {
            if (this.overlayTexture != null)
            {
                // Example: with main 200 pixels wide and overlay 150, main sits at X, the overlay
                // at X + 27, and the width is 200. With an overlay 250 wide, main moves to X + 27,
                // the overlay sits at X, and the width is 250.
                if (this.mainTexture.Width >= this.overlayTexture.Width)
                {
                    this.mainPosition.X = (float)this.bounds.X;
                    this.overlayPosition.X = (float)(this.bounds.X + 27);
                    this.bounds.Width = this.mainTexture.Width;
                }
                else
                {
                    this.mainPosition.X = (float)(this.bounds.X + 27);
                    this.overlayPosition.X = (float)this.bounds.X;
                    this.bounds.Width = this.overlayTexture.Width;
                }
                this.mainPosition.Y = (float)this.bounds.Y;
                // The overlay is aligned to the bottom of the main texture, and the height always
                // comes from the main texture.
                this.overlayPosition.Y = (float)(this.bounds.Y + this.mainTexture.Height - this.overlayTexture.Height);
                this.bounds.Height = this.mainTexture.Height;
            }
            else
            {
                this.mainPosition.X = (float)this.bounds.X;
                this.bounds.Width = this.mainTexture.Width;
                this.mainPosition.Y = (float)this.bounds.Y;
                this.bounds.Height = this.mainTexture.Height;
            }
            // Source bounds are relative to the sprite's corner. Example: bounds at 100,50 and
            // source bounds 10,5,30,20 give a hit area of 110,55,30,20. Without source bounds, the
            // whole of bounds is used.
            if (this.source != null)
            {
                Rectangle? rectangle = this.source.Bounds();
                if (rectangle.HasValue)
                {
                    Rectangle value = rectangle.Value;
                    this.hitBounds.X = this.bounds.X + value.X;
                    this.hitBounds.Y = this.bounds.Y + value.Y;
                    this.hitBounds.Width = value.Width;
                    this.hitBounds.Height = value.Height;
                    return;
                }
            }
            this.hitBounds = this.bounds;
        }
        public override string ToString()
        {
            // The source's own text is added after the prefix, or a fallback string when there is
            // no source.
            return StringTable.yM() + ((this.source != null) ? this.source.ToString() : StringTable.MV());
        }
    }
}
