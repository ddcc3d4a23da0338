/*
 * Adds two independent counters on top of Stopwatch, and IsReset reports true once either one
 * reaches TargetCount. For example, with a target of 5, a primary count of 3 and a secondary count
 * of 5 gives true. Subclasses supply RecordAnswers.
 */
using Core;
using NumberWords;

namespace Game
{
    abstract class TimedActivity<T0> : Stopwatch<T0>, IScalableItem, ITimedItem where T0 : ContentItem
    {
        private int primaryCount;
        private int secondaryCount;

        public abstract void RecordAnswers(bool firstRight, bool secondRight);

        [global::System.Runtime.CompilerServices.SpecialName]
        public int PrimaryCount()
        {
            return primaryCount;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected internal void SetPrimaryCount(int value)
        {
            primaryCount = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public int SecondaryCount()
        {
            return secondaryCount;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected internal void SetSecondaryCount(int value)
        {
            secondaryCount = value;
        }

        public override bool IsReset()
        {
            // The negated less-than on the secondary count has the same meaning as secondaryCount
            // >= TargetCount.
            return (this.primaryCount >= TargetCount) ||
                (!(this.secondaryCount < TargetCount));
        }
    }
}
