/*
 * A strip cut from one texture that slides in from a screen edge while a hint exists and the
 * board's mode has just switched to this strip's side. The constructor works out an offscreen
 * hidden position and builds a timeline: a 0.5 second tween in at time 0, then a 0.2 second tween
 * back out at 3 seconds. Tick always advances the timeline. While visible, it recomputes
 * highlighted and restarts the timeline on each rise from false to true. Tally draws the strip at
 * the tweened point.
 */
using System;
using App.Strings;
using Audio;
using Core;
using Game;
using NumberWords;
using Puzzles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace Exercises
{
    public class SideSlider : DrawableComponent
    {
        private Orientation lastOrientation;
        private readonly Orientation side;
        private Texture2D texture;
        private Rectangle sourceRect;
        private Point2 point;
        private ILevelController level;
        private IGameMenu slide;
        private bool visible;
        private bool highlighted;
        private Vector2 hiddenPosition;
        private ComponentGroup components;
        [System.Runtime.CompilerServices.SpecialName]
        public bool IsVisible()
        {
            return this.visible;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetVisible(bool value)
        {
            this.visible = value;
            // Hiding closes a slide that is still running and parks the point offscreen, so it
            // does not stay half shown.
            if (!value && this.slide.IsVisible())
            {
                this.slide.Close();
                this.point.SetPosition(this.hiddenPosition);
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool IsHighlighted()
        {
            return this.highlighted;
        }
        public SideSlider(Orientation side)
        {
            this.side = side;
            // slide is still unassigned at this point. With true, the short-circuit never reaches
            // it.
            this.SetVisible(true);
            this.highlighted = false;
            // Both differs from the single-side modes, so a board that is already in this side's
            // mode on the first Tick counts as a switch into it.
            this.lastOrientation = Orientation.Both;
            this.sourceRect.Width = 146;
            this.sourceRect.Height = 80;
            Vector2 shownPosition = Vector2.Zero;
            shownPosition.Y = 154f;
            // Example: for Vertical, the strip uses the second 80-pixel row of the texture, is
            // shown at X 1280 - 146 = 1134, and hides at 1134 + 146 = 1280. For the default side
            // it shows at X 0 and hides at -146.
            if (side == Orientation.Vertical)
            {
                this.sourceRect.Y = this.sourceRect.Height;
                shownPosition.X = 1280f - (float)this.sourceRect.Width;
            }
            this.hiddenPosition = shownPosition;
            this.hiddenPosition.X += (float)((side == default(Orientation)) ? (-(float)this.sourceRect.Width) : this.sourceRect.Width);
            this.point = new Point2(this.hiddenPosition);
            this.components = new ComponentGroup();
            this.slide = this.components.Add<TimelineAnimation>(new TimelineAnimation(new TimedEntry[]
            {
                new TimedEntry(0.0, new PointAccelerateTween(this.point, this.hiddenPosition, shownPosition, 0.5)),
                new TimedEntry(3.0, new PointAccelerateTween(this.point, shownPosition, this.hiddenPosition, 0.2))
            }));
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();
            ((GameComponent)this.components).Initialize2(this.host);
            this.level = this.host.GetService<ILevelController>();
        }
        public override void LoadContent2(ContentManager content)
        {
            base.LoadContent2(content);
            this.components.LoadContent2(content);
            // The texture name is prefixed with the value that
            // CoreHelpers.GetContentSlashReplacement returns for this content manager.
            string prefix = CoreHelpers.GetContentSlashReplacement(content);
            this.texture = content.Load<Texture2D>(prefix + StringTable.TV());
        }
        public override void UnloadContent()
        {
            this.components.UnloadContent();
            base.UnloadContent();
        }
        public override void Dispose()
        {
            this.components.Dispose();
            base.Dispose();
        }
        public override void Tick(GameTime gameTime)
        {
            this.components.Tick(gameTime);
            if (this.IsVisible())
            {
                IGameBoard board = this.level.Board();
                bool wasHighlighted = this.highlighted;
                bool hasHint = this.level.Hint() != null && this.level.Hint() != null;
                // Staying highlighted while the slide is visible means the rising edge fires only
                // once per run of the timeline.
                this.highlighted = ((hasHint && board.Mode() == this.side && this.lastOrientation != board.Mode()) || this.slide.IsVisible());
                if (this.highlighted && !wasHighlighted)
                {
                    // The point is reset before Open so the tween in always starts from offscreen.
                    this.point.SetPosition(this.hiddenPosition);
                    this.slide.Open();
                }
                // lastOrientation is updated only while the strip is visible, so a mode switch
                // made while hidden is still seen as new once the strip becomes visible again.
                this.lastOrientation = board.Mode();
            }
        }
        public override void Tally(GameTime gameTime)
        {
            this.spriteBatch.Draw(this.texture, this.point.Position(), new Nullable<Rectangle>(this.sourceRect), Color.White);
        }
    }
}
