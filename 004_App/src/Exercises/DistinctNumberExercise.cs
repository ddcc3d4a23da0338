/*
 * Sets up four or five distinct values from 1 to 9 as the answer choices. Each question then shows
 * a total up to ten and one part of it, and the hidden part is the chosen value. The index picked
 * by valueSelector is stored in the model and also selects the value, so the choices and the
 * values must stay in the same order. Recent totals are kept in usedAnswers to avoid quick
 * repeats.
 */
namespace Exercises {
    using System.Linq;
    using App.Strings;
    using Core2;
    using NumberWords;

    /// <summary>
    /// Creates questions on numbers up to ten built from one of a few distinct parts.
    /// </summary>
    internal class DistinctNumberExercise : Game.CoreBasketSelector {
        private int[] values;
        private WeightedSelector valueSelector;
        private BoundedList<int> usedAnswers;

        /// <summary>
        /// Initializes a new instance of the <see cref="DistinctNumberExercise"/> class.
        /// </summary>
        public DistinctNumberExercise() {
            this.category = StringTable.DistinctCategory();
            this.leafName = StringTable.DistinctTitle();
            int count = RandomUtil.GetRandom().Next(4, 6);
            this.valueSelector = new WeightedSelector(count);
            this.values = new int[count];
            // i only advances when a new value is stored; unfilled slots hold 0, which never
            // matches a drawn value from 1 to 9.
            for (int i = 0; i < count;) {
                int value = RandomUtil.GetRandom().Next(1, 10);
                if (this.values.Contains(value)) {
                    continue;
                }
                this.values[i] = value;
                this.Choices().Add(new Core.Choice(value.ToString()));
                ++i;
            };
            this.SetModel(new ChoiceAnswer());
            this.usedAnswers = new BoundedList<int>(5);
            this.SetCorrectIndex(7);
        }
        /// <summary>
        /// Makes this instance to be formatted to a string.
        /// </summary>
        /// <param name="level">The difficulty.</param>
        public override void SetValue(int level) {
            ((Stopwatch<ChoiceAnswer>)this).Model().Index(this.valueSelector.Pick());
            int known = this.values[((Stopwatch<ChoiceAnswer>)this).Model().Index()];
            int answer = 0;
            RandomUtil.RetryWhile<int>(() => {
                // known is at most 9, so the range known+1..10 is never empty; e.g. known 3 gives
                // a total from 4 to 10.
                return answer = RandomUtil.GetRandom().Next(known + 1, 11);
            },
            (int candidate) => {
                return this.usedAnswers.Contains(candidate);
            }, 20);
            this.usedAnswers.Add(answer);
            // rest is at least 1; with total 7 and known 3 the question shows 7 and 4, and 3 is
            // the value behind the chosen index.
            int rest = answer - known;
            if (RandomUtil.NextBool()) {
                ((Stopwatch<ChoiceAnswer>)this).Model().Content(answer + StringTable.DistinctSeparator() + rest);
            }
            else {
                ((Stopwatch<ChoiceAnswer>)this).Model().Content(answer + StringTable.EqualLabel() + rest + StringTable.DistinctSuffix());
            }
        }
    }
}
