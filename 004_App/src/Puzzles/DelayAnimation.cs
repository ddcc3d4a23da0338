using Microsoft.Xna.Framework;

namespace Puzzles {
    /// <summary>
    /// An animation passing by the time.
    /// </summary>
    class DelayAnimation : Exercises.Component2{
        /// <summary>
        /// The current elapsed time in ticks
        /// </summary>
        private long elapsedTicks;
        /// <summary>
        /// The time in ticks to pass by
        /// </summary>
        private long durationTicks;

        /// <summary>
        /// Constructor for DelayAnimation.
        /// </summary>
        /// <param name="t">The time in seconds to pass by</param>
        public DelayAnimation(double t) {
            // 0.25 s gives 2,500,000 ticks.
            durationTicks = (long)(t * 10000000);
            elapsedTicks = 0;
        }

        /// <see cref="Exercises.Component2.Update(GameTime)"/>
        public override void Update(GameTime gameTime) {
            // Close happens on the first Update after the duration is reached, one frame after the
            // last increment.
            if (elapsedTicks < durationTicks)
                elapsedTicks += gameTime.ElapsedGameTime.Ticks;
            else
                Close();
        }

        /// <see cref="Exercises.Component2.Open()"/>
        public override void Open() {
            base.Open();
            elapsedTicks = 0;
        }

        /// <see cref="Exercises.Component2.Close()"/>
        public override void Close() {
            base.Close();
            // Setting elapsed to the full duration makes any later Update take the Close branch
            // straight away.
            elapsedTicks = durationTicks;
        }
    }
}
