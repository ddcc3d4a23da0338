/*
 * Builds one ordering question per call as several rows of distinct integers. Exactly one row is
 * in the requested order, and the others are reshuffled copies of their own sorted rows. SetValue
 * chooses by level: ascending rows of negatives, descending rows with some positives, or
 * mixed-sign rows in a random direction. Every generator sets the instruction as the question text
 * and adds the correct row first. It then shuffles the answer list so that row lands at a random
 * position.
 */
namespace Exercises2 {
    using System;
    using App.Strings;
    using Core;
    using Core2;
    using Game;
    using NumberWords;

    /// <summary>
    /// Question that involves sorting integer numbers.
    /// </summary>
    internal class NumberOrderExercise : CoreGridSelector, ICounter {
        /// <summary>
        /// Amount of questions to generate.
        /// </summary>
        private const int QuestionCount = 5;

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberOrderExercise"/> class.
        /// </summary>
        public NumberOrderExercise() {
            category = StringTable.Text2402();
            leafName = StringTable.Text2403();
            range = new AdaptiveLevel(maximum, minimum);
        }

        /// <inheritdoc />
        public override void SetValue(int level) {
            if (level == 0) {
                SetModel(GenerateNegativeRows());
            } else if (level == 1) {
                SetModel(GenerateMixedRows());
            } else {
                SetModel(GenerateRandomOrderRows());
            }
        }

        /// <summary>
        /// Generates rows of four different negative numbers.
        /// The row sorted in ascending order is the correct answer.
        /// </summary>
        private QuizContent GenerateNegativeRows() {
            var quiz = new QuizContent();
            ((ContentItem)quiz).Content(GetInstruction());

            // Four or five rows. Each row draws new numbers, so wrong rows are not rearrangements
            // of the correct row.
            var rowCount = RandomUtil.GetRandom().Next(4, 6);
            var sorted = new int[4];
            var shuffled = new int[4];

            for (var row = 0; row < rowCount; row++) {
                // Draws four distinct values from -10 to -1. IndexOf searches only slots 0 to
                // index-1, so values left in sorted by the previous row are not counted as
                // duplicates.
                for (var index = 0; index < 4; index++) {
                    int number;
                    do {
                        number = RandomUtil.GetRandom().Next(-10, 0);
                    } while (Array.IndexOf(sorted, number, 0, index) != -1);

                    sorted[index] = number;
                }

                // Distinct values have a single sorted order, so any row that differs from sorted
                // is out of order.
                Array.Sort(sorted, CompareAscending);

                if (row == 0) {
                    quiz.Content().Add(BuildAnswer(sorted, true));
                } else {
                    // shuffled is reused across rows; this copy overwrites all four slots each
                    // time.
                    Array.Copy(sorted, shuffled, 4);

                    // Repeats the two swaps while the row still equals sorted, so no wrong row can
                    // match the requested order.
                    do {
                        RandomUtil.SwapRandomPairs(shuffled, 2);
                    } while (RandomUtil.ArraysEqual(sorted, shuffled));

                    quiz.Content().Add(BuildAnswer(shuffled, false));
                }
            }

            // Without this shuffle the correct row would always come first.
            RandomUtil.Shuffle(quiz.Content());

            return quiz;
        }

        /// <summary>
        /// Generates rows of different negative numbers and one or two positive numbers.
        /// The row sorted in descending order is the correct answer.
        /// </summary>
        private QuizContent GenerateMixedRows() {
            var quiz = new QuizContent();
            ((ContentItem)quiz).Content(GetAlternateInstruction());

            var rowCount = RandomUtil.GetRandom().Next(4, 6);
            int length;

            // positiveCount, 1 or 2, is drawn once and applies to every row, while length, 4 or 5,
            // is drawn per row. Example: length 5 with 2 positives puts negatives in slots 0 to 2
            // and values from 1 to 9 in slots 3 and 4.
            var positiveCount = RandomUtil.GetRandom().Next(1, 3);

            for (var row = 0; row < rowCount; row++) {
                length = RandomUtil.GetRandom().Next(4, 6);

                var sorted = new int[length];

                for (var index = 0; index < length - positiveCount; index++) {
                    int number;
                    do {
                        number = RandomUtil.GetRandom().Next(-10, 0);
                    } while (Array.IndexOf(sorted, number, 0, index) != -1);

                    sorted[index] = number;
                }

                // Positives come from 1 to 9. The IndexOf scan also covers the negatives, but only
                // an earlier positive can match.
                for (var index = length - positiveCount; index < length; index++) {
                    int number;
                    do {
                        number = RandomUtil.GetRandom().Next(1, 10);
                    } while (Array.IndexOf(sorted, number, 0, index) != -1);

                    sorted[index] = number;
                }

                // Descending order puts the positives first, paired with the
                // GetAlternateInstruction text set above.
                Array.Sort(sorted, CompareDescending);

                if (row == 0) {
                    quiz.Content().Add(BuildAnswer(sorted, true));
                } else {
                    var shuffled = new int[length];
                    Array.Copy(sorted, shuffled, length);

                    do {
                        RandomUtil.SwapRandomPairs(shuffled, 2);
                    } while (RandomUtil.ArraysEqual(sorted, shuffled));

                    quiz.Content().Add(BuildAnswer(shuffled, false));
                }
            }

            RandomUtil.Shuffle(quiz.Content());

            return quiz;
        }

