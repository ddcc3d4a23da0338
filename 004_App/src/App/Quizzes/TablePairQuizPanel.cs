/*
 * Drills sums of two positive numbers using five distinct targets from 2..10, each a choice. The
 * constructor builds a shuffled list of pairs summing to a target and sets the count from
 * ChoiceCounts by the current level. SetValue reapplies that count from the range's level and
 * picks a target index with the weighted selector. CreateQuestion then walks the shared pair list
 * to the next pair with that sum.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using System.Collections.Generic;
using System.Linq;

namespace App.Quizzes
{
    internal class TablePairQuizPanel : CoreBasketSelector, ICounter
    {
        public TablePairQuizPanel()
        {
            this.category = StringTable.YA();
            this.leafName = StringTable.Ya();
            this.maximum = 2;
            this.minimum = 0;
            this.range = new AdaptiveLevel(this.maximum, this.minimum);
            // ChoiceCounts gives 5, 7 or 10 for levels 0, 1 and 2.
            base.SetCorrectIndex(TablePairQuizPanel.ChoiceCounts[this.range.GetLevel()]);
            int[] array = new[]
            {
                2,
                3,
                4,
                5,
                6,
                7,
                8,
                9,
                10
            };
            RandomUtil.Shuffle(array);
            this.numbers = new int[5];
            this.numberSelector = new WeightedSelector(this.numbers.Length);
            // Shuffling 2..10 and copying the first five yields five distinct targets without any
            // retries.
            System.Array.Copy(array, 0, this.numbers, 0, this.numbers.Length);
            foreach (int num in this.numbers)
            {
                base.Choices().Add(new Core.Choice(num.ToString()));
            }
            var list = new List<int[]>();
            for (int j = 1; j < 10; j++)
            {
                for (int k = 1; k + j <= 10; k++)
                {
                    if (((IEnumerable<int>)this.numbers).Contains(j + k))
                    {
                        list.Add(new[]
                        {
                            j,
                            k
                        });
                    }
                }
            }
            this.pairs = list;
            RandomUtil.Shuffle(this.pairs);
            this.pairIndex = 0;
            this.lastSum = 0;
        }

        public override void SetValue(int p)
        {
            // Uses the range's current level rather than p.
            base.SetCorrectIndex(TablePairQuizPanel.ChoiceCounts[this.range.GetLevel()]);
            int num;
            do
            {
                num = this.numberSelector.Pick();
            }
            while (this.lastSum == this.numbers[num] && this.lastSum < 5);
            this.SetModel(this.CreateQuestion(num));
        }

        private static readonly int[] ChoiceCounts = new[]
        {
            5,
            7,
            10
        };

        private ChoiceAnswer CreateQuestion(int p)
        {
            int num = this.numbers[p];
            var answer = new ChoiceAnswer();
            answer.Index(p);
            int num2 = 0;
            // num2 starts at 0, below every target, so the loop advances at least once, and
            // lastSum ends equal to the target.
            while (num2 != num)
            {
                int num3 = this.pairIndex + 1;
                this.pairIndex = num3;
                // On wrap, reshuffles until the first pair's sum differs from the last one used.
                // The five distinct targets guarantee that another sum exists.
                if (num3 >= this.pairs.Count)
                {
                    int num4 = this.pairs[this.pairIndex - 1][0] + this.pairs[this.pairIndex - 1][1];
                    do
                    {
                        this.pairIndex = 0;
                        RandomUtil.Shuffle(this.pairs);
                    }
                    while (this.pairs[0][0] + this.pairs[0][1] == num4);
                }
                num2 = this.pairs[this.pairIndex][0] + this.pairs[this.pairIndex][1];
                this.lastSum = num2;
            }
            RandomUtil.SortDescending(this.pairs[this.pairIndex]);
            answer.Content(this.FormatPairText(this.pairs[this.pairIndex][0], this.pairs[this.pairIndex][1]));
            return answer;
        }

        protected string FormatPairText(int p, int q)
        {
            // Uses the same pattern key as ChoiceDrillPanel.Model, but with the plus symbol.
            return string.Format(StringTable.ve(), p, q, ExpressionFormatter.GetInstance().plusSymbol);
        }

        private readonly int[] numbers;

        private List<int[]> pairs;

        private WeightedSelector numberSelector;

        private int lastSum;

        private int pairIndex;
    }
}
