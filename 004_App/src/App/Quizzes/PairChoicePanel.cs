/*
 * Asks for the sum of two numbers and offers 3, 4 or 5 numeric answers depending on the level. The
 * constructor lists every ordered pair of positive numbers whose sum is at most 10, 45 pairs in
 * all, and shuffles them. Each CreateQuestion advances pairIndex through that list, reshuffling at
 * the end. It then builds one correct answer and distinct wrong ones drawn from 1..10.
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
    internal class PairChoicePanel : CoreGridSelector, ICounter
    {
        public PairChoicePanel()
        {
            this.category = StringTable.YB();
            this.leafName = StringTable.Yb();
            this.range = new AdaptiveLevel(base.HighestLevel(), base.InitialLevel());
            this.pairs = new List<int[]>();
            for (int i = 1; i < 10; i++)
            {
                for (int j = 1; i + j <= 10; j++)
                {
                    this.pairs.Add(new[]
                    {
                        i,
                        j
                    });
                }
            }
            RandomUtil.Shuffle(this.pairs);
            // Starts at −1 so the first increment lands on index 0.
            this.pairIndex = -1;
            this.currentSum = 0;
        }

        public override void SetValue(int p)
        {
            this.SetModel(this.CreateQuestion(p));
        }

        private QuizContent CreateQuestion(int p)
        {
            var content = new QuizContent();
            this.pairIndex++;
            // On wrap, reshuffles until the first pair's sum differs from the last pair's, so the
            // wrap never repeats a sum back to back.
            if (this.pairIndex >= this.pairs.Count)
            {
                int num = this.pairs[this.pairIndex - 1][0] + this.pairs[this.pairIndex - 1][1];
                do
                {
                    this.pairIndex = 0;
                    RandomUtil.Shuffle(this.pairs);
                }
                while (this.pairs[0][0] + this.pairs[0][1] == num);
            }
            this.currentSum = this.pairs[this.pairIndex][0] + this.pairs[this.pairIndex][1];
            // Orders the pair through SortDescending before it is formatted.
            RandomUtil.SortDescending(this.pairs[this.pairIndex]);
            ((ContentItem)content).Content(ExpressionFormatter.GetInstance().FormatGreaterThan(this.pairs[this.pairIndex][0], this.pairs[this.pairIndex][1]));
            var list = new List<int>(PairChoicePanel.ChoiceCounts[p])
            {
                this.currentSum
            };
            content.Content().Add(new Answer(this.currentSum.ToString(), true));
            // Adds ChoiceCounts[p] − 1 distinct wrong values from 1..10, and a repeat decrements i
            // to retry. For p = 2 that is four wrong values plus the sum, and 1..10 always has
            // enough values left.
            for (int i = 0; i < PairChoicePanel.ChoiceCounts[p] - 1; i++)
            {
                int num2 = RandomUtil.GetRandom().Next(1, 11);
                if (list.Contains(num2))
                {
                    i--;
                }
                else
                {
                    list.Add(num2);
                    content.Content().Add(new Answer(num2.ToString(), false));
                }
            }
            // Shuffled so the correct answer is not always first.
            RandomUtil.Shuffle(content.Content());
            return content;
        }

        private static readonly int[] ChoiceCounts = new[]
        {
            3,
            4,
            5
        };

        private List<int[]> pairs;

        private int currentSum;

        private int pairIndex;
    }
}
