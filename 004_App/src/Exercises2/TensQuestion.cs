/*
 * Asks subtraction questions on tens, answered by one of four action items that each show a
 * distinct multiple of ten. The constructor pairs each value with its own pattern at the same
 * index. SetValue picks an index, builds a subtraction of tens whose result is that value, and
 * stores that value's pattern as the answer.
 */
using System;
using System.Linq;
using Core;
using Core2;
using NumberWords;
using Game;
using Res = App.Strings.StringTable;

namespace Exercises2
{
    class TensQuestion : CoreNestedSelector
    {
        readonly Pattern[] patterns;
        readonly int[] tens;
        readonly WeightedSelector selector;
        readonly BoundedList<string> history;

        public TensQuestion() : base()
        {
            category = App.Strings.StringTable.Text2397();
            leafName = App.Strings.StringTable.Text2398();
            tens = new int[4];
            selector = new WeightedSelector(tens.Length);
            history = new BoundedList<string>(5);
            patterns = ActionPicker.PickPatterns(tens.Length);
            var index = 0;
            while (index < tens.Length)
            {
                // Next(0, 9) gives 0 to 8 tens, but unfilled slots already hold 0, so Contains
                // rejects 0 and the values come from 10 to 80.
                var value = RandomUtil.GetRandom().Next(0, 9) * 10;
                if (tens.Contains(value))
                {
                    continue;
                }

                tens[index] = value;
                Items().Add(new ActionItem(value.ToString(), patterns[index]));
                index += 1;
            }
        }

        public override void SetValue(int p)
        {
            var answer = new ActionContent();
            var index = selector.Pick();
            answer.Action(patterns[index]);
            var value = tens[index];
            var tensDigit = value / 10;
            RandomUtil.RetryWhile((Func<string>)delegate()
            {
                // The minuend digit runs from tensDigit + 1 to 9, so the difference is at least
                // one ten. For value 30, tensDigit is 3, and minuend 7 becomes 70 with difference
                // 40, where 70 - 40 = 30.
                var minuend = RandomUtil.GetRandom().Next(tensDigit + 1, 10);
                var difference = minuend - tensDigit;
                minuend *= 10;
                difference *= 10;
                answer.Content(string.Format(Res.Text1260(), minuend, difference));
                return ((ContentItem)answer).Content();
            }, delegate(string text) { return history.Contains(text); }, 20);
            history.Add(((ContentItem)answer).Content());
            SetModel(answer);
        }
    }
}