        /// <summary>
        /// Generates rows of negative and positive numbers.
        /// The row sorted in a randomly chosen direction is the correct answer.
        /// </summary>
        private QuizContent GenerateRandomOrderRows() {
            var quiz = new QuizContent();

            System.Comparison<int> comparison;
            // The instruction and the comparison are chosen together, using the same
            // text-to-direction pairing as the other two generators.
            if (RandomUtil.NextBool()) {
                ((ContentItem)quiz).Content(GetAlternateInstruction());
                comparison = CompareDescending;
            } else {
                ((ContentItem)quiz).Content(GetInstruction());
                comparison = CompareAscending;
            }

            var rowCount = RandomUtil.GetRandom().Next(4, 6);

            for (var row = 0; row < rowCount; row++) {
                // Each row gets 1 to 3 swaps and a length of 5 or 6, half of it (rounded down)
                // positive. Example: length 5 gives 3 negatives and 2 positives; length 6 gives 3
                // of each.
                var swapCount = RandomUtil.GetRandom().Next(1, 4);
                var length = RandomUtil.GetRandom().Next(5, 7);
                var positiveCount = length / 2;

                var sorted = new int[length];

                for (var index = 0; index < length - positiveCount; index++) {
                    int number;
                    do {
                        number = RandomUtil.GetRandom().Next(-10, 0);
                    } while (Array.IndexOf(sorted, number, 0, index) != -1);

                    sorted[index] = number;
                }

                for (var index = length - positiveCount; index < length; index++) {
                    int number;
                    do {
                        number = RandomUtil.GetRandom().Next(1, 10);
                    } while (Array.IndexOf(sorted, number, 0, index) != -1);

                    sorted[index] = number;
                }

                Array.Sort(sorted, comparison);

                if (row == 0) {
                    quiz.Content().Add(BuildAnswer(sorted, true));
                } else {
                    var shuffled = new int[length];
                    Array.Copy(sorted, shuffled, length);

                    do {
                        // Uses the row's own swap count instead of the fixed 2 used by the other
                        // generators, still retrying while the row equals sorted.
                        RandomUtil.SwapRandomPairs(shuffled, swapCount);
                    } while (RandomUtil.ArraysEqual(sorted, shuffled));

                    quiz.Content().Add(BuildAnswer(shuffled, false));
                }
            }

            RandomUtil.Shuffle(quiz.Content());

            return quiz;
        }

        /// <summary>
        /// Builds a string representation of all numbers.
        /// </summary>
        private static Answer BuildAnswer(int[] numbers, bool isCorrect) {
            // Puts the Text645 separator between numbers but not before the first or after the
            // last. Example: {-9, -4, -2} becomes -9, separator, -4, separator, -2.
            var text = new System.Text.StringBuilder();

            for (var index = 0; index < numbers.Length; index++) {
                if (index != 0) {
                    text.Append(StringTable.Text645());
                }

                text.Append(numbers[index].ToString());
            }

            return new Answer(text.ToString(), isCorrect);
        }

        /// <summary>
        /// Compares numbers in ascending order.
        /// </summary>
        private static int CompareAscending(int first, int second) {
            // The difference gives the sign Array.Sort needs. Values here lie between -10 and 9,
            // far from overflow.
            return first - second;
        }

        /// <summary>
        /// Compares numbers in descending order.
        /// </summary>
        private static int CompareDescending(int first, int second) {
            // Swapping the operands reverses the order, so larger numbers come first.
            return second - first;
        }

        /// <summary>
        /// Gets the title for ascending numbers.
        /// </summary>
        [MethodMarker]
        protected virtual string GetInstruction() {
            // Used with ascending order by GenerateNegativeRows and GenerateRandomOrderRows.
            return StringTable.Text687();
        }

        /// <summary>
        /// Gets the title for descending numbers.
        /// </summary>
        [MethodMarker]
        protected virtual string GetAlternateInstruction() {
            // Used with descending order by GenerateMixedRows and GenerateRandomOrderRows.
            return StringTable.Text688();
        }
    }
}
