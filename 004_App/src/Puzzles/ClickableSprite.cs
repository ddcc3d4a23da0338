/*
 * Draws a texture at a fixed point at its native size and hit-tests points against that rectangle;
 * the bounds are 1 by 1 until LoadContent2 sizes them from the loaded texture.
 */
using System;
using Exercises;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Puzzles
{
    /// <summary>
    ///     Defines a textured sprite that can be hit-tested.
    /// </summary>
    internal class ClickableSprite : Component
    {
        private Texture2D texture;
        private Rectangle bounds;
        private String assetPath;

        public ClickableSprite(Int32 id, Int32 x, Int32 y, String path)
            : base(id)
        {
            this.assetPath = path;
            this.bounds = new Rectangle(x, y, 1, 1);
        }

        public override void LoadContent2(ContentManager content)
        {
            this.texture = content.Load<Texture2D>(this.assetPath);

            this.bounds.Width = this.texture.Width;
            this.bounds.Height = this.texture.Height;
        }

        public override void Tally(GameTime time)
        {
            // Drawing into the bounds keeps the texture at native size because LoadContent2 took
            // the size from the texture.
            this.spriteBatch.Draw(
                this.texture,
                this.bounds,
                this.tint);
        }

        /// <summary>
        /// Edges are exclusive: with bounds at X 10 and width 30, x 10 and x 40 miss while x 11
        /// hits, and Y works the same way.
        /// </summary>
        public override Boolean Contains(Single x, Single y)
        {
            return this.bounds.X < x && 
                x < this.bounds.X + this.bounds.Width &&
                this.bounds.Y < y && 
                y < this.bounds.Y + this.bounds.Height;
        }
    }
}
