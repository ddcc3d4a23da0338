/*
 * Creates timed true-or-false multiplication statements. SetValue picks a factor pool and time
 * limit by difficulty. GetCombinations reads the layout from Parent(). In the Wide layout it shows
 * a true equation. In any other layout it keeps the true product but shifts the second factor so
 * the equation is false. Pairs are checked against a bounded list of recent ones, and the factor
 * order may be swapped after recording.
 */
using NumberWords;
using App.Strings;
using Core2;
using Game;

namespace App.MathQuiz {
    class FactorChoiceQuestion : TimedExerciseBase, ICounter {
        private readonly int[] eilist_abc = {1, 2, 10};
        private readonly int[] eilist_dec = { 3, 4, 5};
        private readonly int[] eilist_math = {6, 7, 8, 9};
        private readonly BoundedList<UnorderedPair> used_combinations;

        public FactorChoiceQuestion() {
            Category = StringTable.MultiplicationCategory();
            Title4 = StringTable.FactorChoiceTitle();
            Pacer = new AdaptiveLevel(Stage, Tier);

            Hint = ExpressionFormatter.GetInstance().betweenStart;
            Explanation = ExpressionFormatter.GetInstance().betweenEnd;

            used_combinations = new BoundedList<UnorderedPair>(5);
        }

        /// <summary>
        /// Difficulty 0 gets factors 1, 2 and 10 with the long limit, 1 gets 3 to 5 with the medium
        /// limit, and any other value gets 6 to 9 with the short limit.
        /// </summary>
        public override void SetValue(int diff) {
            if(diff == 0) {
                base.SetModel(this.GetCombinations(eilist_abc));
                ((Question)this).Model(Question.LongLimit);
            }
            else if(diff == 1) {
                base.SetModel(this.GetCombinations(eilist_dec));
                ((Question)this).Model(Question.MediumLimit);
            }
            else {
                base.SetModel(this.GetCombinations(eilist_math));
                ((Question)this).Model(Question.ShortLimit);
            }   
        }

        private Placement GetCombinations(int[] nums) {
            var request = new Placement();
            // Position is copied into the placement and also decides whether the shown equation
            // holds.
            request.Position = ((Question)this).Parent();

            if (request.Position == Layout.Wide) {
                var base_combopair = default(UnorderedPair);

                do {
                    base_combopair.First = RandomUtil.RandomItem(nums);
                    base_combopair.Second = RandomUtil.GetRandom().Next(1, 11);
                    base_combopair.Third = base_combopair.First * base_combopair.Second;
                }
                while (used_combinations.Contains(base_combopair));
                used_combinations.Add(base_combopair);

                // The swap happens after recording, so the recent list holds the pre-swap order.
                if (RandomUtil.NextBool()) {
                    RandomUtil.Swap(ref base_combopair.First, ref base_combopair.Second);
                }

                request.Content(this.FormatQuestion(base_combopair.First, base_combopair.Second, base_combopair.Third));
            }
            else {
                var shifted_combopair = default(UnorderedPair);

                do {
                    shifted_combopair.First = RandomUtil.RandomItem(nums);
                    shifted_combopair.Second = RandomUtil.GetRandom().Next(1, 11);
                    shifted_combopair.Third = shifted_combopair.First * shifted_combopair.Second;

                    // The shift is 1 to 4 in either direction and is redrawn until the factor lies
                    // within 1 to 10. The shown factor therefore always differs from the correct
                    // one, and the product no longer matches. Example: 3×6=18 shifted by -2 shows
                    // 3×4=18.
                    int correct = shifted_combopair.Second;
                    do {
                        shifted_combopair.Second = correct + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 5);
                    }
                    while (shifted_combopair.Second < 1 || shifted_combopair.Second > 10);
                }
                while (used_combinations.Contains(shifted_combopair));
                used_combinations.Add(shifted_combopair);

                if (RandomUtil.NextBool()) {
                    RandomUtil.Swap(ref shifted_combopair.First, ref shifted_combopair.Second);
                }

                request.Content(this.FormatQuestion(shifted_combopair.First, shifted_combopair.Second, shifted_combopair.Third));
            }

            return request;
        }

        /// <summary>
        /// Fills FactorFormat with both factors, the product and the times symbol.
        /// </summary>
        protected string FormatQuestion(int first, int second, int product) {
            return string.Format(StringTable.FactorFormat(), first, second, product, ExpressionFormatter.GetInstance().timesSymbol);
        }
    }
}
