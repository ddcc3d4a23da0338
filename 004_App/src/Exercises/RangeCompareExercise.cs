/*
 * Produces a timed question that shows two different numbers from 1 to 10, and the model's
 * Position decides which side is larger. In the wide layout the first number is larger, otherwise
 * the second, and Hint and Explanation hold the Greater and Less labels. Recently used pairs are
 * kept in usedPairs to avoid quick repeats.
 */
namespace Exercises {
    using App.Strings;
    using Core2;
    using NumberWords;

    /// <summary>
    /// Creates timed questions that compare two numbers up to ten.
    /// </summary>
    internal class RangeCompareExercise : Game.TimedExerciseBase {
        private const Layout WideLayout = Layout.Wide;
        private const Layout StackedLayout = Layout.Stacked;
        private BoundedList<RandomUtil.UnorderedPair<int, int>> usedPairs;

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeCompareExercise"/> class.
        /// </summary>
        public RangeCompareExercise() {
            this.Category = StringTable.RangeCompareCategory();
            this.Title4 = StringTable.RangeCompareTitle();
            this.Hint = StringTable.GreaterLabel();
            this.Explanation = StringTable.LessLabel();
            this.Pacer = new AdaptiveLevel(2, 1);
            this.SetModel(new Placement());
            this.usedPairs = new BoundedList<RandomUtil.UnorderedPair<int, int>>(5);
        }
        /// <summary>
        /// Makes this instance to be formatted to a string.
        /// </summary>
        /// <param name="level">The difficulty.</param>
        public override void SetValue(int level) {
            ((Stopwatch<Placement>)this).Model().Position = ((Question)this).Parent();
            var pair = RandomUtil.MakeUnorderedPair<int, int>(0, 0);
            // pair is captured and overwritten by each attempt, so it holds the final candidate
            // when RetryWhile returns.
            RandomUtil.RetryWhile<RandomUtil.UnorderedPair<int, int>>(() => {
                // Next excludes its upper bound, so the larger number is 2..10 and the smaller
                // runs from 1 to one below it; e.g. wide with First 7 gives Second from 1 to 6,
                // and the two are never equal.
                if (((Stopwatch<Placement>)this).Model().Position == WideLayout) {
                    pair.First = RandomUtil.GetRandom().Next(2, 11);
                    pair.Second = RandomUtil.GetRandom().Next(1, pair.First);
                }
                else {
                    pair.Second = RandomUtil.GetRandom().Next(2, 11);
                    pair.First = RandomUtil.GetRandom().Next(1, pair.Second);
                }
                return pair;
            },
            (RandomUtil.UnorderedPair<int, int> candidate) => {
                return this.usedPairs.Contains(candidate);
            }, 20);
            this.usedPairs.Add(pair);
            ((Stopwatch<Placement>)this).Model().Content(pair.First + StringTable.Text332() + pair.Second);
        }
    }
}
