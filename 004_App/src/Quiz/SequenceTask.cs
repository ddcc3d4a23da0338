/*
 * Builds missing-number questions: a short arithmetic sequence appears with one entry replaced by
 * a gap marker, and the player picks the hidden value from three to five options. The
 * AdaptiveLevel read in Start chooses among three builders: ascending hundreds, optionally all
 * ending in 50; ascending runs with a step of 1, 10, 20 or 30; and descending runs with a step
 * from 2 to 9. Each builder calls CreateSequence, FormatSequence and FillAnswers in turn, passing
 * a lambda that makes wrong candidates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Strings;
using Core;
using Core2;
using NumberWords;

namespace Quiz
{
    /// <summary>
    /// Shows a number sequence with one gap; the player picks the missing number.
    /// </summary>
    internal class SequenceTask : QuizScreenBase, ICounter
    {
        #region Constants

        private const int MaxLevel = 2;
        private const int MinLevel = 1;

        /// <summary>
        /// Steps for the level 1 builder; the level 2 builder draws its step outside this set.
        /// </summary>
        private static readonly int[] Steps = new int[] { 1, 10, 20, 30 };

        #endregion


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
        /// Initializes a new instance of <see cref="SequenceTask" />
        /// </summary>
        public SequenceTask()
        {
            ((Stopwatch<QuizContent>)this).SetTargetCount(10);
            level = new AdaptiveLevel(MaxLevel, MinLevel);
        }


        public override void Start()
        {
            SetValue(level.GetLevel());
        }


        public void SetValue(int value)
        {
            // Level 0 uses hundreds and 1 the fixed steps; other values use free steps.
            if (value == 0)
            {
                SetModel(CreateHundredsSequence());
                return;
            }
            if (value == 1)
            {
                SetModel(CreateSteppedSequence());
                return;
            }
            SetModel(CreateFreeStepSequence());
        }


        public override void SetRotation(bool correct)
        {
            int count = Attempts();
            SetAttempts(count + 1);
            if (correct)
            {
                count = base.Progress();
                SetProgress(count + 1);
                level.RecordWin();
                return;
            }
            level.RecordLoss();
        }


        private QuizContent CreateHundredsSequence()
        {
            QuizContent content = new QuizContent();
            // Three or four consecutive integers; the start is drawn below 9 - (length - 1), so
            // the largest value is at most 8 before scaling.
            int[] sequence = CreateSequence(1, 9, 3, 4, 1, true);
            bool isHalf = RandomUtil.GetRandom().Next(0, 2) == 0;
            for (int i = 0; i < sequence.Length; i++)
            {
                // Scaling by 100 with the optional 50 turns 2, 3, 4 into 200, 300, 400 or 250,
                // 350, 450.
                sequence[i] *= 100;
                if (isHalf)
                {
                    sequence[i] += 50;
                }
            }
            int missing = RandomUtil.GetRandom().Next(0, sequence.Length);
            ((ContentItem)content).Content(FormatSequence(sequence, missing));
            // Wrong options are random hundreds that share the sequence's 50 ending when isHalf is
            // set.
            FillAnswers(content, 3, 4, sequence[missing], index =>
            {
                int wrong = RandomUtil.GetRandom().Next(1, 10);
                wrong *= 100;
                if (isHalf)
                {
                    wrong += 50;
                }
                return wrong;
            });
            return content;
        }


        private QuizContent CreateSteppedSequence()
        {
            QuizContent content = new QuizContent();
            int stepIndex = RandomUtil.GetRandom().Next(0, Steps.Length);
            int step = Steps[stepIndex];
            // Values lie in 100..999; step 20 with length 4 draws a start from 100 to 938, e.g.
            // 400, 420, 440, 460.
            int[] sequence = CreateSequence(100, 999, 3, 4, step, true);
            int missing = RandomUtil.GetRandom().Next(0, sequence.Length);
            int answer = sequence[missing];
            ((ContentItem)content).Content(FormatSequence(sequence, missing));
            // Wrong options are the answer shifted by 1 to 9 in the direction given by NextSign;
            // FillAnswers redraws duplicates.
            FillAnswers(content, 3, 5, answer, index => answer + RandomUtil.GetRandom().Next(1, 10) * RandomUtil.NextSign());
            return content;
        }


        private QuizContent CreateFreeStepSequence()
        {
            QuizContent content = new QuizContent();
            int step;
            do
            {
                step = RandomUtil.GetRandom().Next(2, 10);
            } while (Steps.Contains(step));
            // Descending, with four or five entries; step 7 with length 5 draws a start from 128
            // to 998, e.g. 500, 493, 486, 479, 472.
            int[] sequence = CreateSequence(100, 999, 4, 5, step, false);
            int missing = RandomUtil.GetRandom().Next(0, sequence.Length);
            int answer = sequence[missing];
            ((ContentItem)content).Content(FormatSequence(sequence, missing));
            FillAnswers(content, 4, 5, answer, index => answer + RandomUtil.GetRandom().Next(1, 10) * RandomUtil.NextSign());
            return content;
        }


        /// <summary>
        /// Joins the values with the separator and puts the gap text at the missing index.
        /// </summary>
        private string FormatSequence(int[] values, int missing)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
            {
                if (i != 0)
                {
                    builder.Append(StringTable.SequenceSeparator());
                }
                if (i != missing)
                {
                    builder.Append(values[i]);
                }
                else
                {
                    builder.Append(StringTable.SequenceGap());
                }
            }
            return builder.ToString();
        }


        /// <summary>
        /// Length includes maximumLength. An ascending run starts low enough, and a descending run
        /// high enough, that every value stays between minimum and maximum.
        /// </summary>
        private int[] CreateSequence(int minimum, int maximum, int minimumLength, int maximumLength, int step, bool ascending)
        {
            int length = RandomUtil.GetRandom().Next(minimumLength, maximumLength + 1);
            int[] values = new int[length];
            if (ascending)
            {
                int start = RandomUtil.GetRandom().Next(minimum, maximum - step * (length - 1));
                for (int i = 0; i < length; i++)
                {
                    values[i] = start + i * step;
                }
            }
            else
            {
                int start = RandomUtil.GetRandom().Next(minimum + step * (length - 1), maximum);
                for (int i = 0; i < length; i++)
                {
                    values[i] = start - i * step;
                }
            }
            return values;
        }


        /// <summary>
        /// The count includes maximumCount. The correct answer goes to a random position, and every
        /// other slot gets a createWrong value not yet used; used is seeded with the answer, so no
        /// option repeats it. The lambdas passed here ignore the index argument.
        /// </summary>
        private void FillAnswers(QuizContent content, int minimumCount, int maximumCount, int answer, Func<int, int> createWrong)
        {
            content.Content().Clear();
            int count = RandomUtil.GetRandom().Next(minimumCount, maximumCount + 1);
            int correctIndex = RandomUtil.GetRandom().Next(0, count);
            List<int> used = new List<int>(count);
            used.Add(answer);
            for (int i = 0; i < count; i++)
            {
                if (i != correctIndex)
                {
                    int wrong;
                    do
                    {
                        wrong = createWrong(i);
                    } while (used.Contains(wrong));
                    used.Add(wrong);
                    content.Content().Add(new Answer(wrong.ToString(), false));
                }
                else
                {
                    content.Content().Add(new Answer(answer.ToString(), true));
                }
            }
        }

        #endregion
    }
}
