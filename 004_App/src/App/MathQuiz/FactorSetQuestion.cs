/*
 * Offers five two-digit numbers as choices and shows a product of two factors, with the model's
 * index naming the matching choice. The constructor picks the numbers and precomputes, for each
 * one, factor pairs with both parts at most 12. factor_pairs stays aligned with the choice list by
 * index. GetAnswer picks a choice through the weighted selector, draws one of its pairs not
 * recently used, and shows it in either order. SetValue first sets the answer count from the
 * current level.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using Core2;
using Game;
using NumberWords;
using CoreChoice = Core.Choice;

namespace App.MathQuiz {
    class FactorSetQuestion : CoreBasketSelector {
        private readonly BoundedList<UnorderedPair> used_combinations;
        private readonly UnorderedPair[][] factor_pairs;
        private readonly WeightedSelector selector;
        /// <summary>
        /// Values for SetCorrectIndex, indexed by the level from range, so that level must stay
        /// within 0 to 2.
        /// </summary>
        private readonly int[] eilist_count = { 4, 5, 6 };

        public FactorSetQuestion() {
            category = StringTable.MultiplicationCategory();
            leafName = StringTable.FactorSetTitle();

            used_combinations = new BoundedList<UnorderedPair>(7);
            range = new AdaptiveLevel(2, 0);
            SetCorrectIndex(eilist_count[0]);

            int[] numbers = new int[5];
            factor_pairs = new UnorderedPair[5][];
            selector = new WeightedSelector(5);

            int number = -1;
            int[] factors = null;
            UnorderedPair[] pairs = null;

            // Each number is redrawn until it has at least two prime factors, yields at least two
            // small factor pairs, and is not already chosen. The array starts as zeros, which
            // never clash with draws from 10 to 99.
            for (int i = 0; i < numbers.Length; i++) {
                do {
                    pairs = null;
                    number = RandomUtil.GetRandom().Next(10, 100);
                    factors = RandomUtil.PrimeFactors(number);
                    if (factors.Length >= 2) {
                        pairs = GetPairs(number, factors);
                    }
                }
                while (pairs == null || pairs.Length < 2 || Array.IndexOf<int>(numbers, number) != -1);

                numbers[i] = number;
                factor_pairs[i] = pairs;
                Choices().Add(new CoreChoice(number.ToString()));
            }
        }

        /// <summary>
        /// Builds pairs from prime-power divisors: a factor equal to the previous one multiplies
        /// the running power, and a new factor restarts it. If PrimeFactors gives [2, 2, 3, 3] for
        /// 36, divisors 2, 4, 3 and 9 give (2, 18), (4, 9), (3, 12) and (9, 4). The first is
        /// dropped because 18 exceeds 12, and the last is kept only if Contains does not match it
        /// to (4, 9).
        /// </summary>
        private static UnorderedPair[] GetPairs(int number, int[] factors) {
            var result = new List<UnorderedPair>();
            int previous = 1;
            int power = 0;

            for (int i = 0; i < factors.Length; i++) {
                int factor = factors[i];
                int divisor;
                if (previous != factor) {
                    power = factor;
                    divisor = factor;
                }
                else {
                    power *= factor;
                    divisor = power;
                }

                var pair = default(UnorderedPair);
                pair.First = divisor;
                pair.Second = number / divisor;
                pair.Third = number;

                if (pair.Second <= 12 && pair.First <= 12 && !result.Contains(pair)) {
                    result.Add(pair);
                }

                previous = factor;
            }

            return result.ToArray();
        }

        /// <summary>
        /// diff is not read. The level from range sets the answer count before the next question is
        /// built.
        /// </summary>
        public override void SetValue(int diff) {
            SetCorrectIndex(eilist_count[range.GetLevel()]);
            SetModel(this.GetAnswer());
        }

        private ChoiceAnswer GetAnswer() {
            var request = new ChoiceAnswer();
            int attempts = 0;

            request.Index(selector.Pick());
            UnorderedPair[] pairs = factor_pairs[request.Index()];
            UnorderedPair pair;

            // After more than 10 draws without an unused pair, the choice switches to a different
            // index from the selector and drawing continues there. The counter resets, so this can
            // happen again.
            do {
                pair = RandomUtil.RandomItem(pairs);
                attempts++;
                if (attempts > 10) {
                    attempts = 0;
                    int previous = request.Index();
                    while (previous == request.Index()) {
                        request.Index(selector.Pick());
                    }
                    pairs = factor_pairs[request.Index()];
                }
            }
            while (used_combinations.Contains(pair));
            used_combinations.Add(pair);

            // Either order is shown, while the recent list holds the pair as drawn.
            if (RandomUtil.NextBool()) {
                request.Content(this.FormatQuestion(pair.First, pair.Second));
            }
            else {
                request.Content(this.FormatQuestion(pair.Second, pair.First));
            }

            return request;
        }

        protected string FormatQuestion(int result, int bcd) {
            return string.Concat(result, ExpressionFormatter.GetInstance().timesSymbol, bcd);
        }
    }
}
