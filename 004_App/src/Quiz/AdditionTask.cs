/*
 * Generates multiple-choice addition and subtraction questions on multiples of ten (easy and
 * medium) or on three-digit numbers (hard). The difficulty comes from an AdaptiveLevel that
 * RecordAnswers moves up or down. Start reads the current level, and SetValue routes it to one of
 * three builders. Each builder draws operands until TryOperands accepts them, then FillQuestion
 * writes the prompt and the answer list into a fresh QuizContent. TryOperands also picks the
 * operation, so the sign is fixed only when a draw is accepted.
 */
using System;
using App.Strings;
using Core;
using Core2;
using NumberWords;

namespace Quiz
{
    /// <summary>
    /// Adds or subtracts tens and three-digit numbers; the player picks the result among close values.
    /// </summary>
    internal class AdditionTask : ResultScreenBase, ICounter
    {
        #region Constants

        private const int QuestionCount = 10;
        private const int FirstLevel = 0;
        /// <summary>
        /// Multiplier that turns a drawn digit or number into a multiple of ten for the easy and
        /// medium operands.
        /// </summary>
        private const int TensStep = 10;
        private const int MaxLevel = 2;
        private const int MinLevel = 0;

        #endregion


        /// <summary>
        /// Created with MaxLevel and MinLevel; its GetLevel value picks the question builder in
        /// Start.
        /// </summary>
        private AdaptiveLevel level;


        #region Properties

        public int HighestLevel()
        {
            return MaxLevel;
        }

        public int InitialLevel()
        {
            return MinLevel;
        }

        #endregion


        #region Methods

        /// <summary>
        /// Initializes a new instance of <see cref="AdditionTask" />
        /// </summary>
        public AdditionTask()
        {
            ((Stopwatch<QuizContent>)this).SetTargetCount(QuestionCount);
            level = new AdaptiveLevel(MaxLevel, MinLevel);
        }


        public override void Start()
        {
            SetValue(level.GetLevel());
        }


        public void SetValue(int value)
        {
            // Level 0 builds the easy question and 1 the medium one; any other value, including 2,
            // falls through to the hard builder.
            if (value == 0)
            {
                SetModel(CreateEasyQuestion());
                return;
            }
            if (value == 1)
            {
                SetModel(CreateMediumQuestion());
                return;
            }
            SetModel(CreateHardQuestion());
        }


        public override void RecordAnswers(bool correct, bool retried)
        {
            int count = Attempts();
            ((Stopwatch<QuizContent>)this).SetAttempts(count + 1);
            if (correct)
            {
                level.RecordWin();
                count = PrimaryCount();
                SetPrimaryCount(count + 1);
                return;
            }
            // A retried answer that is not correct still raises the level but goes to the
            // secondary count; correct is checked first, so correct and retried together count
            // only as primary.
            if (retried)
            {
                level.RecordWin();
                count = base.SecondaryCount();
                SetSecondaryCount(count + 1);
                return;
            }
            // Only an answer that is neither correct nor retried lowers the level; attempts rise
            // in every case.
            level.RecordLoss();
        }


        private QuizContent CreateEasyQuestion()
        {
            QuizContent content = new QuizContent();
            // Three or four options, since Next excludes its upper bound.
            int optionCount = RandomUtil.GetRandom().Next(3, 5);
            // Wrong answers are the result shifted by these offsets, so they stay multiples of ten
            // and never equal the answer.
            int[] offsets = new int[] { 10, -10, 20, -20, 30, -30 };
            int first, second;
            bool isAddition, valid;
            do
            {
                first = RandomUtil.GetRandom().Next(1, 10) * TensStep;
                second = (int)RandomUtil.RandomNumberOfLength(2) * TensStep;
                // A rejected draw also discards the random operation, so operands and sign are
                // redrawn together.
                valid = TryOperands(first, second, offsets, out isAddition);
            } while (!valid);
            FillQuestion(content, optionCount, first, second, offsets, isAddition);
            return content;
        }


        private QuizContent CreateMediumQuestion()
        {
            QuizContent content = new QuizContent();
            int optionCount = RandomUtil.GetRandom().Next(3, 6);
            int[] offsets = new int[] { 10, -10, 20, -20, 30, -30 };
            int first, second;
            bool valid, isAddition;
            do
            {
                first = (int)RandomUtil.RandomNumberOfLength(2) * TensStep;
                second = (int)RandomUtil.RandomNumberOfLength(2) * TensStep;
                valid = TryOperands(first, second, offsets, out isAddition);
            } while (!valid);
            FillQuestion(content, optionCount, first, second, offsets, isAddition);
            return content;
        }


