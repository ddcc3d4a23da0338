/*
 * Asks which of four or five chosen numbers a pair of parts adds up to. The constructor draws
 * distinct values from 20 to 99 that are not multiples of ten and adds each as a choice at the
 * same index. SetValue picks one, splits it into a part that keeps its ones digit plus some tens
 * and a part that is a whole number of tens, and rejects splits already in history.
 */
using System;
using System.Linq;
using Core;
using Core2;
using NumberWords;
using Game;
using Res = App.Strings.StringTable;
using Choice = Core.Choice;

namespace Exercises2
{
    class SplitQuestion : CoreBasketSelector
    {
        readonly int[] numbers;
        readonly WeightedSelector selector;
        readonly BoundedList<string> history;

        public SplitQuestion() : base()
        {
            category = App.Strings.StringTable.Text2399();
            leafName = App.Strings.StringTable.Text2400();
            var count = RandomUtil.GetRandom().Next(4, 6);
            SetCorrectIndex(7);
            history = new BoundedList<string>(Count());
            selector = new WeightedSelector(count);
            numbers = new int[count];
            var index = 0;
            while (index < count)
            {
                var value = RandomUtil.GetRandom().Next(20, 100);
                // Multiples of ten are skipped, so the first part always keeps a nonzero ones
                // digit.
                if (value % 10 == 0 || numbers.Contains(value))
                {
                    continue;
                }

                numbers[index] = value;
                Choices().Add(new Choice(value.ToString()));
                index += 1;
            }
        }

        public override void SetValue(int p)
        {
            var question = new ChoiceAnswer();
            question.Index(selector.Pick());
            var number = numbers[question.Index()];
            var tens = number / 10;
            RandomUtil.RetryWhile((Func<string>)delegate()
            {
                // tens is at least 2, so left gets 1 to tens - 1 tens and right keeps the rest;
                // number - tens * 10 is the ones digit. For 47, tens is 4, and left 2 becomes 27
                // while right becomes 20, with 27 + 20 = 47.
                var left = RandomUtil.GetRandom().Next(1, tens);
                var right = tens - left;
                left = left * 10 + number - tens * 10;
                right *= 10;
                question.Content(string.Format(Res.Text1237(), left, right));
                return ((ContentItem)question).Content();
            }, delegate(string text) { return history.Contains(text); }, 20);
            history.Add(((ContentItem)question).Content());
            SetModel(question);
        }
    }
}
