/*
 * Asks which number lies between two given numbers. It takes three numbers from RandomSequence,
 * shows the first and last as the bounds, and uses the middle one as the answer. AddQuiestion
 * places the answer at a random position among 3 to 5 options. It fills the rest with distinct
 * values from 1 up to the lower bound or from the upper bound up to 10.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Exercises
{
    class NumberOrderQuiz : CoreGridSelector
    {
        const int bound = 1;
        const int maxCountOfNumbers = 10;

        BoundedList<string> queue;

        public NumberOrderQuiz()
        {
            category = StringTable.NumbersCategory();
            leafName = StringTable.BetweenDescription();

            queue = new BoundedList<string>(5);

            SetModel(new QuizContent());
        }

        public override void SetValue(int level)
        {
            ((Stopwatch<QuizContent>)this).Model().Content().Clear();

            int[] arr = RandomUtil.RandomSequence(1, maxCountOfNumbers, 3, 3, bound, true);
            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(StringTable.BetweenPrefix() + arr[0] + StringTable.BetweenInfix() + arr[2]);

            // The ends may come in either order, so the bounds are sorted before the distractors
            // are drawn.
            int minNum = Math.Min(arr[0], arr[2]);
            int maxNum = Math.Max(arr[0], arr[2]);

            // maxCountOfNumbers / 3 + 2 is 5, which gives 3..5 options.
            AddQuiestion(((Stopwatch<QuizContent>)this).Model(), 3, maxCountOfNumbers / 3 + 2, arr[1], minNum, maxNum);
        }

        void AddQuiestion(QuizContent content, int minCount, int maxCount, int cntOfCorrectAnswer, int MIN, int MAX)
        {
            int count = RandomUtil.GetRandom().Next(minCount, maxCount + 1);
            int indexOfCorrectAnswer = RandomUtil.GetRandom().Next(0, count);

            List<int> arr = new List<int>(count);

            // Starting the list with the correct value means no distractor can repeat it.
            arr.Add(cntOfCorrectAnswer); // добавляем кол-во правильных ответов в список

            int newRandom;
            for (int i = 0; i < count; i++)
            {
                Answer answer = new Answer();
                if (i != indexOfCorrectAnswer)
                {
                    do
                    {
                        // Each distractor comes from 1..MIN or MAX..10 at even odds, and the
                        // bounds themselves can be drawn. For bounds 4 and 6 with answer 5, the
                        // options might be 5, 2, 8 and 4.
                        if (RandomUtil.NextBool())
                        {
                            newRandom = RandomUtil.GetRandom().Next(1, MIN + 1);
                        }
                        else
                        {
                            newRandom = RandomUtil.GetRandom().Next(MAX, 11);
                        }
                    }
                    while (arr.Contains(newRandom) || (newRandom > MIN && newRandom < MAX));

                    answer.Text(newRandom.ToString());
                    answer.IsCorrect(false);

                    arr.Add(newRandom);
                }
                else
                {
                    answer.Text(cntOfCorrectAnswer.ToString());
                    answer.IsCorrect(true);
                }

                content.Content().Add(answer);
            }
        }
    }
}
