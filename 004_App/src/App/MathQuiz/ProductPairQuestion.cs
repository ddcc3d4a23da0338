/*
 * Pairs each of several distinct random factors, one per picked pattern, with that pattern, and
 * shows a product clue in which the chosen factor is the missing one. SetValue picks an index
 * through the weighted selector and sets the matching pattern as the model's action. It then
 * builds a key under a cycled mode and records it in used_keys, which is the retry condition for
 * the next clues. The text always leaves the fixed factor out.
 */
using System.Linq;
using App.Strings;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz {
    class ProductPairQuestion : CoreNestedSelector {
        private readonly BoundedList<ProductKey> used_keys;
        private readonly WeightedSelector selector;
        private readonly Pattern[] patterns;
        private readonly int[] numbers;
        private readonly ShuffledCycle<ProductMode> modes;

        public ProductPairQuestion() {
            category = StringTable.TableCategory();
            leafName = StringTable.ProductPairTitle();

            // numbers takes its length from patterns, so item i joins numbers[i] with patterns[i].
            // Zeros in the new array never equal draws from 1 to 10.
            patterns = ActionPicker.PickPatterns(4);
            numbers = new int[patterns.Length];

            for (var i = 0; i < numbers.Length; i++) {
                int random;
                do {
                    random = RandomUtil.GetRandom().Next(1, 11);
                }
                while (numbers.Contains(random));

                numbers[i] = random;
                Items().Add(new ActionItem(random.ToString(), patterns[i]));
            }

            selector = new WeightedSelector(numbers.Length);
            modes = new ShuffledCycle<ProductMode>(new ProductMode[0]);
            used_keys = new BoundedList<ProductKey>(8);

            SetModel(new ActionContent());
        }

        public override void SetValue(int diff) {
            var key = new ProductKey();
            int index = selector.Pick();

            var content = ((Stopwatch<ActionContent>)this).Model();
            // The action is the pattern of the item built from the same index as fixedFactor.
            content.Action(patterns[index]);

            int fixedFactor = numbers[index];
            var mode = modes.Next();
            key.Product = key.FirstFactor = key.SecondFactor = 0;

            // The lambda fills the captured key, so after RetryWhile the local key holds the last
            // draw, which is then recorded. Example: fixed 6 in FixedSecond with a draw of 4 gives
            // product 24.
            RandomUtil.RetryWhile<ProductKey>(() => {
                switch (mode) {
                    case ProductMode.FixedFirst:
                        key.FirstFactor = fixedFactor;
                        key.SecondFactor = RandomUtil.GetRandom().Next(1, 11);
                        break;
                    case ProductMode.FixedSecond:
                        key.FirstFactor = RandomUtil.GetRandom().Next(1, 11);
                        key.SecondFactor = fixedFactor;
                        break;
                }
                key.Product = key.FirstFactor * key.SecondFactor;
                return key;
            }, candidate => used_keys.Contains(candidate), 20);
            used_keys.Add(key);

            // FixedFirst shows the product, a separator and the second factor. Otherwise the text
            // is the product, Text331, the first factor and a suffix. Either way the fixed factor
            // is absent.
            if (mode == ProductMode.FixedFirst) {
                content.Content(string.Concat(key.Product, StringTable.MissingFactorSeparator(), key.SecondFactor));
            }
            else {
                content.Content(string.Concat(key.Product, StringTable.Text331(), key.FirstFactor, StringTable.MissingFactorSuffix()));
            }
        }

        /// <summary>
        /// Equality compares all three fields in order, so 3×4 and 4×3 are different keys. The
        /// unchecked hash wraps rather than throwing.
        /// </summary>
        private struct ProductKey {
            public int Product;
            public int FirstFactor;
            public int SecondFactor;

            public override bool Equals(object obj) {
                var other = (ProductKey)obj;
                return Product == other.Product && FirstFactor == other.FirstFactor && SecondFactor == other.SecondFactor;
            }

            public override int GetHashCode() {
                unchecked {
                    return ((17 * 31 + Product) * 31 + FirstFactor) * 31 + SecondFactor;
                }
            }
        }

        private enum ProductMode
        {
            FixedFirst,
            FixedSecond
        }
    }
}
