using System.Collections.Generic;
using Game;
using Microsoft.Xna.Framework;

namespace Puzzles {

    /// <summary>
    /// An animation to play another animation when an
    /// observed animation starts.
    /// </summary>
    class TriggeredAnimation : Exercises.Component2 {
        /// <summary>
        /// The animation to observe
        /// </summary>
        private readonly IGameMenu observed;

        /// <summary>
        /// The animation to play when the observed one starts
        /// </summary>
        private readonly IGameMenu triggered;

        /// <summary>
        /// The last state of the observed animation
        /// </summary>
        private bool wasObservedPlaying;

        /// <summary>
        /// Specifies if the animation was played before
        /// </summary>
        private bool hasTriggered;

        /// <summary>
        /// Constructor for TriggeredAnimation.
        /// </summary>
        /// <param name="observedAnimation">The animation to observe</param>
        /// <param name="otherAnimation">The animation to play when the observed one starts</param>
        public TriggeredAnimation(IGameMenu observedAnimation, IGameMenu otherAnimation) {
            observed = observedAnimation;
            triggered = otherAnimation;
            // The state at construction is recorded, so an already running observed animation does
            // not fire the trigger.
            wasObservedPlaying = observed.IsVisible();
            hasTriggered = false;
        }

        /// <see cref="Exercises.Component2.Update(GameTime)"/>
        public override void Update(GameTime gameTime) {
            // Fires only on a rising edge of the observed animation, and at most once until it
            // stops again.
            if (observed.IsVisible() && !wasObservedPlaying && !hasTriggered) {
                hasTriggered = true;
                triggered.Open();
            } else if (!observed.IsVisible() && wasObservedPlaying)
                hasTriggered = false;
            wasObservedPlaying = observed.IsVisible();

            // Once fired, this closes as soon as the triggered animation has finished.
            if (!triggered.IsVisible() && hasTriggered)
                Close();
        }

        /// <see cref="Exercises.Component2.GetChildren()"/>
        protected override IEnumerable<IGameMenu> GetChildren() {
            yield return observed;
            yield return triggered;
        }

        /// <see cref="Exercises.Component2.Open()"/>
        public override void Open() {
            base.Open();
            // The observed state is re-sampled on Open so a running animation is not taken for a
            // new start.
            wasObservedPlaying = observed.IsVisible();
            hasTriggered = false;
        }

        /// <see cref="Exercises.Component2.Close()"/>
        public override void Close() {
            base.Close();
            triggered.Close();
        }

        /// <see cref="Exercises.Component2.Refresh()"/>
        public override void Refresh() {
            base.Refresh();
            wasObservedPlaying = observed.IsVisible();
            hasTriggered = false;
            triggered.Refresh();
        }
    }
}
