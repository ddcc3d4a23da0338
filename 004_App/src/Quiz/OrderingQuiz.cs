/*
 * Builds questions that list several sequences of small integers and ask for the one sorted in the
 * requested direction. Start passes the adaptive level, from 0 to 2, to SetValue, which picks a
 * generator. RecordAnswers counts attempts and correct and nearly correct answers, and moves the
 * level up for both of those. Each generator builds four or five options, each with a fresh set of
 * distinct numbers. The first is sorted and marked correct; every other one is a sorted copy
 * scrambled by random pair swaps until it differs, and the options are shuffled at the end.
 */
using System;
using System.Linq;
using System.Text;
using App.Strings;
using Core2;

namespace Quiz
{
    using Data = NumberWords.QuizContent;

    /// <summary>
    /// 數的排序題目，包含負數。
    /// </summary>
    internal class OrderingQuiz : Core2.ResultScreenBase, Core2.ICounter
    {
        #region 欄位

        private const int HistorySize = 5;
        private const int MaxLevel = 2;
        private const int MinLevel = 0;
        private Core2.AdaptiveLevel level;

        #endregion

        #region 屬性

        public int HighestLevel() { return MaxLevel; }
        public int InitialLevel() { return MinLevel; }

        #endregion

        #region 建構函式

        public OrderingQuiz()
        {
            ((NumberWords.Stopwatch<Data>)this).SetTargetCount(10);
            this.level = new Core2.AdaptiveLevel(MaxLevel, MinLevel);
        }

        #endregion

        #region 方法

        public override void Start()
        {
            SetValue(this.level.GetLevel());
        }

