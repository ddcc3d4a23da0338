using System.Collections.Generic;
using Game;
using Microsoft.Xna.Framework;

namespace Puzzles {

    /// <summary>
    /// An animation for repeating animations.
    /// </summary>
    class HoldAnimation : Exercises.Component2{
        /// <summary>
        /// Specifies in which state the animation is
        /// </summary>
        private enum DelayPhase {
            Ready,
            Waiting,
        }

        /// <summary>
        /// The time in ticks to wait between two plays of the animation
        /// </summary>
        private long delayTicks;

        /// <summary>
        /// The current time in ticks since the last finish of the animation
        /// </summary>
        private long elapsedTicks;

        /// <summary>
        /// The animation to repeat
        /// </summary>
        private IGameMenu animation;

        /// <summary>
        /// The current state in the animation progression
        /// </summary>
        private HoldAnimation.DelayPhase phase;

        /// <summary>
        /// Constructor for HoldAnimation.
        /// </summary>
        /// <param name="animation">The animation to repeat</param>
        public HoldAnimation(IGameMenu animation) : this(animation, 0) {
        }

        /// <summary>
        /// Constructor for HoldAnimation.
        /// </summary>
        /// <param name="animation">The animation to repeat</param>
        /// <param name="t">The time in seconds to wait between the plays</param>
        public HoldAnimation(IGameMenu animation, double t) {
            // A delay of 0 seconds reopens the animation on the next Update after it finishes.
            this.animation = animation;
            elapsedTicks = 0;
            phase = HoldAnimation.DelayPhase.Ready;
            // 2 s between plays gives 20,000,000 ticks.
            delayTicks = (long)(t * 10e+6);
        }

        /// <see cref="Exercises.Component2.Update(GameTime)"/>
        public override void Update(GameTime gameTime) {
            // Ready means the child is running. Once it is no longer visible, the wait between
            // plays begins.
            if (phase == DelayPhase.Ready) {
                if (!animation.IsVisible()) {
                    elapsedTicks = 0;
                    phase = DelayPhase.Waiting;
                }
            } else {
                // The check happens before time is added, so after finishing the child waits at
                // least delayTicks before it reopens. This component never closes itself, so it
                // repeats until closed from outside.
                if (elapsedTicks >= delayTicks) {
                    phase = DelayPhase.Ready;
                    animation.Open();
                }
                elapsedTicks += gameTime.ElapsedGameTime.Ticks;
            }
        }

        /// <see cref="Exercises.Component2.GetChildren()"/>
        protected override IEnumerable<IGameMenu> GetChildren() {
            yield return animation;
        }

        /// <see cref="Exercises.Component2.Open()"/>
        public override void Open() {
            base.Open();
            elapsedTicks = 0;
            phase = HoldAnimation.DelayPhase.Ready;
            // The child starts immediately on Open. The delay applies only between plays.
            animation.Open();
        }

        /// <see cref="Exercises.Component2.Close()"/>
        public override void Close() {
            base.Close();
            if (animation.IsVisible())
                animation.Close();
        }

        /// <see cref="Exercises.Component2.Refresh()"/>
        public override void Refresh() {
            animation.Refresh();
        }

        /// <summary>
        /// A string that represents the current object.
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            return string.Format(App.Strings.StringTable.yF(), animation);
        }
    }
}
