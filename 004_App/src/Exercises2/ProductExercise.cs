/*
 * Builds a multiple-choice question multiplying a number by 10, 20, 30 or 40. Each level generator
 * picks the option count, the number and the factor. BuildOptions then writes the question text
 * and places the correct product at a random index. It fills the other slots with distinct wrong
 * products, made by scaling the product by ten, changing the number's leading digit, or changing
 * the tens factor.
 */
namespace Exercises2 {
    using System;
    using App.Strings;
    using Core;
    using Core2;
    using Game;
    using NumberWords;

    /// <summary>
    /// Question that involves multiplying a number by a multiple of ten.
    /// </summary>
    internal class ProductExercise : CoreBalloonSelector, ICounter {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductExercise"/> class.
        /// </summary>
        public ProductExercise() {
            category = StringTable.Text2408();
            leafName = StringTable.Text2409();
            range = new AdaptiveLevel(maximum, minimum);
        }

        /// <inheritdoc />
        public override void SetValue(int level) {
            if (level == 0) {
                SetModel(GenerateEasy());
            } else if (level == 1) {
                SetModel(GenerateMedium());
            } else {
                SetModel(GenerateHard());
            }
        }

        /// <summary>
        /// Generates a product of a three-digit number and ten.
        /// </summary>
        private QuizContent GenerateEasy() {
            var quiz = new QuizContent();
            // Easy uses three or four options and the fixed factor 10.
            var optionCount = RandomUtil.GetRandom().Next(3, 5);
            long number = RandomUtil.RandomLeadingDigitNumber(3);
            int factor = 10;
            BuildOptions(quiz, optionCount, number, factor);
            return quiz;
        }

        /// <summary>
        /// Generates a product of a three-digit number and 20, 30 or 40.
        /// </summary>
        private QuizContent GenerateMedium() {
            var quiz = new QuizContent();
            var optionCount = RandomUtil.GetRandom().Next(3, 6);
            // multiplier 2 to 4 gives a factor of 20, 30 or 40.
            var multiplier = RandomUtil.GetRandom().Next(2, 5);
            long number = RandomUtil.RandomLeadingDigitNumber(3);
            int factor = multiplier * 10;
            BuildOptions(quiz, optionCount, number, factor);
            return quiz;
        }

        /// <summary>
        /// Generates a product of a four- or five-digit number and 20, 30 or 40.
        /// </summary>
        private QuizContent GenerateHard() {
            var quiz = new QuizContent();
            var multiplier = RandomUtil.GetRandom().Next(2, 5);
            long number = RandomUtil.RandomNumberOfLengthRange(4, 5);
            int factor = multiplier * 10;
            // Always five options, so four distinct wrong values are needed.
            BuildOptions(quiz, 5, number, factor);
            return quiz;
        }

        /// <summary>
        /// Fills the question with the correct product and nearby wrong products.
        /// </summary>
        private void BuildOptions(QuizContent quiz, int optionCount, long number, int factor) {
            var correctIndex = RandomUtil.GetRandom().Next(0, optionCount);
            long product = number * factor;
            int tens = factor / 10;
            int[] digits = RandomUtil.ToDigits(number);
            int leadingDigit = digits[0];
            // magnitude is the place value of the leading digit. Example: number 347 and factor 30
            // give product 10410, leading digit 3 and magnitude 100. The wrong candidates are then
            // 104100, 1041, 12000, 6000, 13880 and 6940.
            long magnitude = (long)Math.Pow(10d, digits.Length - 1);
            // A leading digit or tens value of 9 becomes 7 and one of 1 becomes 3, instead of 10
            // or 0, so the changed digit stays between 1 and 9.
            var wrongProducts = new long[] {
                product * 10L,
                product / 10L,
                (leadingDigit == 9 ? 7 : leadingDigit + 1) * magnitude * factor,
                (leadingDigit == 1 ? 3 : leadingDigit - 1) * magnitude * factor,
                number * ((tens == 9 ? 7 : tens + 1) * 10),
                number * ((tens == 1 ? 3 : tens - 1) * 10)
            };
            RandomUtil.Shuffle(wrongProducts);

            // The two factors are shown in random order.
            if (RandomUtil.NextBool()) {
                ((ContentItem)quiz).Content(FormatProduct(number, factor));
            } else {
                ((ContentItem)quiz).Content(FormatProduct(factor, number));
            }

            var wrongIndex = 0;
            for (var index = 0; index < optionCount; index++) {
                var answer = new Answer();

                if (index != correctIndex) {
                    // Skips any candidate that already occurs earlier in the shuffled list, so a
                    // repeated value is offered only once. Example: number 100 with factor 10
                    // yields 2000 and 3000 twice each. That leaves four distinct wrong values,
                    // enough for the at most three wrong slots at that level.
                    while (Array.IndexOf(wrongProducts, wrongProducts[wrongIndex]) < wrongIndex) {
                        wrongIndex++;
                    }
                    answer.Text(RandomUtil.FormatDigits(wrongProducts[wrongIndex]));
                    answer.IsCorrect(false);
                    wrongIndex++;
                } else {
                    answer.Text(RandomUtil.FormatDigits(product));
                    answer.IsCorrect(true);
                }

                quiz.Content().Add(answer);
            }
        }

        /// <summary>
        /// Gets the text for the product of two numbers.
        /// </summary>
        [MethodMarker]
        protected virtual string FormatProduct(long first, long second) {
            return string.Format(StringTable.Text1197(), RandomUtil.FormatDigits(first), RandomUtil.FormatDigits(second));
        }
    }
}
