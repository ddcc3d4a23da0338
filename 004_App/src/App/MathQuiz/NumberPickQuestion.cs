/*
 * Shows four or five distinct numbers from 1 to 10 as choices. Each round it builds a
 * multiplication clue around one of them, with that number left out. SetValue picks the choice
 * through the weighted selector and a text mode, then GetProductText or GetSumText forms the clue.
 * Each helper records its key in its own bounded list, container or container2, which is checked
 * while generating the next clue. The sum-named path also multiplies.
 */
using System.Linq;
using App.Strings;
using Core2;
using Game;
using NumberWords;
using CoreChoice = Core.Choice;

namespace App.MathQuiz {
    class NumberPickQuestion : CoreBasketSelector {
        private readonly int[] eilist;

        private readonly WeightedSelector random;
        private readonly ShuffledCycle<TextMode> text_modes;
        private readonly ShuffledCycle<SumMode> sum_modes;
        private readonly ShuffledCycle<ProductMode> product_modes;
        private readonly BoundedList<SumKey> container;
        private readonly BoundedList<ProductKey> container2;

        public NumberPickQuestion() {
            category = StringTable.TableCategory();
            leafName = StringTable.NumberPickTitle();

            // Next(4, 6) yields 4 or 5, which sets both the choice count and the selector size.
            var count_num = RandomUtil.GetRandom().Next(4, 6);

            eilist = new int[count_num];

            // eilist starts as zeros, which never match draws from 1 to 10. Choice i shows
            // eilist[i], the index later returned by the selector.
            for(int i = 0; i < count_num; i++) {
                int rand;
                do {
                    rand = RandomUtil.GetRandom().Next(1, 11);
                }
                while (eilist.Contains(rand));

                eilist[i] = rand;

                Choices().Add(new CoreChoice(rand.ToString()));
            }

            base.SetCorrectIndex(8);

            random = new WeightedSelector(count_num);
            text_modes = new ShuffledCycle<TextMode>(new TextMode[0]);

            SetModel(new ChoiceAnswer());

            sum_modes = new ShuffledCycle<SumMode>(new SumMode[0]);
            product_modes = new ShuffledCycle<ProductMode>(new ProductMode[0]);

            container = new BoundedList<SumKey>(8);
            container2 = new BoundedList<ProductKey>(8);
        }

        /// <summary>
        /// diff is not read. The text mode and the selected number alone shape the question.
        /// </summary>
        public override void SetValue(int diff) {
            var answer = ((Stopwatch<ChoiceAnswer>)this).Model();
            answer.Index(random.Pick());
            // The selector's index is read back through Index() and maps to the number behind
            // that choice.
            int number = eilist[answer.Index()];

            // Plain leads to GetProductText, and any other mode leads to GetSumText.
            if (text_modes.Next() == TextMode.Plain) {
                answer.Content(GetProductText(number));
            }
            else {
                answer.Content(GetSumText(number));
            }
        }

        /// <summary>
        /// Sum is set to the product of the two addends, and the fixed value never appears in the
        /// text. With fixedValue 7, FixedFirst and a draw of 3, Sum is 21 and the text is 21, the
        /// separator and 3. FixedSecond shows Sum, Text331, the drawn factor and the suffix.
        /// </summary>
        private string GetSumText(int fixedValue) {
            var key = new SumKey();
            key.Sum = key.FirstAddend = key.SecondAddend = 0;
            var mode = sum_modes.Next();

            // The lambda fills the captured key, so key holds the final attempt after RetryWhile.
            // The switch sets the addends only for the two defined modes.
            RandomUtil.RetryWhile<SumKey>(() => {
                switch (mode) {
                    case SumMode.FixedFirst:
                        key.FirstAddend = fixedValue;
                        key.SecondAddend = RandomUtil.GetRandom().Next(1, 11);
                        break;
                    case SumMode.FixedSecond:
                        key.FirstAddend = RandomUtil.GetRandom().Next(1, 11);
                        key.SecondAddend = fixedValue;
                        break;
                }
                key.Sum = key.FirstAddend * key.SecondAddend;
                return key;
            }, candidate => container.Contains(candidate), 20);
            container.Add(key);

            string text;
            if (mode == SumMode.FixedFirst) {
                text = string.Concat(key.Sum, StringTable.MissingFactorSeparator(), key.SecondAddend);
            }
            else {
                text = string.Concat(key.Sum, StringTable.Text331(), key.FirstAddend, StringTable.MissingFactorSuffix());
            }
            return text;
        }

        /// <summary>
        /// The hidden number is FirstValue, and mode only changes the text layout. Example: fixed 4
        /// and a draw of 6 give product 24, shown with 6 and 24.
        /// </summary>
        private string GetProductText(int fixedValue) {
            var key = new ProductKey();
            var mode = product_modes.Next();
            key.FirstValue = fixedValue;
            key.SecondValue = 0;

            RandomUtil.RetryWhile<ProductKey>(() => {
                key.SecondValue = RandomUtil.GetRandom().Next(1, 11);
                return key;
            }, candidate => container2.Contains(candidate), 20);
            container2.Add(key);

            string text;
            int product = key.FirstValue * key.SecondValue;
            if (mode == ProductMode.FixedFirst) {
                text = string.Concat(StringTable.MissingFactorPrefix(), key.SecondValue, '=', product);
            }
            else {
                text = string.Concat(key.SecondValue, StringTable.MissingFactorInfix(), '=', product);
            }
            return text;
        }

        /// <summary>
        /// Equality ignores order and the hash is the product, so swapped pairs count as the same
        /// recent key.
        /// </summary>
        private struct ProductKey {
            public int FirstValue;
            public int SecondValue;

            public override bool Equals(object obj) {
                var other = (ProductKey)obj;
                return FirstValue == other.FirstValue && SecondValue == other.SecondValue || FirstValue == other.SecondValue && SecondValue == other.FirstValue;
            }

            public override int GetHashCode() {
                return FirstValue * SecondValue;
            }
        }

        /// <summary>
        /// Equality compares all three fields in order. The hash mixes them with 17 and 31 inside
        /// an unchecked block, so overflow wraps instead of throwing.
        /// </summary>
        private struct SumKey {
            public int Sum;
            public int FirstAddend;
            public int SecondAddend;

            public override bool Equals(object obj) {
                var other = (SumKey)obj;
                return Sum == other.Sum && FirstAddend == other.FirstAddend && SecondAddend == other.SecondAddend;
            }

            public override int GetHashCode() {
                unchecked {
                    return ((17 * 31 + Sum) * 31 + FirstAddend) * 31 + SecondAddend;
                }
            }
        }

        private enum SumMode
        {
            FixedFirst,
            FixedSecond
        }

        private enum ProductMode
        {
            FixedFirst,
            FixedSecond
        }

        /// <summary>
        /// Decides which text helper SetValue calls.
        /// </summary>
        private enum TextMode
        {
            Plain,
            Spoken
        }
    }
}
