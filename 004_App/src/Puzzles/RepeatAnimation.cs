using System.Collections.Generic;
using Game;
using Microsoft.Xna.Framework;

namespace Puzzles {

    /// <summary>
    /// An animation to repeat another animation.
    /// </summary>
    class RepeatAnimation : Exercises.Component2{
        /// <summary>
        /// The animation to repeat
        /// </summary>
        private readonly IGameMenu animation;

        /// <summary>
        /// The number of repeats
        /// </summary>
        private readonly int repeatCount;

        /// <summary>
        /// The current number of plays before
        /// </summary>
        private int playCount;

        /// <summary>
        /// Constructor for RepeatAnimation.
        /// </summary>
        /// <param name="animation">The animation to repeat</param>
        /// <param name="numRepeats">The number of repeats</param>
        public RepeatAnimation(IGameMenu animation, int numRepeats) {
            this.animation = animation;
            // This is the total number of plays, so 3 plays the child three times. A value of 1 or
            // less plays it once.
            repeatCount = numRepeats;
            playCount = 0;
        }

        /// <see cref="Exercises.Component2.Update(GameTime)"/>
        public override void Update(GameTime gameTime) {
            if (!animation.IsVisible()) {
                // A play is counted when the child stops being visible. The next play starts in
                // the same Update.
                playCount++;
                if (playCount < repeatCount) {
                    animation.Open();
                } else {
                    Close();
                }
            }
        }

        /// <see cref="Exercises.Component2.GetChildren()"/>
        protected override IEnumerable<IGameMenu> GetChildren() {
            yield return animation;
        }

        /// <see cref="Exercises.Component2.Open()"/>
        public override void Open() {
            base.Open();
            // The child is closed first, so its Open always starts it from the beginning.
            if (animation.IsVisible())
                animation.Close();
            animation.Open();
            playCount = 0;
        }

        /// <see cref="Exercises.Component2.Close()"/>
        public override void Close() {
            base.Close();
            if (animation.IsVisible())
                animation.Close();
            // The count is set to its limit so the state reads as finished.
            playCount = repeatCount;
        }

        /// <see cref="Exercises.Component2.Refresh()"/>
        public override void Refresh() {
            base.Refresh();
            animation.Refresh();
        }
    }
}
