/*
 * Asks for a missing tens factor or for a product when a number is multiplied by 10 to 90, at
 * three levels held by an adaptive level starting at 0. Levels 0 and 1 show the number and product
 * in one of two grid formats and offer factors as answers. Level 2 picks one of three forms, two
 * asking for the factor and one asking for the product. Distractors come from shuffled candidate
 * lists with the correct value skipped. RecordAnswers counts attempts and results and moves the
 * level.
 */
using Core;
using Core2;
using NumberWords;
using Game;
using App.Strings;
namespace Quiz
{
    internal class ProductGridLesson : ResultScreenBase, ICounter
    {
        private const int FactorStep = 10;
        private const int FirstIndex = 0;
        private const int AnswerStep = 10;
        private const int LevelCount = 2;
        private const int LevelFloor = 0;
        private readonly AdaptiveLevel level;
        [System.Runtime.CompilerServices.SpecialName]
        public int HighestLevel()
        {
            return 2;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int InitialLevel()
        {
            return 0;
        }
        public ProductGridLesson()
        {
            ((Stopwatch<QuizContent>)this).SetTargetCount(10);
            // Top level 2, starting at 0, matching HighestLevel() and InitialLevel().
            this.level = new AdaptiveLevel(2, 0);
        }
        public override void Start()
        {
            this.SetValue(this.level.GetLevel());
        }
        public void SetValue(int value)
        {
            // Level 0 passes length 3 and offers 3 or 4 options, level 1 passes length 4 and
            // offers 3 to 5, and higher levels use CreateLarge.
            if (value == 0)
            {
                this.SetModel(this.CreateThreeDigit());
                return;
            }
            if (value == 1)
            {
                this.SetModel(this.CreateFourDigit());
                return;
            }
            this.SetModel(this.CreateLarge());
        }
        public override void RecordAnswers(bool first, bool second)
        {
            int count = this.Attempts();
            ((Stopwatch<QuizContent>)this).SetAttempts(count + 1);
            // Either flag is a win, with the primary flag checked first; only both false records a
            // loss.
            if (first)
            {
                this.level.RecordWin();
                count = this.PrimaryCount();
                this.SetPrimaryCount(count + 1);
                return;
            }
            if (second)
            {
                this.level.RecordWin();
                count = base.SecondaryCount();
                this.SetSecondaryCount(count + 1);
                return;
            }
            this.level.RecordLoss();
        }
        private QuizContent CreateThreeDigit()
        {
            QuizContent content = new QuizContent();
            int count = RandomUtil.GetRandom().Next(3, 5);
            // tens runs from 1 to 9, so the hidden factor is one of 10, 20, ..., 90 and always
            // appears exactly once in wrongFactors.
            int tens = RandomUtil.GetRandom().Next(1, 10);
            long value = RandomUtil.RandomLeadingDigitNumber(3);
            int factor = tens * 10;
            int[] wrongFactors =
            {
                10,
                20,
                30,
                40,
                50,
                60,
                70,
                80,
                90
            };
            // Shuffled so distractors vary between items; FillAnswers skips the one entry equal to
            // the factor.
            RandomUtil.Shuffle<int>(wrongFactors);
            this.FillAnswers(content, count, value, factor, wrongFactors, 3);
            return content;
        }
        private QuizContent CreateFourDigit()
        {
            QuizContent content = new QuizContent();
            int count = RandomUtil.GetRandom().Next(3, 6);
            int tens = RandomUtil.GetRandom().Next(1, 10);
            long value = RandomUtil.RandomLeadingDigitNumber(4);
            int factor = tens * 10;
            int[] wrongFactors =
            {
                10,
                20,
                30,
                40,
                50,
                60,
                70,
                80,
                90
            };
            RandomUtil.Shuffle<int>(wrongFactors);
            this.FillAnswers(content, count, value, factor, wrongFactors, 4);
            return content;
        }
        private QuizContent CreateLarge()
        {
            // Number length 6 or 7.
            int length = RandomUtil.GetRandom().Next(6, 8);
            QuizContent content = new QuizContent();
            int tens = RandomUtil.GetRandom().Next(1, 10);
            long value = RandomUtil.RandomLeadingDigitNumber(length);
            long factor = (long)(tens * 10);
            RandomUtil.GetRandom().Next(0, 5);
            long product = value * factor;
            long[] wrongAnswers;
            long correct;
            // Modes 0 and 1 ask for the factor in the left or right grid format with tens as
            // distractors; mode 2 asks for the product.
            int mode = RandomUtil.GetRandom().Next(0, 3);
            if (mode == 0)
            {
                content.Content(this.FormatLeft(value, product));
                correct = factor;
                wrongAnswers = new long[]
                {
                    10L,
                    20L,
                    30L,
                    40L,
                    50L,
                    60L,
                    70L,
                    80L,
                    90L
                };
            }
            else
            {
                if (mode == 1)
                {
                    content.Content(this.FormatRight(value, product));
                    correct = factor;
                    wrongAnswers = new long[]
                    {
                        10L,
                        20L,
                        30L,
                        40L,
                        50L,
                        60L,
                        70L,
                        80L,
                        90L
                    };
                }
                else
                {
                    content.Content(this.FormatProduct(value, factor));
                    correct = product;
                    // Product distractors are the product shifted one or two places and the number
                    // times the neighbouring tens, also shifted, e.g. value 123456 with factor 30
                    // gives 123456 × 20 = 2469120 and 123456 × 40 = 4938240 among them.
                    wrongAnswers = new long[]
                    {
                        product * 10L,
                        product / 10L,
                        product * 100L,
                        product / 100L,
                        value * (factor - 10L),
                        value * (factor + 10L),
                        value * (factor - 10L) / 10L,
                        value * (factor + 10L) * 10L
                    };
                }
            }
            RandomUtil.Shuffle<long>(wrongAnswers);
            // The correct answer is added first and placed by the final shuffle.
            content.Content().Add(new Answer(RandomUtil.FormatDigits(correct), true));
            int added = 0;
            int wrongIndex = 0;
            // Exactly four distractors are added; a single skip covers a list that holds the
            // correct value once, as the tens list holds the factor.
            while (added < 4)
            {
                if (wrongAnswers[wrongIndex] == correct)
                {
                    wrongIndex++;
                }
                content.Content().Add(new Answer(RandomUtil.FormatDigits(wrongAnswers[wrongIndex]), false));
                added++;
                wrongIndex++;
            }
            RandomUtil.Shuffle<Answer>(content.Content());
            return content;
        }
        private void FillAnswers(QuizContent content, int count, long value, long factor, int[] wrongFactors, int digits)
        {
            // Correct index drawn from [0, count); the other slots take wrongFactors in shuffled
            // order.
            int correctIndex = RandomUtil.GetRandom().Next(0, count);
            long product = value * factor;
            // The number and product go into one of two grid formats chosen at random.
            if (RandomUtil.NextBool())
            {
                content.Content(this.FormatLeft(value, product));
            }
            else
            {
                content.Content(this.FormatRight(value, product));
            }
            int index = 0;
            int wrongIndex = 0;
            while (index < count)
            {
                Answer answer = new Answer();
                if (index != correctIndex)
                {
                    // wrongFactors holds the factor once, so one skip is enough; with at most five
                    // options, no more than four distractors plus that skip are read from its nine
                    // entries.
                    if (wrongFactors[wrongIndex] == factor)
                    {
                        wrongIndex++;
                    }
                    answer.Text(RandomUtil.FormatDigits(wrongFactors[wrongIndex]));
                    answer.IsCorrect(false);
                    wrongIndex++;
                }
                else
                {
                    answer.Text(RandomUtil.FormatDigits(factor));
                    answer.IsCorrect(true);
                }
                content.Content().Add(answer);
                index++;
            }
        }
        [MethodMarker]
        protected virtual string FormatLeft(long first, long second)
        {
            return string.Format(StringTable.GridLeftFormat(), RandomUtil.FormatDigits(first), RandomUtil.FormatDigits(second));
        }
        [MethodMarker]
        protected virtual string FormatRight(long first, long second)
        {
            return string.Format(StringTable.GridRightFormat(), RandomUtil.FormatDigits(first), RandomUtil.FormatDigits(second));
        }
        [MethodMarker]
        protected virtual string FormatProduct(long first, long second)
        {
            return string.Format(StringTable.ProductFormat(), RandomUtil.FormatDigits(first), RandomUtil.FormatDigits(second));
        }
    }
}
