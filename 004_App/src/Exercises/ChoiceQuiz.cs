/*
 * Shows a number sequence with one entry replaced by a gap and asks which number belongs there.
 * SetValue draws a sequence through RandomSequence and redraws it while it equals the previous one
 * kept in numbers[0]. It then blanks a random position, and AddRandomAnswers builds the options
 * from the missing value and numbers close to it.
 */
using System;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Exercises
{
    class ChoiceQuiz : CoreBalloonSelector
    {
        const int bound = 1;
        const int maxValue = 100;
        const int minRange = 10;

        int[][] numbers = new int[3][];

        public ChoiceQuiz()
        {
            category = StringTable.NumbersCategory();
            leafName = StringTable.MissingNumberDescription();
            SetModel(new QuizContent());
        }

        public override void SetValue(int level)
        {
            ((Stopwatch<QuizContent>)this).Model().Content().Clear();

            int[] summands;
            do
            {
                summands = RandomUtil.RandomSequence(minRange, 99, 4, 6, bound, true);
            }
            while (RandomUtil.ArraysEqual(numbers[0], summands));
            numbers[0] = summands;

            int index = RandomUtil.GetRandom().Next(0, summands.Length);
            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(RandomUtil.SequenceToString(summands, index, StringTable.GapSymbol(), StringTable.SequenceSeparator()));

            // This gives 3 or 4 options in total, including the missing value.
            int remainingTasksCount = RandomUtil.GetRandom().Next(3, 5);

            AddRandomAnswers(((Stopwatch<QuizContent>)this).Model(), remainingTasksCount, summands[index]);
        }

        /// <summary>
        /// The correct values fill the front of e, and each remaining slot takes a correct value
        /// shifted by -5..4. A shift is redrawn if the result falls outside 0..maxValue or repeats
        /// an earlier slot, which also rules out a shift of 0. After shuffling, an option is marked
        /// correct when its value is one of correctNumbers. For a missing 42, the options might be
        /// 42, 39, 45 and 40.
        /// </summary>
        void AddRandomAnswers(QuizContent content, int count, params int[] correctNumbers)
        {
            content.Content().Clear();

            int[] e = new int[count];

            for (int i = 0; i < correctNumbers.Length; i++)
            {
                e[i] = correctNumbers[i];
            }

            for (int i = correctNumbers.Length; i < count; i++)
            {
                int other = RandomUtil.RandomItem(correctNumbers);

                int otherResult;
                do
                {
                    int random = RandomUtil.GetRandom().Next(-5, 5);
                    otherResult = other + random;
                }
                while (otherResult < 0 || otherResult > maxValue || Array.IndexOf(e, otherResult, 0, i) != -1);
                e[i] = otherResult;
            }
            RandomUtil.Shuffle(e);

            foreach (int item in e)
            {
                content.Content().Add(new Answer(item.ToString(), Array.IndexOf(correctNumbers, item) != -1));
            }
        }
    }
}
