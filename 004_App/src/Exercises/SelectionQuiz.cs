/*
 * Shows a number sequence with a gap and asks for the missing entry, redrawing the sequence while
 * it equals the previous one in numbers[0]. The options come from FillOptions with the correct
 * value and MultipleConverter.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Exercises
{
    class SelectionQuiz : CoreBalloonSelector
    {
        int[][] numbers = new int[3][];

        public SelectionQuiz()
        {
            category = StringTable.NumbersCategory();
            leafName = StringTable.MissingStepDescription();
            SetModel(new QuizContent());
        }

        public override void SetValue(int level)
        {
            ((Stopwatch<QuizContent>)this).Model().Content().Clear();

            int[] summands = null;
            RandomUtil.RetryWhile(() => summands = RandomUtil.RandomSequence(2, 10, 4, 6, 1, true), s => RandomUtil.ArraysEqual(numbers[0], s), 20);
            numbers[0] = summands;

            int index = RandomUtil.GetRandom().Next(0, summands.Length);
            int correctResult = summands[index];

            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(RandomUtil.SequenceToString(summands, index, StringTable.GapSymbol(), StringTable.SequenceSeparator()));
            RandomUtil.FillOptions(((Stopwatch<QuizContent>)this).Model(),
            3,
            5,
            correctResult,
            MultipleConverter);
        }

        /// <summary>
        /// Ignores number and returns a random value from 2..10 on each call.
        /// </summary>
        static int MultipleConverter(int number)
        {
            return RandomUtil.GetRandom().Next(2, 11);
        }
    }
}
