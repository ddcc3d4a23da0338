/*
 * Generates multiple-choice arithmetic problems in which a placeholder symbol stands for one term,
 * in three families chosen by p: two- or three-term sums and differences, mixed variants of these,
 * and four-term problems. The first two families take a symbol, a direction and a mode from the
 * selectors, then let a Fill method write the text and return the answer and the allowed option
 * range through ref parameters. The four-term family builds its text inline. Every generator
 * passes RetryWhile a predicate that checks the shared history and adds the accepted text
 * afterwards. AddOptions then adds the correct answer and nearby wrong ones.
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
    class ProblemSet : CoreGridSelector, ICounter
    {
        readonly WeightedSelector symbols;
        readonly ShuffledCycle<Direction> directions;
        readonly ShuffledCycle<Position> positions;
        readonly ShuffledCycle<Mode> modes;
        /// <summary>
        /// Shared by all three families and constructed with 10, so repeated texts are checked
        /// across every value of p.
        /// </summary>
        readonly BoundedList<string> history;

        public ProblemSet() : base()
        {
            category = App.Strings.StringTable.Text2387();
            leafName = App.Strings.StringTable.Text2390();
            range = new AdaptiveLevel(maximum, minimum);
            directions = new ShuffledCycle<Direction>(new Direction[0]);
            symbols = new WeightedSelector(RandomUtil.Placeholders.Length);
            modes = new ShuffledCycle<Mode>(new Mode[0]);
            positions = new ShuffledCycle<Position>(new Position[0]);
            history = new BoundedList<string>(10);
        }

        public override void SetValue(int p)
        {
            // Values 0 to 2 select the three families, and any other value reuses the mixed
            // family.
            switch (p)
            {
                case 0:
                    SetModel(CreateBasicProblem());
                    break;
                case 1:
                    SetModel(CreateMixedProblem());
                    break;
                case 2:
                    SetModel(CreateFourPartProblem());
                    break;
                default:
                    SetModel(CreateMixedProblem());
                    break;
            }
        }

        QuizContent CreateBasicProblem()
        {
            var question = new QuizContent();
            var symbol = RandomUtil.Placeholders[symbols.Pick()];
            var direction = directions.Next();
            // Gives 3 or 4 answers, since Next excludes its upper bound.
            var optionCount = RandomUtil.GetRandom().Next(3, 5);
            var answer = 0;
            var low = 0;
            var high = 0;
            if (modes.Next() == Mode.Single)
                FillTwoTerm(question, symbol, direction, ref answer, ref low, ref high);
            else
                FillThreeTerm(question, symbol, direction, ref answer, ref low, ref high);

            AddOptions(optionCount, answer, low, high, question.Content());
            return question;
        }

        void FillThreeTerm(QuizContent question, char symbol, Direction direction, ref int answer, ref int low, ref int high)
        {
            // These locals are needed because an anonymous method cannot capture ref parameters.
            // The values from the last generated attempt are copied out after RetryWhile returns.
            int firstValue = 0;
            int secondValue = 0;
            int thirdValue = 0;
            RandomUtil.RetryWhile((Func<string>)delegate()
            {
                // sum is 10 to 19 and part is 1 to 9, so rest is 1 to 18. For sum 14, part 5 and
                // rest 9, Add gives symbol, 5, 9 with answer 14 and options 10 to 20; otherwise
                // the arguments are 14, symbol, 9 with answer 5 and options 1 to 10.
                var sum = RandomUtil.GetRandom().Next(10, 20);
                var part = RandomUtil.GetRandom().Next(1, 10);
                var rest = sum - part;
                switch (direction)
                {
                    case Direction.Add:
                        firstValue = sum;
                        secondValue = 10;
                        thirdValue = 20;
                        question.Content(string.Format(Res.Text2604(), symbol, part, rest));
                        break;
                    default:
                        firstValue = part;
                        secondValue = 1;
                        thirdValue = 10;
                        question.Content(string.Format(Res.Text2604(), sum, symbol, rest));
                        break;
                }

                return ((ContentItem)question).Content();
            }, delegate(string text) { return history.Contains(text); }, 20);
            history.Add(((ContentItem)question).Content());
            answer = firstValue;
            low = secondValue;
            high = thirdValue;
        }

        void FillTwoTerm(QuizContent question, char symbol, Direction direction, ref int answer, ref int low, ref int high)
        {
            // The range is set before generation because it does not depend on the drawn numbers.
            low = 1;
            high = 10;
            int leftValue = 0;
            RandomUtil.RetryWhile((Func<string>)delegate()
            {
                // total is 2 to 9 and part is 1 to total - 1, so rest is at least 1. For total 7,
                // part 3 and rest 4, Add gives symbol, 4, 7 with answer 3; otherwise 3, symbol, 7
                // with answer 4.
                var total = RandomUtil.GetRandom().Next(2, 10);
                var part = RandomUtil.GetRandom().Next(1, total);
                var rest = total - part;
                switch (direction)
                {
                    case Direction.Add:
                        leftValue = part;
                        question.Content(string.Format(Res.Text2600(), symbol, rest, total));
                        break;
                    default:
                        leftValue = rest;
                        question.Content(string.Format(Res.Text2600(), part, symbol, total));
                        break;
                }

                return ((ContentItem)question).Content();
            }, delegate(string text) { return history.Contains(text); }, 20);
            history.Add(((ContentItem)question).Content());
            answer = leftValue;
        }

        QuizContent CreateMixedProblem()
        {
            var question = new QuizContent();
            var symbol = RandomUtil.Placeholders[symbols.Pick()];
            var direction = directions.Next();
            // Gives 4 or 5 answers, one more than the basic family.
            var optionCount = RandomUtil.GetRandom().Next(4, 6);
            var answer = 0;
            var low = 0;
            var high = 0;
            if (modes.Next() == Mode.Single)
                FillSumSplit(question, symbol, direction, ref answer, ref low, ref high);
            else
                FillThreeTermMin(question, symbol, direction, ref answer, ref low, ref high);

            AddOptions(optionCount, answer, low, high, question.Content());
            return question;
        }

        void FillThreeTermMin(QuizContent question, char symbol, Direction direction, ref int answer, ref int low, ref int high)
        {
            int firstValue = 0;
            int secondValue = 0;
            int thirdValue = 0;
            RandomUtil.RetryWhile((Func<string>)delegate()
            {
                var sum = RandomUtil.GetRandom().Next(10, 20);
                // Unlike FillThreeTerm, part may reach sum - 1, so the subtraction answer can
                // exceed 9 and the upper option bound follows it. For sum 15 and part 12, the
                // answer is 12 and options span 1 to Math.Min(18, 20) = 18.
                var part = RandomUtil.GetRandom().Next(1, sum);
                var rest = sum - part;
                switch (direction)
                {
                    case Direction.Add:
                        firstValue = sum;
                        secondValue = 10;
                        thirdValue = 20;
                        question.Content(string.Format(Res.Text2604(), symbol, part, rest));
                        break;
                    default:
                        firstValue = part;
                        secondValue = 1;
                        thirdValue = Math.Min(sum + 3, 20);
                        question.Content(string.Format(Res.Text2604(), sum, symbol, rest));
                        break;
                }

                return ((ContentItem)question).Content();
            }, delegate(string text) { return history.Contains(text); }, 20);
            history.Add(((ContentItem)question).Content());
            answer = firstValue;
            low = secondValue;
            high = thirdValue;
        }

        void FillSumSplit(QuizContent question, char symbol, Direction direction, ref int answer, ref int low, ref int high)
        {
            low = 1;
            high = 10;
            int value = 0;
            RandomUtil.RetryWhile((Func<string>)delegate()
            {
                var first = RandomUtil.GetRandom().Next(1, 10);
                // second runs from 10 - first to 9, so the sum is always at least 10. For first 3
                // and second 8 the sum is 11: Add gives symbol, 8, 11 with answer 3; otherwise 3,
                // symbol, 11 with answer 8.
                var second = RandomUtil.GetRandom().Next(10 - first, 10);
                var sum = first + second;
                switch (direction)
                {
                    case Direction.Add:
                        value = first;
                        question.Content(string.Format(Res.Text2600(), symbol, second, sum));
                        break;
                    default:
                        value = second;
                        question.Content(string.Format(Res.Text2600(), first, symbol, sum));
                        break;
                }

                return ((ContentItem)question).Content();
            }, delegate(string text) { return history.Contains(text); }, 20);
            history.Add(((ContentItem)question).Content());
            answer = value;
        }

        QuizContent CreateFourPartProblem()
        {
            var question = new QuizContent();
            var symbol = RandomUtil.Placeholders[symbols.Pick()];
            var position = positions.Next();
            var optionCount = RandomUtil.GetRandom().Next(4, 6);
            var chosenValue = 0;
            RandomUtil.RetryWhile((Func<string>)delegate()
            {
                // sum is 12 to 18, first is 10 to sum - 1, second is sum - first (1 to 8), total
                // is sum + 1 to 19, and difference is at least 1. For sum 15, first 11, second 4,
                // total 18 and difference 3, Third gives 11, 4, symbol, 3 with answer 18.
                var sum = RandomUtil.GetRandom().Next(12, 19);
                var first = RandomUtil.GetRandom().Next(10, sum);
                var second = sum - first;
                var total = RandomUtil.GetRandom().Next(sum + 1, 20);
                var difference = total - sum;
                switch (position)
                {
                    case Position.First:
                        chosenValue = first;
                        question.Content(string.Format(Res.Text2605(), symbol, second, total, difference));
                        break;
                    case Position.Second:
                        chosenValue = second;
                        question.Content(string.Format(Res.Text2605(), first, symbol, total, difference));
                        break;
                    case Position.Third:
                        chosenValue = total;
                        question.Content(string.Format(Res.Text2605(), first, second, symbol, difference));
                        break;
                    case Position.Fourth:
                        chosenValue = difference;
                        question.Content(string.Format(Res.Text2605(), first, second, total, symbol));
                        break;
                }

                return ((ContentItem)question).Content();
            }, delegate(string text) { return history.Contains(text); }, 20);
            history.Add(((ContentItem)question).Content());
            // Options span 1 to 20 for every position, since any of the four terms can be the
            // answer.
            AddOptions(optionCount, chosenValue, 1, 20, question.Content());
            return question;
        }

        /// <summary>
        /// Puts the correct value at index 0 and fills the other slots with distinct values within
        /// 4 of it and inside [min, max]. It adds them with only index 0 marked correct, then
        /// shuffles so that the correct answer's position varies. The inner loop ends only when a
        /// fitting candidate is drawn, so callers must leave room for count - 1 such values. For
        /// example, answer 1 in the range 1 to 10 has exactly four: 2 to 5.
        /// </summary>
        void AddOptions(int count, int answer, int min, int max, IList<Answer> answers)
        {
            var values = new int[count];
            values[0] = answer;
            var remaining = count - 1;
            var index = 1;
            while (remaining > 0)
            {
                var candidate = 0;
                do
                {
                    // The offset of 1 to 4 is multiplied by NextSign. values.Contains also sees
                    // the zeros in unfilled slots, but min is at least 1 for every caller, so 0
                    // could not be accepted anyway.
                    candidate = answer + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 5);
                } while (candidate < min || candidate > max || values.Contains(candidate));

                values[index] = candidate;
                remaining -= 1;
                index += 1;
            }

            for (var i = 0; i < values.Length; i++)
            {
                answers.Add(new Answer(values[i].ToString(), i == 0));
            }

            RandomUtil.Shuffle(answers);
        }

        private enum Direction
        {
            Add = 0,
            Subtract = 1
        }

        private enum Mode
        {
            Single = 0,
            Double = 1
        }

        private enum Position
        {
            First = 0,
            Second = 1,
            Third = 2,
            Fourth = 3
        }
    }
}
