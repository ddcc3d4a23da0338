/*
 * Two-frame sprite. Frame 0 uses the normal texture at the given position, and frame 1 uses the
 * selected texture. IsInitialized switches between them, and Contains and Tally use whichever
 * frame is current. Sizes and frame 1's position are known only after LoadContent2, so until then
 * each frame's bounds stay 1 by 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Puzzles
{
    using Exercises;

    /// <summary>
    /// Спрайт с две превключващи се състояния
    /// </summary>
    abstract class ToggleSprite : Component
    {
        #region Вътрешен тип
        /// <summary>
        /// Представя състояние на спрайта
        /// </summary>
        protected struct SpriteFrame
        {
            /// <summary>
            /// Текстура
            /// </summary>
            public Texture2D Texture;
            /// <summary>
            /// Заета площ
            /// </summary>
            public Rectangle Bounds;
            /// <summary>
            /// Път до текстурата
            /// </summary>
            public string textureName;

            /// <summary>
            /// Bounds start 1 by 1 at the given point. LoadTexture supplies the real size.
            /// </summary>
            public SpriteFrame(int x, int y, string textureName)
            {
                this.Bounds = new Rectangle(x, y, 1, 1);
                this.textureName = textureName;
                this.Texture = null;
            }

            /// <summary>
            /// Зарежда текстурата
            /// </summary>
            public void LoadTexture(ContentManager content)
            {
                // Width and height come from the texture, while X and Y are kept.
                this.Texture = content.Load<Texture2D>(this.textureName);
                this.Bounds.Width = this.Texture.Width;
                this.Bounds.Height = this.Texture.Height;
            }
        }
        #endregion

        /// <summary>
        /// Състояния за извеждане
        /// </summary>
        protected SpriteFrame[] frames;
        /// <summary>
        /// Показвано състояние
        /// </summary>
        protected int frameIndex;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ToggleSprite(int priority, int x, int y, string textureName, string selectedTextureName)
            : base(priority)
        {
            this.frames = new SpriteFrame[2];
            this.frameIndex = 0;

            frames[0] = new SpriteFrame(x, y, textureName);
            // Frame 1's position is a placeholder, because LoadContent2 recomputes it.
            frames[1] = new SpriteFrame(0, 0, selectedTextureName);

            frames[0].Bounds = new Rectangle(x, y, 1, 1);
            frames[0].textureName = textureName;
        }

        /// <summary>
        /// Превключва състоянието за показване
        /// </summary>
        public new void IsInitialized()
        {
            // Cycles 0, 1, 0 across the two frames.
            frameIndex = (frameIndex + 1) % frames.Length;
        }

        /// <summary>
        /// Зарежда данните
        /// </summary>
        public override void LoadContent2(ContentManager content)
        {
            frames[0].LoadTexture(content);
            frames[1].LoadTexture(content);

            // Centres frame 1 over frame 0. For example, frame 0 at X 100 with width 80 and frame
            // 1 with width 100 gives X = 100 - 10 = 90. Integer division truncates odd
            // differences.
            frames[1].Bounds.X = frames[0].Bounds.X - (frames[1].Bounds.Width - frames[0].Bounds.Width) / 2;
            frames[1].Bounds.Y = frames[0].Bounds.Y - (frames[1].Bounds.Height - frames[0].Bounds.Height) / 2;
        }

        /// <summary>
        /// Проверява попадение
        /// </summary>
        public override bool Contains(float x, float y)
        {
            Rectangle bounds = this.frames[frameIndex].Bounds;

            // Strict comparisons exclude the edges. With X 90 and width 100, x = 90 or x = 190
            // misses.
            return (bounds.X < x && x < bounds.X + bounds.Width) && (bounds.Y < y && y < bounds.Y + bounds.Height);
        }

        /// <summary>
        /// Изчертава елемента
        /// </summary>
        public override void Tally(GameTime gameTime)
        {
            // The texture is drawn stretched to Bounds, which after loading equals its own size.
            spriteBatch.Draw(frames[frameIndex].Texture, frames[frameIndex].Bounds, this.tint);
        }
    }
}
