/*
 * Builds a subtraction exercise whose answers are three distinct digits. The constructor draws the
 * digits and makes each one a choice. It also lists every pair of numbers in 0..10 whose
 * difference is one of those digits. Each SetValue call picks a digit index through a weighted
 * selector. CreateQuestion then walks the shuffled pair list, sharing pairIndex and lastPair
 * across calls, until it reaches a pair with that difference, and fills the question settings from
 * it.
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
    internal class ChoiceCountPanel : ExerciseBase
    {
        public ChoiceCountPanel()
        {
            this.Category = StringTable.YF();
            this.Title2 = StringTable.Yf();
            this.Pacer = new AdaptiveLevel(this.Stage, this.Tier);
            ((ChoiceGroup)this).AssignValue(3);
            this.numberSelector = new WeightedSelector(3);
            this.numbers = new int[3];
            // Fills the three slots with distinct values 0..8, since the upper bound of Next is
            // exclusive. On a repeat the decrement cancels the increment, so the same slot is
            // drawn again. Each choice carries its slot index, the same key that SetValue and
            // CreateQuestion use for the answer.
            int num = 0;
            while (num < this.numbers.Length)
            {
                int num2 = RandomUtil.GetRandom().Next(0, 9);
                if (this.numbers.Contains(num2))
                {
                    num--;
                }
                else
                {
                    this.numbers[num] = num2;
                    ((ChoiceGroup)this).Choices().Add(new Core2.Choice(num2.ToString(), num));
                }
                num++;
            }
            this.pairs = new List<DifferencePair>();
            // Both orders of each pair are tested. For digits {2,5,7}, (7,5) is added from both
            // the (7,5) and the (5,7) iteration and so appears twice, while (5,7) is never added
            // because −2 is not a digit. (0,0) is skipped.
            for (int i = 0; i <= 10; i++)
            {
                for (int j = 0; j <= 10; j++)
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
            // (-1,-1) matches no real pair, so the first question is never blocked by the repeat
            // check.
            this.lastPair = new DifferencePair(-1, -1);
        }

        public override void SetValue(int p)
        {
            // The picked index serves both as the position in numbers and as the Duration value,
            // tying the question to the choice with that index.
            int index = this.numberSelector.Pick();
            this.SetModel(this.CreateQuestion(index));
            ((Stopwatch<TweenSettings>)this).Model().Ease(this.Deck.Next());
            ((Stopwatch<TweenSettings>)this).Model().Delay(this.Pool.Pick());
            ((Stopwatch<TweenSettings>)this).Model().Duration(index);
            ((Stopwatch<TweenSettings>)this).Model().Scale(this.ComputeWeight(p));
            ((ChoiceGroup)this).SetMaximum(ExerciseBase.Model(p));
        }

        private TweenSettings CreateQuestion(int p)
        {
            int num = this.numbers[p];
            var settings = new TweenSettings();
            settings.Duration(p);
            int num2 = -1;
            // The loop always runs at least once, because num2 starts at −1 and every digit is 0
            // or more. It stops at the first later pair whose Difference equals the target and
            // that is not the previous question's pair.
            while (num2 != num || this.lastPair.Equals(this.pairs[this.pairIndex]))
            {
                int num3 = this.pairIndex + 1;
                this.pairIndex = num3;
                DifferencePair pair;
                // Past the end, the list is reshuffled until its first pair has a different
                // Difference from the last pair used, so a wrap never repeats that difference back
                // to back. Three distinct digits give the list more than one difference, which
                // this loop needs in order to end.
                if (num3 >= this.pairs.Count)
                {
                    pair = this.pairs[this.pairIndex - 1];
                    int num4 = pair.Difference;
                    do
                    {
                        this.pairIndex = 0;
                        RandomUtil.Shuffle(this.pairs);
                        pair = this.pairs[0];
                    }
                    while (pair.Difference == num4);
                }
                pair = this.pairs[this.pairIndex];
                num2 = pair.Difference;
            }
            // Remembered so the next call cannot return this identical pair again.
            this.lastPair = this.pairs[this.pairIndex];
            settings.Content(this.Model(this.pairs[this.pairIndex]));
            return settings;
        }

        protected string Model(DifferencePair p)
        {
            return string.Format(StringTable.Uq(), p.Minuend, p.Subtrahend, ExpressionFormatter.GetInstance().minusSymbol);
        }

        private WeightedSelector numberSelector;

        private int[] numbers;

        private List<DifferencePair> pairs;

        private int pairIndex;

        private DifferencePair lastPair;
    }
}