        private QuizContent CreateHardQuestion()
        {
            QuizContent content = new QuizContent();
            // Adds unit offsets to the tens offsets, so some wrong answers differ from the result
            // only in the ones digit.
            int[] offsets = new int[] { 10, -10, 1, -1, 2, -2, 3, -3, 20, -20, 30, -30 };
            int first, second;
            bool isAddition;
            while (true)
            {
                first = (int)RandomUtil.RandomNumberOfLength(3);
                second = (int)RandomUtil.RandomNumberOfLength(3);
                bool valid = TryOperands(first, second, offsets, out isAddition);
                // Puts the larger operand first for subtraction so the difference is positive; the
                // HasLowerDigit check below needs the ordered pair.
                if (!isAddition && first < second)
                {
                    RandomUtil.Swap<int>(ref first, ref second);
                }
                // Equal operands are rejected; an addition is redrawn when HasCarry reports a
                // carry, and a subtraction is kept only when HasLowerDigit reports false.
                if (valid && first != second)
                {
                    if (isAddition && RandomUtil.HasCarry(first, second))
                    {
                        continue;
                    }
                    if (isAddition || !RandomUtil.HasLowerDigit(first, second))
                    {
                        break;
                    }
                }
            }
            FillQuestion(content, 5, first, second, offsets, isAddition);
            return content;
        }


        /// <summary>
        /// Accepts operands only if the result and every result-plus-offset stay in range, so
        /// FillQuestion can use any offset after shuffling.
        /// </summary>
        private bool TryOperands(int first, int second, int[] offsets, out bool isAddition)
        {
            isAddition = RandomUtil.NextBool();
            bool valid;
            if (isAddition)
            {
                // An addition needs a sum below 1000 and every shifted value in 1..1000; 90 + 950
                // = 1040 fails at once.
                int sum = first + second;
                valid = sum < 1000;
                foreach (int offset in offsets)
                {
                    if (sum + offset > 1000 || sum + offset <= 0)
                    {
                        valid = false;
                        break;
                    }
                }
            }
            else
            {
                // Uses the absolute difference, so operand order does not matter here; zero is
                // rejected. The -30 offset needs a difference above 30: 70 and 40 give 30, and 30
                // - 30 = 0 fails.
                int difference = Math.Max(first, second) - Math.Min(first, second);
                valid = difference > 0;
                foreach (int offset in offsets)
                {
                    if (difference + offset > 1000 || difference + offset <= 0)
                    {
                        valid = false;
                        break;
                    }
                }
            }
            return valid;
        }


        /// <summary>
        /// Writes the prompt, then the correct answer and optionCount - 1 wrong ones, then
        /// shuffles. Offsets are distinct and nonzero, so all options differ; answer 150 with three
        /// options and shuffled offsets starting 20, -10 gives 150, 170 and 140.
        /// </summary>
        private void FillQuestion(QuizContent content, int optionCount, int first, int second, int[] offsets, bool isAddition)
        {
            if (!isAddition && first < second)
            {
                RandomUtil.Swap<int>(ref first, ref second);
            }
            int answer = isAddition ? first + second : first - second;
            if (isAddition)
            {
                ((ContentItem)content).Content(FormatSumText(first, second));
            }
            else
            {
                ((ContentItem)content).Content(FormatDifferenceText(first, second));
            }
            content.Content().Clear();
            content.Content().Add(new Answer(answer.ToString(), true));
            // Shuffles the caller's array in place; each builder makes a new array per question,
            // so no order carries over.
            RandomUtil.Shuffle<int>(offsets);
            for (int i = 0; i < optionCount - 1 && i < offsets.Length; i++)
            {
                int wrong = answer + offsets[i];
                content.Content().Add(new Answer(wrong.ToString(), false));
            }
            // The correct answer was added first, so this final shuffle moves it to a random
            // position.
            RandomUtil.Shuffle<Answer>(content.Content());
        }


        [MethodMarker]
        protected virtual string FormatSumText(int first, int second)
        {
            return string.Format(StringTable.AdditionTaskSumFormat(), first, second);
        }


        [MethodMarker]
        protected virtual string FormatDifferenceText(int first, int second)
        {
            return string.Format(StringTable.AdditionTaskDifferenceFormat(), first, second);
        }

        #endregion
    }
}
