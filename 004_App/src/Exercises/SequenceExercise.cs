/*
 * Offers three distinct steps from 1 to 4 as the choices and asks about two numbers up to five
 * that differ by the step chosen for each question. The index picked by stepSelector is stored as
 * the model's Duration and read back to find the step, so choice i and steps[i] must correspond.
 * Each question also sets the model's maximum, Ease, Delay and Scale from the Pacer level, Deck,
 * Pool and ComputeWeight. A shuffled cycle of directions decides the order in which the two
 * numbers appear.
 */
namespace Exercises {
    using System.Linq;
    using App.Strings;
    using Core2;
    using NumberWords;

    /// <summary>
    /// Creates questions on pairs of numbers up to five that differ by a chosen step.
    /// </summary>
    internal class SequenceExercise : Game.ExerciseBase {
        private enum SequenceDirection {
            Forward = 0,
            Backward = 1
        }

        private ShuffledCycle<SequenceDirection> directions;
        private int[] steps;
        private WeightedSelector stepSelector;
        private BoundedList<RandomUtil.UnorderedPair<int, int>> usedPairs;

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceExercise"/> class.
        /// </summary>
        public SequenceExercise() {
            this.Category = StringTable.SmallNumbersCategory();
            this.Title2 = StringTable.SequenceTitle();
            this.stepSelector = new WeightedSelector(3);
            this.steps = new int[3];
            // i only advances on a new step; unfilled slots hold 0, which never equals a step from
            // 1 to 4.
            for (int i = 0; i < 3;) {
                int step = RandomUtil.GetRandom().Next(1, 5);
                if (this.steps.Contains(step)) {
                    continue;
                }
                this.steps[i] = step;
                ((ChoiceGroup)this).Choices().Add(new Core2.Choice(step.ToString(), i));
                ++i;
            };
            this.SetModel(new TweenSettings());
            this.usedPairs = new BoundedList<RandomUtil.UnorderedPair<int, int>>(5);
            this.Pacer = new AdaptiveLevel(2, 1);
            this.directions = new ShuffledCycle<SequenceDirection>(new SequenceDirection[0]);
        }
        /// <summary>
        /// Makes this instance to be formatted to a string.
        /// </summary>
        /// <param name="level">The difficulty.</param>
        public override void SetValue(int level) {
            var direction = this.directions.Next();
            this.SetMaximum(Game.ExerciseBase.Model(this.Pacer.GetLevel()));
            ((Stopwatch<TweenSettings>)this).Model().Duration(this.stepSelector.Pick());
            ((Stopwatch<TweenSettings>)this).Model().Ease(this.Deck.Next());
            ((Stopwatch<TweenSettings>)this).Model().Delay(this.Pool.Pick());
            ((Stopwatch<TweenSettings>)this).Model().Scale(this.ComputeWeight(this.Pacer.GetLevel()));
            // Duration holds the index set just above, not a time, so it selects the step.
            int step = this.steps[((Stopwatch<TweenSettings>)this).Model().Duration()];
            var pair = RandomUtil.MakeUnorderedPair<int, int>(0, 0);
            RandomUtil.RetryWhile<RandomUtil.UnorderedPair<int, int>>(() => {
                // First is step+1..5 and Second = First - step, so Second is at least 1; e.g. step
                // 3 allows 4 and 1 or 5 and 2, while step 4 allows only 5 and 1.
                pair.First = RandomUtil.GetRandom().Next(step + 1, 6);
                pair.Second = pair.First - step;
                return pair;
            },
            (RandomUtil.UnorderedPair<int, int> candidate) => {
                return this.usedPairs.Contains(candidate);
            }, 20);
            // Forward puts the smaller number first, Backward the larger.
            if (direction == SequenceDirection.Forward) {
                if (RandomUtil.NextBool()) {
                    ((Stopwatch<TweenSettings>)this).Model().Content(string.Format(StringTable.SequenceFormatA(), pair.Second, pair.First));
                }
                else {
                    ((Stopwatch<TweenSettings>)this).Model().Content(string.Format(StringTable.SequenceFormatB(), pair.Second, pair.First));
                }
            }
            else {
                ((Stopwatch<TweenSettings>)this).Model().Content(string.Format(StringTable.SequenceFormatC(), pair.First, pair.Second));
            }
        }
    }
}
