/*
 * Generates addition and subtraction questions within 20, each with several numeric answers,
 * chosen by level. Level 0 gives a sum or difference in the teens, level 1 a sum that HasCarry
 * accepts, and higher levels either three addends or a total minus two parts. SetValue chooses the
 * generator, passes it to RetryWhile with IsRecent and a limit of 20, and records the accepted
 * text. FillAnswers builds five distinct answers close to the correct one.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using System.Linq;

namespace App.Quizzes
{
    internal class ProductQuizPanel : CoreGridSelector, ICounter
    {
        public ProductQuizPanel() : base()
        {
            this.category = StringTable.xZ();
            this.leafName = StringTable.xz();
            this.range = new AdaptiveLevel(base.HighestLevel(), base.InitialLevel());
            this.recentQuestions = new BoundedList<string>(5);
        }

        public override void SetValue(int p)
        {
            System.Func<QuizContent> func;
            if (p == 0)
            {
                func = new System.Func<QuizContent>(CreateEasyQuestion);
            }
            else if (p == 1)
            {
                func = new System.Func<QuizContent>(CreateMediumQuestion);
            }
            else
            {
                func = new System.Func<QuizContent>(CreateHardQuestion);
            }
            base.SetModel(RandomUtil.RetryWhile(func, new System.Func<QuizContent, bool>(IsRecent), 20));
            this.recentQuestions.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());
        }

        private QuizContent CreateEasyQuestion()
        {
            if (RandomUtil.NextBool())
            {
                // num is 10..19 and num2 at most 20 − num, so the sum is 11..20. For example, num
                // 14 allows num2 of 1..6.
                int num = RandomUtil.GetRandom().Next(10, 20);
                int num2 = RandomUtil.GetRandom().Next(1, 21 - num);
                RandomUtil.SwapIfGreater(ref num, ref num2);
                int num3 = num + num2;
                var content = new QuizContent();
                ((ContentItem)content).Content(ExpressionFormatter.GetInstance().FormatGreaterThan(num, num2));
                // Wrong options come from 11..20, the sum's own range, skipping the sum itself.
                RandomUtil.FillOptions(content, 4, 5, num3, delegate(int q)
                {
                    int num4;
                    do
                    {
                        num4 = RandomUtil.GetRandom().Next(11, 21);
                    }
                    while (num4 == num3);
                    return num4;
                });
                return content;
            }
            int num5 = RandomUtil.GetRandom().Next(10, 20);
            // num6 runs from 1 up to num5 − 10, since Next's bound is exclusive. For example, num5
            // = 14 gives 1..4 and a result of 10..13.
            int num6 = RandomUtil.GetRandom().Next(1, num5 - 9);
            int num7 = num5 - num6;
            var content2 = new QuizContent();
            ((ContentItem)content2).Content(ExpressionFormatter.GetInstance().FormatLessThan(num5, num6));
            RandomUtil.FillOptions(content2, 4, 5, num7, delegate(int q)
            {
                int num8;
                do
                {
                    num8 = RandomUtil.GetRandom().Next(10, 21);
                }
                while (num8 == num7);
                return num8;
            });
            return content2;
        }

        private QuizContent CreateMediumQuestion()
        {
            int[] series = new[]
            {
                2,
                3,
                4,
                5,
                6,
                7,
                8
            };
            int num;
            int num2;
            int num3;
            int num4;
            do
            {
                num = RandomUtil.GetRandom().Next(1, 20);
                // The second number is the first shifted by ±2..8, e.g. 7 and 7 + 5 = 12.
                num4 = RandomUtil.RandomItem(series) * RandomUtil.NextSign();
                num2 = num + num4;
                RandomUtil.SwapIfGreater(ref num, ref num2);
                num3 = num + num2;
            }
            while (num2 <= 0 || num3 > 20 || !RandomUtil.HasCarry(num, num2));
            var content = new QuizContent();
            ((ContentItem)content).Content(ExpressionFormatter.GetInstance().FormatGreaterThan(num, num2));
            FillAnswers(content, num3);
            return content;
        }

        private QuizContent CreateHardQuestion()
        {
            if (RandomUtil.NextBool())
            {
                int[] array = new int[3];
                int num;
                do
                {
                    array[0] = RandomUtil.GetRandom().Next(1, 20);
                    array[1] = RandomUtil.GetRandom().Next(1, 20);
                    // The third addend is bounded by the smaller of the first two. The three are
                    // sorted and redrawn until they total at most 20 and HasCarry accepts the two
                    // largest.
                    array[2] = RandomUtil.GetRandom().Next(1, System.Math.Min(array[0], array[1]));
                    RandomUtil.SortDescending(array);
                    num = array.Sum();
                }
                while (num > 20 || !RandomUtil.HasCarry(array[0], array[1]));
                var content = new QuizContent();
                ((ContentItem)content).Content(ExpressionFormatter.GetInstance().FormatOutOfRange(array[0], array[1], array[2]));
                FillAnswers(content, num);
                return content;
            }
            int num2;
            int num3;
            int num4;
            int num5;
            do
            {
                num2 = RandomUtil.GetRandom().Next(3, 20);
                num3 = RandomUtil.GetRandom().Next(1, num2);
                num4 = RandomUtil.GetRandom().Next(0, num2 - num3);
                num5 = num2 - num3 - num4;
            }
            while (num5 <= 1 || num4 == 0 || !RandomUtil.HasLowerDigit(num2, num3));
            var content2 = new QuizContent();
            ((ContentItem)content2).Content(ExpressionFormatter.GetInstance().FormatInRange(num2, num3, num4));
            FillAnswers(content2, num5);
            return content2;
        }

        private static void FillAnswers(QuizContent content, int answer)
        {
            // Clears any answers already present before refilling.
            content.Content().Clear();
            int[] array = new int[5];
            array[0] = answer;
            int i = 1;
            while (i < array.Length)
            {
                // Offsets run from −5 to 4. Candidates outside 1..20 or already present are
                // skipped, including the answer itself at offset 0. Unfilled slots hold 0, which
                // the positive test never matches. Even for answer 1 the values 2..5 remain, so
                // four slots always fill.
                int num = RandomUtil.GetRandom().Next(-5, 5);
                int num2 = answer + num;
                if (num2 > 0 && num2 <= 20 && !array.Contains(num2))
                {
                    array[i] = num2;
                    i++;
                }
            }
            RandomUtil.Shuffle(array);
            // Exactly one entry equals answer, so exactly one Answer is marked correct.
            foreach (int num3 in array)
            {
                content.Content().Add(new Answer(num3.ToString(), num3 == answer));
            }
        }

        private bool IsRecent(QuizContent p)
        {
            return this.recentQuestions.Contains(((ContentItem)p).Content());
        }

        private BoundedList<string> recentQuestions;
    }
}
