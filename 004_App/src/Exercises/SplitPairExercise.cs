/*
 * Builds a question from a total of 2 to 5 split into two positive parts, avoiding recently used
 * splits, and fills the model's content list with three or four numeric options. A shuffled cycle
 * of modes decides whether the question is the sum of the parts or the total minus the first part,
 * and the expected value passed to FillIntOptions follows the mode. The list is cleared at the
 * start of each question, so options from the previous one do not remain.
 */
namespace Exercises {
    using App.Strings;
    using Core2;
    using NumberWords;

    /// <summary>
    /// Creates questions that split a number up to five into two parts.
    /// </summary>
    internal class SplitPairExercise : Game.CoreGridSelector {
        private enum PairMode {
            Plain = 0,
            Reversed = 1
        }

        private ShuffledCycle<PairMode> pairModes;
        private BoundedList<RandomUtil.UnorderedPair<int, int>> usedPairs;
        /// <summary>
        /// Initializes a new instance of the <see cref="SplitPairExercise"/> class.
        /// </summary>
        public SplitPairExercise() {
            this.category = StringTable.SmallNumbersCategory();
            this.leafName = StringTable.SplitPairTitle();
            this.pairModes = new ShuffledCycle<PairMode>(new PairMode[0]);
            this.usedPairs = new BoundedList<RandomUtil.UnorderedPair<int, int>>(5);
            this.SetModel(new QuizContent());
        }

        /// <summary>
        /// Makes this instance to be formatted to a string.
        /// </summary>
        /// <param name="level">The difficulty.</param>
        public override void SetValue(int level) {
            ((Stopwatch<QuizContent>)this).Model().Content().Clear();
            int total = 0;
            var pair = RandomUtil.MakeUnorderedPair<int, int>(0, 0);
            var mode = this.pairModes.Next();
            RandomUtil.RetryWhile<RandomUtil.UnorderedPair<int, int>>(() => {
                total = RandomUtil.GetRandom().Next(2, 6);
                // Next excludes its upper bound, so First is 1..total-1 and Second is at least 1;
                // e.g. total 5 and First 2 give Second 3.
                pair.First = RandomUtil.GetRandom().Next(1, total);
                pair.Second = total - pair.First;
                return pair;
            },
            (RandomUtil.UnorderedPair<int, int> candidate) => {
                return this.usedPairs.Contains(candidate);
            }, 20);
            this.usedPairs.Add(pair);
            int count = RandomUtil.GetRandom().Next(3, 5);
            if (mode == PairMode.Plain) {
                ((Core.ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(pair.First + StringTable.PlusSign() + pair.Second);
                RandomUtil.FillIntOptions(count, ((Stopwatch<QuizContent>)this).Model().Content(), total, 1, 5, 1, 6, null, null);
            }
            else {
                ((Core.ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(total + StringTable.MinusSign() + pair.First);
                // With total 5 and First 2, the reversed form shows 5 - 2 and expects 3, while the
                // plain form shows 2 + 3 and expects 5.
                RandomUtil.FillIntOptions(count, ((Stopwatch<QuizContent>)this).Model().Content(), pair.Second, 1, 5, 1, 6, null, null);
            }
        }
    }
}
