/*
 * A navigation button built on AnimatedSprite. It gives one frame layout for its idle state and
 * another for its active state, and loads one texture for each state from the content manager.
 */
using System;

using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Puzzles;

namespace App.Screens2
{
    internal class NavigationButton : AnimatedSprite
    {
        public NavigationButton (Int32 id, Boolean flag, Int32 x, Int32 y) : base(id, flag, x, y)
        {
        }

        protected override FrameLayout GetIdleLayout ()
        {
            return new FrameLayout(7, 6);
        }

        protected override FrameLayout GetActiveLayout ()
        {
            return new FrameLayout(11, 6);
        }

        /// <summary>
        /// Fills the inherited activeTexture and idleTexture fields, one asset for each state.
        /// </summary>
        protected override void LoadTextures (ContentManager content)
        {
            this.activeTexture = content.Load<Texture2D>(App.Strings.StringTable.aBX());
            this.idleTexture = content.Load<Texture2D>(App.Strings.StringTable.aBx());
        }
    }
}
