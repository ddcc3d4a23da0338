/*
 * Shows a run of one symbol, split into groups, and offers numeric answers for how many symbols
 * there are. Do draws the count within the level's range while avoiding the last few counts kept
 * in usedSums. It then picks the symbol through a weighted selector, writes the grouped string as
 * the question, and fills the answer options around the true count. Level 0 and every other level
 * map to two fixed parameter sets.
 */
using System;
using System.Linq;
using System.Text;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Exercises
{
    class ChallengeGame : CoreGridSelector, ICounter
    {
        WeightedSelector symbolPicker;
        /// <summary>
        /// Holds recent counts and is built with a bound of 3, so the same count is not asked again
        /// right away.
        /// </summary>
        BoundedList<int> usedSums;

        public ChallengeGame()
        {
            category = StringTable.CountingCategory();
            leafName = StringTable.CountingDescription();
            range = new AdaptiveLevel(maximum, minimum);

            symbolPicker = new WeightedSelector(RandomUtil.Symbols.Length);
            SetModel(new QuizContent());

            usedSums = new BoundedList<int>(3);
        }

        public override void SetValue(int level)
        {
            // Only level 0 gets the small range; levels 1 and 2 and any other value all use
            // Medium.
            switch (level)
            {
                case 0:
                    Easy();
                    break;
                case 1:
                    Medium();
                    break;
                default:
                    Medium();
                    break;
            }
        }

        void Do(int minSum, int maxSum, int minCount, int maxCount)
        {
            int sum = 0;
            ((Stopwatch<QuizContent>)this).Model().Content().Clear();
            // The count is redrawn while it is already in usedSums, with 20 passed as the attempt
            // limit. It is recorded only after it is accepted.
            RandomUtil.RetryWhile(() => sum = RandomUtil.GetRandom().Next(minSum, maxSum + 1), s => usedSums.Contains(s), 20);
            usedSums.Add(sum);

            char symbol = RandomUtil.Symbols[symbolPicker.Pick()];
            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(GetExpressionString(symbol, sum));

            // The option count is drawn inclusively from minCount..maxCount. The correct sum is
            // passed along with the same minSum and maxSum the count came from.
            RandomUtil.FillIntOptions(RandomUtil.GetRandom().Next(minCount, maxCount + 1), ((Stopwatch<QuizContent>)this).Model().Content(), sum,
            minSum, maxSum, 1, 6, null, null);
        }

        /// <summary>
        /// Counts up to 3 become single symbols joined by the separator. Larger counts are cut into
        /// groups of 2 or 3 symbols, with each group written back to back.
        /// </summary>
        static string GetExpressionString(char symbol, int sum)
        {
            if (sum == 1)
            {
                return symbol.ToString(); 
            }

            StringBuilder sb;
            int i;
            if (sum <= 3)
            {
                sb = new StringBuilder();
                for (i = 0; i < sum; i++)
                {
                    sb.Append(symbol);
                    if (i != sum - 1)
                    {
                        sb.Append(StringTable.SymbolSeparator());
                    }
                }
                return sb.ToString();
            }

            StringBuilder stringBuilder = new StringBuilder();

            int remainingSum = sum;

            do
            {
                // Next(2, 4) yields 2 or 3. If taking that many would leave fewer than 2, the step
                // is changed: a remainder of 4 takes 2 instead of 3, and any other remainder (then
                // 2 or 3) is taken whole, so no group has a single symbol. For 7: 3 leaves 4, then
                // 3 would leave 1 so 2 is taken, then the last 2, giving groups 3, 2, 2.
                int nextNumber = RandomUtil.GetRandom().Next(2, 4);

                if (remainingSum - nextNumber < 2)
                {
                    if (nextNumber == 3 && remainingSum == 4)
                    {
                        nextNumber = 2;
                    }
                    else
                    {
                        nextNumber = remainingSum;
                    }
                }
                stringBuilder.Append(symbol, nextNumber);
                remainingSum -= nextNumber;

                if (remainingSum != 0)
                {
                    stringBuilder.Append(StringTable.SymbolSeparator());
                }
            }
            while (remainingSum != 0);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Easy asks for counts 1..5 with 3 or 4 options. Medium asks for 4..10, so its expressions
        /// always go through the grouping branch.
        /// </summary>
        void Easy()
        {
            Do(1, 5, 3, 4);
        }

        void Medium()
        {
            Do(4, 10, 3, 4);
        }
    }
}
