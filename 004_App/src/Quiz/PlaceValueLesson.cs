/*
 * Poses multiplication of a number by a multiple of ten as a multiple-choice question at one of
 * three levels held by an adaptive level starting at 1. FillAnswers puts the product at a random
 * index and fills the other slots from six distractors: the product shifted one place, the leading
 * digit changed by one, or the tens multiplier changed by one. SetRotation counts attempts and
 * progress and moves the level.
 */
using Core;
using Core2;
using NumberWords;
using Game;
using App.Strings;
namespace Quiz
{
    internal class PlaceValueLesson : QuizScreenBase, Core2.ICounter
    {
        private const int LevelCount = 2;
        private const int LevelFloor = 1;
        private readonly AdaptiveLevel level;
        [System.Runtime.CompilerServices.SpecialName]
        public int HighestLevel()
        {
            return 2;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int InitialLevel()
        {
            return 1;
        }
        public PlaceValueLesson()
        {
            ((Stopwatch<QuizContent>)this).SetTargetCount(10);
            // Same values as HighestLevel() and InitialLevel(): top level 2, starting at 1.
            this.level = new AdaptiveLevel(2, 1);
        }
        public override void Start()
        {
            this.SetValue(this.level.GetLevel());
        }
        public void SetValue(int value)
        {
            // Level 0 multiplies by 10 with 3 or 4 options, level 1 by 20 to 40 with 3 to 5
            // options, and higher levels by 20 to 40 with five options and a number from
            // RandomNumberOfLengthRange(4, 5).
            if (value == 0)
            {
                this.SetModel(this.CreateEasy());
                return;
            }
            if (value == 1)
            {
                this.SetModel(this.CreateMedium());
                return;
            }
            this.SetModel(this.CreateHard());
        }
        public override void SetRotation(bool flag)
        {
            int count = this.Attempts();
            this.SetAttempts(count + 1);
            if (flag)
            {
                count = base.Progress();
                this.SetProgress(count + 1);
                this.level.RecordWin();
                return;
            }
            this.level.RecordLoss();
        }
        private QuizContent CreateEasy()
        {
            QuizContent content = new QuizContent();
            int count = RandomUtil.GetRandom().Next(3, 5);
            RandomUtil.GetRandom().Next(1, 9);
            long value = RandomUtil.RandomLeadingDigitNumber(3);
            int factor = 10;
            this.FillAnswers(content, count, value, factor);
            return content;
        }
        private QuizContent CreateMedium()
        {
            QuizContent content = new QuizContent();
            int count = RandomUtil.GetRandom().Next(3, 6);
            int tens = RandomUtil.GetRandom().Next(2, 5);
            long value = RandomUtil.RandomLeadingDigitNumber(3);
            int factor = tens * 10;
            this.FillAnswers(content, count, value, factor);
            return content;
        }
        private QuizContent CreateHard()
        {
            QuizContent content = new QuizContent();
            int tens = RandomUtil.GetRandom().Next(2, 5);
            long value = RandomUtil.RandomNumberOfLengthRange(4, 5);
            int factor = tens * 10;
            this.FillAnswers(content, 5, value, factor);
            return content;
        }
        private void FillAnswers(QuizContent content, int count, long value, int factor)
        {
            // The correct answer goes at a random index in [0, count); the other slots take
            // distractors.
            int correctIndex = RandomUtil.GetRandom().Next(0, count);
            long product = value * factor;
            int tens = factor / 10;
            int[] digits = RandomUtil.ToDigits(value);
            int leading = digits[0];
            // scale is ten to the power of one less than the digit count, which is the place value
            // of digits[0].
            long scale = (long)System.Math.Pow(10.0, (double)(digits.Length - 1));
            // The ternaries keep each replacement digit between 1 and 9 (9 goes down to 7 and 1
            // goes up to 3); e.g. with digits[0] = 3, scale 100 and factor 30, the leading-digit
            // entries are 12000 and 6000.
            long[] wrongAnswers = new long[]
            {
                product * 10L,
                product / 10L,
                (leading == 9 ? 7 : leading + 1) * scale * factor,
                (leading == 1 ? 3 : leading - 1) * scale * factor,
                value * ((tens == 9 ? 7 : tens + 1) * 10),
                value * ((tens == 1 ? 3 : tens - 1) * 10)
            };
            RandomUtil.Shuffle<long>(wrongAnswers);
            // Operand order is random; the product is the same either way.
            if (RandomUtil.NextBool())
            {
                content.Content(this.FormatValues(value, (long)factor));
            }
            else
            {
                content.Content(this.FormatValues((long)factor, value));
            }
            int index = 0;
            int wrongIndex = 0;
            while (index < count)
            {
                Answer answer = new Answer();
                if (index != correctIndex)
                {
                    // Skips any entry whose value already occurs earlier in the array, so equal
                    // distractors are not shown twice.
                    while (System.Array.IndexOf(wrongAnswers, wrongAnswers[wrongIndex]) < wrongIndex)
                    {
                        wrongIndex++;
                    }
                    answer.Text(RandomUtil.FormatDigits(wrongAnswers[wrongIndex]));
                    answer.IsCorrect(false);
                    wrongIndex++;
                }
                else
                {
                    answer.Text(RandomUtil.FormatDigits(product));
                    answer.IsCorrect(true);
                }
                content.Content().Add(answer);
                index++;
            }
        }
        [MethodMarker]
        protected virtual string FormatValues(long first, long second)
        {
            return string.Format(StringTable.ProductFormat(), RandomUtil.FormatDigits(first), RandomUtil.FormatDigits(second));
        }
    }
}
