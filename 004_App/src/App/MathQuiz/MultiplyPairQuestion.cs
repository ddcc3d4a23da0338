/*
 * Asks for a missing factor. Three distinct factors from 1 to 10 are offered as choices, and each
 * round shows an equation with one of them hidden beside a random second factor and the product.
 * The index of the hidden factor is stored through the tween's Duration. Recent factor pairs are
 * kept in used_combinations and compared in either order by PairKey.
 */
using System.Linq;
using App.Strings;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz {
    class MultiplyPairQuestion : ExerciseBase {
        private readonly int[] factors = new int[3];
        private readonly WeightedSelector selector;
        private readonly BoundedList<PairKey> used_combinations;

        public MultiplyPairQuestion() {
            Category = StringTable.TableCategory();
            Title2 = StringTable.MultiplyPairTitle();

            selector = new WeightedSelector(3);
            used_combinations = new BoundedList<PairKey>(6);

            // factors starts as zeros, which never match a draw from 1 to 10. Choice i carries
            // index i, matching factors[i].
            for (var i = 0; i < 3; i++) {
                int random;
                do {
                    random = RandomUtil.GetRandom().Next(1, 11);
                }
                while (factors.Contains(random));

                factors[i] = random;
                ((ChoiceGroup)this).Choices().Add(new Choice(random.ToString(), i));
            }

            SetModel(new TweenSettings());
            Pacer = new AdaptiveLevel(2, 1);
        }

        public override void SetValue(int diff) {
            var key = new PairKey();
            SetMaximum(ExerciseBase.Model(Pacer.GetLevel()));

            var tween = ((Stopwatch<TweenSettings>)this).Model();
            // Duration receives the chosen choice index, which is read back to get the hidden
            // factor.
            tween.Duration(selector.Pick());
            tween.Ease(Deck.Next());
            tween.Delay(Pool.Pick());
            tween.Scale(ComputeWeight(Pacer.GetLevel()));

            key.FirstValue = factors[tween.Duration()];
            key.SecondValue = 0;
            // The lambda writes into the captured key, so after RetryWhile the local key holds the
            // last second factor generated. The return value is not needed.
            RandomUtil.RetryWhile<PairKey>(() => {
                key.SecondValue = RandomUtil.GetRandom().Next(1, 11);
                return key;
            }, candidate => used_combinations.Contains(candidate), 20);
            used_combinations.Add(key);

            int product = key.FirstValue * key.SecondValue;
            // Neither text shows FirstValue. Example: hidden 7 with second factor 3 shows the
            // prefix, then 3=21, or 3, the infix and =21.
            if (RandomUtil.NextBool()) {
                tween.Content(string.Concat(StringTable.MissingFactorPrefix(), key.SecondValue, '=', product));
            }
            else {
                tween.Content(string.Concat(key.SecondValue, StringTable.MissingFactorInfix(), '=', product));
            }
        }

        /// <summary>
        /// Equality ignores order and the hash is the product, so equal keys such as (3, 4) and (4,
        /// 3) share hash 12.
        /// </summary>
        private struct PairKey {
            public int FirstValue;
            public int SecondValue;

            public override bool Equals(object obj) {
                var other = (PairKey)obj;
                return FirstValue == other.FirstValue && SecondValue == other.SecondValue || FirstValue == other.SecondValue && SecondValue == other.FirstValue;
            }

            public override int GetHashCode() {
                return FirstValue * SecondValue;
            }
        }
    }
}
