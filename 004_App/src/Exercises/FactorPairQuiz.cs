/*
 * Builds a question whose answers each show two factor pairs, with 4 or 5 answers in all. Exactly
 * one answer, made by SetDifferentValues, has two pairs with different products and is marked
 * correct. Every other answer comes from SetCommonValues and shows two different splits of one
 * product. cacherResult carries the products used so far so that no two wrong answers share one,
 * and a fresh QuizContent is built, shuffled and set as the model on every call.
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
    class FactorPairQuiz : CoreBalloonSelector
    {
        public FactorPairQuiz()
        {
            category = StringTable.MultiplicationCategory();
            leafName = StringTable.FactorPairDescription();
        }

        public override void SetValue(int level)
        {
            QuizContent s = new QuizContent();
            ((ContentItem)s).Content(string.Format(StringTable.FactorPairQuestion()));
            List<int> cacherResult = new List<int>();
            int[] summands = new int[2];
            int[] multipliers = new int[2];

            int numberOfTasks = RandomUtil.GetRandom().Next(4, 6);

            SetDifferentValues(summands, multipliers);
            s.Content().Add(CreateItem(true, summands, multipliers));

            // numberOfTasks - 1 wrong answers follow the single correct one.
            for (int i = numberOfTasks - 1; i > 0; i--)
            {
                SetCommonValues(summands, multipliers, cacherResult);

                s.Content().Add(CreateItem(false, summands, multipliers));
            }

            RandomUtil.Shuffle(s.Content());
            SetModel(s);
        }

        Answer CreateItem(bool isCorrect, int[] f, int[] s)
        {
            return new Answer(string.Format(StringTable.FactorPairFormat(), f[0], f[1], s[0], s[1]), isCorrect);
        }

        /// <summary>
        /// Both pairs have distinct members and products no higher than 100, and the second pair's
        /// product is redrawn until it differs from the first. Each number is drawn from 1..99, so
        /// most draws are rejected by the product limit.
        /// </summary>
        void SetDifferentValues(int[] summands, int[] multipliers)
        {
            summands[0] = summands[1] = multipliers[0] = multipliers[1] = 0;

            int r;
            do
            {
                summands[0] = RandomUtil.GetRandom().Next(1, 100);
                summands[1] = RandomUtil.GetRandom().Next(1, 100);
                r = summands[0] * summands[1];
            }
            while (summands[0] == summands[1] || r > 100);

            int r2;
            do
            {
                multipliers[0] = RandomUtil.GetRandom().Next(1, 100);
                multipliers[1] = RandomUtil.GetRandom().Next(1, 100);
                r2 = multipliers[0] * multipliers[1];
            }
            while (multipliers[1] == multipliers[0] || (r2 == r || r2 > 100));
        }

        void SetCommonValues(int[] summands, int[] multipliers, List<int> cacherResult)
        {
            summands[0] = summands[1] = multipliers[0] = multipliers[1] = 1;

            int commonResult;
            int[] multipliersArr;

            // первоначально, инициализируем правильные числа
            // инициализация происходит путём получения случайного значения
            // случайное значение разделяется на случайное множество множителей
            // случайное множетель записывается в какой-то индекс результирующего значения
            // из оставшихся множителей инициализируется противоположный множитель

            do
            {
                // The product must be new within this question and give at least three factors.
                // The two split points are drawn from 0..Length-2 and must differ, which needs at
                // least two choices.
                commonResult = RandomUtil.GetRandom().Next(10, 101);
                multipliersArr = RandomUtil.PrimeFactors(commonResult);
            }
            while (cacherResult.Contains(commonResult) || multipliersArr.Length < 3);
            cacherResult.Add(commonResult);

            int randomIndex1 = RandomUtil.GetRandom().Next(0, multipliersArr.Length - 1);

            SetCalculatedResult(multipliersArr, randomIndex1, summands);


            int randomIndex2;
            do
            {
                // инициализируем два разных индекса
                randomIndex2 = RandomUtil.GetRandom().Next(0, multipliersArr.Length - 1);
            }
            while (randomIndex1 == randomIndex2);

            SetCalculatedResult(multipliersArr, randomIndex2, multipliers);
        }

        /// <summary>
        /// Splits the factor list at randomMultiplierIndex: result[0] is the product of the entries
        /// up to and including it, and result[1] is the product of the rest. For factors 2, 2, 3,
        /// 5, index 1 gives 4 and 15 and index 2 gives 12 and 5. As long as every factor is above
        /// 1, different indices give different pairs.
        /// </summary>
        void SetCalculatedResult(int[] multipliersArr, int randomMultiplierIndex, int[] result)
        {
            result[0] = 1;
            result[1] = 1;

            for (int i = 0; i < randomMultiplierIndex + 1; i++)
            {
                result[0] *= multipliersArr[i];
            }
            for (int i = randomMultiplierIndex + 1; i < multipliersArr.Length; i++)
            {
                result[1] *= multipliersArr[i];
            }
        }
    }
}
