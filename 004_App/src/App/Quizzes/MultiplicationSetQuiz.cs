/*
 * Builds multiple-choice items from a product and one factor, asking for the other factor, for the
 * tables returned by Tables. Each item uses a triple not in recentTriples. It carries the true
 * multiplier as its correct answer along with three or four different wrong values, and all of
 * them are shuffled together.
 */
using System;
using App.Strings;
using Core2;

namespace App.Quizzes
{
    internal class MultiplicationSetQuiz : Game.CoreGridSelector
    {
        private Core2.BoundedList<Core2.ProductTriple> recentTriples;

        private int[] factors;

        public MultiplicationSetQuiz()
        {
            category = Strings.StringTable.Text2456();
            leafName = Strings.StringTable.Text2457();
            recentTriples = new Core2.BoundedList<Core2.ProductTriple>(5);
            factors = Tables();
        }

        protected virtual int[] Tables()
        {
            return new int[3]
            {
                2,
                5,
                10
            };
        }

        public override void SetValue(int roundChoice)
        {
            SetModel(BuildQuestion(factors, 4, 5));
        }

        private NumberWords.QuizContent BuildQuestion(int[] choices, int minCount, int maxCount)
        {
            var content = new NumberWords.QuizContent();
            Core2.ProductTriple triple = default(Core2.ProductTriple);
            do
            {
                triple.FirstFactor = RandomUtil.RandomItem(choices);
                triple.SecondFactor = RandomUtil.GetRandom().Next(1, 13);
                triple.Product = triple.FirstFactor * triple.SecondFactor;
            } while (recentTriples.Contains(triple));
            recentTriples.Add(triple);
            ((Core.ContentItem)content).Content(FormatAnswer(triple.Product, triple.FirstFactor));
            content.Content().Add(new Core.Answer(triple.SecondFactor.ToString(), true));
            // PickCount(4, 5) minus the one correct answer gives 3 or 4 wrong slots, which start
            // at 0 and so never equal a candidate.
            int[] wrong = new int[PickCount(minCount, maxCount) - 1];
            int filled = 0;
            while (filled < wrong.Length)
            {
                // Wrong values come from 1 to 9, while the correct multiplier can be as high as
                // 12; at least eight candidates stay free for at most four slots.
                int candidate = RandomUtil.GetRandom().Next(1, 10);
                if (candidate == triple.SecondFactor || Array.IndexOf(wrong, candidate) != -1)
                {
                    continue;
                }
                wrong[filled] = candidate;
                filled++;
            }
            foreach (int value in wrong)
            {
                content.Content().Add(new Core.Answer(value.ToString(), false));
            }
            RandomUtil.Shuffle(content.Content());
            return content;
        }

        private int PickCount(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            return RandomUtil.GetRandom().Next(min, max + 1);
        }

        [MethodMarker]
        protected virtual string FormatAnswer(int product, int factor)
        {
            return string.Format(StringTable.Text1188(), product, factor);
        }
    }
}
