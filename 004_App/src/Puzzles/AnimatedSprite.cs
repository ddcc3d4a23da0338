/*
 * A 320-pixel sprite that plays an activation sheet when its miss flag turns on, plays a cooling
 * sheet when the flag clears, and can draw a halo that keeps rotating. Tick moves between Standby,
 * Activating and Cooling by comparing IsMissed with its value on the previous tick. It turns
 * elapsed time into a frame index and then into a cell of the sheet. Subclasses can replace the
 * sheet layouts and textures. LoadContent2 must run before Tick or Tally, because it sets the cell
 * size and the starting state.
 */
using System;
using App.Strings;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace Puzzles
{
    internal class AnimatedSprite : Exercises.Component
    {
        /// <summary>
        /// Frames is the number of cells in a sheet and Columns is the number of cells per row.
        /// Frame f sits at column f % Columns and row f / Columns.
        /// </summary>
        protected struct FrameLayout
        {
            public int Frames;
            public int Columns;
            public FrameLayout(int frames, int columns)
            {
                this.Frames = frames;
                this.Columns = columns;
            }
        }
        private enum AnimState
        {
            Activating,
            Cooling,
            Standby
        }
        /// <summary>
        /// A fixed top-left cell of activeTexture, drawn while in Standby.
        /// </summary>
        private static readonly Rectangle IdleFrame = new Rectangle(0, 0, 320, 320);
        private static readonly TimeSpan CoolDuration = TimeSpan.FromSeconds(0.3);
        private static readonly TimeSpan ActivateDuration = TimeSpan.FromSeconds(0.8);
        private static readonly TimeSpan RotationPeriod = TimeSpan.FromSeconds(9.0);
        private readonly Vector2 haloOrigin = new Vector2(160f, 160f);
        private readonly Rectangle hitArea;
        private readonly Vector2 drawPosition;
        private readonly Vector2 haloPosition;
        private Texture2D haloTexture;
        protected Texture2D idleTexture;
        protected Texture2D activeTexture;
        private readonly bool hasHalo;
        private TimeSpan rotationElapsed;
        private TimeSpan stateElapsed;
        private float rotation;
        private readonly int activateFrames;
        private readonly int activateColumns;
        private readonly int coolFrames;
        private readonly int coolColumns;
        private int activateFrame;
        private int coolFrame;
        private Rectangle sourceRect;
        private AnimatedSprite.AnimState state;
        private bool wasMissed;
        public AnimatedSprite(int index, bool hasHalo, int x, int y) : base(index)
        {
            this.hasHalo = hasHalo;
            this.drawPosition = new Vector2((float)x, (float)y);
            // The halo is drawn around its 160,160 origin, so it turns about the point x + 170, y
            // + 170.
            this.haloPosition = new Vector2((float)(x + 160 + 10), (float)(y + 160 + 10));
            this.hitArea = new Rectangle(x + 70, y + 95, 187, 151);
            // These virtual calls run inside the base constructor, before any subclass constructor
            // body, so overrides must not depend on fields that the subclass constructor sets.
            AnimatedSprite.FrameLayout layout = this.GetActiveLayout();
            this.activateFrames = layout.Frames;
            this.activateColumns = layout.Columns;
            layout = this.GetIdleLayout();
            this.coolFrames = layout.Frames;
            this.coolColumns = layout.Columns;
        }
        protected virtual AnimatedSprite.FrameLayout GetActiveLayout()
        {
            return new AnimatedSprite.FrameLayout(12, 6);
        }
        protected virtual AnimatedSprite.FrameLayout GetIdleLayout()
        {
            return new AnimatedSprite.FrameLayout(10, 6);
        }
        public override void Tick(GameTime gameTime)
        {
            base.Tick(gameTime);
            if (this.hasHalo)
            {
                this.AdvanceRotation(gameTime.ElapsedGameTime);
            }
            switch (this.state)
            {
                case AnimatedSprite.AnimState.Standby:
                    // Only a change from not missed to missed starts the animation. A sprite that
                    // was already missed when content loaded stays in Standby.
                    if (!this.wasMissed && this.IsMissed())
                    {
                        this.state = AnimatedSprite.AnimState.Activating;
                        this.stateElapsed = TimeSpan.Zero;
                    }
                    break;
                case AnimatedSprite.AnimState.Activating:
                    if (this.IsMissed())
                    {
                        // Once the 0.8 seconds have passed, the activation holds its last cell
                        // until the miss flag clears.
                        this.AdvanceActivating(gameTime.ElapsedGameTime);
                    }
                    else
                    {
                        this.state = AnimatedSprite.AnimState.Cooling;
                        this.stateElapsed = TimeSpan.Zero;
                    }
                    break;
                case AnimatedSprite.AnimState.Cooling:
                    if (this.IsMissed())
                    {
                        this.state = AnimatedSprite.AnimState.Activating;
                        this.stateElapsed = TimeSpan.Zero;
                    }
                    else
                    {
                        // stateElapsed is tested before AdvanceCooling adds the new time. Cooling
                        // therefore draws one tick past 0.3 seconds, then switches to Standby on
                        // the next tick.
                        if (this.stateElapsed <= AnimatedSprite.CoolDuration)
                        {
                            this.AdvanceCooling(gameTime.ElapsedGameTime);
                        }
                        else
                        {
                            this.state = AnimatedSprite.AnimState.Standby;
                        }
                    }
                    break;
            }
            this.wasMissed = this.IsMissed();
        }
        private void AdvanceActivating(TimeSpan elapsed)
        {
            this.stateElapsed += elapsed;
            if (this.stateElapsed <= AnimatedSprite.ActivateDuration)
            {
                // Example: at 0.4 seconds with 12 frames and 6 columns, the frame is 0.4 / 0.8 *
                // 12 = 6, which is column 0, row 1. The cell then starts at X 0, Y 320.
                this.activateFrame = (int)(this.stateElapsed.TotalSeconds / AnimatedSprite.ActivateDuration.TotalSeconds * (double)this.activateFrames);
            }
            else
            {
                // With the default layout this is frame 11, which is column 5, row 1.
                this.activateFrame = this.activateFrames - 1;
            }
            this.sourceRect.X = this.sourceRect.Width * (this.activateFrame % this.activateColumns);
            this.sourceRect.Y = this.sourceRect.Height * (this.activateFrame / this.activateColumns);
        }
        private void AdvanceCooling(TimeSpan elapsed)
        {
            this.stateElapsed += elapsed;
            if (this.stateElapsed <= AnimatedSprite.CoolDuration)
            {
                // Example: at 0.15 seconds with 10 frames, the frame is 0.15 / 0.3 * 10 = 5, which
                // is column 5, row 0.
                this.coolFrame = (int)(this.stateElapsed.TotalSeconds / AnimatedSprite.CoolDuration.TotalSeconds * (double)this.coolFrames);
            }
            else
            {
                this.coolFrame = this.coolFrames - 1;
            }
            this.sourceRect.X = this.sourceRect.Width * (this.coolFrame % this.coolColumns);
            this.sourceRect.Y = this.sourceRect.Height * (this.coolFrame / this.coolColumns);
        }
        private void AdvanceRotation(TimeSpan elapsed)
        {
            this.rotationElapsed += elapsed;
            // The timer goes back to zero once it exceeds 9 seconds, which starts a new turn.
            if (this.rotationElapsed > AnimatedSprite.RotationPeriod)
            {
                this.rotationElapsed = TimeSpan.Zero;
            }
            // The angle is minus the elapsed fraction of a full turn. For example, at 4.5 seconds
            // it is -π.
            this.rotation = (float)(-(float)(6.2831854820251465 * (this.rotationElapsed.TotalSeconds / AnimatedSprite.RotationPeriod.TotalSeconds)));
        }
        public override void Tally(GameTime gameTime)
        {
            if (this.hasHalo)
            {
                // The halo is drawn first so the sprite appears on top of it. Both are shifted by
                // the position offset.
                this.spriteBatch.Draw(this.haloTexture, this.haloPosition + this.position, default(Rectangle?), this.tint, this.rotation, this.haloOrigin, 1f, SpriteEffects.None, 0f);
            }
            switch (this.state)
            {
                case AnimatedSprite.AnimState.Standby:
                    this.spriteBatch.Draw(this.activeTexture, this.drawPosition + this.position, new Nullable<Rectangle>(AnimatedSprite.IdleFrame), this.tint);
                    return;
                case AnimatedSprite.AnimState.Activating:
                    this.spriteBatch.Draw(this.activeTexture, this.drawPosition + this.position, new Nullable<Rectangle>(this.sourceRect), this.tint);
                    return;
                case AnimatedSprite.AnimState.Cooling:
                    // Cooling draws from idleTexture, while Activating and Standby draw from
                    // activeTexture.
                    this.spriteBatch.Draw(this.idleTexture, this.drawPosition + this.position, new Nullable<Rectangle>(this.sourceRect), this.tint);
                    return;
                default:
                    return;
            }
        }
        public override void LoadContent2(ContentManager content)
        {
            base.LoadContent2(content);
            if (this.hasHalo)
            {
                this.haloTexture = content.Load<Texture2D>(StringTable.yk());
            }
            this.LoadTextures(content);
            // The frame math in AdvanceActivating and AdvanceCooling reads this 320 by 320 cell
            // size.
            this.sourceRect = new Rectangle(0, 0, 320, 320);
            this.activateFrame = 0;
            this.coolFrame = 0;
            this.state = AnimatedSprite.AnimState.Standby;
            // Seeding wasMissed from the current flag stops a sprite that was missed at load time
            // from starting to animate on the first Tick.
            this.wasMissed = this.IsMissed();
        }
        protected virtual void LoadTextures(ContentManager content)
        {
            this.activeTexture = content.Load<Texture2D>(StringTable.yL());
            this.idleTexture = content.Load<Texture2D>(StringTable.yl());
        }
        public override bool Contains(float x, float y)
        {
            // The bounds are strict, so a point lying exactly on an edge of the hit area is
            // outside.
            return x > (float)this.hitArea.X && x < (float)(this.hitArea.X + this.hitArea.Width) && y > (float)this.hitArea.Y && y < (float)(this.hitArea.Y + this.hitArea.Height);
        }
    }
}
