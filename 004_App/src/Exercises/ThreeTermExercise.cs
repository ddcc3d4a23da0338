/*
 * Builds a question from three numbers up to five and two answer items, each tied to one of two
 * picked patterns. The order cycle picks Standard or Adjusted, and its integer value indexes
 * patterns, so patterns[0] with ChoiceLabelA marks Standard and patterns[1] with ChoiceLabelB
 * marks Adjusted. In Standard the third number is the sum of the first two; Adjusted shifts it by
 * a signed random offset. The mode cycle only changes the display order, and candidates are
 * checked against usedTriples.
 */
namespace Exercises {
    using App.Strings;
    using Core2;
    using NumberWords;

    /// <summary>
    /// Creates questions on three numbers up to five where one is the sum of the other two.
    /// </summary>
    internal class ThreeTermExercise : Game.CoreNestedSelector {
        private enum ThreeTermMode {
            Plain = 0,
            Shuffled = 1
        }

        /// <summary>
        /// The numeric values index patterns, so they must stay 0 and 1.
        /// </summary>
        private enum ThreeTermOrder {
            Standard = 0,
            Adjusted = 1
        }

        private Pattern[] patterns;
        private ShuffledCycle<ThreeTermOrder> orders;
        private BoundedList<RandomUtil.Triple<int, int, int>> usedTriples;
        private ShuffledCycle<ThreeTermMode> modes;
        /// <summary>
        /// Initializes a new instance of the <see cref="ThreeTermExercise"/> class.
        /// </summary>
        public ThreeTermExercise() {
            this.category = StringTable.SmallNumbersCategory();
            this.leafName = StringTable.ThreeTermTitle();
            this.patterns = ActionPicker.PickPatterns(2);
            this.Items().Add(new ActionItem(StringTable.ChoiceLabelA(), this.patterns[0]));
            this.Items().Add(new ActionItem(StringTable.ChoiceLabelB(), this.patterns[1]));
            this.SetModel(new ActionContent());
            this.usedTriples = new BoundedList<RandomUtil.Triple<int, int, int>>(5);
            this.orders = new ShuffledCycle<ThreeTermOrder>(new ThreeTermOrder[0]);
            this.modes = new ShuffledCycle<ThreeTermMode>(new ThreeTermMode[0]);
        }
        /// <summary>
        /// Makes this instance to be formatted to a string.
        /// </summary>
        /// <param name="level">The difficulty.</param>
        public override void SetValue(int level) {
            var order = this.orders.Next();
            ((Stopwatch<ActionContent>)this).Model().Action(this.patterns[(int)order]);
            var triple = RandomUtil.MakeTriple<int, int, int>(0, 0, 0);
            var mode = this.modes.Next();
            RandomUtil.RetryWhile<RandomUtil.Triple<int, int, int>>(() => {
                triple.Third = RandomUtil.GetRandom().Next(2, 6);
                triple.First = RandomUtil.GetRandom().Next(1, triple.Third);
                // Third is 2..5 and First is 1..Third-1, so Second is at least 1; e.g. Third 5 and
                // First 2 give 2, 3, 5.
                triple.Second = triple.Third - triple.First;
                if (order == ThreeTermOrder.Adjusted) {
                    int tmp;
                    do {
                        // A signed offset of 1 or 2 is redrawn until Third stays within 1..5; e.g.
                        // 5 plus 2 gives 7, which is rejected.
                        tmp = triple.Third + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 3);
                    } while (tmp < 1 || tmp > 5);
                    triple.Third = tmp;
                }
                return triple;
            },
            (RandomUtil.Triple<int, int, int> candidate) => {
                return this.usedTriples.Contains(candidate);
            }, 20);
            if (mode == ThreeTermMode.Plain) {
                ((Stopwatch<ActionContent>)this).Model().Content(string.Format(StringTable.ThreeTermFormat(), triple.First, triple.Second, triple.Third));
            }
            else {
                ((Stopwatch<ActionContent>)this).Model().Content(string.Format(StringTable.ThreeTermShuffledFormat(), triple.Third, triple.First, triple.Second));
            }
        }
    }
}
