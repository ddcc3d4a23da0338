/*
 * Runs a matching round in which a fraction is shown and the player picks one of three fixed
 * percent choices. The constructor shuffles 25, 50 and 75 and adds them as choices whose indices
 * match positions in percents. It also builds the lookup from each percent to its base fraction.
 * SetValue builds a question at the current level: each generator picks a choice index, scales the
 * matching fraction by a small multiplier and stores the index. SetRotation counts attempts and
 * correct answers and moves the level.
 */
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Core2;

namespace Quiz
{
    using Data = NumberWords.TweenSettings;

    /// <summary>
    /// 比值和百分比配對的題目類型。
    /// </summary>
    internal class FractionQuiz : Core2.ChoiceGroup, Core2.ICounter
    {
        #region 欄位

        private const int MaxLevel = 2;
        private const int MinLevel = 1;
        /// <summary>
        /// Built over a one-element array whose only element is the default value.
        /// </summary>
        private Core2.ShuffledCycle<Core2.Pose> poses;
        private int[] percents;
        private Core2.AdaptiveLevel level;
        private Core2.WeightedSelector selector;
        private int lastDelay;
        private bool isFirst;
        /// <summary>
        /// Maps each percent to a numerator and denominator: 25 to 1/4, 50 to 1/2, 75 to 3/4.
        /// </summary>
        private Dictionary<int, KeyValuePair<int, int>> ratios;

        #endregion

        #region 屬性

        public int HighestLevel() { return MaxLevel; }
        public int InitialLevel() { return MinLevel; }

        #endregion

        #region 建構函式

        public FractionQuiz()
        {
            ((NumberWords.Stopwatch<Data>)this).SetTargetCount(RandomUtil.DefaultSize ?? 20);
            this.level = new Core2.AdaptiveLevel(MaxLevel, MinLevel);
            this.SetMaximum(4f);
            this.poses = new Core2.ShuffledCycle<Core2.Pose>(new Core2.Pose[1]);

            base.AssignValue(3);

            this.isFirst = true;

            this.percents = new int[] { 25, 50, 75 };
            this.ratios = new Dictionary<int, KeyValuePair<int, int>>();
            ratios[25] = new KeyValuePair<int, int>(1, 4);
            ratios[50] = new KeyValuePair<int, int>(1, 2);
            ratios[75] = new KeyValuePair<int, int>(3, 4);

            // Shuffling before adding the choices randomizes their order on screen while keeping
            // choice i paired with percents[i], which the generators rely on.
            RandomUtil.Shuffle<int>(percents);
            for (int i = 0; i < percents.Length; i++)
            {
                base.Choices().Add(new Core2.Choice(percents[i] + StringTable.PercentSign(), i));
            }

            // Sized to the three percents, so Pick yields an index into both percents and the
            // choice list.
            this.selector = new Core2.WeightedSelector(this.percents.Length);
        }

        #endregion

        #region 方法

        public override void Start()
        {
            SetValue(level.GetLevel());
        }

        public void SetValue(int difficulty)
        {
            // Held so the loop below can redraw when the new model equals the previous one.
            Data previous = ((NumberWords.Stopwatch<Data>)this).Model();

            // 如果隨機出來的題目和之前一樣，那就繼續尋找不一樣的。
            do
            {
                // Levels 0 and 1 scale the model by 10 and 7 with a maximum of 4; any other level
                // scales by 6 with a maximum of 3.
                if (difficulty == 0)
                {
                    SetModel(CreateBasicQuestion());
                    ((NumberWords.Stopwatch<Data>)this).Model().Scale(10f);
                    this.SetMaximum(4f);
                }
                else if (difficulty == 1)
                {
                    SetModel(CreateEasyQuestion());
                    ((NumberWords.Stopwatch<Data>)this).Model().Scale(7f);
                    this.SetMaximum(4f);
                }
                else
                {
                    SetModel(CreateMediumQuestion());
                    ((NumberWords.Stopwatch<Data>)this).Model().Scale(6f);
                    this.SetMaximum(3f);
                }
            }
            while (previous == ((NumberWords.Stopwatch<Data>)this).Model());

            // Only the first question gets an extra 0.5 scale on top of the level scale.
            if (isFirst)
            {
                ((NumberWords.Stopwatch<Data>)this).Model().Scale(0.5f);
                isFirst = false;
            }

            this.lastDelay = ((NumberWords.Stopwatch<Data>)this).Model().Delay();
        }

        public override void SetRotation(bool correct)
        {
            // 增加總回合數。
            int r = Attempts();
            this.SetAttempts(r + 1);

            if (correct)
            {
                r = ((Game.CountedActivity<Data>)this).Progress();
                ((Game.CountedActivity<Data>)this).SetProgress(r + 1);

                this.level.RecordWin();
            }
            else
            {
                this.level.RecordLoss();
            }
        }

        #region 各難度的題目

        /// <summary>
        /// 入門級的題目。
        /// </summary>
        private Data CreateBasicQuestion()
        {
            Data gd = new Data();

            gd.Ease(poses.Next());

            // Delay is 0, 1 or 2.
            gd.Delay(RandomUtil.GetRandom().Next(0, 3));

            int r = selector.Pick();
            KeyValuePair<int, int> tfs = ratios[percents[r]];

            // 增加數量。
            int n = RandomUtil.GetRandom().Next(1, 3);

            // r goes to Duration unchanged, so the stored value is the position of the correct
            // choice. Scaling both parts by n keeps the value equal to the percent. n is 1 or 2
            // here, 2 or 3 at the easy level and 2 to 4 at the medium level; with 75 and n = 2 the
            // fraction shown is 6/8.
            gd.Duration(r);
            gd.Content(FormatFraction(tfs.Key * n, tfs.Value * n));

            return gd;
        }

        /// <summary>
        /// 簡單的題目，等比例增加或減少
        /// </summary>
        private Data CreateEasyQuestion()
        {
            Data gd = new Data();

            gd.Ease(poses.Next());

            gd.Delay(RandomUtil.GetRandom().Next(0, 3));

            int r = selector.Pick();
            KeyValuePair<int, int> tfs = ratios[percents[r]];

            // 增加數量。
            int n = RandomUtil.GetRandom().Next(2, 4);

            gd.Duration(r);
            gd.Content(FormatFraction(tfs.Key * n, tfs.Value * n));

            return gd;
        }

        /// <summary>
        /// 中等題目，等比例增加或減少
        /// </summary>
        private Data CreateMediumQuestion()
        {
            Data gd = new Data();

            gd.Ease(poses.Next());

            gd.Delay(RandomUtil.GetRandom().Next(0, 3));

            int r = selector.Pick();
            KeyValuePair<int, int> tfs = ratios[percents[r]];

            // 增加數量。
            int n = RandomUtil.GetRandom().Next(2, 5);

            gd.Duration(r);
            gd.Content(FormatFraction(tfs.Key * n, tfs.Value * n));

            return gd;
        }

        #endregion

        #endregion

        #region 輔助方法

        [Core2.MethodMarker]
        protected virtual string FormatFraction(int tc, int fc)
        {
            // Numerator first, then denominator.
            return string.Format(StringTable.FractionFormat(), tc, fc);
        }

        #endregion
    }
}
