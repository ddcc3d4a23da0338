/*
 * Builds questions around five shown values, two or three consecutive tens and the rest
 * consecutive hundreds, shuffled into the choices. SetValue picks one value, stores its index in
 * the model, and produces a nearby number within that value's group, avoiding recent numbers.
 */
using App.Strings;
using Core2;
using Game;
using NumberWords;
using System;
using System.Linq;

namespace App.MathQuiz
{
    internal class RangeQuestion : CoreBasketSelector
    {
        private int[] values;
        private BoundedList<int> repeated;
        private WeightedSelector valueSelector;
        public RangeQuestion()
        {
            this.category = StringTable.SequenceCategory();
            this.leafName = StringTable.RangeQuestionName();
            int tensCount = RandomUtil.GetRandom().Next(2, 4);
            // Tens and hundreds always total five, e.g. 2 tens from start 4 give 40, 50 and 3
            // hundreds from start 6 give 600, 700, 800; the start bounds keep the tens at or below
            // 80 and the hundreds at or below 900.
            int hundredsCount = 5 - tensCount;
            this.values = new int[5];
            int index = 0;
            int tens = RandomUtil.GetRandom().Next(1, 10 - tensCount);
            while (index < tensCount)
            {
                this.values[index] = tens * 10;
                index++;
                tens++;
            }
            int position = tensCount;
            int hundreds = RandomUtil.GetRandom().Next(1, 10 - hundredsCount + 1);
            while (position < 5)
            {
                this.values[position] = hundreds * 100;
                position++;
                hundreds++;
            }
            RandomUtil.Shuffle(this.values);
            foreach (int value in this.values)
            {
                this.Choices().Add(new Core.Choice(value.ToString()));
            }
            this.SetCorrectIndex(8);
            this.repeated = new BoundedList<int>(10);
            this.valueSelector = new WeightedSelector(5);
            this.SetModel(new ChoiceAnswer());
        }
        public override void SetValue(int level)
        {
            ((Stopwatch<ChoiceAnswer>)this).Model().Index(this.valueSelector.Pick());
            int start = this.values[((Stopwatch<ChoiceAnswer>)this).Model().Index()];
            int minStep;
            int maxStep;
            int minNegStep;
            int maxNegStep;
            int minValue;
            int maxValue;
            // Steps depend on the group: hundreds move up 40 to 43 or down 41 to 50, tens move up
            // 1 to 3 or down 2 to 5.
            if (start >= 100)
            {
                minStep = 40;
                maxStep = 44;
                minNegStep = -50;
                maxNegStep = -40;
                int[] large = this.values.Where(value => value >= 100).ToArray();
                minValue = large.Min();
                maxValue = large.Max();
            }
            else
            {
                minStep = 1;
                maxStep = 4;
                minNegStep = -5;
                maxNegStep = -1;
                int[] small = this.values.Where(value => value < 100).ToArray();
                minValue = small.Min();
                maxValue = small.Max();
            }
            int result = 0;
            RandomUtil.RetryWhile(() =>
            {
                // The group's smallest value only steps up and its largest only steps down, so
                // result stays between the group's min and max; each group has at least two
                // values, so min and max always differ.
                if (start == minValue)
                {
                    result = start + RandomUtil.GetRandom().Next(minStep, maxStep);
                }
                else if (start == maxValue)
                {
                    result = start + RandomUtil.GetRandom().Next(minNegStep, maxNegStep);
                }
                else if (RandomUtil.NextBool())
                {
                    result = start + RandomUtil.GetRandom().Next(minNegStep, maxNegStep);
                }
                else
                {
                    result = start + RandomUtil.GetRandom().Next(minStep, maxStep);
                }
                return result;
            }, value => this.repeated.Contains(value), 20);
            this.repeated.Add(result);
            ((Stopwatch<ChoiceAnswer>)this).Model().Content(result.ToString());
        }
    }
}
