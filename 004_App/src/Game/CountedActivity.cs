/*
 * Adds one progress counter on top of Stopwatch. IsReset reports true once progress reaches
 * TargetCount, so a target of 10 with progress 10 returns true. Subclasses supply SetRotation.
 */
using Core;
using NumberWords;

namespace Game
{
    abstract class CountedActivity<T0> : Stopwatch<T0>, IRotatableItem, ITimedItem where T0 : ContentItem
    {
        private int count;

        public abstract void SetRotation(bool lastest);

        [global::System.Runtime.CompilerServices.SpecialName]
        public int Progress()
        {
            return count;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected internal void SetProgress(int value)
        {
            count = value;
        }

        public override bool IsReset()
        {
            return this.count >= this.TargetCount;
        }
    }
}
