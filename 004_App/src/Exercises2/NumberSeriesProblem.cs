/*
 * Shows a number written in words and asks for its numeral among several answers. SetValue builds
 * a two-digit number at level 0 and a three-digit number at level 2. Level 1 and any other level
 * get a round number. Each builder draws through a small generator object: Generate writes its
 * value field, and IsUsed checks the shared usedNumbers list. The drawn value is then added to
 * that list. Wrong answers are near neighbours or single-digit changes of the correct number, and
 * the answers are shuffled last.
 */
using Core2;
using Core;
using App.Strings;
using NumberWords;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Exercises2 {
    internal class NumberSeriesProblem : Game.CoreBalloonSelector, ICounter {
        /// <summary>
        /// Shared by the three generator classes through their owner field; it is created with a
        /// bound of 20.
        /// </summary>
        private BoundedList<int> usedNumbers = null;
        private INumericLabel numberWords = null;

        public NumberSeriesProblem() : base() {
            this.category = StringTable.wH();
            this.leafName = StringTable.wI();
            this.range = new AdaptiveLevel(maximum, minimum);
            numberWords = new NumberToWords();
            this.usedNumbers = new BoundedList<int> ( 20 );
        }

        public override void SetValue(int level) {
            switch (level) {
                case 0:
                    base.SetModel(this.BuildTwoDigit());
                    break;
                case 1:
                    base.SetModel ( this.BuildRoundNumber () );
                    break;
                case 2:
                    base.SetModel ( this.BuildThreeDigit () );
                    break;
                default:
                    base.SetModel ( this.BuildRoundNumber () );
                    break;
            }
        }

        private QuizContent BuildTwoDigit() {
            NumberSeriesProblem.RandomTwoDigit generator = new NumberSeriesProblem.RandomTwoDigit();

            generator.owner = this;
            generator.value = 0;
            // RetryWhile gets Generate, IsUsed and a limit of 20. The value used below is whatever
            // Generate last stored in the field.
            RandomUtil.RetryWhile<int> ( generator.Generate, generator.IsUsed, 20 );
            this.usedNumbers.Add ( generator.value );
            QuizContent content = new QuizContent();

            content.Content ( RandomUtil.Capitalize ( this.numberWords.Format ( generator.value ) ) );

            // Three or four answers.
            int count = RandomUtil.GetRandom().Next(3, 5);
            this.FillAnswers(count, generator.value, content.Content());

            return content;
        }

        private QuizContent BuildRoundNumber() {
            NumberSeriesProblem.MixedNumber generator = new NumberSeriesProblem.MixedNumber();

            generator.owner = this;
            QuizContent content = new QuizContent();
            // kind and value are reset before drawing. Generate sets kind to 1 or 2, which later
            // decides which digit index the wrong answers change.
            generator.kind = 0;
            generator.value = 0;
            RandomUtil.RetryWhile<int> ( generator.Generate, generator.IsUsed, 20 );
            this.usedNumbers.Add ( generator.value );

            content.Content ( RandomUtil.Capitalize ( generator.owner.numberWords.Format ( generator.value ) ) );

            int count = RandomUtil.GetRandom().Next(4, 6);

            int[] values = new int[count];
            values[0] = generator.value;
            content.Content().Add(new Answer(generator.value.ToString(), true));

            for (int i = 1; i < count; i++) {
                int digitIndex;
                // Kind 1 changes digit index 2 or 3 and kind 2 only index 3, as DigitAt and
                // ReplaceDigit count them.
                if ( generator.kind == 1 ) {
                    digitIndex = RandomUtil.GetRandom().Next(2, 4);
                } else {
                    digitIndex = 3;
                }

                int digit = RandomUtil.DigitAt(generator.value, digitIndex);

                int replacement;
                do {
                    // Moves the digit by 1 to 5 either way. It is redrawn while the result leaves
                    // 0 to 9, or while it is 0 or less at index 0.
                    replacement = RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 6) + digit;
                } while (replacement > 9 || (digitIndex == 0 && replacement <= 0) || (digitIndex > 0 && replacement < 0));
                int candidate = RandomUtil.ReplaceDigit(generator.value, digitIndex, replacement);

                // A candidate equal to an earlier value steps i back, so this slot is filled by a
                // new draw.
                if (values.Contains<int>(candidate)) {
                    i--;
                    continue;
                }

                values[i] = candidate;
                content.Content().Add(new Answer(candidate.ToString(), false));
            }

            RandomUtil.Shuffle<Answer>(content.Content());

            return content;
        }

        private QuizContent BuildThreeDigit() {
            NumberSeriesProblem.ThreeDigitNumber generator = new NumberSeriesProblem.ThreeDigitNumber();

            generator.owner = this;
            generator.value = 0;
            RandomUtil.RetryWhile<int> ( generator.Generate, generator.IsUsed, 20 );
            this.usedNumbers.Add ( generator.value );
            QuizContent content = new QuizContent();

            content.Content ( RandomUtil.Capitalize ( this.numberWords.Format ( generator.value ) ) );

            // Four or five answers.
            int count = RandomUtil.GetRandom().Next(4, 6);
            this.FillAnswers(count, generator.value, content.Content());

            return content;
        }

        /// <summary>
        /// values[0] is the correct number, added flagged true. values tracks every answer so the
        /// wrong ones stay distinct.
        /// </summary>
        private void FillAnswers(int count, int number, IList<Answer> answers) {
            int[] values = new int[count];
            values[0] = number;
            answers.Add(new Answer(number.ToString(), true));

            var digits = RandomUtil.ToDigits((long)number);
            if (count > 1) {
                // The offset is 1 to 5 with a random sign and is never zero, so this neighbour
                // always differs. Example: 47 with +3 gives 50.
                values[1] = number + RandomUtil.GetRandom().Next(1, 6) * RandomUtil.NextSign();
                answers.Add(new Answer(values[1].ToString(), false));
            }
            for (int i = 2; i < count; i++) {
                int[] changed = digits;
                // Later wrong answers change one digit by 1 or 2 either way. The digit at index 0
                // must stay at least 1, and every digit stays at most 9.
                int digitIndex = RandomUtil.GetRandom().Next(0, digits.Length);
                int digit = digits[digitIndex];
                int replacement;
                do {
                    replacement = RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 3) + digit;
                } while (replacement > 9 || (digitIndex == 0 && replacement <= 0) || (digitIndex > 0 && replacement < 0));
                changed[digitIndex] = replacement;
                int candidate = RandomUtil.FromDigits(changed);
                // A repeated value steps i back, so another digit change is tried.
                if (values.Contains(candidate)) {
                    i--;
                } else {
                    values[i] = candidate;
                    answers.Add(new Answer(candidate.ToString(), false));
                }
            }

            RandomUtil.Shuffle<Answer>(answers);
        }

        private sealed class MixedNumber {
            public int kind;
            public int value;
            public NumberSeriesProblem owner;

            public int Generate() {
                // Kind 1 gives a multiple of ten that is not a multiple of a hundred (110 to 990).
                // Kind 2 gives a whole hundred from 100 to 900.
                this.kind = RandomUtil.GetRandom().Next(1, 3);
                if (this.kind == 1) {
                    do {
                        this.value = RandomUtil.GetRandom().Next(10, 100) * 10;
                    } while (this.value % 100 == 0);
                } else {
                    this.value = RandomUtil.GetRandom().Next(1, 10) * 100;
                }
                return this.value;
            }

            public bool IsUsed(int number) {
                return this.owner.usedNumbers.Contains(number);
            }
        }

        private sealed class ThreeDigitNumber {
            public int value;
            public NumberSeriesProblem owner;

            public int Generate() {
                do {
                    // Draws 101 to 999 and redraws multiples of ten, so the ones digit is never 0.
                    this.value = RandomUtil.GetRandom().Next(101, 1000);
                } while (this.value % 10 == 0 || this.value % 100 == 0);

                return this.value;
            }

            public bool IsUsed(int number) {
                return this.owner.usedNumbers.Contains(number);
            }
        }

        private sealed class RandomTwoDigit {
            public int value;
            public NumberSeriesProblem owner;

            public int Generate() {
                // Any value from 10 to 99.
                this.value = RandomUtil.GetRandom().Next(10, 100);
                return this.value;
            }

            public bool IsUsed(int number) {
                return this.owner.usedNumbers.Contains(number);
            }
        }
    }
}
