/*
 * Base for timed activities. It holds the content model, a target count, an attempts value and a
 * wall-clock timer based on DateTime.Now that leaves out paused time. The expected order is
 * StartTimer, any number of Pause and Resume pairs, then Elapsed, which stops the timer and
 * records Duration. Clone creates a fresh instance through the parameterless constructor by
 * reflection, so the model, counts and timer state are not carried over.
 */
using System;
using System.Reflection;
using App.Strings;
using Core;

namespace NumberWords
{
    abstract class Stopwatch<T0> : ITimedItem
        where T0 : ContentItem
    {
        private T0 model;

        protected int TargetCount;
        private int limit;

        private System.DateTime startedAt = System.DateTime.MinValue;
        private System.DateTime pausedAt = System.DateTime.MinValue;
        private System.TimeSpan pausedTotal = System.TimeSpan.Zero;

        private System.TimeSpan duration;

        private bool running;
        private bool paused;

        public abstract bool IsReset();

        public abstract void Start();

        [global::System.Runtime.CompilerServices.SpecialName]
        public System.TimeSpan Duration()
        {
            return duration;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public T0 Model()
        {
            return model;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected internal void SetModel(T0 value)
        {
            model = value;
        }

        /// <summary>
        /// This explicit interface method gives callers that hold only an ITimedItem the model as a
        /// plain ContentItem.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        ContentItem ITimedItem.Model()
        {
            return model;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public int Count()
        {
            return TargetCount;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected internal void SetTargetCount(int value)
        {
            TargetCount = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public int Attempts()
        {
            return limit;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected internal void SetAttempts(int value)
        {
            limit = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public bool IsRunning()
        {
            return running;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public bool IsPaused()
        {
            return paused;
        }

        public void StartTimer()
        {
            // pausedTotal is cleared, so pauses from an earlier run are not subtracted.
            this.pausedTotal = System.TimeSpan.Zero;
            this.startedAt = System.DateTime.Now;
            this.running = true;
            this.paused = false;
        }

        /// <summary>
        /// Example: started 100 s ago with 30 s of pauses gives 70 s. The result is returned and
        /// also stored in Duration. A pause that is still open is not subtracted. Without a prior
        /// StartTimer, startedAt is DateTime.MinValue, which makes the span enormous.
        /// </summary>
        public System.TimeSpan Elapsed()
        {
            this.running = false;
            this.paused = false;

            var elapsed = System.DateTime.Now.Subtract(this.startedAt) - pausedTotal;
            this.duration = elapsed;

            return elapsed;
        }

        /// <summary>
        /// A second Pause before Resume overwrites pausedAt, so only the time since the latest
        /// Pause is added on Resume.
        /// </summary>
        public void Pause()
        {
            this.pausedAt = System.DateTime.Now;
            this.paused = true;
        }

        public void Resume()
        {
            this.pausedTotal = this.pausedTotal + System.DateTime.Now.Subtract(this.pausedAt);
            this.paused = false;
        }

        /// <summary>
        /// GetConstructor with EmptyTypes finds only a public parameterless instance constructor on
        /// the runtime type. When there is none, a MissingMethodException naming the type is
        /// thrown.
        /// </summary>
        public virtual ITimedItem Clone()
        {
            var constructor = this.GetType().GetConstructor(System.Type.EmptyTypes);

            if (constructor == null)
            {
                throw new MissingMethodException(string.Format(StringTable.MissingConstructorFormat(), this.GetType()));
            }

            return (ITimedItem)constructor.Invoke(null);
        }
    }
}
