/*
 * Asks for the sum of a round number (a digit times 1000, 10000 or 100000) and a second number of
 * the same size, as a multiple-choice question at one of three levels held by an adaptive level
 * starting at 1. Each generator redraws the pair while RandomUtil.HasCarry is true. FillAnswers
 * puts the correct sum at a random index and fills the other slots from fixed offsets, skipping
 * any that land outside [min, max). SetRotation counts attempts and progress and moves the level.
 */
using Core;
using Core2;
using NumberWords;
using Game;
using App.Strings;
namespace Quiz
{
    internal class ThousandsLesson : QuizScreenBase, Core2.ICounter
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
        public ThousandsLesson()
        {
            ((Stopwatch<QuizContent>)this).SetTargetCount(10);
            this.level = new AdaptiveLevel(2, 1);
        }
        public override void Start()
        {
            this.SetValue(this.level.GetLevel());
        }
        public void SetValue(int value)
        {
            // Level 0 uses thousands with 3 or 4 options, level 1 ten-thousands with 3 to 5, and
            // higher levels hundred-thousands with five.
            if (value == 0)
            {
                this.SetModel(this.CreateThousands());
                return;
            }
            if (value == 1)
            {
                this.SetModel(this.CreateTenThousands());
                return;
            }
            this.SetModel(this.CreateHundredThousands());
        }
        public override void SetRotation(bool flag)
        {
            int count = this.Attempts();
            // Attempts rise on every call; a correct answer also adds progress and raises the
            // level, and a wrong one lowers it.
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
        private QuizContent CreateThousands()
        {
            QuizContent content = new QuizContent();
            int count = RandomUtil.GetRandom().Next(3, 5);
            int second, first;
            do
            {
                // first runs from 1000 to 9000 in steps of 1000, second is any value from 1000 to
                // 9999, and the pair is redrawn while HasCarry(first, second) is true.
                first = RandomUtil.GetRandom().Next(1, 10) * 1000;
                second = RandomUtil.GetRandom().Next(1000, 10000);
            }
            while (RandomUtil.HasCarry(first, second));
            // Offsets are not shuffled, so distractors are taken in this order: plus and minus the
            // place value, then ±1, then ±10.
            int[] offsets =
            {
                1000,
                -1000,
                1,
                -1,
                10,
                -10
            };
            this.FillAnswers(content, count, first, second, offsets, 1000, 10000);
            return content;
        }
        private QuizContent CreateTenThousands()
        {
            QuizContent content = new QuizContent();
            int count = RandomUtil.GetRandom().Next(3, 6);
            int second, first;
            do
            {
                first = RandomUtil.GetRandom().Next(1, 10) * 10000;
                second = RandomUtil.GetRandom().Next(10000, 100000);
            }
            while (RandomUtil.HasCarry(first, second));
            int[] offsets =
            {
                10000,
                -10000,
                1,
                -1,
                10,
                -10
            };
            this.FillAnswers(content, count, first, second, offsets, 10000, 100000);
            return content;
        }
        private QuizContent CreateHundredThousands()
        {
            QuizContent content = new QuizContent();
            int second, first;
            do
            {
                first = RandomUtil.GetRandom().Next(1, 10) * 100000;
                second = RandomUtil.GetRandom().Next(100000, 1000000);
            }
            while (RandomUtil.HasCarry(first, second));
            int[] offsets =
            {
                100000,
                -100000,
                1,
                -1,
                10,
                -10
            };
            this.FillAnswers(content, 5, first, second, offsets, 100000, 1000000);
            return content;
        }
        private void FillAnswers(QuizContent content, int count, int first, int second, int[] offsets, int min, int max)
        {
            // Correct slot drawn from [0, count).
            int correctIndex = RandomUtil.GetRandom().Next(0, count);
            int sum = first + second;
            // Operand order is random; the sum is the same either way.
            if (RandomUtil.NextBool())
            {
                content.Content(this.FormatIntegers(first, second));
            }
            else
            {
                content.Content(this.FormatIntegers(second, first));
            }
            int index = 0;
            int offsetIndex = 0;
            while (index < count)
            {
                Answer answer = new Answer();
                if (index != correctIndex)
                {
                    // Offsets that take the sum outside [min, max) are passed over, e.g. 5000 +
                    // 4200 = 9200 with +1000 would give 10200, which is not below 10000, so 8200
                    // is used first.
                    while (min > sum + offsets[offsetIndex] || sum + offsets[offsetIndex] >= max)
                    {
                        offsetIndex++;
                    }
                    answer.Text(RandomUtil.FormatDigits(sum + offsets[offsetIndex]));
                    answer.IsCorrect(false);
                    offsetIndex++;
                }
                else
                {
                    answer.Text(RandomUtil.FormatDigits(sum));
                    answer.IsCorrect(true);
                }
                content.Content().Add(answer);
                index++;
            }
        }
        [MethodMarker]
        protected virtual string FormatIntegers(int first, int second)
        {
            string firstText = RandomUtil.FormatDigits(first);
            string secondText = RandomUtil.FormatDigits(second);
            return string.Format(StringTable.SumFormat(), firstText, secondText);
        }
    }
}
