/*
 * Asks multiplication and division questions with five options at three difficulty levels.
 * SetValue picks a generator by level, gets a question from RetryWhile with IsRecent as the retry
 * test and 20 as the limit, stores it and records its text. Each generator draws a factor and a
 * multiplier from 1 to 10 and calls Fill. Fill flips a coin between asking for the product, with
 * options from ProductOptions, and asking for the multiplier from product ÷ factor, with options
 * from QuotientOptions. RecordAnswers counts attempts and full or half-correct answers and reports
 * wins and losses to difficulty.
 */
using System;
using System.Linq;

namespace Exercises3
{
    internal class TimesTableChoicePuzzle : Core2.ResultScreenBase, Core2.ICounter
    {
        /// <summary>
        /// Factors for level 0. Level 1 uses MediumFactors and level 2 any factor from 1 to 10.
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
        public TimesTableChoicePuzzle()
        {
            ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).SetTargetCount(10);
            this.difficulty = new Core2.AdaptiveLevel(this.HighestLevel(), this.InitialLevel());
            this.recentQuestions = new Core2.BoundedList<string>(5);
        }
        public int HighestLevel()
        {
            return 2;
        }
        public int InitialLevel()
        {
            // InitialLevel is 0 here, while the other times-table quizzes use 1.
            return 0;
        }
        public override void Start()
        {
            this.SetValue(this.difficulty.GetLevel());
        }
        public void SetValue(int mode)
        {
            Func<NumberWords.QuizContent> create;
            // Mode 0 picks the easy generator, mode 1 the medium one and any other value the hard
            // one.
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
            this.recentQuestions.Add(((Core.ContentItem)((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model()).Content());
        }
        /// <summary>
        /// Half-correct answers go to the secondary count but still count as a win for difficulty.
        /// </summary>
        public override void RecordAnswers(bool correct, bool halfCorrect)
        {
            int count = this.Attempts();
            ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).SetAttempts(count + 1);
            if (correct)
            {
                count = this.PrimaryCount();
                this.SetPrimaryCount(count + 1);
                this.difficulty.RecordWin();
                return;
            }
            if (halfCorrect)
            {
                count = base.SecondaryCount();
                this.SetSecondaryCount(count + 1);
                this.difficulty.RecordWin();
                return;
            }
            this.difficulty.RecordLoss();
        }
        private NumberWords.QuizContent CreateEasyQuestion()
        {
            NumberWords.QuizContent content = new NumberWords.QuizContent();
            int factor = Core2.RandomUtil.RandomItem<int>(TimesTableChoicePuzzle.EasyFactors);
            // EasyFactors includes 10, so products here reach 100.
            int multiplier = Core2.RandomUtil.GetRandom().Next(1, 11);
            int product = factor * multiplier;
            this.Fill(content, factor, multiplier, product);
            return content;
        }
        private NumberWords.QuizContent CreateMediumQuestion()
        {
            NumberWords.QuizContent content = new NumberWords.QuizContent();
            int factor = Core2.RandomUtil.RandomItem<int>(TimesTableChoicePuzzle.MediumFactors);
            // With factors up to 5 and multipliers up to 10, medium products reach at most 50.
            int multiplier = Core2.RandomUtil.GetRandom().Next(1, 11);
            int product = factor * multiplier;
            this.Fill(content, factor, multiplier, product);
            return content;
        }
        private NumberWords.QuizContent CreateHardQuestion()
        {
            NumberWords.QuizContent content = new NumberWords.QuizContent();
            int factor = Core2.RandomUtil.GetRandom().Next(1, 11);
            int multiplier = Core2.RandomUtil.GetRandom().Next(1, 11);
            int product = factor * multiplier;
            this.Fill(content, factor, multiplier, product);
            return content;
        }
        private void Fill(NumberWords.QuizContent content, int factor, int multiplier, int product)
        {
            // In the product branch, the option equal to factor × multiplier is marked correct.
            if (Core2.RandomUtil.NextBool())
            {
                ((Core.ContentItem)content).Content(this.FormatProductText(factor, multiplier));
                int[] products = TimesTableChoicePuzzle.ProductOptions(factor, multiplier);
                for (int i = 0; i < products.Length; i++)
                {
                    int option = products[i];
                    content.Content().Add(new Core.Answer(option.ToString(), option == product));
                }
                return;
            }
            ((Core.ContentItem)content).Content(this.FormatQuotientText(product, factor));
            // In the division branch the dividend is the product and the divisor the factor, so
            // the exact answer is multiplier, e.g. 24 ÷ 6 = 4.
            int[] quotients = this.QuotientOptions(product, factor);
            for (int j = 0; j < quotients.Length; j++)
            {
                int option = quotients[j];
                content.Content().Add(new Core.Answer(option.ToString(), option == multiplier));
            }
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
        /// Fills five slots: the product, product + factor unless the product is 100, and product -
        /// factor unless it is 1. Every slot still 0 gets a random value from product - 5 to
        /// product + 4 that is positive and unequal to earlier slots. For 3 × 4 this gives 12, 15,
        /// 9 and two draws from 7 to 16. For 5 × 1, product - factor is 0, so slot 2 is drawn as
        /// well. Shuffling hides which slot is correct.
        /// </summary>
        private static int[] ProductOptions(int factor, int multiplier)
        {
            int product = factor * multiplier;
            int[] options = new int[5];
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
        /// quotient equals the original multiplier because the dividend is an exact product. Slots
        /// get quotient + 1 unless it is 10 and quotient - 1 unless it is 1, and the others get
        /// random values from quotient - 5 to quotient + 4.
        /// </summary>
        private int[] QuotientOptions(int dividend, int divisor)
        {
            int quotient = dividend / divisor;
            int[] options = new int[5];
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
                        // A draw is kept only when it is positive and its first and last positions
                        // in the whole array are both i, so no other slot holds it; later slots
                        // still at 0 cannot match a positive value. For quotient 1, slot 2 can
                        // only become 3, 4 or 5.
                        options[i] = quotient + Core2.RandomUtil.GetRandom().Next(-5, 5);
                    }
                    while (Array.IndexOf<int>(options, options[i]) != i || Array.LastIndexOf<int>(options, options[i]) != i || options[i] <= 0);
                }
            }
            Core2.RandomUtil.Shuffle<int>(options);
            return options;
        }
        /// <summary>
        /// Matches on question text only.
        /// </summary>
        private bool IsRecent(NumberWords.QuizContent question)
        {
            return this.recentQuestions.Contains(((Core.ContentItem)question).Content());
        }
    }
}
