/*
 * Asks the learner to compare two two-digit numbers given as tens and ones, using three action
 * items for greater, equal and less. The constructor takes three patterns and ties one to each
 * relation through the index constants. SetValue picks a relation first and then draws a pair of
 * numbers that satisfies it, so the pattern stored on the question is the correct answer.
 */
using System;
using Core;
using Core2;
using NumberWords;
using Game;
using Res = App.Strings.StringTable;

namespace Exercises2
{
    class PlaceValueQuestion : CoreNestedSelector
    {
        /// <summary>
        /// Indices into patterns; the same constants order the items in the constructor and test
        /// the picked pattern in SetValue.
        /// </summary>
        private const int GreaterIndex = 0;
        private const int EqualIndex = 1;
        private const int LessIndex = 2;

        readonly WeightedSelector selector;
        readonly Pattern[] patterns;

        public PlaceValueQuestion() : base()
        {
            category = App.Strings.StringTable.Text2392();
            leafName = App.Strings.StringTable.Text2395();
            patterns = ActionPicker.PickPatterns(3);
            Items().Add(new ActionItem(App.Strings.StringTable.Text1176(), patterns[GreaterIndex]));
            Items().Add(new ActionItem(App.Strings.StringTable.Text1178(), patterns[EqualIndex]));
            Items().Add(new ActionItem(App.Strings.StringTable.Text1177(), patterns[LessIndex]));
            selector = new WeightedSelector(patterns.Length);
        }

        public override void SetValue(int p)
        {
            var question = new ActionContent();
            question.Action(patterns[selector.Pick()]);
            int left, right;
            // For Greater, left is 11 to 99 and right is 10 to left - 1, so left is strictly
            // larger and both numbers have two digits. Less mirrors this with the sides swapped.
            if (question.Content() == patterns[GreaterIndex])
            {
                left = RandomUtil.GetRandom().Next(11, 100);
                right = RandomUtil.GetRandom().Next(10, left);
            }
            else
            {
                if (question.Content() == patterns[LessIndex])
                {
                    right = RandomUtil.GetRandom().Next(11, 100);
                    left = RandomUtil.GetRandom().Next(10, right);
                }
                else
                {
                    left = RandomUtil.GetRandom().Next(10, 100);
                    right = left;
                }
            }

            // Splits each number into digits, so 47 gives 4 tens and 7 ones. The template receives
            // the four digits rather than the two numbers.
            var leftTens = left / 10;
            var leftOnes = left % 10;
            var rightTens = right / 10;
            var rightOnes = right % 10;
            question.Content(string.Format(Res.Text2396(), leftTens, leftOnes, rightTens, rightOnes));
            SetModel(question);
        }
    }
}
