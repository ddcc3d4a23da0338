/*
 * Shows an ascending series of three-digit numbers with one entry hidden and asks for the missing
 * value. Level 0 uses step 1, level 1 a step of 10 or 100, and higher levels 5 or 50, with longer
 * series and more answers. MakeSeries builds the values, and FormatSeries writes them with the
 * hidden one replaced. FillAnswers adds the correct value, one value from outside the series and
 * near misses around visible entries, then shuffles.
 */
using Core2;
using Core;
using App.Strings;
using NumberWords;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Exercises2 {
    internal class SteppedNumberSeries : Game.CoreBalloonSelector, ICounter {
        private static readonly int[] largeSteps = new int[] { 10, 100 };
        private static readonly int[] smallSteps = new int[] { 5, 50 };

        public SteppedNumberSeries() : base() {
            this.category = StringTable.wG();
            this.leafName = StringTable.wg();
            this.range = new AdaptiveLevel(maximum, minimum);
        }

        public override void SetValue(int level) {
            if (level == 0) {
                base.SetModel ( this.BuildUnitSeries() );
            } else if (level == 1) {
                base.SetModel ( this.BuildLargeStepSeries () );
            } else {
                base.SetModel ( this.BuildSmallStepSeries () );
            }
        }

        /// <summary>
        /// count must be at least 2, because the first two entries are always written; callers pass
        /// 3 to 5.
        /// </summary>
        private void FillAnswers(int count, int[] series, int hiddenIndex, int spread, IList<Answer> answers) {
            int[] values = new int[count];
            int index = 0;
            // Index 0 holds the correct value and is the only answer flagged true below.
            values[index++] = series[hiddenIndex];

            int other;
            do {
                // Draws from 100 to 998 and redraws values in the series. The correct value is in
                // the series, so this one always differs from it.
                other = RandomUtil.GetRandom().Next(100, 999);
            } while (series.Contains<int>(other));

            values[index++] = other;

            for (int remaining = count - 2; remaining > 0; remaining--) {
                // Shifts a visible series value by 1 to spread minus one, either way. It is
                // redrawn until it lies within 100 to 999 and is not already an answer. Example:
                // series 340, 350, 360, 370 with 360 hidden and spread 10, so basis 350 may give
                // 347.
                int basis = RandomUtil.RandomItemExcept<int>(series, new int[] {
                    series[hiddenIndex]
                } );
                int candidate;
                do {
                    candidate = basis + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, spread);
                } while (candidate < 100 || candidate > 999 || values.Contains<int>(candidate));
                values[index++] = candidate;
            }

            for (int i = 0; i < values.Length; i++) {
                answers.Add(new Answer(values[i].ToString(), i == 0));
            }

            RandomUtil.Shuffle<Answer>(answers);
        }

        private QuizContent BuildUnitSeries() {
            var content = new QuizContent();

            // Step 1, length 3 or 4. The start is drawn below 995 minus the span, so the last
            // value stays under 995.
            int[] series = this.MakeSeries(100, 995, 3, 4, 1, true);
            int hidden = RandomUtil.GetRandom().Next(0, series.Length);
            content.Content(this.FormatSeries(series, hidden));

            int count = RandomUtil.GetRandom().Next(3, 5);
            this.FillAnswers(count, series, hidden, 15, content.Content());

            return content;
        }

        private QuizContent BuildSeries(int[] steps, int minLength, int maxLength, int minAnswers, int maxAnswers, int spread) {
            QuizContent content = new QuizContent();
            int stepIndex = RandomUtil.GetRandom().Next(0, steps.Length);
            int step = steps[stepIndex];

            int[] series;
            // Redrawn until every value lies from 100 to 999.
            do {
                series = this.MakeSeries(100, 999, minLength, maxLength, step, true);
            } while (series.Any<int>((int value) => value < 100 || value > 999));
            int hidden = RandomUtil.GetRandom().Next(0, series.Length);
            content.Content(this.FormatSeries(series, hidden));

            this.FillAnswers(RandomUtil.GetRandom().Next(minAnswers, maxAnswers + 1), series, hidden, spread, content.Content());
            return content;
        }

        private QuizContent BuildLargeStepSeries() {
            // Step 10 or 100, length 3 or 4, three or four answers, spread 10.
            return this.BuildSeries(largeSteps, 3, 4, 3, 4, 10);
        }

        private QuizContent BuildSmallStepSeries() {
            // Step 5 or 50, length 4 or 5, four or five answers, spread 5.
            return this.BuildSeries(smallSteps, 4, 5, 4, 5, 5);
        }

        private string FormatSeries(int[] values, int hiddenIndex) {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < values.Length; i++) {
                if (i != 0) {
                    stringBuilder.Append(StringTable.Gk());
                }
                if (i != hiddenIndex) {
                    stringBuilder.Append(values[i]);
                } else {
                    stringBuilder.Append(StringTable.lo());
                }
            }
            return stringBuilder.ToString();
        }

        private int[] MakeSeries(int min, int max, int minLength, int maxLength, int step, bool ascending) {
            int length = RandomUtil.GetRandom().Next(minLength, maxLength + 1);
            int[] array = new int[length];
            if (ascending) {
                // The start is drawn below max minus the span, so the last value stays below max.
                // Example: min 100, max 999, step 100, length 4: the start is 100 to 698, so the
                // last value is at most 998.
                int start = RandomUtil.GetRandom().Next(min, max - step * (length - 1));
                for (int j = 0; j < length; j++) {
                    array[j] = start + j * step;
                }
            } else {
                int start = RandomUtil.GetRandom().Next(min + step * (length - 1), max);
                for (int j = 0; j < length; j++) {
                    array[j] = start - j * step;
                }
            }
            return array;
        }
    }
}
