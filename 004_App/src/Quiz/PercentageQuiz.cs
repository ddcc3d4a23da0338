/*
 * Builds multiple-choice questions on taking a percentage of a number. Start hands the adaptive
 * level to SetValue, which chooses one of three generators, redraws while the prompt text matches
 * a recent one (ignoring case), and stores it. RecordAnswers counts attempts and correct and
 * nearly correct answers, and moves the level. Each generator adds the exact result, then three or
 * four wrong values at -1, +1, -2, +2 from it, and shuffles.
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
    /// 百分比的題目類型。
    /// </summary>
    internal class PercentageQuiz : Core2.ResultScreenBase, Core2.ICounter
    {
        #region 欄位

        /// <summary>
        /// SetValue trims when Count + 1 reaches this size, so at most four recent prompts are
        /// kept.
        /// </summary>
        private const int HistorySize = 5;
        private const int MaxLevel = 2;
        private const int MinLevel = 0;
        private Core2.AdaptiveLevel level;
        private List<string> history;

        #endregion

        #region 屬性

        /// <summary>
        /// These return the level constants: HighestLevel gives MaxLevel and InitialLevel gives
        /// MinLevel.
        /// </summary>
        public int HighestLevel() { return MaxLevel; }
        public int InitialLevel() { return MinLevel; }

        #endregion

        #region 建構函式

        public PercentageQuiz()
        {
            ((NumberWords.Stopwatch<Data>)this).SetTargetCount(10);

            // Difficulty moves between 0 and 2 from the wins and losses recorded in RecordAnswers.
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

            // 0 is easy, 1 medium, and anything else hard.
            if (difficulty == 0)
            {
                create = CreateEasyQuestion;
            }
            else if (difficulty == 1)
            {
                create = CreateMediumQuestion;
            }
            else
            {
                create = CreateHardQuestion;
            }

            // 生成和之前的題目都不相同的題目。
            do
            {
                SetModel(create());
            }
            while (history.Contains(((Core.ContentItem)((NumberWords.Stopwatch<Data>)this).Model()).Content(), StringComparer.OrdinalIgnoreCase));

            if (history.Count + 1 == HistorySize)
            {
                history.RemoveAt(0);
            }

            history.Add(((Core.ContentItem)((NumberWords.Stopwatch<Data>)this).Model()).Content());
        }

        public override void RecordAnswers(bool correct, bool nearlyCorrect)
        {
            // 增加總回合數。
            int r = Attempts();
            ((NumberWords.Stopwatch<Data>)this).SetAttempts(r + 1);

            if (correct)
            {
                r = PrimaryCount();
                SetPrimaryCount(r + 1);

                this.level.RecordWin();
            }
            else if (nearlyCorrect)
            {
                // A nearly correct answer still counts as a win for the level.
                r = base.SecondaryCount();
                SetSecondaryCount(r + 1);

                this.level.RecordWin();
            }
            else
            {
                this.level.RecordLoss();
            }
        }

        /// <summary>
        /// 建立簡單的題目。
        /// </summary>
        private Data CreateEasyQuestion()
        {
            Data gd = new Data();

            // percent is 4 to 100 and the base is always 100, so the answer equals the percent.
            // Decimal arithmetic keeps (percent / 100) * 100 exact, e.g. 37 gives 0.37 and then
            // 37.
            decimal percent = RandomUtil.GetRandom().Next(4, 101);

            int answer = (int)((percent / 100) * 100);

            ((Data)gd).Content(FormatValues(percent, 100));
            gd.Content().Add(new Core.Answer(answer.ToString(), true));

            // Offsets are used in order. nc is 4 or 5, so the loop adds nc - 1 wrong values: -1,
            // +1, -2, and sometimes +2. With answer 4 the choices are 4, 3, 5, 2 and maybe 6.
            int[] nows = new int[] { -1, 1, -2, 2, -3, 3 };
            int nc = RandomUtil.GetRandom().Next(4, 6);

            // 亂數 - 1 是因為有正確選項。
            for (int i = 0, n = 0; i < nc - 1 && n < nows.Length; i++, n++)
            {
                gd.Content().Add(new Core.Answer((answer + nows[n]).ToString(), false));
            }

            RandomUtil.Shuffle<Core.Answer>(gd.Content());

            return gd;
        }

        /// <summary>
        /// 建立中等的題目。
        /// </summary>
        private Data CreateMediumQuestion()
        {
            Data gd = new Data();

            // nos and kvs are paired by index: 50% uses 1/2, 200% uses 2/1 and 300% uses 3/1.
            var nos = new decimal[] { 
                new decimal(50), new decimal(200), new decimal(300)
            };

            var kvs = new KeyValuePair<int, int>[] {
                new KeyValuePair<int, int>(1, 2),
                new KeyValuePair<int, int>(2, 1),
                new KeyValuePair<int, int>(3, 1),
            };

            int nIndex = RandomUtil.GetRandom().Next(0, nos.Length);
            decimal value = nos[nIndex];
            KeyValuePair<int, int> kv = kvs[nIndex];

            int dif = RandomUtil.GetRandom().Next(10, 50);

            // bal is the base shown in the prompt and bol the result; both are multiples of dif
            // (10 to 49), so the answer is whole. For 200% and dif 12, bal is 12 and bol 24; for
            // 50% and dif 12, bal is 24 and bol 12.
            int bal = dif * kv.Value;
            int bol = dif * kv.Key;

            gd.Content(FormatValues(value, bal));
            gd.Content().Add(new Core.Answer(bol.ToString(), true));

            int[] nows = new int[] { -1, 1, -2, 2, -3, 3 };
            int nc = RandomUtil.GetRandom().Next(4, 6);

            // 亂數 - 1 是因為有正確選項。
            for (int i = 0, n = 0; i < nc - 1 && n < nows.Length; i++, n++)
            {
                gd.Content().Add(new Core.Answer((bol + nows[n]).ToString(), false));
            }

            RandomUtil.Shuffle<Core.Answer>(gd.Content());

            return gd;
        }

        /// <summary>
        /// 建立較難的題目。
        /// </summary>
        private Data CreateHardQuestion()
        {
            Data gd = new Data();

            var nos = new decimal[] { 
                new decimal(25), new decimal(50), new decimal(75)
            };

            // 25%, 50% and 75% map to 1/4, 1/2 and 3/4 by index.
            var kvs = new KeyValuePair<int, int>[] {
                new KeyValuePair<int, int>(1, 4),
                new KeyValuePair<int, int>(1, 2),
                new KeyValuePair<int, int>(3, 4),
            };

            int nIndex = RandomUtil.GetRandom().Next(0, nos.Length);
            decimal value = nos[nIndex];
            KeyValuePair<int, int> kv = kvs[nIndex];

            int dif = RandomUtil.GetRandom().Next(2, 20);

            // dif is 2 to 19; for 75% and dif 5 the prompt uses 20 and the answer is 15.
            int bal = dif * kv.Value;
            int bol = dif * kv.Key;

            gd.Content(FormatValues(value, bal));
            gd.Content().Add(new Core.Answer(bol.ToString(), true));

            int[] nows = new int[] { -1, 1, -2, 2, -3, 3 };
            int nc = RandomUtil.GetRandom().Next(4, 6);

            // 亂數 - 1 是因為有正確選項。
            for (int i = 0, n = 0; i < nc - 1 && n < nows.Length; i++, n++)
            {
                gd.Content().Add(new Core.Answer((bol + nows[n]).ToString(), false));
            }

            RandomUtil.Shuffle<Core.Answer>(gd.Content());

            return gd;
        }

        #endregion

        #region 輔助方法

        [Core2.MethodMarker]
        protected virtual string FormatValues(decimal bal, decimal bol)
        {
            // The first value is the percent, the second the base number.
            return string.Format(StringTable.PercentOfFormat(), bal, bol);
        }

        #endregion
    }
}
