/*
 * Builds multiple-choice addition problems of a two-digit number plus a single digit at three
 * levels: sums up to 20 without carrying, larger sums without carrying, and sums with carrying.
 * Each Create method draws operands until they meet its carry and size rules and lets the
 * RetryWhile predicate reject texts held in the shared history. It then records the accepted text,
 * and AddOptions adds the sum and nearby distinct wrong answers within that level's range before
 * shuffling them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using Core2;
using NumberWords;
using Game;
using Res = App.Strings.StringTable;

namespace Exercises2
{
    class SumChoiceQuestion : CoreGridSelector, ICounter
    {
        readonly BoundedList<string> history;

        public SumChoiceQuestion() : base()
        {
            category = App.Strings.StringTable.Text2399();
            leafName = App.Strings.StringTable.Text2401();
            range = new AdaptiveLevel(maximum, minimum);
            history = new BoundedList<string>(10);
        }

        public override void SetValue(int p)
        {
            // 0 selects the small family, 1 no carrying, and every other value carrying.
            switch (p)
            {
                case 0:
                    SetModel(CreateSmallProblem());
                    break;
                case 1:
                    SetModel(CreateNoCarryProblem());
                    break;
                default:
                    SetModel(CreateCarryProblem());
                    break;
            }
        }

        QuizContent CreateCarryProblem()
        {
            var question = new QuizContent();
            var sum = 0;
            RandomUtil.RetryWhile((Func<string>)delegate()
            {
                int left, right;
                // The inner loop redraws until HasCarry is true for the pair and the sum is at
                // most 100; RetryWhile only deals with repeated texts. left is 20 to 99 and right
                // is 1 to 9.
                do
                {
                    left = RandomUtil.GetRandom().Next(20, 100);
                    right = RandomUtil.GetRandom().Next(1, 10);
                    question.Content(string.Format(Res.Text699(), left, right));
                    sum = left + right;
                } while (!RandomUtil.HasCarry(left, right) || sum > 100);

                return ((ContentItem)question).Content();
            }, delegate(string text) { return history.Contains(text); }, 20);
            history.Add(((ContentItem)question).Content());
            // The carrying level gets 4 or 5 answers; the other two levels get 3 or 4.
            var optionCount = RandomUtil.GetRandom().Next(4, 6);
            AddOptions(optionCount, sum, 20, 100, question.Content());
            return question;
        }

        QuizContent CreateNoCarryProblem()
        {
            var question = new QuizContent();
            var sum = 0;
            RandomUtil.RetryWhile((Func<string>)delegate()
            {
                int left, right;
                // Uses the same draws as CreateCarryProblem but accepts only pairs for which
                // HasCarry is false.
                do
                {
                    left = RandomUtil.GetRandom().Next(20, 100);
                    right = RandomUtil.GetRandom().Next(1, 10);
                    question.Content(string.Format(Res.Text699(), left, right));
                    sum = left + right;
                } while (RandomUtil.HasCarry(left, right) || sum > 100);

                return ((ContentItem)question).Content();
            }, delegate(string text) { return history.Contains(text); }, 20);
            history.Add(((ContentItem)question).Content());
            var optionCount = RandomUtil.GetRandom().Next(3, 5);
            AddOptions(optionCount, sum, 20, 100, question.Content());
            return question;
        }

        QuizContent CreateSmallProblem()
        {
            var question = new QuizContent();
            var sum = 0;
            RandomUtil.RetryWhile((Func<string>)delegate()
            {
                int left, right;
                // left is 10 to 19 and right is 1 to 9, without carrying and with the sum capped
                // at 20, so the options range over 10 to 20.
                do
                {
                    left = RandomUtil.GetRandom().Next(10, 20);
                    right = RandomUtil.GetRandom().Next(1, 10);
                    question.Content(string.Format(Res.Text699(), left, right));
                    sum = left + right;
                } while (RandomUtil.HasCarry(left, right) || sum > 20);

                return ((ContentItem)question).Content();
            }, delegate(string text) { return history.Contains(((ContentItem)question).Content()); }, 20);
            history.Add(((ContentItem)question).Content());
            var optionCount = RandomUtil.GetRandom().Next(3, 5);
            AddOptions(optionCount, sum, 10, 20, question.Content());
            return question;
        }

        /// <summary>
        /// Puts the correct value at index 0, marked correct, and adds count - 1 distinct others
        /// within 9 of it and inside [min, max], then shuffles them. For answer 15 in the range 10
        /// to 20, wrong values come from 10 to 20 except 15. The loop ends only once enough such
        /// values exist.
        /// </summary>
        void AddOptions(int count, int answer, int min, int max, IList<Answer> answers)
        {
            var values = new int[count];
            var filled = 0;
            values[filled++] = answer;
            var remaining = count - 1;
            while (remaining > 0)
            {
                // The offset of 1 to 9 is multiplied by NextSign; a rejected draw simply loops
                // again.
                var candidate = answer + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 10);
                if (candidate < min || candidate > max || values.Contains(candidate))
                {
                    continue;
                }

                values[filled++] = candidate;
                remaining--;
            }

            for (var i = 0; i < count; i++)
            {
                answers.Add(new Answer(values[i].ToString(), i == 0));
            }

            RandomUtil.Shuffle(answers);
        }
    }
}
