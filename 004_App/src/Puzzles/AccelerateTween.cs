/*
 * Moves a float from a start value to an end value with constant acceleration from rest. It
 * mirrors each value into an optional Scalar and closes itself when the duration, in seconds, has
 * passed.
 */
using Exercises;
using Microsoft.Xna.Framework;
using NumberWords;
namespace Puzzles
{
    internal class AccelerateTween : Component2
    {
        private double duration;
        private double elapsed;
        private double acceleration;
        private float startValue;
        private float endValue;
        private float currentValue;
        private Scalar target;

        public float Value()
        {
            return this.currentValue;
        }
        public AccelerateTween(Scalar p, float q, float r, double s)
        {
            this.target = p;
            this.currentValue = q;
            this.startValue = q;
            this.endValue = r;
            this.duration = s;
            this.ComputeAcceleration();
        }
        private void ComputeAcceleration()
        {
            // Chosen so that start + a·T²/2 equals the end at time T. Start 0, end 100 and
            // duration 2 give 50, so at one second the value is 25.
            this.acceleration = 2f * (this.endValue - this.startValue) / (this.duration * this.duration);
        }
        private void SetValue(float p)
        {
            this.currentValue = p;
            if (this.target != null)
            {
                this.target.SetValue(p);
            }
        }
        public override void Update(GameTime p)
        {
            // The value is computed from elapsed time before this frame is added, so the first
            // update after Open writes the start value. A zero duration skips straight to the end
            // value.
            if (this.elapsed < this.duration)
            {
                this.SetValue(this.startValue + (float)((double)this.acceleration * this.elapsed * this.elapsed / 2.0));
                this.elapsed += p.ElapsedGameTime.TotalSeconds;
                return;
            }
            this.SetValue(this.endValue);
            this.Close();
        }
        public override void Open()
        {
            base.Open();
            this.elapsed = 0.0;
            this.SetValue(this.startValue);
        }
        public override void Close()
        {
            base.Close();
            this.elapsed = this.duration;
        }
        /// <summary>
        /// Resets only the value. Elapsed time is kept, so the next update continues from the same
        /// point in time.
        /// </summary>
        public override void Refresh()
        {
            this.SetValue(this.startValue);
        }
    }
}
