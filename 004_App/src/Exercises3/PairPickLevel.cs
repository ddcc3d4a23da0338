/*
 * Multiple-choice exercise on sums of two addends up to 10. Each round shows the next pair from a
 * shuffled list of all 45 ordered pairs and offers its sum among distinct numbers from 1 to 10.
 * The adaptive level, which starts at 0, sets how many options appear. RecordAnswers counts each
 * attempt, keeps primary and secondary successes apart, and reports wins and losses to the level.
 */
using Core;
using Core2;
using App.Strings;
using NumberWords;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Exercises3
{
    internal class PairPickLevel : ResultScreenBase, ICounter
    {

        /// <summary>
        /// Number of options per level: 3, 4 or 5, including the correct sum.
        /// </summary>
        private static readonly int[] OptionCounts = new int[]
		{
			3,
			4,
			5
		};

        private AdaptiveLevel level;

        private List<int[]> pairs;

        private int currentSum;

        private int pairIndex;

        public override void Start()
        {
            SetValue(level.GetLevel());
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int HighestLevel()
        {
            return 2;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int InitialLevel()
        {
            return 0;
        }

        public void SetValue(int i)
        {
            SetModel(this.CreateContent(i));
        }

        private QuizContent CreateContent(int index)
        {
            QuizContent content = new QuizContent();
            // pairIndex starts at −1, so the first round uses the first shuffled pair.
            this.pairIndex++;
            // On wrap-around the list is reshuffled until its first pair's sum differs from the
            // last one shown.
            if (this.pairIndex >= this.pairs.Count)
            {
                int num = this.pairs[this.pairIndex - 1][0] + this.pairs[this.pairIndex - 1][1];
                do
                {
                    this.pairIndex = 0;
                    RandomUtil.Shuffle(pairs);
                }
                while (this.pairs[0][0] + this.pairs[0][1] == num);
            }
            this.currentSum = this.pairs[this.pairIndex][0] + this.pairs[this.pairIndex][1];
            content.Content(this.FormatPrompt(this.pairs[this.pairIndex][0], this.pairs[this.pairIndex][1]));
            List<int> list = new List<int>(PairPickLevel.OptionCounts[index]);
            list.Add(this.currentSum);
            content.Content().Add(new Answer(this.currentSum.ToString(), true));
            int i = 0;
            int num2;
            // Each distractor is drawn from 1 to 10 until it is not yet listed; sums run from 2 to
            // 10, so at most four distractors are always available.
            while (i < PairPickLevel.OptionCounts[index] - 1)
            {

                do
                {
                    num2 = RandomUtil.GetRandom().Next(1, 11);
                }
                while (list.Contains(num2));

                list.Add(num2);

                content.Content().Add(new Answer(num2.ToString(), false));
                i++;

            }


            // Shuffled so the correct answer, added first, lands in a random slot.
            RandomUtil.Shuffle(content.Content());
            return content;
        }

        [MethodMarker]
        protected virtual string FormatPrompt(int n, int n2)
        {
            return string.Format(StringTable.SumFormat(), n, n2);
        }

        public PairPickLevel()
        {
            ((Stopwatch<QuizContent>)this).SetTargetCount(10);
            this.level = new AdaptiveLevel(HighestLevel(), InitialLevel());
            this.pairs = new List<int[]>();
            for (int i = 1; i < 10; i++)
            {
                for (int j = 1; i + j <= 10; j++)
                {
                    this.pairs.Add(new int[]
					{
						i,
						j
					});
                }
            }
            RandomUtil.Shuffle(pairs);
            this.pairIndex = -1;
            this.currentSum = 0;
        }

        public override void RecordAnswers(bool p, bool p2)
        {
            int num = this.Attempts();
            ((Stopwatch<QuizContent>)this).SetAttempts(num + 1);
            // p takes precedence over p2; both raise their own count and record a win, and neither
            // records a loss.
            if (p)
            {
                num = this.PrimaryCount();
                base.SetPrimaryCount(num + 1);
                this.level.RecordWin();
                return;
            }
            if (p2)
            {
                num = base.SecondaryCount();
                this.SetSecondaryCount(num + 1);
                this.level.RecordWin();
                return;
            }
            this.level.RecordLoss();
        }
    }
}
