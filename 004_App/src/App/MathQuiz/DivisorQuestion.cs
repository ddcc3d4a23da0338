/*
 * Produces a division question with a list of candidate quotients. A product from a
 * difficulty-dependent factor pool is divided by that factor, the other factor is marked correct,
 * and random wrong answers are added before shuffling. Each triple is checked against a short list
 * of recent ones before use, and FormatQuestion renders the prompt.
 */
using System;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz {
    class DivisorQuestion : CoreBalloonSelector, ICounter {
        private readonly BoundedList<Triple> used_combinations;

        private readonly int[] eilist_abc = { 1, 2, 10 };
        private readonly int[] eilist_dec = { 3, 4, 5 };
        private readonly int[] eilist_math = { 6, 7, 8, 9 };

        public DivisorQuestion() {
            category = StringTable.MultiplicationCategory();
            leafName = StringTable.DivisorTitle();
            range = new AdaptiveLevel(maximum, minimum);

            used_combinations = new BoundedList<Triple>(5);
        }

        /// <summary>
        /// Difficulty 0 uses factors 1, 2 and 10 with 3 or 4 answers. 1 uses 3 to 5 with 4 answers,
        /// and any other value uses 6 to 9 with 5 answers.
        /// </summary>
        public override void SetValue(int diff) {
            if(diff == 0) {
                this.SetModel(GetDeep(eilist_abc, 3, 4));
            }
            else if(diff == 1) {
                this.SetModel(GetDeep(eilist_dec, 4,4));
            }
            else {
                this.SetModel(GetDeep(eilist_math, 5,5));

            }
        }

        /// <summary>
        /// Answer count: the single value when both bounds are equal, else a random pick in the
        /// inclusive range.
        /// </summary>
        private int RiList(int firstsp, int secondsp) {
            return (firstsp == secondsp) ? firstsp : RandomUtil.GetRandom().Next(firstsp, (secondsp + 1));
        }

        private QuizContent GetDeep(int[] nums, int offset, int socketr) {
            var request = new QuizContent();
            var base_combopair = new Triple();

            // Redraws until the triple is not among the recent ones. The accepted triple is then
            // added so later calls check against it.
            do {
                base_combopair.First = RandomUtil.RandomItem(nums);
                base_combopair.Second = RandomUtil.GetRandom().Next(1, 11);
                base_combopair.Third = base_combopair.First * base_combopair.Second;
            }
            while (used_combinations.Contains(base_combopair));
            used_combinations.Add(base_combopair);

            ((ContentItem)request).Content(this.FormatQuestion(base_combopair.Third, base_combopair.First));

            request.Content().Add(new Answer(base_combopair.Second.ToString(), true));

            // Wrong answers are drawn from 1 to 9, rejected if equal to the correct quotient or
            // already chosen. At most four are needed and at least eight candidates remain, so the
            // loop always finds enough.
            int[] wstnums = new int[this.RiList(offset, socketr) - 1];
            int index = 0;

            while (index < wstnums.Length) {
                int rndnumber;
                do {
                    rndnumber = RandomUtil.GetRandom().Next(1, 10);
                }
                while (rndnumber == base_combopair.Second || Array.IndexOf<int>(wstnums, rndnumber) != -1);

                wstnums[index] = rndnumber;
                index++;
            }

            foreach (int num in wstnums) {
                request.Content().Add(new Answer(num.ToString(), false));
            }

            RandomUtil.Shuffle<Answer>(request.Content());

            return request;
        }

        /// <summary>
        /// Argument 0 is the dividend, 1 the divisor and 2 the divide symbol.
        /// </summary>
        protected string FormatQuestion(int c, int sb) {
            return string.Format(StringTable.DivisorFormat(), c, sb, ExpressionFormatter.GetInstance().divideSymbol);
        }
    }
}
