/*
 * Shows three consecutive tens as choices and asks about a number generated next to one of them.
 * SetValue stores the picked value's index in Duration, the same index given to that value's
 * Choice, sets pacing fields from Pacer, and writes a number that avoids recent ones.
 */
using App.Strings;
using Core2;
using Game;
using NumberWords;
using System;

namespace App.MathQuiz
{
    internal class TensSequenceQuestion : ExerciseBase
    {
        private int[] values;
        private int[] sortedValues;
        private WeightedSelector valueSelector;
        private BoundedList<int> repeated;
        public TensSequenceQuestion()
        {
            this.Category = StringTable.SequenceCategory();
            this.Title2 = StringTable.TensSequenceName();
            this.Pacer = new AdaptiveLevel(2, 1);
            this.SetModel(new TweenSettings());
            this.values = new int[3];
            // sortedValues is filled before values is shuffled, so it keeps the ascending order; a
            // start of 1 to 8 keeps the largest value at 100 or below.
            this.sortedValues = new int[this.values.Length];
            this.valueSelector = new WeightedSelector(this.values.Length);
            int index = 0;
            int tens = RandomUtil.GetRandom().Next(1, 9);
            while (index < this.values.Length)
            {
                this.values[index] = tens * 10;
                this.sortedValues[index] = this.values[index];
                index++;
                tens++;
            }
            RandomUtil.Shuffle(this.values);
            for (int i = 0; i < this.values.Length; i++)
            {
                ((ChoiceGroup)this).Choices().Add(new Choice(this.values[i].ToString(), i));
            }
            this.repeated = new BoundedList<int>(10);
        }
        public override void SetValue(int level)
        {
            this.SetMaximum(ExerciseBase.Model(this.Pacer.GetLevel()));
            ((Stopwatch<TweenSettings>)this).Model().Duration(this.valueSelector.Pick());
            ((Stopwatch<TweenSettings>)this).Model().Ease(this.Deck.Next());
            ((Stopwatch<TweenSettings>)this).Model().Delay(this.Pool.Pick());
            ((Stopwatch<TweenSettings>)this).Model().Scale(this.ComputeWeight(this.Pacer.GetLevel()));
            int start = this.values[((Stopwatch<TweenSettings>)this).Model().Duration()];
            int result = 0;
            RandomUtil.RetryWhile(() =>
            {
                // e.g. for 30, 40, 50: 30 gives 31 to 34, 40 gives 35 to 39 or 41 to 44, and 50
                // gives 46 to 49; the smallest only moves up and the largest only down.
                if (start == this.sortedValues[0])
                {
                    result = start + RandomUtil.GetRandom().Next(1, 5);
                }
                else if (start == this.sortedValues[1])
                {
                    if (RandomUtil.NextBool())
                    {
                        result = start - RandomUtil.GetRandom().Next(1, 6);
                    }
                    else
                    {
                        result = start + RandomUtil.GetRandom().Next(1, 5);
                    }
                }
                else
                {
                    result = start - RandomUtil.GetRandom().Next(1, 5);
                }
                return result;
            }, value => this.repeated.Contains(value), 20);
            this.repeated.Add(result);
            ((Stopwatch<TweenSettings>)this).Model().Content(result.ToString());
        }
    }
}
