/*
 * Asks for a product given two factors, picked from a fixed set of answer choices built once in
 * the constructor. The constructor keeps the numbers that can be written as a source number times
 * 1 to 12 in at least two ways, shuffles them, keeps five and adds each as a choice in that order.
 * SetValue then draws one of those five and a source factor that divides it. It reports the
 * product's position in numbers as the answer index.
 */
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Core2;

namespace App.Quizzes
{
    internal class FactorQuiz : Game.CoreBasketSelector
    {
        private readonly Core2.BoundedList<Core2.FactorPair> recentPairs;
        private readonly int[] numbers;
        private readonly int[] factors;
        /// <summary>
        /// Indexed by minimum, which the constructor sets to 0, so SetCorrectIndex receives 4.
        /// </summary>
        private readonly int[] optionCounts = new int[] { 4, 5, 6 };

        public FactorQuiz()
        {
            category = Strings.StringTable.Text2460();
            leafName = Strings.StringTable.Text2461();
            recentPairs = new Core2.BoundedList<Core2.FactorPair>(7);
            minimum = 0;
            maximum = 2;
            range = new Core2.AdaptiveLevel(maximum, minimum);
            SetCorrectIndex(optionCounts[minimum]);
            factors = SourceNumbers();
            numbers = Enumerable.ToArray(Enumerable.Take(RandomUtil.ShuffledCopy(CommonMultiples(SourceNumbers())), 5));
            foreach (int number in numbers)
            {
                Choices().Add(new Core.Choice(number.ToString()));
            }
        }

        /// <summary>
        /// Example with 2, 5 and 10: 20 is kept as 2 × 10, 5 × 4 and 10 × 2, while 24 is dropped
        /// because only 2 × 12 stays within 12.
        /// </summary>
        private static int[] CommonMultiples(int[] divisors)
        {
            var multiples = new HashSet<int>();
            for (int multiplier = 1; multiplier <= 12; multiplier++)
            {
                foreach (int item in divisors)
                {
                    multiples.Add(item * multiplier);
                }
            }

            HashSet<int> result = new HashSet<int>();
            foreach (int candidate in multiples)
            {
                if (divisors.Where((int e) => candidate % e == 0 && candidate / e <= 12).Count() >= 2)
                {
                    result.Add(candidate);
                }
            }

            return result.ToArray();
        }

        protected virtual int[] SourceNumbers()
        {
            return new int[]
            {
                2,
                5,
                10
            };
        }

        public override void SetValue(int roundChoice)
        {
            SetCorrectIndex(optionCounts[minimum]);
            int index = 0;
            Core2.FactorPair pair = default(Core2.FactorPair);
            RandomUtil.GenerateUnique(recentPairs, delegate
            {
                // Redraws until the chosen factor divides the product with a cofactor of at most
                // 12; each kept number has at least two such factors. index and pair are captured,
                // so after GenerateUnique they hold the last draw.
                do
                {
                    index = RandomUtil.GetRandom().Next(0, numbers.Length);
                    pair.Product = numbers[index];
                    pair.FirstFactor = RandomUtil.RandomItem(factors);
                    pair.SecondFactor = pair.Product / pair.FirstFactor;
                } while (pair.SecondFactor > 12 || pair.Product % pair.FirstFactor != 0);
                return pair;
            }, 20);
            NumberWords.ChoiceAnswer answer = new NumberWords.ChoiceAnswer();
            answer.Index(index);
            answer.Content(string.Format(StringTable.Text1229(), pair.FirstFactor, pair.SecondFactor));
            SetModel(answer);
        }
    }
}
