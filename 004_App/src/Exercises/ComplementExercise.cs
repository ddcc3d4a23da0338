/*
 * Builds a timed question from a number from 11 to 19 and a units value, and shows the two joined
 * by the complement separator. The model's Position is copied from the parent and decides the
 * form: in the stacked layout the units value is shifted away from the true units digit, otherwise
 * it matches it. Hint and Explanation hold the two choice labels, and the Pacer level sets the
 * time limit before each question.
 */
namespace Exercises {
    using App.Strings;
    using Core2;
    using NumberWords;

    /// <summary>
    /// Creates timed questions on numbers from 11 to 19 and their units.
    /// </summary>
    internal class ComplementExercise : Game.TimedExerciseBase {
        private const Layout WideLayout = Layout.Wide;
        /// <summary>
        /// Compared with the model's Position to decide whether the units value gets shifted.
        /// </summary>
        private const Layout StackedLayout = Layout.Stacked;
        private BoundedList<RandomUtil.Pair<int, int>> usedPairs;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComplementExercise"/> class.
        /// </summary>
        public ComplementExercise() {
            this.Category = StringTable.ComplementCategory();
            this.Title4 = StringTable.ComplementTitle();
            this.Pacer = new AdaptiveLevel(2, 1);
            this.SetModel(new Placement());
            this.Hint = StringTable.ChoiceLabelA();
            this.Explanation = StringTable.ChoiceLabelB();
            this.usedPairs = new BoundedList<RandomUtil.Pair<int, int>>(5);
        }
        /// <summary>
        /// Makes this instance to be formatted to a string.
        /// </summary>
        /// <param name="level">The difficulty.</param>
        public override void SetValue(int level) {
            ((Question)this).Model(Game.TimedExerciseBase.Model(this.Pacer.GetLevel()));
            ((Stopwatch<Placement>)this).Model().Position = ((Question)this).Parent();
            var pair = RandomUtil.MakePair<int, int>(0, 0);
            // The generator overwrites the captured pair, so after RetryWhile returns, pair holds
            // the last candidate drawn; candidates already in usedPairs are regenerated.
            RandomUtil.RetryWhile<RandomUtil.Pair<int, int>>(() => {
                pair.First = RandomUtil.GetRandom().Next(11, 20);
                // Next excludes its upper bound, so First is 11..19 and Second is 1..9; e.g. 14
                // gives 4.
                pair.Second = pair.First - 10;
                if (((Stopwatch<Placement>)this).Model().Position == StackedLayout) {
                    int tmp;
                    do {
                        // A signed offset of 1 to 3 is redrawn until the result stays within 1..9;
                        // e.g. 8 with an offset of +3 gives 11, which is rejected.
                        tmp = pair.Second + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 4);
                    } while (tmp < 1 || tmp > 9);
                    pair.Second = tmp;
                }
                return pair;
            },
            (RandomUtil.Pair<int, int> candidate) => {
                return this.usedPairs.Contains(candidate);
            }, 20);
            this.usedPairs.Add(pair);
            ((Stopwatch<Placement>)this).Model().Content(pair.First + StringTable.ComplementSeparator() + pair.Second);
        }
    }
}
