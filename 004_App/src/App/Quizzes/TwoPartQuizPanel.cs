/*
 * Asks for the total of two or three positive parts, at most 20, and offers it alongside two
 * nearby wrong totals. SetValue picks a generator by level and regenerates until the text is not
 * among the recent ones. The easy and medium generators build the same two-part question, while
 * the hard one splits the total into three parts. AddDistractors adds the wrong answers before the
 * list is shuffled.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using System.Linq;

namespace App.Quizzes
{
    internal class TwoPartQuizPanel : CoreBalloonSelector, ICounter
    {
        public TwoPartQuizPanel()
        {
            this.category = StringTable.YD();
            this.leafName = StringTable.Yd();
            this.range = new AdaptiveLevel(this.maximum, this.minimum);
            this.recentQuestions = new BoundedList<string>(5);
        }

        public override void SetValue(int p)
        {
            System.Func<QuizContent> func;
            if (p == 0)
            {
                func = new System.Func<QuizContent>(this.CreateEasyQuestion);
            }
            else if (p == 1)
            {
                func = new System.Func<QuizContent>(this.CreateMediumQuestion);
            }
            else
            {
                func = new System.Func<QuizContent>(this.CreateHardQuestion);
            }
            // There is no attempt limit here; the loop runs until a text not in the recent list
            // appears.
            do
            {
                this.SetModel(func());
            }
            while (this.recentQuestions.Contains(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content()));
            this.recentQuestions.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());
        }

        private QuizContent CreateEasyQuestion()
        {
            var content = new QuizContent();
            int num = RandomUtil.GetRandom().Next(5, 21);
            // A total of 5..20 is split into first (1..total − 1) and the rest, e.g. 12 into 5 and
            // 7.
            int first = RandomUtil.GetRandom().Next(1, num);
            int num2 = num - first;
            RandomUtil.SwapIfGreater(ref first, ref num2);
            ((ContentItem)content).Content(ExpressionFormatter.GetInstance().FormatGreaterThan(first, num2));
            content.Content().Add(new Answer(num.ToString(), true));
            TwoPartQuizPanel.AddDistractors(num, 2, content);
            RandomUtil.Shuffle(content.Content());
            return content;
        }

        private QuizContent CreateMediumQuestion()
        {
            var content = new QuizContent();
            int num = RandomUtil.GetRandom().Next(5, 21);
            int first = RandomUtil.GetRandom().Next(1, num);
            int num2 = num - first;
            RandomUtil.SwapIfGreater(ref first, ref num2);
            ((ContentItem)content).Content(ExpressionFormatter.GetInstance().FormatGreaterThan(first, num2));
            content.Content().Add(new Answer(num.ToString(), true));
            TwoPartQuizPanel.AddDistractors(num, 2, content);
            RandomUtil.Shuffle(content.Content());
            return content;
        }

        private QuizContent CreateHardQuestion()
        {
            var content = new QuizContent();
            int num = RandomUtil.GetRandom().Next(7, 21);
            // first comes from 3 up to below min(10, total − 2) and is split again into num2 and
            // num3. num4 = total − first is then at least 3. For example, total 12, first 6 and
            // num2 2 give 2, 4 and 6.
            int first = RandomUtil.GetRandom().Next(3, System.Math.Min(10, num - 2));
            int num2 = RandomUtil.GetRandom().Next(1, first);
            int num3 = first - num2;
            int num4 = num - first;
            var array = new[]
            {
                num2,
                num3,
                num4
            };
            // Sorted through SortDescending so the three parts are displayed in that order.
            RandomUtil.SortDescending(array);
            num2 = array[0];
            num3 = array[1];
            num4 = array[2];
            ((ContentItem)content).Content(ExpressionFormatter.GetInstance().FormatOutOfRange(num2, num3, num4));
            content.Content().Add(new Answer(num.ToString(), true));
            TwoPartQuizPanel.AddDistractors(num, 2, content);
            RandomUtil.Shuffle(content.Content());
            return content;
        }

        private static void AddDistractors(int p, int q, QuizContent r)
        {
            var array = new int[q];
            int num = 0;
            int num2 = 0;
            while (num2 < q)
            {
                // Candidates are p ± 1..4 inside 1..20, unequal to p and to each other. Unfilled
                // slots hold 0, which the positive test rules out. Totals of at least 5 always
                // leave enough candidates.
                num = p + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 5);
                if (num != p && num > 0 && num <= 20 && System.Array.IndexOf(array, num) == -1)
                {
                    array[num2] = num;
                    r.Content().Add(new Answer(num.ToString(), false));
                    num2++;
                }
            }
        }

        private BoundedList<string> recentQuestions;
    }
}
