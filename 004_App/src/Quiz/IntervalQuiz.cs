/*
 * Asks the player which interval a shown integer belongs to. The constructor splits the number
 * line into four or five adjacent ranges, open-ended at both ends, and turns each into a choice.
 * Start draws a value strictly inside one range, sets that range's index as the answer, and
 * redraws while the text is among the last five. SetRotation only counts attempts and correct
 * answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Core2;

namespace Quiz
{
    using Data = NumberWords.ChoiceAnswer;

    /// <summary>
    /// 數的區間題目。
    /// </summary>
    internal class IntervalQuiz : Core.ChoiceQuizBase
    {
        #region 欄位

        private const int HistorySize = 5;
        private List<string> history;
        private int[,] ranges;
        private Core2.WeightedSelector selector;

        #endregion

        #region 建構函式

        public IntervalQuiz()
        {
            this.history = new List<string>(HistorySize);
            ((NumberWords.Stopwatch<Data>)this).SetTargetCount(20);

            // count is 3 or 4, giving count + 1 ranges. Row 0 runs from int.MinValue to r (-50 to
            // -30), each middle row starts at the previous upper bound and adds 7 to 9, and the
            // last row ends at int.MaxValue. For count 3, r = -40 and steps 8 and 9, the rows are
            // (-inf, -40), (-40, -32), (-32, -23), (-23, +inf).
            int count = RandomUtil.GetRandom().Next(3, 5);
            ranges = new int[count + 1, 2];

            // 因為第一個是負數區間
            int r = RandomUtil.GetRandom().Next(-50, -29);
            ranges[0, 0] = int.MinValue;
            ranges[0, 1] = r;

            for (int i = 1; i < count + 1; i++)
            {
                int diff = RandomUtil.GetRandom().Next(7, 10);
                ranges[i, 0] = ranges[i - 1, 1];

                if (i != count)
                {
                    ranges[i, 1] = ranges[i, 0] + diff;
                }
                else
                {
                    ranges[i, 1] = int.MaxValue;
                }
            }

            base.SetCorrectIndex(HistorySize);

            string countRange = StringTable.Text163();
            // The sentinels pick the wording: a row with neither sentinel becomes a between
            // choice, the first row a below choice and the last an above choice. Rows are added in
            // order, so choice n matches row n.
            for (int n = 0; n < ranges.GetLength(0); n++)
            {
                if (ranges[n, 0] != int.MinValue && ranges[n, 1] != int.MaxValue)
                {
                    countRange = FormatBetween(ranges[n, 0], ranges[n, 1]);
                }
                else if (ranges[n, 0] == int.MinValue)
                {
                    countRange = FormatBelow(ranges[n, 1]);
                }
                else if (ranges[n, 1] == int.MaxValue)
                {
                    countRange = FormatAbove(ranges[n, 0]);
                }

                this.Choices().Add(new Core.Choice(countRange));
            }

            this.selector = new Core2.WeightedSelector(this.Choices().Count);
        }

        #endregion

        #region 方法

        public override void Start()
        {
            // 如果隨機出來的題目和之前一樣，那就繼續尋找不一樣的。
            do
            {
                SetModel(CreateQuestion());
            }
            while (this.history.Contains(((Core.ContentItem)base.Model()).Content()));

            if (this.history.Count == HistorySize)
            {
                this.history.RemoveAt(0);
            }

            this.history.Add(((Core.ContentItem)base.Model()).Content());
        }

        private Data CreateQuestion()
        {
            Data gd = new Data();

            int index = this.selector.Pick();
            // Bounds are kept exclusive: the lower end is moved up by one, and Next never returns
            // its upper bound. Open ends are replaced by a span of 20. For the rows above, the
            // first yields -60 to -41, the second -39 to -33 and the last -22 to -4, so boundary
            // values are never shown.
            int min = ranges[index, 0];
            if (min == int.MinValue) {
                min = ranges[index, 1] - 20;
            } else {
                min++;
            }

            int max = ranges[index, 1];
            if (max == int.MaxValue) {
                max = ranges[index, 0] + 20;
            }

            int value = RandomUtil.GetRandom().Next(min, max);

            gd.Content(value.ToString());
            // The range index is the correct choice.
            gd.Index(index);

            return gd;
        }

        /// <summary>
        /// There is no difficulty level here; only the counters change.
        /// </summary>
        public override void SetRotation(bool correct)
        {
            // 增加總回合數。
            int c = Attempts();
            this.SetAttempts(c + 1);

            if (correct)
            {
                c = this.Progress();
                ((Game.CountedActivity<Data>)this).SetProgress(c + 1);
            }
        }

        #endregion

        #region 輔助方法
        [Core2.MethodMarker]
        protected virtual string FormatBetween(int seed1, int seed2)
        {
            return string.Format(StringTable.BetweenFormat(), seed1, seed2);
        }

        [Core2.MethodMarker]
        protected virtual string FormatBelow(int seed)
        {
            return string.Format(StringTable.BelowFormat(), seed);
        }

        [Core2.MethodMarker]
        protected virtual string FormatAbove(int seed)
        {
            return string.Format(StringTable.AboveFormat(), seed);
        }
        #endregion
    }
}
