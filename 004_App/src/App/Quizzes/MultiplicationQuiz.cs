/*
 * Builds multiple-choice items that show a product and one factor and ask for the other factor.
 * BuildQuestion draws a triple that is not in recentTriples and adds the true multiplier as the
 * correct answer. It then adds three or four different wrong values from 1 to 12 and shuffles all
 * the answers together.
 */
using System;
using App.Strings;
using Core2;

namespace App.Quizzes
{
    internal class MultiplicationQuiz : Game.CoreBalloonSelector
    {
        private readonly Core2.BoundedList<Core2.ProductTriple> recentTriples;
        private readonly int[] factors;

        public MultiplicationQuiz()
        {
            category = Strings.StringTable.Text2454();
            leafName = Strings.StringTable.Text2455();
            recentTriples = new Core2.BoundedList<Core2.ProductTriple>(5);
            factors = Factors();
        }

        protected virtual int[] Factors()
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

        /// <summary>
        /// Random.Next excludes its upper bound, so adding 1 to max makes max reachable; with 4 and
        /// 5 the count is 4 or 5.
        /// </summary>
        private int PickCount(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            return RandomUtil.GetRandom().Next(min, max + 1);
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
            // One answer is the correct one, so a count of 5 leaves 4 wrong values. The array
            // starts at 0, which no candidate of 1 or more can match, so unfilled slots never
            // block the IndexOf check.
            int[] wrong = new int[PickCount(minCount, maxCount) - 1];
            int filled = 0;
            while (filled < wrong.Length)
            {
                int candidate = RandomUtil.GetRandom().Next(1, 13);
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

        [MethodMarker]
        protected virtual string FormatAnswer(int product, int factor)
        {
            return string.Format(StringTable.Text1234(), product, factor);
        }
    }
}
