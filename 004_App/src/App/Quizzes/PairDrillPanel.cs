/*
 * Drills sums of two positive numbers. The constructor draws three distinct targets from 3..10,
 * makes each a choice keyed by its index, and keeps a shuffled list of pairs summing to one of
 * them. SetValue picks a target index through a weighted selector. CreateQuestion walks the shared
 * list to the next pair with that sum, and lastSum, updated on every step, ends up holding the sum
 * just asked.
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
    internal class PairDrillPanel : ExerciseBase, ICounter
    {
        public PairDrillPanel()
        {
            this.Category = StringTable.YC();
            this.Title2 = StringTable.Yc();
            this.Pacer = new AdaptiveLevel(this.Stage, this.Tier);
            base.TargetCount = 10;
            this.numbers = new int[3];
            int num = 0;
            // Distinct targets in 3..10; a repeated draw decrements num so the slot is drawn
            // again.
            while (num < this.numbers.Length)
            {
                int num2 = RandomUtil.GetRandom().Next(3, 11);
                if (this.numbers.Contains(num2))
                {
                    num--;
                }
                else
                {
                    this.numbers[num] = num2;
                }
                num++;
            }
            var list = new List<int[]>();
            // Only pairs of positive numbers that sum to at most 10 and to a target are kept.
            // Target 5, for instance, contributes (1,4), (2,3), (3,2) and (4,1).
            for (int j = 1; j < 10; j++)
            {
                for (int k = 1; k + j <= 10; k++)
                {
                    if (this.numbers.Contains(j + k))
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
            // Choice values are the indices into numbers, the same index SetValue later passes to
            // Duration.
            for (int l = 0; l < this.numbers.Length; l++)
            {
                ((ChoiceGroup)this).Choices().Add(new Core2.Choice(this.numbers[l].ToString(), l));
            }
            this.numberSelector = new WeightedSelector(this.numbers.Length);
        }

        public override void SetValue(int p)
        {
            int num;
            do
            {
                num = this.numberSelector.Pick();
            }
            while (this.numbers[num] == this.lastSum && this.lastSum < 5);
            this.SetModel(this.CreateQuestion(num));
            ((Stopwatch<TweenSettings>)this).Model().Ease(this.Deck.Next());
            ((Stopwatch<TweenSettings>)this).Model().Delay(this.Pool.Pick());
            ((Stopwatch<TweenSettings>)this).Model().Duration(num);
            ((Stopwatch<TweenSettings>)this).Model().Scale(this.ComputeWeight(p));
            this.SetMaximum(ExerciseBase.Model(p));
        }

        private TweenSettings CreateQuestion(int p)
        {
            int num = this.numbers[p];
            var settings = new TweenSettings();
            int i = 0;
            // i starts at 0, below every target, so the loop always advances at least once.
            while (i != num)
            {
                int num2 = this.pairIndex + 1;
                this.pairIndex = num2;
                // On wrap, reshuffles until the first pair's sum differs from the last one used.
                // The three distinct targets guarantee that another sum exists.
                if (num2 >= this.pairs.Count)
                {
                    int num3 = this.pairs[this.pairIndex - 1][0] + this.pairs[this.pairIndex - 1][1];
                    do
                    {
                        this.pairIndex = 0;
                        RandomUtil.Shuffle(this.pairs);
                    }
                    while (this.pairs[0][0] + this.pairs[0][1] == num3);
                }
                i = this.pairs[this.pairIndex][0] + this.pairs[this.pairIndex][1];
                this.lastSum = i;
            }
            RandomUtil.SortDescending(this.pairs[this.pairIndex]);
            settings.Content(this.FormatPairText(this.pairs[this.pairIndex][0], this.pairs[this.pairIndex][1]));
            return settings;
        }

        protected string FormatPairText(int p, int q)
        {
            // Uses the same pattern key as ChoiceCountPanel.Model, but with the plus symbol.
            return string.Format(StringTable.Uq(), p, q, ExpressionFormatter.GetInstance().plusSymbol);
        }

        private WeightedSelector numberSelector;

        private int[] numbers;

        private List<int[]> pairs;

        private int pairIndex;

        private int lastSum;
    }
}
