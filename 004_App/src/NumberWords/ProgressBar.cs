/*
 * Draws a progress indicator as an arc texture with a frame texture drawn over it. Progress is
 * clamped to the range 0 to 1 and passed to the arc each time it is set. Initialize2 and
 * LoadContent2 must run before DrawBar.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Core2;
using Audio;
using Game;

namespace NumberWords
{
    public class ProgressBar : IScreen, IDisposable
    {
        private Single progress;
        private ArcProgressTexture arc;
        private Texture2D frameTexture;

        public Single Progress
        {
            get
            {
                return this.progress;
            }
            set
            {
                // Clamped before it is stored and passed on: 1.5 becomes 1 and -0.2 becomes 0.
                this.progress = MathHelper.Clamp(value, 0f, 1f);
                this.arc.SetProgress(this.progress);
            }
        }

        public ProgressBar()
        {
            this.arc = new ArcProgressTexture(75, 10, 12, 144, 3, 255);
        }

        public void Initialize2 (IScreenHost host)
        {
            this.arc.Initialize2(host);
        }

        public void LoadContent2 (ContentManager content)
        {
            this.arc.LoadContent2(content);
            String prefix = CoreHelpers.GetContentSlashReplacement(content);
            this.frameTexture = content.Load<Texture2D>(prefix + App.Strings.StringTable.Gc());
        }

        public void UnloadContent ()
        {
            CoreHelpers.UnloadContentSafely(this.arc);
        }

        public void Dispose ()
        {
            this.arc = (ArcProgressTexture)CoreHelpers.DisposeAndClear(this.arc);
        }

        /// <summary>
        /// Draws nothing while progress is 0, not even the frame. The arc is skipped if its texture
        /// is missing or disposed, but the frame still draws at the same position.
        /// </summary>
        public void DrawBar (SpriteBatch spriteBatch, Vector2 position)
        {
            if (this.progress > 0f)
            {
                if (this.arc.GetTexture() != null && !this.arc.GetTexture().IsDisposed)
                {
                    spriteBatch.Draw(this.arc.GetTexture(), position, Color.White);
                }
                spriteBatch.Draw(this.frameTexture, position, Color.White);
            }
        }
    }
}
