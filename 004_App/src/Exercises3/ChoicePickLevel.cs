/*
 * Runs a timed exercise in which the player picks the total of an addition pair. The constructor
 * fixes three distinct target sums and offers each one as a choice. Each round, SetValue picks one
 * target through a weighted selector. CreateSettings then walks a shuffled list of matching pairs
 * to build the prompt. The model's Duration carries the index of the right choice, and
 * level-indexed tables set its scale and the SetMaximum value. SetRotation counts the attempt and
 * reports a win or loss to the adaptive level, which sets the argument of the next SetValue.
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
    internal class ChoicePickLevel : ChoiceGroup, ICounter
    {
        /// <summary>
        /// Per-level values for SetMaximum, indexed by the adaptive level, so only levels 0 to 2
        /// fit; entry k goes with entry k of Scales.
        /// </summary>
        private static readonly float[] Timings = new float[]
		{
			4f,
			4f,
			3f
		};

        /// <summary>
        /// Per-level model scale, indexed the same way as Timings; the very first round overrides
        /// it with 0.5.
        /// </summary>
        private static readonly float[] Scales = new float[]
		{
			10f,
			7f,
			6f
		};

        private AdaptiveLevel level;

        private ShuffledCycle<Pose> poses;

        private WeightedSelector positionSelector;

        private WeightedSelector sumSelector;

        private bool isFirst;

        /// <summary>
        /// Three distinct target sums from 3 to 10, fixed for the object's lifetime; a sum's
        /// position in this array is also the value of its Choice and of the model's Duration.
        /// </summary>
        private int[] sums;

        /// <summary>
        /// Every ordered pair of positive addends whose total is one of sums, kept in shuffled
        /// order and walked by CreateSettings.
        /// </summary>
        private List<int[]> pairs;

        private int pairIndex;

        /// <summary>
        /// Total of the pair most recently visited; SetValue reads it to avoid asking the same
        /// small sum twice in a row, and 0 at start matches no target.
        /// </summary>
        private int lastSum;

        [System.Runtime.CompilerServices.SpecialName]
        public int HighestLevel()
        {
            return 2;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int InitialLevel()
        {
            return 1;
        }

        public ChoicePickLevel()
        {
            ((Stopwatch<TweenSettings>)this).SetTargetCount(10);
            this.level = new AdaptiveLevel(HighestLevel(), InitialLevel());
            this.SetMaximum(ChoicePickLevel.Timings[this.level.GetLevel()]);
            this.AssignValue(3);
            this.isFirst = true;
            this.poses = new ShuffledCycle<Pose>(new Pose[1]);
            this.sums = new int[3];
            int index = 0;
            // Each slot redraws until its value is not already in the array, so the three sums are
            // distinct; unfilled slots hold 0, which the 3 to 10 range never produces.
            while (index < this.sums.Length)
            {
                int num;
                do
                {
                    num = RandomUtil.GetRandom().Next(3, 11);
                }
                while (this.sums.Contains(num));
                this.sums[index] = num;
                index++;
            }
            this.pairs = new List<int[]>();
            // For example, a target of 4 contributes (1,3), (2,2) and (3,1); every sum from 3 to
            // 10 has at least two pairs, so each target can be found.
            for (int i = 1; i < 10; i++)
            {
                for (int j = 1; i + j <= 10; j++)
                {
                    if (this.sums.Contains(i + j))
                    {
                        this.pairs.Add(new int[]
						{
							i,
							j
						});
                    }
                }
            }
            RandomUtil.Shuffle(this.pairs);
            this.pairIndex = 0;
            this.lastSum = 0;
            for (int k = 0; k < this.sums.Length; k++)
            {
                Choices().Add(new Core2.Choice(this.sums[k].ToString(), k));
            }
            this.positionSelector = new WeightedSelector(3);
            this.sumSelector = new WeightedSelector(this.sums.Length);
        }

        public override void Start()
        {
            this.SetValue(this.level.GetLevel());
        }

        public void SetValue(int i)
        {
            int num;
            do
            {
                num = this.sumSelector.Pick();
            }
            while (this.sums[num] == this.lastSum && this.lastSum < 5);
            SetModel(this.CreateSettings(num));
            ((Stopwatch<TweenSettings>)this).Model().Ease(poses.Next());
            ((Stopwatch<TweenSettings>)this).Model().Delay(this.positionSelector.Pick());
            ((Stopwatch<TweenSettings>)this).Model().Duration(num);
            ((Stopwatch<TweenSettings>)this).Model().Scale(ChoicePickLevel.Scales[i]);
            this.SetMaximum(ChoicePickLevel.Timings[i]);
            // The first round shown gets a scale of 0.5 in place of the level's Scales entry.
            if (isFirst)
            {
                this.isFirst = false;
                ((Stopwatch<TweenSettings>)this).Model().Scale(0.5f);
            }
        }

        public override void SetRotation(bool correct)
        {
            // Every answer counts as an attempt; only a correct one also raises progress and
            // counts as a win for the level.
            int num = Attempts();
            this.SetAttempts(num + 1);
            if (correct)
            {
                num = ((CountedActivity<TweenSettings>)this).Progress();
                ((CountedActivity<TweenSettings>)this).SetProgress(num + 1);
                this.level.RecordWin();
                return;
            }
            this.level.RecordLoss();
        }

        private TweenSettings CreateSettings(int index)
        {
            int num = this.sums[index];
            TweenSettings settings = new TweenSettings();
            int i = 0;
            // Steps forward through the pairs until one totals the target; lastSum is updated at
            // each step, so it ends equal to the target.
            while (i != num)
            {
                this.pairIndex++;
                // When the walk runs off the end, the list is reshuffled until its first pair
                // totals something other than the last pair visited, so the next prompt after a
                // wrap is not an immediate repeat of that sum.
                if (this.pairIndex >= this.pairs.Count)
                {
                    int num2 = this.pairs[this.pairIndex - 1][0] + this.pairs[this.pairIndex - 1][1];
                    do
                    {
                        this.pairIndex = 0;
                        RandomUtil.Shuffle(pairs);
                    }
                    while (this.pairs[0][0] + this.pairs[0][1] == num2);
                }
                i = this.pairs[this.pairIndex][0] + this.pairs[this.pairIndex][1];
                this.lastSum = i;
            }
            settings.Content(this.FormatPrompt(this.pairs[this.pairIndex][0], this.pairs[this.pairIndex][1]));
            return settings;
        }

        [MethodMarker]
        protected virtual string FormatPrompt(int n, int n2)
        {
            return string.Format(StringTable.PickSumPrompt(), n, n2);
        }
    }
}
