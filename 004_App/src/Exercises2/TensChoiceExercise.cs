/*
 * Asks which multiple of ten turns a number into a given product, or at the hard level sometimes
 * asks for the product itself. Easy and medium draw a three- or four-digit number and a factor
 * from 10 to 90. BuildQuestion then shows the number with its product and offers shuffled
 * multiples of ten, with the true factor at a random index. Hard builds exactly five answers
 * directly in one of three text forms, then shuffles them.
 */
namespace Exercises2 {
    using App.Strings;
    using Core;
    using Core2;
    using Game;
    using NumberWords;

    /// <summary>
    /// Question that involves finding the multiple of ten in a product.
    /// </summary>
    internal class TensChoiceExercise : CoreGridSelector, ICounter {
        /// <summary>
        /// Initializes a new instance of the <see cref="TensChoiceExercise"/> class.
        /// </summary>
        public TensChoiceExercise() {
            category = StringTable.Text2410();
            leafName = StringTable.Text2411();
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
        /// Generates a question with a three-digit number.
        /// </summary>
        private QuizContent GenerateEasy() {
            var quiz = new QuizContent();
            var optionCount = RandomUtil.GetRandom().Next(3, 5);
            // multiplier 1 to 9 gives tens from 10 to 90, so it is always one of the nine options
            // below.
            var multiplier = RandomUtil.GetRandom().Next(1, 10);
            var number = (int)RandomUtil.RandomLeadingDigitNumber(3);
            var tens = multiplier * 10;

            var options = new int[] {
                10,
                20,
                30,
                40,
                50,
                60,
                70,
                80,
                90
            };
            // The shuffle decides which wrong factors appear, since BuildQuestion takes them from
            // the front.
            RandomUtil.Shuffle(options);

            BuildQuestion(quiz, optionCount, number, tens, options, 3);

            return quiz;
        }

        /// <summary>
        /// Generates a question with a four-digit number.
        /// </summary>
        private QuizContent GenerateMedium() {
            var quiz = new QuizContent();

            var optionCount = RandomUtil.GetRandom().Next(3, 6);
            var multiplier = RandomUtil.GetRandom().Next(1, 10);
            var number = (int)RandomUtil.RandomLeadingDigitNumber(4);
            var tens = multiplier * 10;

            var options = new int[] {
                10,
                20,
                30,
                40,
                50,
                60,
                70,
                80,
                90
            };
            RandomUtil.Shuffle(options);

            BuildQuestion(quiz, optionCount, number, tens, options, 4);

            return quiz;
        }

        /// <summary>
        /// Generates a question with a six- or seven-digit number.
        /// </summary>
        private QuizContent GenerateHard() {
            // length is 6 or 7 digits.
            var length = RandomUtil.GetRandom().Next(6, 8);

            var quiz = new QuizContent();
            var multiplier = RandomUtil.GetRandom().Next(1, 10);
            long number = RandomUtil.RandomLeadingDigitNumber(length);
            long tens = multiplier * 10;
            long product = number * tens;

            long[] options;
            long correct;
            // Forms 0 and 1 show the number and product and ask for the factor. Form 2 shows the
            // number and factor and asks for the product, with wrong answers off by 10 or 100 or
            // built from the neighbouring multiples of ten.
            var form = RandomUtil.GetRandom().Next(0, 3);
            if (form == 0) {
                ((ContentItem)quiz).Content(FormatLongPrimary(number, product));
                correct = tens;
                options = new long[] {
                    10,
                    20,
                    30,
                    40,
                    50,
                    60,
                    70,
                    80,
                    90
                };
            } else if (form == 1) {
                ((ContentItem)quiz).Content(FormatLongAlternate(number, product));
                correct = tens;
                options = new long[] {
                    10,
                    20,
                    30,
                    40,
                    50,
                    60,
                    70,
                    80,
                    90
                };
            } else {
                ((ContentItem)quiz).Content(FormatLongTertiary(number, tens));
                correct = product;
                // Example: number 200000 and tens 30 give product 6000000. The pool is then
                // 60000000, 600000, 600000000, 60000, 4000000, 8000000, 400000 and 80000000.
                options = new long[] {
                    product * 10,
                    product / 10,
                    product * 100,
                    product / 100,
                    number * (tens - 10),
                    number * (tens + 10),
                    number * (tens - 10) / 10,
                    number * (tens + 10) * 10
                };
            }

            RandomUtil.Shuffle(options);
            // The correct answer is added first and the wrong ones after it; the final shuffle
            // moves it.
            quiz.Content().Add(new Answer(RandomUtil.FormatDigits(correct), true));

            var added = 0;
            var index = 0;
            // Takes four wrong values from the shuffled pool. In forms 0 and 1 the pool holds the
            // correct factor once, so a single skip steps over it and at most five of nine entries
            // are read. In form 2 no pool entry equals the product.
            while (added < 4) {
                if (options[index] == correct) {
                    index++;
                }

                quiz.Content().Add(new Answer(RandomUtil.FormatDigits(options[index]), false));
                added++;
                index++;
            }

            RandomUtil.Shuffle(quiz.Content());

            return quiz;
        }

        /// <summary>
        /// Generates a question with a given set of numbers.
        /// </summary>
        private void BuildQuestion(QuizContent quiz, int optionCount, long number, long tens, int[] options, int length) {
            // correctIndex runs from 0 to optionCount-1, fixing where the true factor sits among
            // the answers.
            var correctIndex = RandomUtil.GetRandom().Next(0, optionCount);
            var product = number * tens;

            if (RandomUtil.NextBool()) {
                ((ContentItem)quiz).Content(this.FormatLongPrimary(number, product));
            } else {
                ((ContentItem)quiz).Content(this.FormatLongAlternate(number, product));
            }

            // optionIndex walks the shuffled pool separately from the answer position.
            var optionIndex = 0;

            for (var index = 0; index < optionCount; index++) {
                var answer = new Answer();

                if (index != correctIndex) {
                    // Steps over the true factor, which appears once among the nine distinct
                    // options. Example: pool 40, 70, 20 with tens 40, three options and
                    // correctIndex 2 gives 70, 20, then the correct 40.
                    if (options[optionIndex] == tens) {
                        optionIndex++;
                    }

                    answer.Text(RandomUtil.FormatDigits(options[optionIndex]));
                    answer.IsCorrect(false);
                    optionIndex++;
                } else {
                    // Correct version is here
                    answer.Text(RandomUtil.FormatDigits(tens));
                    answer.IsCorrect(true);
                }

                quiz.Content().Add(answer);
            }
        }

        /// <summary>
        /// Gets the first text form for the number and its product.
        /// </summary>
        [MethodMarker]
        protected virtual string FormatLongPrimary(long first, long second) {
            return string.Format(StringTable.Text1201(), RandomUtil.FormatDigits(first), RandomUtil.FormatDigits(second));
        }

        /// <summary>
        /// Gets the second text form for the number and its product.
        /// </summary>
        [MethodMarker]
        protected virtual string FormatLongAlternate(long first, long second) {
            return string.Format(StringTable.Text1202(), RandomUtil.FormatDigits(first), RandomUtil.FormatDigits(second));
        }

        /// <summary>
        /// Gets the text for the product of two numbers.
        /// </summary>
        [MethodMarker]
        protected virtual string FormatLongTertiary(long first, long second) {
            // Uses the same template as ProductExercise.FormatProduct, so form 2 reads as a
            // product question.
            return string.Format(StringTable.Text1197(), RandomUtil.FormatDigits(first), RandomUtil.FormatDigits(second));
        }
    }
}
