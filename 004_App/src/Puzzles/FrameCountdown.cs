using Microsoft.Xna.Framework;

namespace Puzzles {
    /// <summary>
    /// An animation pausing the game for the number of update calls.
    /// </summary>
    class FrameCountdown : Exercises.Component2{
        /// <summary>
        /// The amount of update calls to pause for
        /// </summary>
        private readonly int frameCount;

        /// <summary>
        /// The number of frames left to pause for
        /// </summary>
        private int framesLeft;

        /// <summary>
        /// Constructor for FrameCountdown.
        /// </summary>
        /// <param name="numFrames">The number of frames to skip</param>
        public FrameCountdown(int numFrames) {
            frameCount = numFrames;
            // The count is stored so that every Open can restart it.
            framesLeft = frameCount;
        }

        /// <see cref="Exercises.Component2.Update(GameTime)"/>
        public override void Update(GameTime gameTime) {
            // With n frames, n Updates decrement the counter and the next one closes, so n + 1
            // Updates pass in total. With 0, the first Update closes.
            if (framesLeft > 0)
                framesLeft--;
            else
                Close();
        }

        /// <see cref="Exercises.Component2.Open()"/>
        public override void Open() {
            base.Open();
            framesLeft = frameCount;
        }

        /// <see cref="Exercises.Component2.Close()"/>
        public override void Close() {
            base.Close();
            // Zero left makes any further Update close again instead of counting.
            framesLeft = 0;
        }
    }
}
