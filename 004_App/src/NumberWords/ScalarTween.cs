/*
 * Drives a float from a start value to an end value through the hooks of TimedAnimation. It keeps
 * its own current value and, when a Scalar is attached, writes every new value into it. The rewind
 * hook either restores the fixed start or, in the mode chosen by the last constructor flag, adopts
 * the Scalar's present value as the new start.
 */
using Exercises;
using Puzzles;
using System;
namespace NumberWords
{
    internal class ScalarTween : TimedAnimation<float>
    {
        private float current;
        private float start;
        private float end;
        private bool useCurrentValue;
        private Scalar scalar;
        public override float Caption//getValoreAttuale
        {
            get { return this.current; }
        }

        public Scalar OnSelect()
        {
            return this.scalar;
        }
        public void SetScalar(Scalar p)
        {
            this.scalar = p;
        }

        /// <summary>
        /// Returns the start value, which rewind overwrites when the current-value mode is on.
        /// </summary>
        public float Duration()
        {
            return this.start;
        }
        public void SetStartValue(float p)
        {
            this.start = p;
        }

        public float OnBack()
        {
            return this.end;
        }
        public void SetEndValue(float p)
        {
            this.end = p;
        }

        public ScalarTween() : this(null, 0f, 0f, 0.0, false)
        {
        }
        public ScalarTween(Scalar p) : this(p, 0f, 0f, 0.0, true)
        {
        }
        public ScalarTween(float p, float q, double r) : this(null, p, q, r, false)
        {
        }
        /// <summary>
        /// The start is read from the Scalar at construction, so the Scalar must not be null here;
        /// later rewinds read it again.
        /// </summary>
        public ScalarTween(Scalar p, float q, double r) : this(p, p.Value(), q, r, true)
        {
        }

        public ScalarTween(Scalar p, float q, float r, double s) : this(p, q, r, s, false)
        {

        }
        /// <summary>
        /// Current and start both begin at the given start value, and the duration goes to the base
        /// class.
        /// </summary>
        public ScalarTween(Scalar p, float q, float r, double s, bool t) : base(s)
        {
            this.current = q;//valore attual
            this.end = r;
            this.start = q;//original
            this.scalar = p;
            this.useCurrentValue = t;//useCurrentValue
        }
        private void SetCurrent(float p)
        {
            this.current = p;
            if (this.scalar != null)
            {
                this.scalar.SetValue(this.current);
            }
        }
        protected override void OnRewind()
        {
            // In fixed-start mode the start is written back to the Scalar. Otherwise the Scalar's
            // value becomes the new start and is not written, since it already matches; that mode
            // needs a non-null Scalar.
            if (false == this.useCurrentValue)
            {
                this.SetCurrent(this.start);
                return;
            }
            this.start = this.scalar.Value();
            this.current = this.start;
        }

        protected override void OnProgress(double p)
        {
            // Linear interpolation by progress: start 2, end 10 and progress 0.25 give 4.
            this.SetCurrent(this.start + (float)((this.end - this.start) * p));
        }

        protected override void OnComplete()
        {
            this.SetCurrent(this.end);
        }

        public override string ToString()
        {
            // Formats the caption with the start and end values through the string table's format
            // string.
            return String.Format(App.Strings.StringTable.ScalarTweenFormat(), ((Component2)this).Caption(), this.start, this.end);
        }
    }
}
