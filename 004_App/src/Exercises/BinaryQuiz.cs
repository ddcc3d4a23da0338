/*
 * Builds one timed question per SetValue call: a number is drawn from a range set by the level and
 * written as the model's content. Which numbers qualify depends on the model's position, copied in
 * from Parent() before each draw. On Wide, only numbers whose character in the pattern string is
 * '1' are accepted; otherwise only those with '0' are accepted. A bounded queue of recent numbers
 * keeps a number from coming back soon after it was asked.
 */
using System;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Exercises
{
    class BinaryQuiz : TimedExerciseBase, ICounter
    {
        const Layout MultipleSymbolChance = Layout.Wide;
        static readonly string alphabet = StringTable.BinaryPattern();

        /// <summary>
        /// Holds recent numbers and is built with a bound of 10. SetValue adds each chosen number
        /// so that later draws can skip it.
        /// </summary>
        BoundedList<int> queue;

        public BinaryQuiz()
        {
            Category = StringTable.MultiplicationCategory();
            Title4 = StringTable.BinaryDescription();
            Hint = StringTable.BinaryHint();
            Explanation = StringTable.BinaryExplanation();

            SetModel(new Placement());
            Pacer = new AdaptiveLevel(Stage, Tier);

            queue = new BoundedList<int>(10);
            ((Question)this).Model(Question.LongLimit);
        }

        public override void SetValue(int level)
        {
            int minRange, maxRange;

            // Level 0 draws from 1..20, level 2 from 40..100, and level 1 or any other value from
            // 10..50. Both ends are inclusive because Next gets maxRange + 1.
            switch (level)
            {
                case 0:
                    minRange = 1;
                    maxRange = 20;
                    break;
                case 1:
                default:
                    minRange = 10;
                    maxRange = 50;
                    break;
                case 2:
                    minRange = 40;
                    maxRange = 100;
                    break;
            }

            ((Stopwatch<Placement>)this).Model().Position = ((Question)this).Parent();

            bool symbolIsActive = ((Stopwatch<Placement>)this).Model().Position == MultipleSymbolChance;
            int number = 0;
            // The number is used as a 1-based index, so the pattern must be at least maxRange
            // characters long. The inner loop keeps drawing until the character matches, so the
            // range needs at least one matching position. The recent-queue check and a limit of 20
            // are passed to RetryWhile.
            RandomUtil.RetryWhile(() =>
            {
                do
                {
                    number = RandomUtil.GetRandom().Next(minRange, maxRange + 1);
                }
                while (symbolIsActive ? alphabet[number - 1] == '0' : alphabet[number - 1] == '1');
                return number;
            }, n => queue.Contains(n), 20);

            queue.Add(number);

            ((Stopwatch<Placement>)this).Model().Content(number.ToString());
        }
    }
}
