/*
 * Shows four consecutive hundreds, shuffled, each bound to one of four picked patterns, and asks
 * about a number generated near one of them. SetValue picks an index, sets that value's pattern as
 * the action and writes a number not in the repeated list.
 */
using App.Strings;
using Core2;
using Game;
using NumberWords;
using System;

namespace App.MathQuiz
{
    internal class RoundingQuestion : CoreNestedSelector
    {
        private int[] values;
        private int[] sortedValues;
        private WeightedSelector valueSelector;
        private Pattern[] patterns;
        private BoundedList<int> repeated;
        public RoundingQuestion()
        {
            this.category = StringTable.SequenceCategory();
            this.leafName = StringTable.HundredsSequenceName();
            this.patterns = ActionPicker.PickPatterns(4);
            this.values = new int[this.patterns.Length];
            // sortedValues keeps the ascending order, since only values is shuffled; SetValue uses
            // it to spot the smallest and largest hundreds.
            this.sortedValues = new int[this.values.Length];
            int index = 0;
            // The start is 1 to 6, so the four hundreds end at 900 at most.
            int hundreds = RandomUtil.GetRandom().Next(1, 10 - this.patterns.Length + 1);
            while (index < this.values.Length)
            {
                this.values[index] = hundreds * 100;
                this.sortedValues[index] = this.values[index];
                index++;
                hundreds++;
            }
            RandomUtil.Shuffle(this.values);
            for (int i = 0; i < this.values.Length; i++)
            {
                this.Items().Add(new ActionItem(this.values[i].ToString(), this.patterns[i]));
            }
            this.repeated = new BoundedList<int>(10);
            this.valueSelector = new WeightedSelector(this.values.Length);
            this.SetModel(new ActionContent());
        }
        public override void SetValue(int level)
        {
            int index = this.valueSelector.Pick();
            ((Stopwatch<ActionContent>)this).Model().Action(this.patterns[index]);
            int start = this.values[index];
            int result = 0;
            RandomUtil.RetryWhile(() =>
            {
                // The smallest value gives start + 40 to 44 and the largest start − 50 to start −
                // 40; middle values take either, e.g. 500 gives 540 to 544 or 450 to 460.
                if (start == this.sortedValues[0])
                {
                    result = start + 50 - RandomUtil.GetRandom().Next(6, 11);
                }
                else if (start == this.sortedValues[this.sortedValues.Length - 1])
                {
                    result = start - 50 + RandomUtil.GetRandom().Next(0, 11);
                }
                else if (RandomUtil.NextBool())
                {
                    result = start + 50 - RandomUtil.GetRandom().Next(6, 11);
                }
                else
                {
                    result = start - 50 + RandomUtil.GetRandom().Next(0, 11);
                }
                return result;
            }, value => this.repeated.Contains(value), 20);
            this.repeated.Add(result);
            ((Stopwatch<ActionContent>)this).Model().Content(result.ToString());
        }
    }
}
