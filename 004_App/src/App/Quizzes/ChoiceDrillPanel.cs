/*
 * Builds a subtraction exercise over five distinct digits. The constructor makes one choice per
 * digit and a shuffled list of pairs from 0..9 whose difference is one of them. SetValue picks a
 * digit index with a weighted selector, and CreateQuestion advances through the shared pair list
 * to a pair with that difference. The level passed in selects which choiceCounts entry goes to
 * SetCorrectIndex.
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
    internal class ChoiceDrillPanel : CoreBasketSelector, ICounter
    {
        public ChoiceDrillPanel()
        {
            this.category = StringTable.YE();
            this.leafName = StringTable.Ye();
            this.maximum = 2;
            this.minimum = 1;
            this.range = new AdaptiveLevel(this.maximum, this.minimum);
            // GetLevel's result indexes choiceCounts, so it must stay within 0..2.
            base.SetCorrectIndex(this.choiceCounts[this.range.GetLevel()]);
            this.numberSelector = new WeightedSelector(5);
            this.numbers = new List<int>(5);
            int num = 0;
            // Capacity is 5 and the list never grows past it, so the loop ends after five distinct
            // values from 0..8. A duplicate draw decrements num so the same slot is drawn again.
            while (num < this.numbers.Capacity)
            {
                int num2 = RandomUtil.GetRandom().Next(0, 9);
                if (this.numbers.Contains(num2))
                {
                    num--;
                }
                else
                {
                    this.numbers.Add(num2);
                    base.Choices().Add(new Core.Choice(num2.ToString()));
                }
                num++;
            }
            this.pairs = new List<DifferencePair>();
            // Operands stop at 9 here. Both orders are tested, so for digit 2 the pair (7,5) is
            // added from both the (7,5) and the (5,7) iteration.
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (i != 0 || j != 0)
                    {
                        if (this.numbers.Contains(i - j))
                        {
                            this.pairs.Add(new DifferencePair(i, j));
                        }
                        if (this.numbers.Contains(j - i))
                        {
                            this.pairs.Add(new DifferencePair(j, i));
                        }
                    }
                }
            }
            RandomUtil.Shuffle(this.pairs);
            this.pairIndex = 0;
            this.lastPair = new DifferencePair(-1, -1);
        }

        public override void SetValue(int p)
        {
            int index = this.numberSelector.Pick();
            this.SetModel(this.CreateQuestion(index));
            // p indexes choiceCounts, giving 5, 7 or 10 for levels 0, 1 and 2; any other value
            // throws IndexOutOfRangeException.
            base.SetCorrectIndex(this.choiceCounts[p]);
        }

        private ChoiceAnswer CreateQuestion(int p)
        {
            var answer = new ChoiceAnswer();
            answer.Index(p);
            int num = -1;
            // Always runs once, since num starts at −1 and digits are 0 or more. It stops at the
            // next pair whose Difference equals the target digit and that is not the pair used
            // last time.
            while (num != this.numbers[p] || this.lastPair.Equals(this.pairs[this.pairIndex]))
            {
                int num2 = this.pairIndex + 1;
                this.pairIndex = num2;
                DifferencePair pair;
                // On wrap, reshuffles until the first pair's Difference differs from the last one
                // used. The five distinct digits guarantee the list holds another difference.
                if (num2 >= this.pairs.Count)
                {
                    pair = this.pairs[this.pairIndex - 1];
                    int num3 = pair.Difference;
                    do
                    {
                        this.pairIndex = 0;
                        RandomUtil.Shuffle(this.pairs);
                        pair = this.pairs[0];
                    }
                    while (pair.Difference == num3);
                }
                pair = this.pairs[this.pairIndex];
                num = pair.Difference;
            }
            // Stored so the next question cannot repeat this exact pair.
            this.lastPair = this.pairs[this.pairIndex];
            answer.Content(this.Model(this.pairs[this.pairIndex]));
            return answer;
        }

        protected string Model(DifferencePair p)
        {
            return string.Format(StringTable.ve(), p.Minuend, p.Subtrahend, ExpressionFormatter.GetInstance().minusSymbol);
        }

        private readonly int[] choiceCounts = new[]
        {
            5,
            7,
            10
        };

        private WeightedSelector numberSelector;

        private List<DifferencePair> pairs;

        private List<int> numbers;

        private int pairIndex;

        private DifferencePair lastPair;
    }
}
