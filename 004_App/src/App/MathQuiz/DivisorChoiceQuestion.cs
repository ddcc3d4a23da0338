/*
 * Builds multiple-choice division questions. A product and one of its factors are shown through
 * FormatAtMost, the other factor is the correct answer, and random wrong numbers fill out the
 * shuffled list. SetValue maps difficulty to a factor pool and an answer count, and GetDeep
 * redraws factor pairs still held in used_combinations.
 */
using System;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz {
    class DivisorChoiceQuestion : CoreGridSelector, ICounter {
        private readonly BoundedList<Triple> used_combinations;

        /// <summary>
        /// Factor pools for difficulty 0, for 1, and for any higher value.
        /// </summary>
        private readonly int[] eilist_abc = { 1, 2, 10 };
        private readonly int[] eilist_dec = { 3, 4, 5 };
        private readonly int[] eilist_math = { 6, 7, 8, 9 };

        public DivisorChoiceQuestion() {
            category = StringTable.MultiplicationCategory();
            leafName = StringTable.DivisorChoiceTitle();
            range = new AdaptiveLevel(maximum, minimum);

			used_combinations = new BoundedList<Triple>(5);
        }

        /// <summary>
        /// Difficulty 0 gives 3 or 4 answers, 1 gives 4, and any other value gives 5.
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
        /// Returns firstsp when both bounds match, otherwise a random value from firstsp to
        /// secondsp inclusive.
        /// </summary>
        private int DepthOnTheList(int firstsp, int secondsp) {
            return (firstsp == secondsp) ? firstsp : RandomUtil.GetRandom().Next(firstsp, (secondsp + 1));
        }

        private QuizContent GetDeep(int[] nums, int offset, int socketr) {
            var request = new QuizContent();
            var base_combopair = new Triple();

            do {
                base_combopair.First = RandomUtil.RandomItem(nums);
                base_combopair.Second = RandomUtil.GetRandom().Next(1, 11);
                base_combopair.Third = base_combopair.First * base_combopair.Second;
            }
            while (used_combinations.Contains(base_combopair));

            used_combinations.Add(base_combopair);

            ((ContentItem)request).Content(ExpressionFormatter.GetInstance().FormatAtMost(base_combopair.Third, base_combopair.First));

            request.Content().Add(new Answer(base_combopair.Second.ToString(), true));

            // One slot holds the correct answer, so the wrong count is one less. Wrong values come
            // from 1 to 9 and differ from the answer and from each other. Zeros in the fresh array
            // never clash, since draws start at 1. Example: 28 with divisor 4 gives answer 7 plus
            // three others such as 2, 5 and 9.
            int[] wstnums = new int[this.DepthOnTheList(offset, socketr) - 1];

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
    }
}
