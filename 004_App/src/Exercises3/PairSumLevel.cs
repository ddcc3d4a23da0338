/*
 * Timed exercise in which the player matches an addition pair to one of five target sums. The
 * constructor takes the first five values of a shuffled 2 to 10, creates a choice for each, and
 * keeps only the pairs that total one of them. Start refreshes SetCorrectIndex from the TimeLimits
 * entry for the current level and picks a sum index. CreateAnswer stores that index and walks the
 * shuffled pairs to the next one with that total.
 */
using Core;
using Core2;
using App.Strings;
using NumberWords;
using Game;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Exercises3
{
	internal class PairSumLevel : ChoiceQuizBase
	{
		/// <summary>
		/// Values passed to SetCorrectIndex per level; the level starts at 0, so the first rounds
		/// use 5.
		/// </summary>
		private static readonly int[] TimeLimits = new int[]
		{
			5,
			7,
			10
		};

		private AdaptiveLevel level;

		private int[] sums;

		private List<int[]> pairs;

		private WeightedSelector sumSelector;

		private int lastSum;

		private int pairIndex;

		public PairSumLevel()
		{
			((Stopwatch<ChoiceAnswer>)this).SetTargetCount(20);
			this.level = new AdaptiveLevel(2, 0);
			base.SetCorrectIndex(PairSumLevel.TimeLimits[this.level.GetLevel()]);
			int[] array = new int[]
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
			this.sums = new int[5];
			this.sumSelector = new WeightedSelector(this.sums.Length);
			Array.Copy(array, 0, this.sums, 0, this.sums.Length);
			int[] array2 = this.sums;
			for (int i = 0; i < array2.Length; i++)
			{
				int num = array2[i];
				Choices().Add(new Core.Choice(num.ToString()));
			}
			this.pairs = new List<int[]>();
			for (int j = 1; j < 10; j++)
			{
				for (int num2 = 1; j + num2 <= 10; num2++)
				{
					if (this.sums.Contains(j + num2))
					{
						this.pairs.Add(new int[]
						{
							j,
							num2
						});
					}
				}
			}
			RandomUtil.Shuffle(this.pairs);
			this.pairIndex = 0;
			this.lastSum = 0;
		}

		public override void Start()
		{
			base.SetCorrectIndex(PairSumLevel.TimeLimits[this.level.GetLevel()]);
            int num;
			do
			{
				num = this.sumSelector.Pick();
			}
            while (this.lastSum == this.sums[num] && this.lastSum < 5);
			SetModel(this.CreateAnswer(num));
		}

        private ChoiceAnswer CreateAnswer(int index)
		{
            int num = this.sums[index];
            ChoiceAnswer obj = new ChoiceAnswer();
			// The answer stores the position of the target in sums, which matches the order of the
			// choices.
			obj.Index(index);
            int num2 = 0;
			while (num2 != num)
			{
				this.pairIndex++;
                // At the end of the list, pairs are reshuffled until the first total differs from
                // the last pair's, so a wrap does not open on the same sum.
                if (this.pairIndex >= this.pairs.Count)
				{
                    int num3 = this.pairs[this.pairIndex - 1][0] + this.pairs[this.pairIndex - 1][1];
					do
					{
                        this.pairIndex = 0;
                        RandomUtil.Shuffle(pairs);
					}
                    while (this.pairs[0][0] + this.pairs[0][1] == num3);
				}
                num2 = this.pairs[this.pairIndex][0] + this.pairs[this.pairIndex][1];
                this.lastSum = num2;
			}
            obj.Content(this.FormatPrompt(this.pairs[this.pairIndex][0], this.pairs[this.pairIndex][1]));
            return obj;
		}

		public override void SetRotation(bool correct)
		{
			int num = Attempts();
			this.SetAttempts(num + 1);
			if (correct)
			{
				this.level.RecordWin();
				num = this.Progress();
				((CountedActivity<ChoiceAnswer>)this).SetProgress(num + 1);
			}
			else
			{
                level.RecordLoss();
			}
		}

		[MethodMarker]
		protected virtual string FormatPrompt(int n, int n2)
		{
			return string.Format(StringTable.PairSumPrompt(), n, n2);
		}
	}
}
