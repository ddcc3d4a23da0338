/*
 * Builds one comparison question at a time from two negative numbers, or at the top level from a
 * negative and a positive number. Start reads the current difficulty from the adaptive level and
 * passes it to SetValue. SetValue picks one of three generators, redraws until the text is not in
 * the recent history, and records it. SetRotation reports each answer to the base class and to the
 * level, so later Start calls can move up or down. The generators turn each pair into text through
 * the overridable FormatLess and FormatGreater, which fill templates from the string table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Core2;

namespace Quiz
{
    using Data = NumberWords.Placement;

    /// <summary>
    /// 比較數的大小，包含負數。
    /// </summary>
    internal class ComparisonQuiz : Core2.Question, Core2.ICounter
    {
        #region 欄位

        /// <summary>
        /// Size cap used by SetValue. Because it trims when Count + 1 reaches this value, at most
        /// four recent texts are kept.
        /// </summary>
        private const int HistorySize = 5;
        private const int MaxLevel = 2;
        private const int MinLevel = 1;
        private const Core2.Layout WideLayout = Core2.Layout.Wide;
        private const Core2.Layout StackedLayout = Core2.Layout.Stacked;
        /// <summary>
        /// Tracks wins and losses between MinLevel and MaxLevel; Start reads it and SetRotation
        /// updates it.
        /// </summary>
        private Core2.AdaptiveLevel level;
        private List<string> history;
        /// <summary>
        /// Static, so the count of SetValue calls is shared by every instance of this class.
        /// </summary>
        private static int generatedCount;

        #endregion

        #region 屬性

        public int HighestLevel() { return MaxLevel; }
        public int InitialLevel() { return MinLevel; }

        #endregion

        #region 建構函式

        public ComparisonQuiz()
        {
            this.level = new Core2.AdaptiveLevel(MaxLevel, MinLevel);

            ((NumberWords.Stopwatch<Data>)this).SetTargetCount(16);

            // Hint and explanation texts come from the overridable helpers, so a subclass can
            // replace them.
            this.Hint = Parent();
            this.Explanation = ReversePrompt();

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
            // Difficulty 0 and 1 pick the negative-only generators with the long and medium
            // limits; any other value, including 2, gives mixed-sign pairs with the short limit.
            if (difficulty == 0)
            {
                create = CreateBasicQuestion;
                this.Model(Core2.Question.LongLimit);
            }
            else if (difficulty == 1)
            {
                create = CreateEasyQuestion;
                this.Model(Core2.Question.MediumLimit);
            }
            else
            {
                create = CreateMixedQuestion;
                this.Model(Core2.Question.ShortLimit);
            }

            ++generatedCount;

            // Redraws while no model was produced or its text matches a recent one, ignoring case.
            do
            {
                this.SetModel(this.Model(create));
            }
            while (((NumberWords.Stopwatch<Data>)this).Model() == null || history.Contains(((Core.ContentItem)((NumberWords.Stopwatch<Data>)this).Model()).Content(), StringComparer.OrdinalIgnoreCase));

            // Trims before adding: with four texts stored, 4 + 1 equals HistorySize, so the oldest
            // goes and the new one brings the count back to four.
            if (this.history.Count + 1 == HistorySize)
            {
                this.history.RemoveAt(0);
            }

            if (((NumberWords.Stopwatch<Data>)this).Model() != null)
            {
                this.history.Add(((Core.ContentItem)((NumberWords.Stopwatch<Data>)this).Model()).Content());
            }
        }

        public override void SetRotation(bool correct)
        {
            // The base class does its own bookkeeping first, then the adaptive level moves.
            base.SetRotation(correct);

            if (correct)
            {
                this.level.RecordWin();
            }
            else
            {
                this.level.RecordLoss();
            }
        }

        /// <summary>
        /// Draws two values from -10 to -1 (Next excludes its upper bound) and picks a wide or
        /// stacked layout at random; nc chooses the less-than or greater-than text.
        /// </summary>
        private Data CreateBasicQuestion()
        {
            Data gd = new Data();

            int nc = RandomUtil.GetRandom().Next(0, 2);

            if (RandomUtil.NextBool())
            {
                gd.Position = WideLayout;

                int w, d;
                // 順反皆可。
                while (true)
                {
                    w = RandomUtil.GetRandom().Next(-10, 0);
                    d = RandomUtil.GetRandom().Next(-10, 0);

                    // Wide layout: for nc 0 the loop keeps only w < d and then formats a less-than
                    // text, and for nc 1 only w > d and a greater-than text. Equal draws are
                    // rejected in both cases.
                    if (nc == 0)
                    {
                        if (w >= d)
                        {
                            continue;
                        }
                        break;
                    }
                    else
                    {
                        if (w > d)
                        {
                            break;
                        }
                    }
                }

                if (nc == 0)
                {
                    gd.Content(FormatLess(w, d));
                }
                else
                {
                    gd.Content(FormatGreater(w, d));
                }
            }
            else
            {
                gd.Position = StackedLayout;

                int w, d;
                // 順反皆可。
                while (true)
                {
                    w = RandomUtil.GetRandom().Next(-10, 0);
                    d = RandomUtil.GetRandom().Next(-10, 0);

                    // Stacked layout flips the tests: nc 0 keeps w >= d and nc 1 keeps w <= d, so
                    // here equal values can pass, e.g. w = d = -4.
                    if (nc == 0)
                    {
                        if (w < d)
                        {
                            continue;
                        }
                        break;
                    }
                    else
                    {
                        if (w <= d)
                        {
                            break;
                        }
                    }
                }

                if (nc == 0)
                {
                    gd.Content(FormatLess(w, d));
                }
                else
                {
                    gd.Content(FormatGreater(w, d));
                }
            }

            return gd;
        }

        /// <summary>
        /// 入門級，介於二十以內。
        /// </summary>
        private Data CreateEasyQuestion()
        {
            // Same scheme as the basic generator, but both values range from -20 to -1.
            Data gd = new Data();

            int nc = RandomUtil.GetRandom().Next(0, 2);

            if (RandomUtil.NextBool())
            {
                gd.Position = WideLayout;

                int w, d;
                // 順反皆可。
                while (true)
                {
                    w = RandomUtil.GetRandom().Next(-20, 0);
                    d = RandomUtil.GetRandom().Next(-20, 0);

                    if (nc == 0)
                    {
                        if (w >= d)
                        {
                            continue;
                        }
                        break;
                    }
                    else
                    {
                        if (w > d)
                        {
                            break;
                        }
                    }
                }

                if (nc == 0)
                {
                    gd.Content(FormatLess(w, d));
                }
                else
                {
                    gd.Content(FormatGreater(w, d));
                }
            }
            else
            {
                gd.Position = StackedLayout;

                int w, d;
                // 順反皆可。
                while (true)
                {
                    w = RandomUtil.GetRandom().Next(-20, 0);
                    d = RandomUtil.GetRandom().Next(-20, 0);

                    if (nc == 0)
                    {
                        if (w < d)
                        {
                            continue;
                        }
                        break;
                    }
                    else
                    {
                        if (w <= d)
                        {
                            break;
                        }
                    }
                }

                if (nc == 0)
                {
                    gd.Content(FormatLess(w, d));
                }
                else
                {
                    gd.Content(FormatGreater(w, d));
                }
            }

            return gd;
        }

        /// <summary>
        /// 簡單題型。
        /// </summary>
        private Data CreateMixedQuestion()
        {
            Data gd = new Data();

            // w is from -20 to -1 and d from 1 to 19, so the two are never equal and w is always
            // the smaller.
            int w = RandomUtil.GetRandom().Next(-20, 0);
            int d = RandomUtil.GetRandom().Next(1, 20);

            bool wide = RandomUtil.NextBool();
            bool swap = RandomUtil.NextBool();

            gd.Position = wide ? Core2.Layout.Wide : Core2.Layout.Stacked;

            // The layout and swap flags choose the template and operand order. Wide without swap
            // gives less(w, d), stacked without swap greater(w, d), wide with swap greater(d, w),
            // and stacked with swap less(d, w). For w = -5 and d = 3 that is less(-5, 3),
            // greater(-5, 3), greater(3, -5) or less(3, -5).
            if (!swap & wide)
            {
                gd.Content(FormatLess(w, d));
            }
            else if (!swap && !wide)
            {
                gd.Content(FormatGreater(w, d));
            }
            else if (swap & wide)
            {
                gd.Content(FormatGreater(d, w));
            }
            else
            {
                gd.Content(FormatLess(d, w));
            }

            return gd;
        }
        #endregion

        #region 輔助方法
        [Core2.MethodMarker]
        protected virtual string Parent()
        {
            return StringTable.ComparisonHint();
        }

        [Core2.MethodMarker]
        protected virtual string ReversePrompt()
        {
            return StringTable.ComparisonExplanation();
        }

        /// <summary>
        /// Both formatters pass their arguments to string.Format in the given order, so the
        /// template decides where each value appears.
        /// </summary>
        [Core2.MethodMarker]
        protected virtual string FormatGreater(int cw, int cc)
        {
            return string.Format(StringTable.GreaterFormat(), cw, cc);
        }

        [Core2.MethodMarker]
        protected virtual string FormatLess(int cw, int cc)
        {
            return string.Format(StringTable.LessFormat(), cw, cc);
        }

        #endregion
    }
}
