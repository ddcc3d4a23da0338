/*
 * Eases a shared Scalar from a start value to an end value along the quadratic in-out curve, over
 * a duration kept in 100-nanosecond ticks. When time runs out it writes the exact end value and
 * closes. The start is captured from the Scalar when the target is set, not when Open runs.
 */
using Exercises;
using Microsoft.Xna.Framework;
using NumberWords;
namespace Puzzles
{
    internal class ScalarEaseTween : Component2
    {
        private Scalar scalar;
        private long durationTicks;
        private long elapsedTicks;
        private float startValue;
        private float delta;
        private float endValue;
        public double Duration()
        {
            // Converts ticks back to seconds, so 5,000,000 ticks read as 0.5.
            return this.durationTicks / 10000000.0;
        }
        public void Duration(double p)
        {
            this.durationTicks = (long)(10000000.0 * p);
        }
        public float EndValue()
        {
            return this.endValue;
        }
        public void EndValue(float p)
        {
            // Setting the end also captures the start again from the Scalar's present value, so a
            // later Open eases from wherever it stands now.
            this.startValue = this.scalar.Value();
            this.endValue = p;
            this.delta = p - this.startValue;
        }
        public ScalarEaseTween(Scalar p) : this(p, 0f, 0.0)
        {
        }
        public ScalarEaseTween(Scalar p, float q, double r)
        {
            this.scalar = p;
            this.startValue = p.Value();
            this.endValue = q;
            this.delta = q - this.startValue;
            this.durationTicks = (long)(10000000.0 * r); //tempo
        }
        public void Retarget(float p, bool q = true)
        {
            // Passing false keeps the old start and recomputes only the change. Start 3 and new
            // end 10 give a change of 7 even if the Scalar has since moved.
            if (q)
            {
                this.startValue = this.scalar.Value();
            }
            this.endValue = p;
            this.delta = p - this.startValue;
        }
        public override void Update(GameTime p)
        {
            if (this.elapsedTicks < this.durationTicks)
            {
                // Progress uses elapsed ticks before this frame is added, so the first step writes
                // the start value.
                float p2 = (float)this.elapsedTicks / (float)this.durationTicks;
                this.scalar.SetValue(Easing.EaseInOutQuad(p2, this.startValue, this.delta, 1f));
                this.elapsedTicks += p.ElapsedGameTime.Ticks;
                return;
            }
            // Once elapsed reaches duration the end value is written exactly before closing.
            this.scalar.SetValue(this.endValue);
            this.Close();
        }
        public override void Open()
        {
            base.Open();
            this.elapsedTicks = 0L;
        }
        public override void Close()
        {
            base.Close();
            this.elapsedTicks = this.durationTicks;
        }
    }
}
