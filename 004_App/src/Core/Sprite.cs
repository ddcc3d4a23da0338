/*
 * Holds a texture's asset path, draw offset, size and optional centre point. Load reads the
 * texture and copies its width and height into Bounds, whose X and Y stay zero. Center is set to
 * half the size only when requested, so a 64 by 48 texture gives (32, 24); otherwise Center stays
 * zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Core
{
    class Sprite
    {
        public Vector2 Offset;

        public readonly string AssetPath;

        public Texture2D Texture;

        public Rectangle Bounds;

        public Vector2 Center;

        public Sprite(float x, float y, string assetPath)
        {
            this.Offset.X = x;
            this.Offset.Y = y;
            this.AssetPath = assetPath;
        }

        public void Load(ContentManager content, bool center = false)
        {
            this.Texture = content.Load<Texture2D>(this.AssetPath);

            this.Bounds.Width = this.Texture.Width;
            this.Bounds.Height = this.Texture.Height;

            if (center)
            {
                this.Center.X = this.Bounds.Width / 2f;
                this.Center.Y = this.Bounds.Height / 2f;
            }
        }
    }
}
