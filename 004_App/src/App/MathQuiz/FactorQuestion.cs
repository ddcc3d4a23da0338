/*
 * Produces timed true-or-false division statements of the form product, divide symbol, factor,
 * quotient. Difficulty picks the divisor pool and the time limit. The layout from Parent() decides
 * truth: Wide shows the true quotient, and other layouts replace it with a nearby wrong value.
 * Each accepted triple joins a bounded recent list that later draws are checked against.
 */
using NumberWords;
using App.Strings;
using Core2;
using Game;

namespace App.MathQuiz {
    class FactorQuestion : TimedExerciseBase, ICounter {
        private readonly BoundedList<Triple> used_combinations;

        private readonly int[] eilist_abc = { 1, 2, 10 };
        private readonly int[] eilist_dec = { 3, 4, 5 };
        private readonly int[] eilist_math = { 6, 7, 8, 9 };

        public FactorQuestion() {
            Category = StringTable.MultiplicationCategory();
            Title4 = StringTable.FactorTitle();
            Pacer = new AdaptiveLevel(Stage, Tier);

            Hint = ExpressionFormatter.GetInstance().betweenStart;
            Explanation = ExpressionFormatter.GetInstance().betweenEnd;

            used_combinations = new BoundedList<Triple>(5);
        }

        /// <summary>
        /// Difficulty 0 pairs divisors 1, 2 and 10 with the long limit, 1 pairs 3 to 5 with the
        /// medium limit, and any other value pairs 6 to 9 with the short limit.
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
            request.Position = ((Question)this).Parent();

            // Wide shows the triple as drawn, so the statement holds. Example: 4 and 6 give 24 ÷ 4
            // = 6.
            if (request.Position == Layout.Wide) {
                var base_combopair = default(Triple);

                do {
                    base_combopair.First = RandomUtil.RandomItem(nums);
                    base_combopair.Second = RandomUtil.GetRandom().Next(1, 11);
                    base_combopair.Third = base_combopair.First * base_combopair.Second;
                }
                while (used_combinations.Contains(base_combopair));
                used_combinations.Add(base_combopair);

                request.Content(this.FormatQuestion(base_combopair.Third, base_combopair.First, base_combopair.Second));
            }
            else {
                var shifted_combopair = default(Triple);

                do {
                    shifted_combopair.First = RandomUtil.RandomItem(nums);
                    shifted_combopair.Second = RandomUtil.GetRandom().Next(1, 11);
                    shifted_combopair.Third = shifted_combopair.First * shifted_combopair.Second;

                    // Only the shown quotient changes, by 1 to 4 up or down and within 1 to 10, so
                    // the statement is always false. For 24 ÷ 4, a shift of +3 shows 9. The
                    // shifted triple is the one recorded.
                    int correct = shifted_combopair.Second;
                    do {
                        shifted_combopair.Second = correct + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 5);
                    }
                    while (shifted_combopair.Second < 1 || shifted_combopair.Second > 10);
                }
                while (used_combinations.Contains(shifted_combopair));
                used_combinations.Add(shifted_combopair);

                request.Content(this.FormatQuestion(shifted_combopair.Third, shifted_combopair.First, shifted_combopair.Second));
            }

            return request;
        }

        /// <summary>
        /// Uses FactorFormat with the divide symbol, placing the product first.
        /// </summary>
        protected string FormatQuestion(int product, int factor, int other) {
            return string.Format(StringTable.FactorFormat(), product, factor, other, ExpressionFormatter.GetInstance().divideSymbol);
        }
    }
}
