/*
 * Once the level reports complete, each press reported by IsF10OrCPressed flips the correct flag
 * and passes the new value to level.SetStarted. Every Tally asks the level to move between the
 * zero vector and an end point, which CoreHelpers.ScaleKeepingAspect computes from the level
 * position and the width 240.
 */
using App.Strings;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Core;
using Audio;
using Game;
namespace Exercises
{
    internal class PointerToggle : DrawableComponent
    {
        private const float TargetWidth = 240f;
        private ILevelController level;
        private KeyboardInput keyboard;
        private Vector2 start;
        private Vector2 end;
        protected override void OnInitialize()
        {
            base.OnInitialize();
            this.level = this.host.GetService<ILevelController>();
            this.keyboard = this.host.GetService<KeyboardInput>();
            this.level.Position();
            this.start = Vector2.Zero;
            this.end = CoreHelpers.ScaleKeepingAspect(this.level.Position(), PointerToggle.TargetWidth);
            this.SetCorrect(false);
        }
        public override void Tick(GameTime gameTime)
        {
            base.Tick(gameTime);
            if (!this.level.IsComplete())
            {
                return;
            }
            // The end point is computed again only while it is still zero and the level position
            // has become nonzero. A level with no position at initialize therefore gets its end on
            // a later tick, and after that the end is fixed.
            if (Vector2.Zero != this.level.Position() && Vector2.Zero == this.end)
            {
                this.end = CoreHelpers.ScaleKeepingAspect(this.level.Position(), PointerToggle.TargetWidth);
            }
            if (this.keyboard.IsF10OrCPressed())
            {
                this.SetCorrect(!this.IsCorrect());
                if (this.IsCorrect())
                {
                    this.level.SetStarted(true);
                    return;
                }
                this.level.SetStarted(false);
            }
        }
        public override void Tally(GameTime gameTime)
        {
            base.Tally(gameTime);
            this.level.MoveBetween(this.start, this.end);
        }
    }
}
