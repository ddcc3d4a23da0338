/*
 * Builds missing-number questions whose answer is one of a few distinct single-digit numbers
 * offered as choices. The constructor draws four or five distinct values from 1 to 9 and adds each
 * as a choice in the same order, so a choice's index matches its slot in numbers. SetValue picks
 * an index and formats a sentence in which a placeholder symbol stands for that number. It passes
 * RetryWhile a predicate that is true for texts already in history, then adds the accepted text to
 * history before handing the question to SetModel.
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
    class NumberComparison : CoreBasketSelector
    {
        readonly int[] numbers;
        readonly WeightedSelector numberSelector;
        readonly BoundedList<string> history;
        readonly ShuffledCycle<Orientation> orientations;
        readonly WeightedSelector symbols;

        public NumberComparison() : base()
        {
            category = App.Strings.StringTable.Text2387();
            leafName = App.Strings.StringTable.Text2391();
            SetCorrectIndex(8);
            // Next's upper bound is exclusive, so this yields 4 or 5 slots, and each value drawn
            // below is 1 to 9.
            numbers = new int[RandomUtil.GetRandom().Next(4, 6)];
            var index = 0;
            while (index < numbers.Length)
            {
                var value = RandomUtil.GetRandom().Next(1, 10);
                // A duplicate is redrawn without advancing index, so numbers and the choice list
                // stay aligned position for position.
                if (numbers.Contains(value))
                {
                    continue;
                }

                numbers[index] = value;
                Choices().Add(new Choice(value.ToString()));
                index += 1;
            }

            numberSelector = new WeightedSelector(numbers.Length);
            history = new BoundedList<string>(Count());
            orientations = new ShuffledCycle<Orientation>(new Orientation[0]);
            symbols = new WeightedSelector(RandomUtil.Placeholders.Length);
        }

        public override void SetValue(int p)
        {
            var question = new ChoiceAnswer();
            // The picked index both marks the correct choice and selects the number the sentence
            // hides.
            question.Index(numberSelector.Pick());
            var orientation = orientations.Next();
            var number = numbers[question.Index()];
            var symbol = RandomUtil.Placeholders[symbols.Pick()];
            RandomUtil.RetryWhile((Func<string>)delegate()
            {
                if (orientation == Orientation.Forward)
                {
                    // Forward hides the number in the first slot. For number 7 and part 3 the
                    // arguments are symbol, 3, 4, and 3 + 4 adds back to 7. With number 1, Next(1,
                    // 1) returns 1, so rest is 0.
                    int part = RandomUtil.GetRandom().Next(1, number);
                    var rest = number - part;
                    question.Content(string.Format(Res.Text1275(), symbol, part, rest));
                }
                else
                {
                    // Reverse puts a total from number to 9 first. For number 4 and total 9 the
                    // arguments are 9, symbol, 5, and 9 - 5 gives the hidden 4.
                    var total = RandomUtil.GetRandom().Next(number, 10);
                    var rest = total - number;
                    question.Content(string.Format(Res.Text1275(), total, symbol, rest));
                }

                return ((ContentItem)question).Content();
            }, delegate(string text) { return history.Contains(text); }, 20);
            history.Add(((ContentItem)question).Content());
            SetModel(question);
        }

        private enum Orientation
        {
            Forward = 0,
            Reverse = 1
        }
    }
}
