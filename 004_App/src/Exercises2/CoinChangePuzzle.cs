/*
 * Builds multiple-choice coin-counting questions. Each level draws counts of quarters, dimes and
 * nickels within a cent budget, and FormatCoins turns them into a sentence. FillAnswers then
 * offers the summed value in cents among distractors. SetValue sends level 0, 1 or any other value
 * to the easy, medium or hard generator. All three generators check the shared history of recent
 * sentences through RetryWhile and add the final one afterwards, so a sentence shown lately is
 * redrawn rather than reused.
 */
using System.Linq;
using Core;
using Core2;
using App.Strings;
using NumberWords;
using Game;
namespace Exercises2
{
    internal class CoinChangePuzzle : CoreBalloonSelector, ICounter
    {
        /// <summary>
        /// Holds the last ten question sentences and is shared by all three generators; its
        /// capacity of 10 sets how far back a sentence counts as a repeat.
        /// </summary>
        private readonly BoundedList<string> history;

        public CoinChangePuzzle()
        {
            category = StringTable.CoinCategory();
            leafName = StringTable.CoinName();
            range = new AdaptiveLevel(maximum, minimum);
            history = new BoundedList<string>(10);
        }

        /// <summary>
        /// Levels 0 and 1 map to easy and medium; every other value, negative ones included, falls
        /// through to the hard generator.
        /// </summary>
        public override void SetValue(int p)
        {
            switch (p)
            {
                case 0:
                    SetModel(CreateEasy());
                    return;
                case 1:
                    SetModel(CreateMedium());
                    return;
                default:
                    SetModel(CreateHard());
                    return;
            }
        }

        private QuizContent CreateEasy()
        {
            var quiz = new QuizContent();
            // The counts are declared outside the lambda so the values from the last draw outlive
            // the retry loop and produce the total handed to FillAnswers, which matches the
            // sentence left in quiz.
            var quarters = 0;
            var dimes = 0;
            var nickels = 0;
            RandomUtil.RetryWhile<string>(() =>
            {
                var amount = 100;
                // Picks which coin kind to zero: 0 drops quarters, 1 dimes, 2 nickels; the other
                // two kinds are drawn with 1 as the lower argument.
                var skipped = RandomUtil.GetRandom().Next(0, 3);
                // Each draw is bounded by what is left of the 100-cent budget: with 2 quarters, 50
                // cents remain, dimes use 50/10 = 5 as the upper argument, say 3, leaving 20, and
                // nickels use 20/5 + 1 = 5.
                quarters = skipped != 0 ? RandomUtil.GetRandom().Next(1, amount/25) : 0;
                amount -= quarters*25;
                dimes = skipped != 1 ? RandomUtil.GetRandom().Next(1, amount/10) : 0;
                amount -= dimes*10;
                nickels = skipped != 2 ? RandomUtil.GetRandom().Next(1, amount/5 + 1) : 0;
                ((ContentItem) quiz).Content(FormatCoins(quarters, dimes, nickels));
                return ((ContentItem) quiz).Content();
            }, text => history.Contains(text), 20);
            // Only the sentence that leaves the retry loop is recorded, once it is final.
            history.Add(((ContentItem) quiz).Content());
            // Value in cents, e.g. 2 quarters, 3 dimes and 1 nickel give 50 + 30 + 5 = 85.
            FillAnswers(quiz, 25*quarters + 10*dimes + 5*nickels);
            return quiz;
        }

        private QuizContent CreateMedium()
        {
            var quiz = new QuizContent();
            var quarters = 0;
            var dimes = 0;
            var nickels = 0;
            // Same scheme as the easy level, but no coin kind is left out, so every count is drawn
            // with 1 as the lower argument.
            RandomUtil.RetryWhile<string>(() =>
            {
                var amount = 100;
                quarters = RandomUtil.GetRandom().Next(1, amount/25);
                amount -= quarters*25;
                dimes = RandomUtil.GetRandom().Next(1, amount/10);
                amount -= dimes*10;
                nickels = RandomUtil.GetRandom().Next(1, amount/5 + 1);
                ((ContentItem) quiz).Content(FormatCoins(quarters, dimes, nickels));
                return ((ContentItem) quiz).Content();
            }, text => history.Contains(text), 20);
            history.Add(((ContentItem) quiz).Content());
            FillAnswers(quiz, 25*quarters + 10*dimes + 5*nickels);
            return quiz;
        }

