/*
 * Builds multiple-choice questions that show an improper fraction and ask for the matching mixed
 * number. Start passes the adaptive level to SetValue, which chooses a generator by difficulty,
 * redraws while the prompt text is among the last five, and records it. SetRotation counts
 * attempts and correct answers and moves the level. Each generator draws a denominator, remainder
 * and whole part within its range and builds six near-miss mixed numbers. It keeps a random three
 * or four of them and adds the correct one before a final shuffle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Core2;

namespace Quiz
{
    using Data = NumberWords.QuizContent;

    /// <summary>
    /// 假分數化為帶分數的題目。
    /// </summary>
    internal class FormulaQuiz : Core.QuizScreenBase, Core2.ICounter
    {
        #region 欄位

        private const int MaxLevel = 2;
        private const int MinLevel = 1;
        /// <summary>
        /// SetValue keeps at most this many recent prompt texts, trimming when the list is full.
        /// </summary>
        private const int HistorySize = 5;
        private Core2.AdaptiveLevel level;
        private List<string> history;

        #endregion

        #region 屬性

        public int HighestLevel() { return MaxLevel; }
        public int InitialLevel() { return MinLevel; }

        #endregion

        #region 建構函式

        public FormulaQuiz()
        {
            ((NumberWords.Stopwatch<Data>)this).SetTargetCount(10);

            this.level = new Core2.AdaptiveLevel(MaxLevel, MinLevel);

            this.history = new List<string>(HistorySize);
        }

        #endregion

        #region 方法

        public override void Start()
        {
            SetValue(this.level.GetLevel());
        }

        public void SetValue(int difficulty)
        {
            Func<Data> create;

            // 0 picks the basic range, 1 the easy range, and anything else the hard range.
            if (difficulty == 0)
            {
                create = CreateBasicQuestion;
            }
            else if (difficulty == 1)
            {
                create = CreateEasyQuestion;
            }
            else
            {
                create = CreateHardQuestion;
            }

            // 如果隨機出來的題目和之前一樣，那就繼續尋找不一樣的。
            do
            {
                this.SetModel(create());
            }
            while (this.history.Contains(((Core.ContentItem)base.Model()).Content()));

            // Removes the oldest only when full, so the list never exceeds five entries; the
            // Contains check in the loop above is case-sensitive.
            if (this.history.Count == HistorySize)
            {
                this.history.RemoveAt(0);
            }

            this.history.Add(((Core.ContentItem)base.Model()).Content());
        }

        /// <summary>
        /// Attempts rise on every answer; progress and a level win only on a correct one.
        /// </summary>
        public override void SetRotation(bool correct)
        {
            // 增加總回合數。
            int r = Attempts();
            this.SetAttempts(r + 1);

            if (correct)
            {
                r = base.Progress();
                this.SetProgress(r + 1);

                this.level.RecordWin();
            }
            else
            {
                this.level.RecordLoss();
            }
        }

        /// <summary>
        /// 入門級的難度。
        /// </summary>
        private Data CreateBasicQuestion()
        {
            Data gd = new Data();

            int cv, cc, cf;

            // cc is the denominator (2 to 9), cv the remainder (1 to cc - 1) and cf the whole part
            // (1 to 9). Draws repeat until the improper numerator cf * cc + cv is at most 20. For
            // cc = 3, cv = 2, cf = 4 the numerator is 14, shown as 14/3 with answer 4 2/3.
            do
            {
                cc = RandomUtil.GetRandom().Next(2, 10);
                cv = RandomUtil.GetRandom().Next(1, cc);

                cf = RandomUtil.GetRandom().Next(1, 10);

            } while (cv % cc == 0 || cc * cf + cv > 20);

            gd.Content(FormatProduct(cf * cc + cv, cc));

            // The correct answer is held back until after trimming, so the trimming below can only
            // drop wrong options.
            Core.Answer Rs = new Core.Answer(FormatFormula(cf, cv, cc), true);

            // p
            if (cv != 1)
            {
                // Remainder one lower; when the remainder is 1 that would give 0, so 3 is used
                // instead.
                gd.Content().Add(new Core.Answer(FormatFormula(cf, cv - 1, cc), false));
            }
            else
            {
                gd.Content().Add(new Core.Answer(FormatFormula(cf, 3, cc), false));
            }

            // n
            gd.Content().Add(new Core.Answer(FormatFormula(cf, cv + 1, cc), false));

            // p
            if (cf != 1)
            {
                // Whole part one lower, or 3 when the whole part is 1, so it stays positive.
                gd.Content().Add(new Core.Answer(FormatFormula(cf - 1, cv, cc), false));
            }
            else
            {
                gd.Content().Add(new Core.Answer(FormatFormula(3, cv, cc), false));
            }

            // n
            gd.Content().Add(new Core.Answer(FormatFormula(cf + 1, cv, cc), false));
            // With the lines above this makes six wrong options; the last two change whole and
            // remainder together, or remainder and denominator together.
            gd.Content().Add(new Core.Answer(FormatFormula(cf + 1, cv + 1, cc), false));
            gd.Content().Add(new Core.Answer(FormatFormula(cf, cv + 1, cc + 1), false));

            RandomUtil.Shuffle<Core.Answer>(gd.Content());

            // nc is 3 or 4. The loop removes Count - nc items from the end of the shuffled list,
            // so from six wrong options it drops three or two and leaves nc. The correct one then
            // makes four or five choices.
            int nc = RandomUtil.GetRandom().Next(3, 5);
            for (int i = gd.Content().Count, n = 0; n < i - nc; n++)
            {
                gd.Content().RemoveAt(gd.Content().Count - 1);
            }

            gd.Content().Add(Rs);

            RandomUtil.Shuffle<Core.Answer>(gd.Content());

            return gd;
        }

        /// <summary>
        /// Callers pass whole part, remainder and denominator in that order, and the template
        /// receives them as its first, second and third values.
        /// </summary>
        [Core2.MethodMarker]
        protected virtual string FormatFormula(int cv, int cc, int cf)
        {
            return string.Format(StringTable.MixedNumberFormat(), cv, cc, cf);
        }

        private Data CreateEasyQuestion()
        {
            Data gd = new Data();

            int cv, cc, cf, ct;

            // Same denominator, remainder and whole-part ranges as the basic level, but the
            // improper numerator must be 21 to 50.
            do
            {
                cc = RandomUtil.GetRandom().Next(2, 10);
                cv = RandomUtil.GetRandom().Next(1, cc);

                cf = RandomUtil.GetRandom().Next(1, 10);

                ct = cc * cf + cv;

            } while (cv % cc == 0 || ct <= 20 || ct > 50);

            gd.Content(FormatProduct(ct, cc));

            Core.Answer Rs = new Core.Answer(FormatFormula(cf, cv, cc), true);

            // p
            if (cv != 1)
            {
                gd.Content().Add(new Core.Answer(FormatFormula(cf, cv - 1, cc), false));
            }
            else
            {
                gd.Content().Add(new Core.Answer(FormatFormula(cf, 3, cc), false));
            }

            // n
            gd.Content().Add(new Core.Answer(FormatFormula(cf, cv + 1, cc), false));

            // p
            if (cf != 1)
            {
                gd.Content().Add(new Core.Answer(FormatFormula(cf - 1, cv, cc), false));
            }
            else
            {
                gd.Content().Add(new Core.Answer(FormatFormula(3, cv, cc), false));
            }

            // n
            gd.Content().Add(new Core.Answer(FormatFormula(cf + 1, cv, cc), false));
            gd.Content().Add(new Core.Answer(FormatFormula(cf + 1, cv + 1, cc), false));
            gd.Content().Add(new Core.Answer(FormatFormula(cf, cv + 1, cc + 1), false));

            RandomUtil.Shuffle<Core.Answer>(gd.Content());

            int nc = RandomUtil.GetRandom().Next(3, 5);
            for (int i = gd.Content().Count, n = 0; n < i - nc; n++)
            {
                gd.Content().RemoveAt(gd.Content().Count - 1);
            }

            gd.Content().Add(Rs);

            RandomUtil.Shuffle<Core.Answer>(gd.Content());

            return gd;
        }

        private Data CreateHardQuestion()
        {
            Data gd = new Data();

            int cv, cc, cf, ct;

            // The denominator is 11 to 19 and the numerator must be 51 to 100; e.g. cc = 12, cv =
            // 5, cf = 6 gives 77/12 with answer 6 5/12.
            do
            {
                cc = RandomUtil.GetRandom().Next(11, 20);
                cv = RandomUtil.GetRandom().Next(1, cc);
                cf = RandomUtil.GetRandom().Next(1, 10);

                ct = cc * cf + cv;

            } while (cv % cc == 0 || ct <= 50 || ct > 100);

            gd.Content(FormatProduct(ct, cc));

            Core.Answer Rs = new Core.Answer(FormatFormula(cf, cv, cc), true);

            // p
            if (cv != 1)
            {
                gd.Content().Add(new Core.Answer(FormatFormula(cf, cv - 1, cc), false));
            }
            else
            {
                gd.Content().Add(new Core.Answer(FormatFormula(cf, 3, cc), false));
            }

            // n
            gd.Content().Add(new Core.Answer(FormatFormula(cf, cv + 1, cc), false));

            // p
            if (cf != 1)
            {
                gd.Content().Add(new Core.Answer(FormatFormula(cf - 1, cv, cc), false));
            }
            else
            {
                gd.Content().Add(new Core.Answer(FormatFormula(3, cv, cc), false));
            }

            // n
            gd.Content().Add(new Core.Answer(FormatFormula(cf + 1, cv, cc), false));
            gd.Content().Add(new Core.Answer(FormatFormula(cf + 1, cv + 1, cc), false));
            gd.Content().Add(new Core.Answer(FormatFormula(cf, cv + 1, cc + 1), false));

            RandomUtil.Shuffle<Core.Answer>(gd.Content());

            int nc = RandomUtil.GetRandom().Next(3, 5);
            for (int i = gd.Content().Count, n = 0; n < i - nc; n++)
            {
                gd.Content().RemoveAt(gd.Content().Count - 1);
            }

            gd.Content().Add(Rs);

            RandomUtil.Shuffle<Core.Answer>(gd.Content());

            return gd;
        }

        /// <summary>
        /// Fills the prompt template with the numerator, then the denominator.
        /// </summary>
        [Core2.MethodMarker]
        protected virtual string FormatProduct(int ct, int cc)
        {
            return string.Format(StringTable.ImproperFractionFormat(), ct, cc);
        }

        #endregion
    }
}
