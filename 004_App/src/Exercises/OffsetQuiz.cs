/*
 * Offers 4 or 5 fixed numbers as choices. On each call it shows three consecutive numbers with one
 * gap, which one of the choices fills. SetValue picks the answer's index through a weighted
 * selector, stores it in the model, and places the answer at a random position in the run,
 * avoiding an exact repeat of the previous run.
 */
using System;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using Choice = Core.Choice;

namespace Exercises
{
    class OffsetQuiz : CoreBasketSelector
    {
        const int maxCountOfSeries = 3;

        int[] series;
        int[] previousArray;
        WeightedSelector random;
        int[] arr;

        public OffsetQuiz()
        {
            category = StringTable.NumbersCategory();
            leafName = StringTable.NeighboursDescription();

            SetCorrectIndex(7);
            SetModel(new ChoiceAnswer());

            previousArray = new int[maxCountOfSeries];
            series = new int[maxCountOfSeries];

            int randomArrayLength = RandomUtil.GetRandom().Next(4, 6);
            this.arr = new int[randomArrayLength];

            random = new WeightedSelector(randomArrayLength);

            // The choices are distinct values from 3..17; the lower limit keeps the run's first
            // number at 1 or more.
            for (int i = 0; i < randomArrayLength; i++)
            {
                int x = 0;
                do
                {
                    x = RandomUtil.GetRandom().Next(3, 18);
                }
                while (this.arr.Contains(x));
                this.arr[i] = x;

                Choices().Add(new Choice(x.ToString()));
            }
        }

        public override void SetValue(int level)
        {
            ((Stopwatch<ChoiceAnswer>)this).Model().Index(random.Pick());
            int x = arr[((Stopwatch<ChoiceAnswer>)this).Model().Index()];

            int rnd = 0;
            RandomUtil.RetryWhile(() =>
            {
                rnd = RandomUtil.GetRandom().Next(0, maxCountOfSeries);

                // rnd is both the answer's offset and the gap position: for 9 and an rnd of 2, the
                // run is 7, 8, 9 with the 9 hidden.
                series[0] = x - rnd;
                series[1] = series[0] + 1;
                series[2] = series[1] + 1;
                return series;
            }, s => RandomUtil.ArraysEqual(previousArray, series), 20);

            // series is reused between calls, so its values are copied into previousArray for the
            // next comparison rather than sharing the array.
            Array.Copy(series, previousArray, maxCountOfSeries);
            ((Stopwatch<ChoiceAnswer>)this).Model().Content(RandomUtil.SequenceToString(series, rnd, StringTable.GapSymbol(), StringTable.SequenceSeparator()));
        }
    }
}
