/*
 * Asks multiplication and division questions with a level-dependent number of options. SetValue
 * picks a generator by level, gets a question from RetryWhile with IsRecent as the retry test and
 * 20 as the limit, stores it and records its text. Each generator picks a factor and an answer
 * count and flips a coin between two builders. MakeQuotientQuestion builds a multiplication
 * question and MakeQuestion builds a division question. SetRotation counts attempts, adds progress
 * only on a correct answer and reports the outcome to difficulty.
 */
using System;
using System.Linq;

namespace Exercises3
{
    internal class TimesTablePuzzle : Core.QuizScreenBase, Core2.ICounter
    {
        /// <summary>
        /// Factors for level 0. MediumFactors serve level 1, and level 2 draws any factor from 1 to
        /// 10.
        /// </summary>
        private static readonly int[] EasyFactors = new int[]
        {
            1,
            5,
            10
        };
        private Core2.AdaptiveLevel difficulty;
        private static readonly int[] MediumFactors = new int[]
        {
            1,
            2,
            3,
            4,
            5
        };
        private Core2.BoundedList<string> recentQuestions;
        public TimesTablePuzzle()
        {
            ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).SetTargetCount(10);
            // The level starts at HighestLevel (2) and InitialLevel is 1. GetLevel decides which of the three
            // generators SetValue uses.
            this.difficulty = new Core2.AdaptiveLevel(this.HighestLevel(), this.InitialLevel());
            this.recentQuestions = new Core2.BoundedList<string>(5);
        }
        public int HighestLevel()
        {
            return 2;
        }
        public int InitialLevel()
        {
            return 1;
        }
        public override void Start()
        {
            this.SetValue(this.difficulty.GetLevel());
        }
        public void SetValue(int mode)
        {
            // Mode 0 picks the easy generator, mode 1 the medium one and any other value the hard
            // one.
            Func<NumberWords.QuizContent> create;
            if (mode == 0)
            {
                create = new Func<NumberWords.QuizContent>(this.CreateEasyQuestion);
            }
            else
            {
                if (mode == 1)
                {
                    create = new Func<NumberWords.QuizContent>(this.CreateMediumQuestion);
                }
                else
                {
                    create = new Func<NumberWords.QuizContent>(this.CreateHardQuestion);
                }
            }
            base.SetModel(Core2.RandomUtil.RetryWhile<NumberWords.QuizContent>
                   (
                    create,
                        new Func<NumberWords.QuizContent, bool>(this.IsRecent),
                        20
                    ));
            // The stored model's text is recorded, so IsRecent rejects it on later calls while it
            // stays in the list.
            this.recentQuestions.Add(((Core.ContentItem)base.Model()).Content());
        }
        public override void SetRotation(bool correct)
        {
            int count = this.Attempts();
            this.SetAttempts(count + 1);
            if (correct)
            {
                count = base.Progress();
                this.SetProgress(count + 1);
                this.difficulty.RecordWin();
                return;
            }
            this.difficulty.RecordLoss();
        }
        private NumberWords.QuizContent CreateEasyQuestion()
        {
            // Next(3, 5) gives 3 or 4 answers at the easy level.
            int optionCount = Core2.RandomUtil.GetRandom().Next(3, 5);
            int factor = Core2.RandomUtil.RandomItem<int>(TimesTablePuzzle.EasyFactors);
            if (Core2.RandomUtil.NextBool())
            {
                return this.MakeQuotientQuestion(factor, optionCount);
            }
            return this.MakeQuestion(factor, optionCount);
        }
        private NumberWords.QuizContent CreateMediumQuestion()
        {
            // The medium level gives 3 to 5 answers, while the hard level always uses 5.
            int optionCount = Core2.RandomUtil.GetRandom().Next(3, 6);
            int factor = Core2.RandomUtil.RandomItem<int>(TimesTablePuzzle.MediumFactors);
            if (Core2.RandomUtil.NextBool())
            {
                return this.MakeQuotientQuestion(factor, optionCount);
            }
            return this.MakeQuestion(factor, optionCount);
        }
        private NumberWords.QuizContent CreateHardQuestion()
        {
            int factor = Core2.RandomUtil.GetRandom().Next(1, 11);
            if (Core2.RandomUtil.NextBool())
            {
                return this.MakeQuotientQuestion(factor, 5);
            }
            return this.MakeQuestion(factor, 5);
        }
        [Core2.MethodMarker]
        protected virtual string FormatProductText(int factor, int multiplier)
        {
            return string.Format((App.Strings.StringTable.ProductQuestionFormat()), factor, multiplier);
        }
        [Core2.MethodMarker]
        protected virtual string FormatQuotientText(int dividend, int divisor)
        {
            return string.Format((App.Strings.StringTable.QuotientQuestionFormat()), dividend, divisor);
        }
        /// <summary>
        /// Builds a division question. A divisor of 0 or below is replaced by a random 1 to 10, the
        /// quotient is drawn from 1 to 10, and the dividend is their product, so the division is
        /// exact. For example, divisor 5 and quotient 7 show 35 ÷ 5 with 7 correct. optionCount
        /// must be at least 3, because QuotientOptions can write slots 1 and 2 directly.
        /// </summary>
        internal NumberWords.QuizContent MakeQuestion(int divisor, int optionCount)
        {
            NumberWords.QuizContent content = new NumberWords.QuizContent();
            if (divisor <= 0)
            {
                divisor = Core2.RandomUtil.GetRandom().Next(1, 11);
            }
            int quotient = Core2.RandomUtil.GetRandom().Next(1, 11);
            int dividend = divisor * quotient;
            ((Core.ContentItem)content).Content(this.FormatQuotientText(dividend, divisor));
            int[] options = this.QuotientOptions(dividend, divisor, optionCount);
            for (int i = 0; i < options.Length; i++)
            {
                int option = options[i];
                content.Content().Add(new Core.Answer(option.ToString(), option == quotient));
            }
            return content;
        }
        /// <summary>
        /// Builds a multiplication question from factor × multiplier, with the multiplier from 1 to
        /// 10, and marks the option equal to the product correct. The same minimum of 3 for
        /// optionCount applies through ProductOptions.
        /// </summary>
        internal NumberWords.QuizContent MakeQuotientQuestion(int factor, int optionCount)
        {
            if (factor <= 0)
            {
                factor = Core2.RandomUtil.GetRandom().Next(1, 11);
            }
            int multiplier = Core2.RandomUtil.GetRandom().Next(1, 11);
            int product = factor * multiplier;
            NumberWords.QuizContent content = new NumberWords.QuizContent();
            ((Core.ContentItem)content).Content(this.FormatProductText(factor, multiplier));
            int[] options = TimesTablePuzzle.ProductOptions(factor, multiplier, optionCount);
            for (int i = 0; i < options.Length; i++)
            {
                int option = options[i];
                content.Content().Add(new Core.Answer(option.ToString(), option == product));
            }
            return content;
        }
        /// <summary>
        /// Fills count slots: the product, product + factor unless it is 100, and product - factor
        /// unless it is 1. Any slot still 0 gets a positive draw from product - 5 to product + 4
        /// that is unequal to earlier slots. With count 3 and 2 × 6, the options are exactly 12, 14
        /// and 10, in shuffled order.
        /// </summary>
        private static int[] ProductOptions(int factor, int multiplier, int count)
        {
            int product = factor * multiplier;
            int[] options = new int[count];
            options[0] = product;
            if (product != 100)
            {
                options[1] = product + factor;
            }
            if (product != 1)
            {
                options[2] = product - factor;
            }
            for (int i = 1; i < options.Length; i++)
            {
                if (options[i] == 0)
                {
                    do
                    {
                        options[i] = product + Core2.RandomUtil.GetRandom().Next(-5, 5);
                    }
                    while (Array.IndexOf<int>(options, options[i], 0, i) != -1 || options[i] <= 0);
                }
            }
            Core2.RandomUtil.Shuffle<int>(options);
            return options;
        }
        /// <summary>
        /// Uses the same scheme around the quotient in steps of 1, and keeps a draw only if it is
        /// positive and appears nowhere else in the array. With count 3 and quotient 10, slot 1 is
        /// drawn from 5 to 14 and must avoid 10 and the 9 in slot 2.
        /// </summary>
        private int[] QuotientOptions(int dividend, int divisor, int count)
        {
            int quotient = dividend / divisor;
            int[] options = new int[count];
            options[0] = quotient;
            if (quotient != 10)
            {
                options[1] = quotient + 1;
            }
            if (quotient != 1)
            {
                options[2] = quotient - 1;
            }
            for (int i = 1; i < options.Length; i++)
            {
                if (options[i] == 0)
                {
                    do
                    {
                        options[i] = quotient + Core2.RandomUtil.GetRandom().Next(-5, 5);
                    }
                    while (Array.IndexOf<int>(options, options[i]) != i || Array.LastIndexOf<int>(options, options[i]) != i || options[i] <= 0);
                }
            }
            Core2.RandomUtil.Shuffle<int>(options);
            return options;
        }
        private bool IsRecent(NumberWords.QuizContent question)
        {
            // Uses the LINQ Contains overload with OrdinalIgnoreCase, so texts that differ only in
            // letter case count as repeats; the other puzzles call the list's own Contains.
            return this.recentQuestions.Contains(((Core.ContentItem)question).Content(), StringComparer.OrdinalIgnoreCase);
        }
    }
}