        public void SetValue(int difficulty)
        {
            // 0 gives negative numbers in ascending order, 1 mixed signs in descending order, and
            // anything else mixed signs in a random direction.
            if (difficulty == 0)
            {
                SetModel(CreateNegativeQuestion());
            }
            else if (difficulty == 1)
            {
                SetModel(CreateMixedSignQuestion());
            }
            else
            {
                SetModel(CreateRandomOrderQuestion());
            }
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
                // A nearly correct answer is tallied separately but still counts as a win for the
                // level.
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
        /// 入門級的題目
        /// </summary>
        private Data CreateNegativeQuestion()
        {
            Data gd = new Data();

            // 問題.
            gd.Content(AscendingPrompt());

            // nc is the number of options, 4 or 5.
            int nc = RandomUtil.GetRandom().Next(4, 6);
            int[] nflags = new int[4];
            int[] nflags2 = new int[4];
            int nr;

            for (int i = 0; i < nc; i++)
            {
                int nownsIndex = 0;
                // Fills four distinct values from -10 to -1. Repeats are found by checking only
                // the first nownsIndex slots, so values left from the previous option do not block
                // a draw.
                do
                {
                    nr = RandomUtil.GetRandom().Next(-10, 0);

                    if (Array.IndexOf(nflags, nr, 0, nownsIndex) != -1)
                    {
                        continue;
                    }

                    nflags[nownsIndex] = nr;
                    nownsIndex++;
                }
                while (nownsIndex < nflags.Length);

                // Ascending sort; the correct option keeps this order and later options scramble a
                // copy of it.
                Array.Sort(nflags, Ascending);

                if (i == 0)
                {
                    gd.Content().Add(CreateAnswer(nflags, true));
                }
                else
                {
                    // Each wrong option swaps two random pairs in a copy, repeating until the copy
                    // differs from the sorted array.
                    Array.Copy(nflags, nflags2, nflags.Length);
                    do
                    {
                        RandomUtil.SwapRandomPairs(nflags2, 2);
                    } while (RandomUtil.ArraysEqual<int>(nflags, nflags2));
                    gd.Content().Add(CreateAnswer(nflags2, false));
                }
            }

            RandomUtil.Shuffle<Core.Answer>(gd.Content());

            return gd;
        }

        private Data CreateMixedSignQuestion()
        {
            Data gd = new Data();

            // 問題.
            gd.Content(DescendingPrompt());

            int nc = RandomUtil.GetRandom().Next(4, 6);
            int len;
            // cd is how many positives each sequence gets, 1 or 2, fixed for the whole question;
            // the rest of the 4 or 5 slots are negatives.
            int cd = RandomUtil.GetRandom().Next(1, 3);
            for (int i = 0; i < nc; i++)
            {
                len = RandomUtil.GetRandom().Next(4, 6);
                int[] nflags = new int[len];

                int nownsIndex = 0;
                do
                {
                    int nr = RandomUtil.GetRandom().Next(-10, 0);

                    if (Array.IndexOf(nflags, nr, 0, nownsIndex) != -1)
                    {
                        continue;
                    }

                    nflags[nownsIndex] = nr;
                    nownsIndex++;
                }
                while (nownsIndex < len - cd);

                nownsIndex = len - cd;
                // Positives from 1 to 9 fill the remaining slots, so zero never appears.
                do
                {
                    int nr = RandomUtil.GetRandom().Next(1, 10);

                    if (Array.IndexOf(nflags, nr, 0, nownsIndex) != -1)
                    {
                        continue;
                    }

                    nflags[nownsIndex] = nr;
                    nownsIndex++;
                }
                while (nownsIndex < len);

                // Largest first, e.g. 7, 2, -1, -5, -9.
                Array.Sort(nflags, Descending);

                if (i == 0)
                {
                    gd.Content().Add(CreateAnswer(nflags, true));
                }
                else
                {
                    int[] nownNumber = new int[len];
                    Array.Copy(nflags, nownNumber, len);

                    do
                    {
                        RandomUtil.SwapRandomPairs(nownNumber, 2);
                    }
                    while (RandomUtil.ArraysEqual<int>(nflags, nownNumber));

                    gd.Content().Add(CreateAnswer(nownNumber, false));
                }
            }

            RandomUtil.Shuffle<Core.Answer>(gd.Content());

            return gd;
        }

        /// <summary>
        /// 簡單的題目。比較數可能是負數。
        /// </summary>
        private Data CreateRandomOrderQuestion()
        {
            Data gd = new Data();

            // The direction is chosen once per question and used for every option.
            Comparison<int> dc = null;

            if (RandomUtil.NextBool())
            {
                gd.Content(DescendingPrompt());
                dc = Descending;
            }
            else
            {
                gd.Content(AscendingPrompt());
                dc = Ascending;
            }

            int nc = RandomUtil.GetRandom().Next(4, 6);
            int len;
            int cd;
            for (int i = 0; i < nc; i++)
            {
                // Here cd is the number of pair swaps for this option's wrong copy, 1 to 3. len is
                // 5 or 6, and len / 2 of the values are positive, e.g. len 5 gives 3 negatives and
                // 2 positives.
                cd = RandomUtil.GetRandom().Next(1, 4);
                len = RandomUtil.GetRandom().Next(5, 7);
                int positiveCount = len / 2;

                int[] nflags = new int[len];

                int nr;

                int nownsIndex = 0;
                do
                {
                    nr = RandomUtil.GetRandom().Next(-10, 0);

                    if (Array.IndexOf(nflags, nr, 0, nownsIndex) != -1)
                    {
                        continue;
                    }

                    nflags[nownsIndex] = nr;
                    nownsIndex++;
                }
                while (nownsIndex < len - positiveCount);

                nownsIndex = len - positiveCount;
                do
                {
                    nr = RandomUtil.GetRandom().Next(1, 10);

                    if (Array.IndexOf(nflags, nr, 0, nownsIndex) != -1)
                    {
                        continue;
                    }

                    nflags[nownsIndex] = nr;
                    nownsIndex++;
                }
                while (nownsIndex < len);

                Array.Sort(nflags, dc);

                if (i == 0)
                {
                    gd.Content().Add(CreateAnswer(nflags, true));
                }
                else
                {
                    int[] nownNumber = new int[len];
                    Array.Copy(nflags, nownNumber, len);

                    do
                    {
                        RandomUtil.SwapRandomPairs(nownNumber, cd);
                    }
                    while (RandomUtil.ArraysEqual<int>(nflags, nownNumber));

                    gd.Content().Add(CreateAnswer(nownNumber, false));
                }
            }

            RandomUtil.Shuffle<Core.Answer>(gd.Content());

            return gd;
        }

        /// <summary>
        /// Joins the values in order with the string table's list separator; this text is what the
        /// player compares.
        /// </summary>
        private static Core.Answer CreateAnswer(int[] nownNumber, bool value)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < nownNumber.Length; i++)
            {
                if (i != 0)
                {
                    sb.Append(StringTable.ListSeparator());
                }

                sb.Append(nownNumber[i]);
            }

            return new Core.Answer(sb.ToString(), value);
        }

        /// <summary>
        /// Plain subtraction cannot overflow for the values used here, which stay between -10 and
        /// 9.
        /// </summary>
        private static int Ascending(int s1, int a1)
        {
            return s1 - a1;
        }

        /// <summary>
        /// Reversed subtraction sorts the largest value first.
        /// </summary>
        private static int Descending(int d1, int d2)
        {
            return d2 - d1;
        }

        #endregion

        #region 輔助方法

        [Core2.MethodMarker]
        protected virtual string AscendingPrompt()
        {
            return StringTable.AscendingText();
        }

        [Core2.MethodMarker]
        protected virtual string DescendingPrompt()
        {
            return StringTable.DescendingText();
        }

        #endregion
    }
}