        private QuizContent CreateHard()
        {
            var quiz = new QuizContent();
            var quarters = 0;
            var dimes = 0;
            var nickels = 0;
            RandomUtil.RetryWhile<string>(() =>
            {
                // A 200-cent budget lets hard questions pass two dollars; quarters here use 200/25
                // = 8 as the upper argument.
                var amount = 200;
                quarters = RandomUtil.GetRandom().Next(1, amount/25);
                amount -= quarters*25;
                dimes = RandomUtil.GetRandom().Next(1, amount/10);
                amount -= dimes*10;
                nickels = RandomUtil.GetRandom().Next(1, amount/5 + 1);
                ((ContentItem) quiz).Content(FormatCoins(quarters, dimes, nickels));
                return ((ContentItem) quiz).Content();
            }, text => history.Contains(text), 20);
            history.Add(((ContentItem) quiz).Content());
            FillAnswers(quiz, 25*quarters + 10*dimes + 5*nickels);
            return quiz;
        }


        /// <summary>
        /// Fills the quiz with num2 answers, num2 drawn by Next(4, 6); the correct value goes in
        /// slot 0 and is the only answer flagged true, and the rest are distinct multiples of 5
        /// from the same hundred-cent band.
        /// </summary>
        private static void FillAnswers(QuizContent quiz, int num)
        {
            var num2 = RandomUtil.GetRandom().Next(4, 6);
            var array = new int[num2];
            array[0] = num;
            var num3 = 1;
            var num4 = 0;
            // Rounds num up to a multiple of 100: for 135 the loop adds 100 at i = 0 and i = 100,
            // so num4 = 200 and num5 = 100; for exactly 100 it runs once, giving the band 0 to
            // 100.
            for (var i = 0; i < num; i += 100)
            {
                num4 += 100;
            }
            var num5 = num4 - 100;
            for (var j = num2 - 1; j > 0; j--)
            {
                int num6;
                do
                {
                    // Distractors are 5 times a draw between num5/5 + 1 and num4/5 + 1, which
                    // keeps them inside the band. Any value already in the array, the correct
                    // answer included, is redrawn, so no two answers are equal.
                    num6 = RandomUtil.GetRandom().Next(num5/5 + 1, num4/5 + 1)*5;
                } while (array.Contains(num6));
                array[num3++] = num6;
            }
            for (var k = 0; k < num2; k++)
            {
                // Below 100 the value is shown in cents; otherwise it becomes a decimal dollar
                // amount, e.g. 135 becomes 1.35m for DollarsFormat.
                if (array[k] < 100)
                {
                    quiz.Content().Add(new Answer(string.Format(StringTable.CentsFormat(), array[k]), k == 0));
                }
                else
                {
                    decimal num7 = array[k]/100m;
                    quiz.Content().Add(new Answer(string.Format(StringTable.DollarsFormat(), num7), k == 0));
                }
            }
            // Until this shuffle the correct answer is always first, so the shuffle is what hides
            // its position.
            RandomUtil.Shuffle(quiz.Content());
        }

        /// <summary>
        /// Turns the counts into a phrase: a count above 1 becomes the number plus the plural
        /// suffix, a count of 1 uses the fixed singular text, and 0 leaves that coin out.
        /// </summary>
        private string FormatCoins(int p, int q, int r)
        {
            string arg = null;
            string arg2 = null;
            string arg3 = null;
            if (p > 1)
            {
                arg = p + StringTable.QuartersSuffix();
            }
            if (p == 1)
            {
                arg = StringTable.OneQuarter();
            }
            if (q > 1)
            {
                arg2 = q + StringTable.DimesSuffix();
            }
            if (q == 1)
            {
                arg2 = StringTable.OneDime();
            }
            if (r > 1)
            {
                arg3 = r + StringTable.NickelsSuffix();
            }
            if (r == 1)
            {
                arg3 = StringTable.OneNickel();
            }
            // Keeps only the coin kinds that were named, in quarter, dime, nickel order.
            var array = (from cond in new[]
            {
                arg, arg2, arg3
            }
                where cond != null
                select cond).ToArray();
            string text;
            // Two parts are joined by LastSeparator alone; otherwise the three parts read first,
            // ListSeparator, second, LastSeparator, third.
            if (array.Length == 2)
            {
                text = array[0] + StringTable.LastSeparator() + array[1];
            }
            else
            {
                text = array[0] + StringTable.ListSeparator() + array[1] + StringTable.LastSeparator() + array[2];
            }
            // Capitalizes the first character of the joined phrase and leaves the rest as it is.
            return char.ToUpper(text[0]) + text.Substring(1);
        }
    }
}
