/*
 * Draws one animation frame at an adjustable offset. The constructor points a SpriteAnimation's
 * rectangle and texture targets at this sprite's own holders, so whatever the animation writes
 * there is what Draw reads.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Core
{
    internal class AnimatedSprite
    {
		public readonly Vector2 Position;
		private NumberWords.TextureHolder texture;
		private NumberWords.RectangleBox frame;
		private Game.IGameMenu player = null;
		private Vector2 offset;

		public bool HasPlayer
        {
            get
            {
                return this.player != null;
            }
        }

		/// <summary>
		/// Wraps the animation and duration in a HoldAnimation and adds it to the animation's item
		/// collection. The value Add returns is kept as the handle that Start opens and Stop
		/// closes.
		/// </summary>
		public AnimatedSprite(Vector2 position, double duration, Puzzles.SpriteAnimation animation)
		{
			this.Position = position;
			this.frame = new NumberWords.RectangleBox();
			this.texture = new NumberWords.TextureHolder();
			animation.RectTarget = this.frame;
			animation.TextureTarget = this.texture;
			this.player = animation.Items().Add<Puzzles.HoldAnimation>(new Puzzles.HoldAnimation(animation, duration));
			this.offset = Vector2.Zero;
		}

		public void SetOffset(float x, float y)
		{
			this.offset.X = x;
			this.offset.Y = y;
		}

		public void SetOffsetX(float x)
		{
			this.offset.X = x;
		}

		public void Start()
		{
			this.player.Open();
		}

		public void Stop()
		{
			this.player.Close();
		}

		/// <summary>
		/// Draws at the offset, not at Position, with a white tint, no rotation and unit scale.
		/// </summary>
		public void Draw(SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(this.texture.Texture(), this.offset, new Rectangle?(this.frame.Bounds()), Microsoft.Xna.Framework.Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
		}
	}
}
