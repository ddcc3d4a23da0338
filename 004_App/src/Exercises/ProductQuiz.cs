/*
 * Shows a product and one factor and asks for the missing factor, with 4 or 5 numeric answers. The
 * question text also serves as the key in a queue of recent questions. The answer and the wrong
 * options are built into a fresh QuizContent, which is shuffled and set as the model.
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
    class ProductQuiz : CoreBalloonSelector
    {
        BoundedList<string> queue;

        public ProductQuiz()
        {
            category = StringTable.ProductCategory();
            leafName = StringTable.ProductDescription();

            queue = new BoundedList<string>(10);
        }

        public override void SetValue(int level)
        {
            QuizContent s = new QuizContent();

            int missing = 0;
            // The content is rewritten on each attempt, so the attempt that passes the queue check
            // is the one left on s, and missing matches it.
            RandomUtil.RetryWhile(() =>
            {
                int left = RandomUtil.GetRandom().Next(1, 11);
                missing = RandomUtil.GetRandom().Next(1, 11);
                int result = left * missing;

                ((ContentItem)s).Content(string.Format(StringTable.ProductFormat(), result, left));
                return ((ContentItem)s).Content();
            }, str => queue.Contains(str), 20);
            queue.Add(((ContentItem)s).Content());

            int countOfAnswers = RandomUtil.GetRandom().Next(4, 6);

            int[] arr = new int[countOfAnswers];

            arr[0] = missing;

            s.Content().Add(new Answer(missing.ToString(), true));

            int i = countOfAnswers - 1;

            int m = 1;
            while (i > 0)
            {
                // Wrong answers are the missing factor ±1..4, kept within 1..10 and distinct from
                // each other. For a missing factor of 1 only 2..5 qualify, so with five answers
                // all four are used.
                int random = missing + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 5);

                if (random < 1 || random > 10 || arr.Contains(random))
                {
                    continue;
                }

                arr[m++] = random;
                s.Content().Add(new Answer(random.ToString(), false));
                i--;
            }

            RandomUtil.Shuffle(s.Content());
            SetModel(s);
        }
    }
}
