/*
 * Builds a factor-pair quiz over five distinct numbers from 10 to 99 chosen in the constructor.
 * Each number must have at least two factor pairs with both factors at most 12. Each question
 * picks one number with a WeightedSelector and shows one of its pairs; that number's choice index
 * is the answer. An AdaptiveLevel, updated in SetRotation, sets the value Start passes to
 * SetCorrectIndex, and recentPairs keeps recently shown pairs from returning.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Quiz
{
    /// <summary>
    /// Shows a product of two factors; the player picks the two-digit number it equals.
    /// </summary>
    internal class FactorPairTask : ChoiceQuizBase
    {
        /// <summary>
        /// Created with a bound of 7; CreateAnswer redraws any pair it still contains.
        /// </summary>
        private readonly BoundedList<FactorPair> recentPairs;
        private readonly AdaptiveLevel level;
        /// <summary>
        /// Row i holds the factor pairs of the number behind choice i.
        /// </summary>
        private readonly FactorPair[][] pairsByNumber;
        private readonly WeightedSelector selector;
        /// <summary>
        /// Value handed to SetCorrectIndex per level: 4, 5 or 6 for levels 0 to 2.
        /// </summary>
        private readonly int[] choiceCounts = new int[] { 4, 5, 6 };


        #region Methods

        /// <summary>
        /// Initializes a new instance of <see cref="FactorPairTask" />
        /// </summary>
        public FactorPairTask()
        {
            recentPairs = new BoundedList<FactorPair>(7);
            ((Stopwatch<ChoiceAnswer>)this).SetTargetCount(20);
            level = new AdaptiveLevel(2, 0);
            SetCorrectIndex(choiceCounts[0]);
            int[] numbers = new int[5];
            pairsByNumber = new FactorPair[5][];
            selector = new WeightedSelector(5);
            for (int i = 0; i < numbers.Length; i++)
            {
                int number;
                FactorPair[] pairs;
                do
                {
                    pairs = null;
                    number = RandomUtil.GetRandom().Next(10, 100);
                    int[] factors = RandomUtil.PrimeFactors(number);
                    if (factors.Length >= 2)
                    {
                        pairs = FindPairs(number, factors);
                    }
                } while (pairs == null || pairs.Length < 2 || Array.IndexOf<int>(numbers, number) != -1);
                numbers[i] = number;
                pairsByNumber[i] = pairs;
                Choices().Add(new Core.Choice(number.ToString()));
            }
        }


        /// <summary>
        /// Uses each new prime, and each growing power of a repeated prime, as the first factor and
        /// the cofactor as the second. For 12 with factors 2, 2, 3: 2 gives (2, 6); the second 2
        /// makes power 2 and again (2, 6), skipped as a duplicate; 3 gives (3, 4).
        /// </summary>
        private static FactorPair[] FindPairs(int number, int[] factors)
        {
            List<FactorPair> pairs = new List<FactorPair>();
            int previous = 1;
            int power = 0;
            for (int i = 0; i < factors.Length; i++)
            {
                int factor = factors[i];
                int first;
                if (previous != factor)
                {
                    power = 1;
                    first = factor;
                }
                else
                {
                    power *= factor;
                    first = power;
                }
                FactorPair pair = default(FactorPair);
                pair.FirstFactor = first;
                pair.SecondFactor = number / first;
                pair.Product = number;
                // Pairs with a factor above 12 are dropped.
                if (pair.SecondFactor <= 12 && pair.FirstFactor <= 12 && !pairs.Contains(pair))
                {
                    pairs.Add(pair);
                }
                previous = factor;
            }
            return pairs.ToArray();
        }


        public override void Start()
        {
            SetCorrectIndex(choiceCounts[level.GetLevel()]);
            SetModel(CreateAnswer());
        }


        private ChoiceAnswer CreateAnswer()
        {
            ChoiceAnswer answer = new ChoiceAnswer();
            int attempts = 0;
            answer.Index(selector.Pick());
            FactorPair[] pairs = pairsByNumber[answer.Index()];
            FactorPair pair;
            do
            {
                pair = RandomUtil.RandomItem<FactorPair>(pairs);
                attempts++;
                // After ten misses the number itself changes, since all its pairs may be recent;
                // the inner loop forces a different index.
                if (attempts > 10)
                {
                    attempts = 0;
                    int previous = answer.Index();
                    while (previous == answer.Index())
                    {
                        answer.Index(selector.Pick());
                    }
                    pairs = pairsByNumber[answer.Index()];
                }
            } while (recentPairs.Contains(pair));
            recentPairs.Add(pair);
            // Factor order is random, so either factor may come first.
            if (RandomUtil.NextBool())
            {
                answer.Content(FormatFactorText(pair.FirstFactor, pair.SecondFactor));
            }
            else
            {
                answer.Content(FormatFactorText(pair.SecondFactor, pair.FirstFactor));
            }
            return answer;
        }


        [MethodMarker]
        protected virtual string FormatFactorText(int first, int second)
        {
            return string.Format(StringTable.FactorPairFormat(), first, second);
        }


        public override void SetRotation(bool correct)
        {
            int count = Attempts();
            SetAttempts(count + 1);
            if (correct)
            {
                level.RecordWin();
                count = Progress();
                ((CountedActivity<ChoiceAnswer>)this).SetProgress(count + 1);
                return;
            }
            // Wrong answers lower the level; attempts rise either way.
            level.RecordLoss();
        }

        #endregion
    }
}
